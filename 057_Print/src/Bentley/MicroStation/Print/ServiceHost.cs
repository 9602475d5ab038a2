// A WCF service host of one service class, at the given base addresses, that can publish metadata and hands
// calls over to the main thread through the handler attached to it (the print services of 016 run on it).
using System;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Bentley.MicroStation.Print
{
    public class ServiceHost<T> : System.ServiceModel.ServiceHost
    {
        public ServiceHost (string[] baseAddresses)
            : base (typeof (T), Array.ConvertAll (baseAddresses, a => new Uri (a)))
        {
        }

        public event InvokeMethodOnMainThreadDelegate OnInvokeMethodOnMainThread;

        /// <summary>Metadata is published over HTTP GET at the host's http base address.</summary>
        public bool EnableMetadataExchange
        {
            get { return null != Description.Behaviors.Find<ServiceMetadataBehavior> (); }
            set
            {
                ServiceMetadataBehavior behavior = Description.Behaviors.Find<ServiceMetadataBehavior> ();
                if (value && null == behavior)
                    Description.Behaviors.Add (new ServiceMetadataBehavior { HttpGetEnabled = true });
                else if (!value && null != behavior)
                    Description.Behaviors.Remove (behavior);
            }
        }

        public bool IncludeExceptionDetailInFaults
        {
            get { return GetDebugBehavior ().IncludeExceptionDetailInFaults; }
            set { GetDebugBehavior ().IncludeExceptionDetailInFaults = value; }
        }

        /// <summary>Runs the callback through the attached handler; false when none is attached.</summary>
        public bool InvokeMethodOnMainThread (MarshalledCallback callback)
        {
            InvokeMethodOnMainThreadDelegate handler = OnInvokeMethodOnMainThread;
            return null != handler && handler (callback);
        }

        private ServiceDebugBehavior GetDebugBehavior ()
        {
            ServiceDebugBehavior behavior = Description.Behaviors.Find<ServiceDebugBehavior> ();
            if (null == behavior)
                Description.Behaviors.Add (behavior = new ServiceDebugBehavior ());
            return behavior;
        }
    }
}
