// Stand-in for the EC object framework: lets the caller of a batch write follow and stop it.
namespace Bentley.ECSystem
{
    public class BatchExecutionController<T>
    {
    }
}
