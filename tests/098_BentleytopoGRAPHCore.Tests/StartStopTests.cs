using System;
using System.Linq;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Expressions;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Xunit;
using Environment = System.Environment;

namespace TopographCoreTests
{
    /// <summary>Start and stop: the host loads the add-in and runs it, then unloads it.</summary>
    public class StartStopTests
    {
        [Fact]
        public void RunRegistersWithTheHostAndUnloadingUndoesIt ()
        {
            TestApplication app = TestApplication.Load ();

            Assert.Same (app, TGApplicationBase.Instance);
            Assert.IsType<TGModelManager> (app.ModelManager);
            Assert.NotNull (app.ViewManager);
            Assert.Equal (1, Host.hostMonitor_count (Host.SessionMonitors));
            Assert.Equal (1, Host.hostMonitor_count (Host.TxnMonitors));
            Assert.Equal (1, Host.hostMonitor_count (Host.ViewMonitors));
            Assert.Equal (1, Host.hostMonitor_count (Host.ViewTransients));
            Assert.Equal (1, Host.hostMonitor_count (Host.ExpressionProviders));
            Assert.Contains (NamedExpressionManager.ExpressionProviders, p => p.Name == "topoGRAPH.NamedExpressionProvider");
            Assert.Contains (app.AddInEvents, EventHookManager.Handlers);
            // Two line breaks, then each line of the legal text split on the two characters \n.
            string nl = Environment.NewLine;
            Assert.Equal (nl + nl + "additionalLegalText" + nl, Host.StatusBarText);

            Assert.True (HostSession.ProcessKeyin ("mdl unload TGCORETEST"));

            Assert.Equal (0, Host.hostMonitor_count (Host.SessionMonitors));
            Assert.Equal (0, Host.hostMonitor_count (Host.TxnMonitors));
            Assert.Equal (0, Host.hostMonitor_count (Host.ViewMonitors));
            Assert.Equal (0, Host.hostMonitor_count (Host.ViewTransients));
            Assert.Equal (0, Host.hostMonitor_count (Host.ExpressionProviders));
            Assert.DoesNotContain (NamedExpressionManager.ExpressionProviders, p => p.Name == "topoGRAPH.NamedExpressionProvider");
            Assert.DoesNotContain (app.AddInEvents, EventHookManager.Handlers);
            Assert.Throws<InvalidOperationException> (() => ECSymbolProviderManager.GlobalSymbolProviderManager.EvaluateExpression ("topoGRAPH.LiteralFalse()", null, null));
        }
    }
}
