// Stand-in for the host program: the expression evaluator's symbol manager reached statically. It is the plugged-in
// evaluator's manager, else the global symbol provider manager the session shares.
using Bentley.ECObjects.Expressions;
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.InteropServices
{
    public static class ExpressionEvaluator
    {
        public static ECSymbolProviderManager SymbolManager
        {
            get
            {
                IExpressionEvaluator evaluator = NamedExpressionManager.ExpressionEvaluator;
                return null != evaluator ? evaluator.SymbolManager : ECSymbolProviderManager.GlobalSymbolProviderManager;
            }
        }
    }
}
