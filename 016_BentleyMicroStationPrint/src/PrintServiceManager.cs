using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;

using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Client threads queue closures that Run executes one at a time on the main thread.
    /// </summary>
    public abstract class PrintServiceManager : IDisposable
    {
        unsafe protected _RTL_CRITICAL_SECTION* m_criticalSection;
        protected ManualResetEvent m_mainThreadInterruptEvent;
        protected Queue<MarshalledCallbackWorkItem> m_marshalledCallbackWorkItems;

        [return: MarshalAs(UnmanagedType.U1)]
        public abstract bool EstablishServices([MarshalAs(UnmanagedType.U1)] bool publishMetadata);
        public abstract void Close();

        /// <summary>Closes the service host (aborts it when the close fails); nothing without one.</summary>
        protected void CloseHost(System.ServiceModel.ServiceHost host)
        {
            string name = GetType().Name + ".Close";
            PrintLogger.Trace(name);

            if (null == host)
                return;

            // Mono's Close ends the sessions at once, though the answer to a call may still be on its way (CloseWorker's:
            // its client then waits for it forever), where .NET waits for the calls in progress. So the clients'
            // connections to the host are waited for first, up to its close timeout: a client drops its connection once
            // it has its answer.
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            for (DateTime end = DateTime.UtcNow + host.CloseTimeout; DateTime.UtcNow < end; Thread.Sleep(50))
                if (!properties.GetActiveTcpConnections().Any(c => c.State == TcpState.Established && host.BaseAddresses.Any(a => a.Port == c.LocalEndPoint.Port)))
                    break;

            try
            {
                host.Close();
            }
            catch (Exception exception)
            {
                PrintLogger.Error("Exception caught inside " + name);
                PrintLogger.Error("- {0}", exception.Message);
                host.Abort();
            }
        }

        /// <summary>
        /// This method implements a simple thread-marshalling architecture in which client threads
        /// interrupt the main thread and have it execute arbitrary closures. Because these closures are simply
        /// inline-defined code-blocks, the resulting inversion-of-control leads to an easy-to-develop 
        /// concurrency architecture in which client-facing threads simply describe what to do on the main thread,
        /// but the client only needs to concern themselves with preserving data on its own stack frame.
        /// </summary>
        /// <returns>True if operation completed successfully, False otherwise</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe protected bool InvokeMethodOnMainThreadHandler(MarshalledCallback callback)
        {
            // This section is held across the wait below, so only one client request is queued and
            // outstanding at a time. Run never takes it.
            Module1.EnterCriticalSection(this.m_criticalSection);

            var wortk = new MarshalledCallbackWorkItem(callback);
            this.m_marshalledCallbackWorkItems.Enqueue(wortk);
            // Set only after Enqueue, so the woken main thread finds the item in the queue.
            this.m_mainThreadInterruptEvent.Set();
            // This blocks the client until its item's handle is signalled, and the result is read
            // only after that.
            wortk.WaitHandle.WaitOne();
            bool success = wortk.Callback.IsSuccess;

            Module1.LeaveCriticalSection(this.m_criticalSection);

            return success;
        }

        unsafe internal PrintServiceManager()
        {
            // This native block holds the critical section and is released in FinalizeComponent.
            void* pNative = Module1.malloc(24);
            m_criticalSection = (_RTL_CRITICAL_SECTION*)pNative;
            Module1.InitializeCriticalSection((_RTL_CRITICAL_SECTION*)pNative);

            this.m_marshalledCallbackWorkItems = new Queue<MarshalledCallbackWorkItem>();
            this.m_mainThreadInterruptEvent = new ManualResetEvent(false);
        }

        unsafe void FinalizeComponent()
        {
            m_mainThreadInterruptEvent = null;
            m_marshalledCallbackWorkItems = null;
            // Delete must come before free, because the section lives inside the malloc'd block.
            Module1.DeleteCriticalSection(this.m_criticalSection);
            Module1.free(m_criticalSection);
        }

        public void Run()
        {
            WaitHandle[] handles = null;
            if ( PrintManagerAddIn.Instance.TerminateEvent != null)
            {
                handles = new WaitHandle[2];
                // The checks below rely on this order: index 0 means queued work and index 1 means
                // termination.
                handles[0] = this.m_mainThreadInterruptEvent;
                handles[1] = PrintManagerAddIn.Instance.TerminateEvent;
            }
            else
            {
                handles = new WaitHandle[1];
                handles[0] = this.m_mainThreadInterruptEvent;
            }

            int index;
            PrintLogger.Trace("PrintServiceManager: Waiting for events...");
            // -1 waits with no timeout.
            index = WaitHandle.WaitAny(handles, -1, false);
            if (0 == index) //This event was interrupted by the main marshalled threads
            {
                while (0 == index)
                {
                    // Reset comes before draining. A client's Set during the drain then stays
                    // signalled, so the next WaitAny returns at once and that item is not missed.
                    this.m_mainThreadInterruptEvent.Reset();

                    while (this.m_marshalledCallbackWorkItems.Count > 0)
                    {
                        MarshalledCallbackWorkItem pendingWork;
                        pendingWork = this.m_marshalledCallbackWorkItems.Dequeue();

                        pendingWork.InvokeCallback();
                    }

                    PrintLogger.Trace("PrintServiceManager: Waiting for events...");
                    index = WaitHandle.WaitAny(handles, -1, false);
                }
            }            

            if (1 == index) //This is the termination event
            {
                PrintLogger.Trace("PrintServiceManager: Received termination signal");
            }
            else
            {
                PrintLogger.Trace("PrintServiceManager: Timeout expired");
            }
        }


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                // free managed and native resources
                this.FinalizeComponent();
            }
        }

        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
