using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Logs the exceptions a print worker service raises and turns them into faults its client receives.
    /// </summary>
    internal static class ErrorHandlerHelper
    {
        public static void LogError(Exception error)
        {
            Bentley.Print.PrintLogger.Trace("Print worker service error: {0}", error);
        }

        /// <summary>
        /// A fault exception is sent as it is; any other error becomes a fault carrying its message, so the
        /// client sees why the call failed and the channel stays usable.
        /// </summary>
        public static void PromoteException(Type serviceType, Exception error, MessageVersion version, ref Message fault)
        {
            if (error is FaultException)
                return;

            FaultException faultException = new FaultException(error.Message, new FaultCode(null == serviceType ? "Receiver" : serviceType.Name));
            MessageFault messageFault = faultException.CreateMessageFault();
            fault = Message.CreateMessage(version, messageFault, faultException.Action);
        }
    }
}
