// Stand-in for the EC object framework's expressions: the value an expression evaluated to.
namespace Bentley.ECObjects.Expressions
{
    public class ECEvaluationResult
    {
        public ECEvaluationResult (object expressionValue)
        {
            ExpressionValue = expressionValue;
        }

        public object ExpressionValue { get; private set; }
    }
}
