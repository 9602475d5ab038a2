// Stand-in for the EC object framework: a criterion selecting the instances a list of keys names.
using System.Collections.Generic;

namespace Bentley.EC.Persistence.Query
{
    public class ECKeyExpression : WhereCriterion
    {
        public ECKeyExpression (RelationalOperator relationalOperator, IList<ECKey> keys)
        {
            Operator = relationalOperator;
            RightSide = keys;
        }

        public RelationalOperator Operator { get; private set; }

        /// <summary>The keys (IList&lt;ECKey&gt;).</summary>
        public object RightSide { get; private set; }
    }
}
