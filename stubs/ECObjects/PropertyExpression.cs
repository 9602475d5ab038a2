// Stand-in for the EC object framework: a comparison whose left side is a property of the searched class.
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence.Query
{
    public class PropertyExpression : Expression
    {
        public PropertyExpression (RelationalOperator relationalOperator, IECProperty property, object rightSide) : base (property, relationalOperator, rightSide)
        {
        }

        public IECProperty LeftSideProperty
        {
            get { return (IECProperty)LeftSide; }
        }
    }
}
