/*
 * Gives topoGRAPH add-ins one base for reacting to host and EC repository events.
 * RegisterDesignFileEvents subscribes the virtual Handle methods, plus the model manager's element
 * and model change handlers, to events on TGApplicationBase.Instance. RegisterECEvents adds this
 * object to EventHookManager, which reaches ECEventCallback through the IEventHookHandler members.
 * Subclasses override only the handlers they need. The save-as flag and the listener id are the
 * state shared across calls, and each Register call is meant to be undone by its matching
 * Unregister call.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Bentley.ECSystem.Extensibility;
using Bentley.EC.Persistence;
using static Bentley.MicroStation.AddIn;

namespace Bentley.topoGRAPH.Core {
    public abstract class AddInEventsBase : IEventHookHandler, IDisposable{
        private bool _isCreatingPoints;
        private bool _savingAs;
        /// <summary>
        /// Key under which this object's instance-change options are stored per repository
        /// connection. It starts as a fresh GUID-based string, so two instances do not share an
        /// entry.
        /// </summary>
        private string m_ecInstanceChangedListenerId;
        /// <summary>
        /// Built on first read of ApplicationTypes and then reused, so each read returns the same
        /// array.
        /// </summary>
        private string[] m_appTypes;

        public abstract void DebugMessage(string msg);

        public AddInEventsBase() {
            Guid guid = Guid.NewGuid();
            // The GUID is formatted with hyphens, so the id looks like "TGAddinEventListener "
            // followed by 36 characters such as "3f2a…-…".
            this.m_ecInstanceChangedListenerId = string.Format("TGAddinEventListener {0}", guid);
            this.m_appTypes = null;
            this._isCreatingPoints = false;
        }

        /// <summary>
        /// Each call adds another delegate per event, so calling this twice makes every handler run
        /// twice per event. The casts throw InvalidCastException if ModelManager is not a
        /// TGModelManager.
        /// </summary>
        public void RegisterDesignFileEvents() {
            TGApplicationBase current = TGApplicationBase.Instance;
            current.BeforeNewDesignFileEvent += new BeforeNewDesignFileEventHandler(this.HandleBeforeNewDesignFileEvent);
            current.CompressDesignFileEvent += new CompressDesignFileEventHandler(this.HandleCompressDesignFileEvent);
            TGModelManager manager = (TGModelManager)TGApplicationBase.Instance.ModelManager;
            // The manager's handler is added before this object's handler on the same event, so
            // the manager sees each element change first in subscription order.
            current.ElementChangedEvent += new ElementChangedEventHandler(manager.HandleElementChangedEvent);
            current.ElementChangedEvent += new ElementChangedEventHandler(this.HandleElementChangedEvent);
            current.ElementUndoRedoEvent += new ElementUndoRedoEventHandler(this.HandleUndoRedoEvent);
            current.FileSaveAsEvent += new FileSaveAsEventHandler(this.HandleSaveAsEvent);
            current.FileSaveEvent += new FileSaveEventHandler(this.HandleSaveEvent);
            // ModelManager is read again, so the model-change subscription targets whatever
            // manager is current at this point.
            manager = (TGModelManager)TGApplicationBase.Instance.ModelManager;
            current.ModelChangedEvent += new ModelChangedEventHandler(manager.HandleModelChangedEvent);
            current.ModelChangedEvent += new ModelChangedEventHandler(this.HandleModelChangedEvent);
            current.NewDesignFileEvent += new NewDesignFileEventHandler(this.HandleNewDesignFileEvent);
            current.ReloadEvent += new ReloadEventHandler(this.HandleReloadEvent);
            current.SelectedViewChangeEvent += new SelectedViewChangeEventHandler(this.HandleSelectedViewChangedEvent);
            current.SelectionChangedEvent += new SelectionChangedEventHandler(this.HandleSelectionChangedEvent);
            current.UndoRedoFinishedEvent += new UndoRedoFinishedEventHandler(this.HandleUndoRedoFinishedEvent);
            current.ExitDesignFileStateEvent += new Bentley.MicroStation.AddIn.EventHandler(this.HandleExitDesignFileStateEvent);
            current.XAttributeUndoRedoEvent += new XAttributeUndoRedoEventHandler(this.HandleXAttributeUndoRedoEvent);
            current.XAttributeChangedEvent += new XAttributeChangedEventHandler(this.HandleXAttributeChangedEvent);
        }

        /// <summary>
        /// Removal works with new delegate objects because delegates with the same target and
        /// method compare equal. If ModelManager has been replaced since registration, the new
        /// manager is looked up here and the old manager's handlers stay subscribed.
        /// </summary>
        public void UnregisterDesignFileEvents() {
            TGApplicationBase current = TGApplicationBase.Instance;
            current.BeforeNewDesignFileEvent -= new BeforeNewDesignFileEventHandler(this.HandleBeforeNewDesignFileEvent);
            current.CompressDesignFileEvent -= new CompressDesignFileEventHandler(this.HandleCompressDesignFileEvent);
            TGModelManager manager = (TGModelManager)TGApplicationBase.Instance.ModelManager;
            current.ElementChangedEvent -= new ElementChangedEventHandler(manager.HandleElementChangedEvent);
            current.ElementChangedEvent -= new ElementChangedEventHandler(this.HandleElementChangedEvent);
            current.ElementUndoRedoEvent -= new ElementUndoRedoEventHandler(this.HandleUndoRedoEvent);
            current.FileSaveAsEvent -= new FileSaveAsEventHandler(this.HandleSaveAsEvent);
            current.FileSaveEvent -= new FileSaveEventHandler(this.HandleSaveEvent);
            manager = (TGModelManager)TGApplicationBase.Instance.ModelManager;
            current.ModelChangedEvent -= new ModelChangedEventHandler(manager.HandleModelChangedEvent);
            current.ModelChangedEvent -= new ModelChangedEventHandler(this.HandleModelChangedEvent);
            current.NewDesignFileEvent -= new NewDesignFileEventHandler(this.HandleNewDesignFileEvent);
            current.ReloadEvent -= new ReloadEventHandler(this.HandleReloadEvent);
            current.SelectedViewChangeEvent -= new SelectedViewChangeEventHandler(this.HandleSelectedViewChangedEvent);
            current.SelectionChangedEvent -= new SelectionChangedEventHandler(this.HandleSelectionChangedEvent);
            current.UndoRedoFinishedEvent -= new UndoRedoFinishedEventHandler(this.HandleUndoRedoFinishedEvent);
            current.XAttributeUndoRedoEvent -= new XAttributeUndoRedoEventHandler(this.HandleXAttributeUndoRedoEvent);
            current.XAttributeChangedEvent -= new XAttributeChangedEventHandler(this.HandleXAttributeChangedEvent);
            current.ExitDesignFileStateEvent -= new Bentley.MicroStation.AddIn.EventHandler(this.HandleExitDesignFileStateEvent);
        }

        public void RegisterECEvents() {
            // After this, the hook manager can query ApplicationTypes and call EventCallback on
            // this object until UnregisterECEvents runs.
            EventHookManager.RegisterEventHook(this);
        }

        public void UnregisterECEvents() {
            EventHookManager.UnregisterEventHook(this);
        }

        /// <summary>
        /// Reads the entry stored under the current listener id. If
        /// ECInstanceChangedEventListenerId is changed between a set and a get, the get reads a
        /// different entry.
        /// </summary>
        public InstanceChangeEventOptionsValues GetECInstanceChangedEventOptionsForConnection(Bentley.ECSystem.Repository.RepositoryConnection connection) {
            InstanceChangeEventOptions instanceChangeEventOptions = InstanceChangeEventOptions.GetInstanceChangeEventOptions(connection);
            string mECInstanceChangedListenerId = this.m_ecInstanceChangedListenerId;
            return instanceChangeEventOptions.GetInstanceChangeEventOptionsById(mECInstanceChangedListenerId);
        }

        public void SetECInstanceChangedEventOptionsForConnection(Bentley.ECSystem.Repository.RepositoryConnection connection, InstanceChangeEventOptionsValues values) {
            InstanceChangeEventOptions.GetInstanceChangeEventOptions(connection).SetInstanceChangeEventOptionsById(this.m_ecInstanceChangedListenerId, values);
        }

        /// <summary>
        /// Only stored here and not read by this class. The U1 marshalling attributes pass the bool
        /// as one byte across interop.
        /// </summary>
        public bool IsCreatingPoints { [return: MarshalAs(UnmanagedType.U1)]get { return this._isCreatingPoints; } [param: MarshalAs(UnmanagedType.U1)]set { this._isCreatingPoints = value; } }
        protected bool SavingAs { [return: MarshalAs(UnmanagedType.U1)]get { return this._savingAs; } [param: MarshalAs(UnmanagedType.U1)]set { this._savingAs = value; } }

        /// <summary>
        /// The empty virtual handlers let a subclass react only to the events it cares about, while
        /// registration stays in this base.
        /// </summary>
        protected virtual void HandleNewDesignFileEvent(Bentley.MicroStation.AddIn sender, NewDesignFileEventArgs eventArgs) {}
        protected virtual void HandleBeforeNewDesignFileEvent(Bentley.MicroStation.AddIn sender, BeforeNewDesignFileEventArgs eventArgs) {}
        protected virtual void HandleCompressDesignFileEvent(Bentley.MicroStation.AddIn sender, CompressDesignFileEventArgs eventArgs) {}
        protected virtual void HandleDgnCacheUnloadEvent(Bentley.MicroStation.AddIn sender, DgnCacheUnloadingEventHandler eventArgs) {}
        protected virtual void HandleUndoRedoEvent(Bentley.MicroStation.AddIn sender, ElementUndoRedoEventArgs eventArgs) {}
        protected virtual void HandleUndoRedoFinishedEvent(Bentley.MicroStation.AddIn sender, UndoRedoFinishedEventArgs eventArgs) {}

        protected virtual void HandleSaveAsEvent(Bentley.MicroStation.AddIn sender, FileSaveAsEventArgs eventArgs) {
            // SavingAs is true only between the Before notification and the next save-as
            // notification. Any WhenCode other than Before clears it, so an override that skips
            // the base call leaves the flag stale.
            if(eventArgs.WhenCode == FileSaveAsEventArgs.When.Before) {
                this._savingAs = true;
            } else {
                this._savingAs = false;
            }
        }

        protected virtual void HandleSaveEvent(Bentley.MicroStation.AddIn sender, FileSaveEventArgs eventArgs) {}
        protected virtual void HandleSelectionChangedEvent(Bentley.MicroStation.AddIn sender, SelectionChangedEventArgs eventArgs) {}
        protected virtual void HandleSelectedViewChangedEvent(Bentley.MicroStation.AddIn sender, SelectedViewChangeEventArgs eventArgs) {}
        protected virtual void HandleModelChangedEvent(Bentley.MicroStation.AddIn sender, ModelChangedEventArgs eventArgs) {}

        protected virtual void HandleReloadEvent(Bentley.MicroStation.AddIn sender, ReloadEventArgs eventArgs) {}

        protected virtual void HandleElementChangedEvent(Bentley.MicroStation.AddIn sender, ElementChangedEventArgs eventArgs) {}

        protected virtual void HandleXAttributeUndoRedoEvent(Bentley.MicroStation.AddIn sender, XAttributeUndoRedoEventArgs eventArgs) {}

        protected virtual void HandleXAttributeChangedEvent(Bentley.MicroStation.AddIn sender, XAttributeChangedEventArgs eventArgs) {}

        protected virtual void HandleExitDesignFileStateEvent(Bentley.MicroStation.AddIn sender, System.EventArgs eventArgs) { }

        /// <summary>
        /// Replacing the id orphans any options already set under the old id for each connection.
        /// </summary>
        protected string ECInstanceChangedEventListenerId { get {  return this.m_ecInstanceChangedListenerId; } set { this.m_ecInstanceChangedListenerId = value; } }

        string[] IEventHookHandler.ApplicationTypes {
            get {
                // Lazy one-element array holding the instance-changed application key.
                if(this.m_appTypes == null) {
                    string[] appTypes = new string[] { InstanceChangedEvent.ApplicationKey };
                    this.m_appTypes = appTypes;
                }
                return this.m_appTypes;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool IEventHookHandler.EventCallback(string application, int hookCode, object args, ref int returncode) {
            // The explicit interface member only forwards, so subclasses customise behaviour by
            // overriding ECEventCallback instead.
            return this.ECEventCallback(application, hookCode, args, ref returncode);
        }

        /// <summary>
        /// The EC event hook's callback; overrides call the base first and add their handling of the change.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool ECEventCallback(string application, int hookCode, object args, ref int returncode) {
            // Returns true only when the application key matches and hookCode is 1. Every other
            // combination returns false, and returncode is never written here.
            if(application.Equals(InstanceChangedEvent.ApplicationKey) && hookCode == 1) {
                return true;
            }
            return false;
        }

        protected unsafe int TryGetOldElementID(ElementUndoRedoEventArgs eventArgs) {
            // Turns the IntPtr of the old element reference into a native IElementRef pointer and
            // reads its element id, then casts the result to int. The pointer must refer to a live
            // element reference for the native call.
            return (int) Module1.elementRef_getElemID((IElementRef*)eventArgs.OldElementRef.ToPointer());
        }

        protected unsafe int TryGetOldElementID(ElementChangedEventArgs eventArgs) {
            // Same lookup as the undo/redo overload, but for an element change event.
            return (int) Module1.elementRef_getElemID((IElementRef*)eventArgs.OldElementRef.ToPointer());
        }
        /// <summary>
        /// The base releases nothing. Overrides free their own resources when disposing is true.
        /// Event unsubscription is not done here, so callers still use the Unregister methods.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
        }

        public void Dispose() {
            this.Dispose(true);
            // Finalization is suppressed because Dispose(true) has already run the cleanup path.
            GC.SuppressFinalize(this);
        }
    }
}
