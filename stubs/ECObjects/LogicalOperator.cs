// Stand-in for the EC object framework: how a criterion joins the one before it in a where clause.
namespace Bentley.EC.Persistence.Query
{
    public enum LogicalOperator
    {
        _AND_,
        _OR_,
    }
}
