// Stand-in for the EC object framework's expressions: evaluates expressions in one context (ECExpressionParser).
namespace Bentley.ECObjects.Expressions
{
    public class ECEvaluator
    {
        private readonly ECContext m_context;

        public ECEvaluator (ECContext context)
        {
            m_context = context;
        }

        /// <summary>The value of the expression; throws when it does not parse or names an unknown symbol.</summary>
        public ECEvaluationResult EvaluateValueExpression (string expression)
        {
            return new ECEvaluationResult (new ECExpressionParser (expression, m_context).Evaluate ());
        }
    }
}
