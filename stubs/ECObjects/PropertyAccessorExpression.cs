// Stand-in for the EC object framework: a comparison whose left side is a property access string.
namespace Bentley.EC.Persistence.Query
{
    public class PropertyAccessorExpression : Expression
    {
        public PropertyAccessorExpression (RelationalOperator relationalOperator, string accessString, object rightSide) : base (accessString, relationalOperator, rightSide)
        {
        }
    }
}
