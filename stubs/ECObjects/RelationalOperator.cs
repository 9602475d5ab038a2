// Stand-in for the EC object framework: the comparison of a query expression.
namespace Bentley.EC.Persistence.Query
{
    public enum RelationalOperator
    {
        EQ,
        NE,
        LT,
        LE,
        GT,
        GE,
        LIKE,
        IN,
        NOTIN,
    }
}
