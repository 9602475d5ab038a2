using System.Threading;

namespace Bentley.MicroStation.Print 
    {
    /// <summary>
    /// Callback workitem object for suspending thread while callbacks are processed.
    /// </summary>
    public sealed class MarshalledCallbackWorkItem
        {
        /// <summary>
        /// MarshalledCallbackWorkItem constructor.
        /// </summary>
        /// <param name="callback">The callback delegate to be marshalled in this workitem.</param>
        public MarshalledCallbackWorkItem (MarshalledCallback callback)
            {
            m_callback = callback;
            // Starts unsignalled, so a thread waiting on WaitHandle blocks until InvokeCallback
            // has finished.
            m_waitHandle = new ManualResetEvent(false);
            }

        /// <summary>
        /// The callback to be marshalled in this workitem.
        /// </summary>
        public MarshalledCallback Callback { get { return m_callback; } }

        /// <summary>
        /// The wait handle for this workitem.
        /// </summary>
        public WaitHandle WaitHandle { get { return m_waitHandle; } }

        /// <summary>
        /// The thread function for this workitem.
        /// </summary>
        public void InvokeCallback()
            {
            // Set runs even if the invoke throws, so a thread waiting on the handle is always
            // released.
            try
                {
                m_callback.Method.Invoke(m_callback);
                }
            finally
                {
                m_waitHandle.Set();
                }
            }

        private MarshalledCallback m_callback;
        private ManualResetEvent m_waitHandle;
        }
     }
