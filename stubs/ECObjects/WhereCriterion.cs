// Stand-in for the EC object framework: one criterion of a query's where clause.
namespace Bentley.EC.Persistence.Query
{
    public abstract class WhereCriterion
    {
    }
}
