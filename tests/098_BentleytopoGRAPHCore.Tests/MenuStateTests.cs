using System.Linq;
using Bentley.ECObjects.Expressions;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Xunit;

namespace TopographCoreTests
{
    /// <summary>Menu state: the named expressions the add-in supplies, the symbols they evaluate, the toggles.</summary>
    public class MenuStateTests
    {
        private static object Evaluate (string expression)
        {
            return ECSymbolProviderManager.GlobalSymbolProviderManager.EvaluateExpression (expression, null, null);
        }

        [Fact]
        public void TheSevenExpressionsEvaluateAndTheTogglesFlipTheirSymbols ()
        {
            TestApplication app = TestApplication.Load ();
            INamedExpressionProvider provider = NamedExpressionManager.ExpressionProviders.Single (p => p.Name == "topoGRAPH.NamedExpressionProvider");
            string[] names = provider.GetAvailableExpressionList (provider.Name).Cast<string> ().ToArray ();
            Assert.Equal (7, names.Length);
            foreach (string name in names)
            {
                // Each expression is found by its name in any case and evaluates through the published symbols.
                NamedExpression expression = provider.GetExpressionByName (name.ToUpperInvariant ());
                Assert.Equal (name, expression.Name);
                Assert.IsType<bool> (Evaluate (expression.Expression));
            }

            bool freeElement = (bool)Evaluate ("topoGRAPH.ToggleFreeElement()");
            Assert.Equal (!freeElement, app.MenuItemToggleManager.ToggleFreeElement ());
            Assert.Equal (!freeElement, (bool)Evaluate ("topoGRAPH.ToggleFreeElement()"));
            bool joinPoints = app.MenuItemToggleManager.JoinPoints;
            Assert.Equal (!joinPoints, app.MenuItemToggleManager.ToggleJoinPoints ());
            Assert.Equal (!joinPoints, (bool)Evaluate ("topoGRAPH.ToggleJoinPoints()"));
            Assert.Null (provider.GetExpressionByName ("NoSuchExpression"));
        }

        [Fact]
        public void LicenceAndModelSymbolsFollowTheLicenceAndTheActiveModel ()
        {
            TestApplication.Load ();
            // The licensing stand-in refuses: no project licence, the trial counts as expired.
            Assert.False ((bool)Evaluate ("topoGRAPH.HasProjectLicense()"));
            Assert.False ((bool)Evaluate ("topoGRAPH.IsTgLicenseOK()"));
            Assert.False ((bool)Evaluate ("topoGRAPH.LiteralFalse()"));
            ModelReference.Active = new ModelReference ("Plan");
            Assert.True ((bool)Evaluate ("topoGRAPH.IsDesignModel()"));
            ModelReference.Active = new ModelReference ("Sheet") { ModelType = DgnModelType.Sheet };
            Assert.False ((bool)Evaluate ("topoGRAPH.IsDesignModel()"));
        }
    }
}
