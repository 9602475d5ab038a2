// Stand-in for the EC data exchange engine: the step an exchange has reached and the instances it has handled.
using System;

namespace Bentley.ECExchange
{
    public class ExchangeProgressEventArgs : EventArgs
    {
        public ExchangeProgressEventArgs (string operation, int instancesProcessed)
        {
            Operation = operation;
            InstancesProcessed = instancesProcessed;
        }

        public string Operation { get; private set; }

        public int InstancesProcessed { get; private set; }
    }
}
