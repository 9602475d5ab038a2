// Stand-in for the EC object framework: an operation run before or after a commit.
namespace Bentley.ECSystem.Operations
{
    public abstract class ECOperation
    {
    }
}
