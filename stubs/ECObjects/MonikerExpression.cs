// Stand-in for the EC object framework: a where criterion matching the repository item at one moniker.
namespace Bentley.EC.Persistence.Query
{
    public class MonikerExpression : WhereCriterion
    {
        public MonikerExpression (params string[] monikers)
        {
            Monikers = monikers;
        }

        public string[] Monikers { get; private set; }
    }
}
