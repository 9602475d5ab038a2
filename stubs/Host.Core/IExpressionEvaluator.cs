// Stand-in for the host program: the expression evaluator an add-in plugs into the named-expression manager.
using System.Collections.Specialized;
using Bentley.ECObjects.Expressions;

namespace Bentley.Internal.MicroStation
{
    public interface IExpressionEvaluator
    {
        ECSymbolProviderManager SymbolManager { get; }

        object EvaluateExpression (string expression, object contextObject, StringCollection requiredSymbolSets);

        object ProcessAssignmentExpression (string expression, object contextObject, StringCollection requiredSymbolSets);
    }
}
