using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Expressions;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Templates.Support;
using Bentley.TaskNavigation;
using Bentley.Windowing;
using Xunit;

namespace TaskNavigation.Tests
{
    public class TaskGroupLayoutTests
    {
        static TaskGroupLayoutTests ()
        {
            if (!HostSession.IsAddInLoaded ("TaskToolBox"))
            {
                HostSession.DefineConfigurationVariable (TemplateExtensionManager.DataFileConfigVar, "TemplateData.xml");
                TemplateExtensionManager.ReloadTrees ();
                HostSession.LoadAddIn (typeof (ExpressionEvaluatorApp).Assembly.Location);
                HostSession.LoadAddIn (typeof (TaskToolBoxApp).Assembly.Location);
            }
        }

        [Fact]
        public void TheMainTaskGroupIsAsWideAsItsColumnBelowTheHistoryTabs ()
        {
            Assert.True (HostSession.ProcessKeyin ("tasktoolbox open"));
            try
            {
                Control dialog = WindowManager.GetForMicroStation ().Windows.Values.Cast<WindowContent> ()
                    .Select (w => w.Content).Single (c => "TaskToolBox" == c.GetType ().Name && !c.IsDisposed);
                Control main = (Control)dialog.GetType ().GetProperty ("MainTaskGroup").GetValue (dialog);
                Control column = main.Parent;
                Assert.Equal (column.ClientSize.Width - column.Padding.Horizontal - main.Margin.Horizontal, main.Width);
                Control history = (Control)dialog.GetType ().GetField ("m_historyTabs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (dialog);
                Assert.Equal (history.PreferredSize.Height, history.Height);
            }
            finally
            {
                HostSession.ProcessKeyin ("tasktoolbox close");
            }
        }
    }
}
