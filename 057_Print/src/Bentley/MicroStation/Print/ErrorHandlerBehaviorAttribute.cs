/*
 * A WCF service behavior that can be placed on a service class as an attribute, and that also acts
 * as that service's error handler. When the host applies dispatch behaviors, it records the
 * service type and registers itself with every channel dispatcher. Errors that reach it afterwards
 * are logged through ErrorHandlerHelper.LogError. They are turned into fault messages by
 * ErrorHandlerHelper.PromoteException, using the recorded service type. ApplyDispatchBehavior
 * therefore has to run before any fault is built, or ServiceType is still null.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Collections.ObjectModel;

namespace Bentley.MicroStation.Print
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ErrorHandlerBehaviorAttribute : Attribute, IErrorHandler, IServiceBehavior
    {
        /// <summary>
        /// Set only in ApplyDispatchBehavior from the service description; ProvideFault reads it.
        /// </summary>
        Type m_ServiceType;
        protected Type ServiceType { get { return this.m_ServiceType; } set { this.m_ServiceType = value; } }
    
        #region IServiceBehavior Members
    
        void IServiceBehavior.Validate(ServiceDescription description, ServiceHostBase host) { }
        void IServiceBehavior.AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters) { }
        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
        {
            this.ServiceType = description.ServiceType;
            // One instance serves all dispatchers, so every endpoint of the host shares the same
            // handler and service type.
            foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
            {
                dispatcher.ErrorHandlers.Add(this);
            }
        }
        #endregion
        #region IErrorHandler Members
        
        bool IErrorHandler.HandleError(Exception error)
        {
            // write log
            ErrorHandlerHelper.LogError(error);
            // In WCF, returning false means the handler does not claim the error as handled, so
            // the session and instance context may be aborted as usual.
            return false;
        }
    
        void IErrorHandler.ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            ErrorHandlerHelper.PromoteException(this.ServiceType, error, version, ref fault);
        }
        #endregion
    }
}
