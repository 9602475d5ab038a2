// Stand-in for the EC object framework: a comparison "left operator right"; the left side names a property.
namespace Bentley.EC.Persistence.Query
{
    public class Expression : WhereCriterion
    {
        public Expression (object leftSide, RelationalOperator relationalOperator, object rightSide)
        {
            LeftSide = leftSide;
            Operator = relationalOperator;
            RightSide = rightSide;
        }

        /// <summary>The same comparison with the operator written first.</summary>
        public Expression (RelationalOperator relationalOperator, object leftSide, object rightSide)
            : this (leftSide, relationalOperator, rightSide)
        {
        }

        public object LeftSide { get; private set; }

        public RelationalOperator Operator { get; private set; }

        public object RightSide { get; private set; }
    }
}
