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

        /// <summary>Reports one item's outcome to the listeners; a listener that throws stops the batch, its exception
        /// coming out inside BatchExecutionTerminatedException.</summary>
        public void ReportResult (T item, System.Exception error)
        {
            try
            {
                if (null != ExecutionResultAvailable)
                    ExecutionResultAvailable (this, new Bentley.EC.Persistence.Operations.ExecutionResultAvailableEventArgs<T> (item, error));
            }
            catch (System.Exception ex)
            {
                throw new Bentley.EC.Persistence.Operations.BatchExecutionTerminatedException (ex.Message, ex);
            }
        }
    }
}
