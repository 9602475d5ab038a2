// Stand-in for the host program: the base class of every add-in. The host creates the subclass through its
// constructor taking the add-in's descriptor, calls Run, and raises the unloading events when it unloads it.
using System;
using Bentley.ResourceManagement;

namespace Bentley.MicroStation
{
    public abstract class AddIn : IMatchLifetime, IDisposable
    {
        public class UnloadingEventArgs : EventArgs
        {
        }

        public class UnloadedEventArgs : EventArgs
        {
        }

        /// <summary>The argument of the design-file-opened event: the file's name.</summary>
        public class NewDesignFileEventArgs : EventArgs
        {
            public NewDesignFileEventArgs (string name)
            {
                Name = name;
            }

            public string Name { get; private set; }
        }

        public delegate void UnloadingEventHandler (AddIn sender, UnloadingEventArgs eventArgs);
        public delegate void UnloadedEventHandler (AddIn sender, UnloadedEventArgs eventArgs);

        public event UnloadingEventHandler UnloadingEvent;
        public event UnloadedEventHandler UnloadedEvent;

        private readonly IntPtr m_mdlDesc;
        private static readonly MessageCenter s_messageCenter = new MessageCenter ();

        protected AddIn (IntPtr mdlDesc)
        {
            m_mdlDesc = mdlDesc;
        }

        public IntPtr MdlDesc
        {
            get { return m_mdlDesc; }
        }

        /// <summary>The add-in's native descriptor, as the host gave it.</summary>
        public IntPtr GetMdlDescriptor ()
        {
            return m_mdlDesc;
        }

        public MdlApplicationType ApplicationType { get; set; }

        public MessageCenter MessageCenter
        {
            get { return s_messageCenter; }
        }

        internal static MessageCenter HostMessageCenter
        {
            get { return s_messageCenter; }
        }

        /// <summary>Called once after the host has created the add-in; a non-zero result is an error.</summary>
        protected virtual int Run (string[] commandLine)
        {
            return 0;
        }

        protected virtual void OnUnloading (UnloadingEventArgs eventArgs)
        {
            UnloadingEvent?.Invoke (this, eventArgs);
        }

        protected virtual void OnUnloaded (UnloadedEventArgs eventArgs)
        {
            UnloadedEvent?.Invoke (this, eventArgs);
        }

        public virtual void Dispose ()
        {
        }

        /// <summary>
        /// Loads the add-in of the calling assembly as the host does when native code asks for it (the descriptor is
        /// the one the host assigns).
        /// </summary>
        public static void Load (string[] commandLine, IntPtr mdlDesc)
        {
            Bentley.Internal.MicroStation.HostSession.LoadAddIn (System.Reflection.Assembly.GetCallingAssembly ().Location);
        }

        internal int InvokeRun (string[] commandLine)
        {
            return Run (commandLine);
        }

        internal void Unload ()
        {
            OnUnloading (new UnloadingEventArgs ());
            OnUnloaded (new UnloadedEventArgs ());
            Dispose ();
        }
    }
}
