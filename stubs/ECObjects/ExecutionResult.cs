// Stand-in for the EC object framework: the outcome of a batch for one item: the item, and the error when it failed.
namespace Bentley.EC.Persistence.Operations
{
    public class ExecutionResult<T>
    {
        public ExecutionResult (T item, ExecutionError error)
        {
            Item = item;
            Error = error;
        }

        public T Item { get; private set; }

        public ExecutionError Error { get; private set; }

        public bool IsSuccess { get { return null == Error; } }
    }
}
