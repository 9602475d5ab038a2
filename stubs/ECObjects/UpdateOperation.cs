// Stand-in for the EC object framework: stores the working copy of a file as the repository's new version.
using Bentley.ECSystem.Operations;

namespace Bentley.EC.Persistence.Operations
{
    public class UpdateOperation : ECOperation
    {
    }
}
