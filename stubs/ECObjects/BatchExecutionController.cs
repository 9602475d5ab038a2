// Stand-in for the EC object framework: lets the caller of a batch write follow and stop it.
namespace Bentley.ECSystem
{
    public class BatchExecutionController<T>
    {
        public BatchExecutionController ()
        {
        }

        public BatchExecutionController (bool continueOnError)
        {
            ContinueOnError = continueOnError;
        }

        public bool ContinueOnError { get; private set; }

        /// <summary>Raised once for each item the batch has done.</summary>
        public event System.EventHandler<Bentley.EC.Persistence.Operations.ExecutionResultAvailableEventArgs<T>> ExecutionResultAvailable;

        /// <summary>Reports one item's outcome to the listeners.</summary>
        public void ReportResult (T item, System.Exception error)
        {
            if (null != ExecutionResultAvailable)
                ExecutionResultAvailable (this, new Bentley.EC.Persistence.Operations.ExecutionResultAvailableEventArgs<T> (item, error));
        }
    }
}
