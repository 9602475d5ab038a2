// Stand-in for the EC object framework: a criterion on instance ids ("ECInstanceId" EQ/IN/NOTIN ids).
namespace Bentley.EC.Persistence.Query
{
    public class ECInstanceIdExpression : WhereCriterion
    {
        public const string LHS_ECInstanceID = "ECInstanceId";

        /// <summary>The instances whose id is one of the given ids.</summary>
        public ECInstanceIdExpression (string[] instanceIds) : this (RelationalOperator.IN, instanceIds)
        {
        }

        public ECInstanceIdExpression (RelationalOperator relationalOperator, params string[] instanceIds)
        {
            LeftSideString = LHS_ECInstanceID;
            Operator = relationalOperator;
            InstanceIdSet = instanceIds;
        }

        public string LeftSideString { get; set; }

        public RelationalOperator Operator { get; private set; }

        public string[] InstanceIdSet { get; private set; }

        /// <summary>The ids (string[]).</summary>
        public object RightSide
        {
            get { return InstanceIdSet; }
        }
    }
}
