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
            public enum Response
            {
                Allow = 0,
                Disallow = 1,
            }

            /// <summary>What the add-in answers to the unloading: Disallow keeps it loaded when the host asks.</summary>
            public Response ResponseCode { get; set; }
        }

        public class UnloadedEventArgs : EventArgs
        {
        }

        /// <summary>The argument of the design-file-opened event: the file's name.</summary>
        public class NewDesignFileEventArgs : EventArgs
        {
            public enum When
            {
                BeforeDesignFileClose = 1,
                AfterDesignFileOpen = 2,
                BeforeClose = BeforeDesignFileClose,
                Before = BeforeDesignFileClose,
                After = AfterDesignFileOpen,
                BeforeSwitchDesignFiles = 3,
                AfterSwitchDesignFiles = 4,
            }

            public NewDesignFileEventArgs (string name)
            {
                Name = name;
                WhenCode = When.AfterDesignFileOpen;
            }

            public NewDesignFileEventArgs (string name, When whenCode)
            {
                Name = name;
                WhenCode = whenCode;
            }

            public When WhenCode { get; private set; }

            public string Name { get; private set; }
        }

        /// <summary>The argument of the model-changed event: what changed.</summary>
        public class ModelChangedEventArgs : EventArgs
        {
            public enum ChangeType
            {
                Active = 1,
                Clear = 2,
                XDataChanged = 3,
                ModelReferenceReadOnlyChanged = 4,
                Create = 5,
                Modify = 6,
                Info = 7,
                BeforeDelete = 8,
                Delete = 9,
                CacheUnload = 10,
                Filled = 11,
                Name = 12,
                Properties = 13,
                PropagateAnnotationScale = 14,
            }

            /// <summary>The model whose state changed; null when the event names none.</summary>
            public Bentley.Internal.MicroStation.ModelReference ModelReference { get; set; }

            public ModelChangedEventArgs (ChangeType change)
            {
                Change = change;
            }

            public ChangeType Change { get; private set; }
        }

        /// <summary>The argument of the XAttribute undo/redo event: the XAttribute undone or redone.</summary>
        public class XAttributeUndoRedoEventArgs : EventArgs
        {
            public XAttributeUndoRedoEventArgs (Bentley.Internal.MicroStation.Elements.XAttribute xAttribute)
            {
                XAttribute = xAttribute;
            }

            public Bentley.Internal.MicroStation.Elements.XAttribute XAttribute { get; private set; }

            public ChangeTrackKind Change { get; set; }
        }

        public class UndoRedoFinishedEventArgs : EventArgs
        {
        }

        /// <summary>The argument of the selection-changed event: a change all at once, or the start or end of a batch.</summary>
        public class SelectionChangedEventArgs : EventArgs
        {
            public enum ActionKind
            {
                SelectionAllAtOnce = 1,
                SelectionFromBeginning = 2,
                SelectionToEnd = 3,
                PreAdd = 4,
            }

            /// <summary>A handler's answer to a PreAdd: Reject keeps the element out of the selection.</summary>
            public enum Response
            {
                Accept = 0,
                Reject = 1,
            }

            public SelectionChangedEventArgs (ActionKind action)
            {
                Action = action;
            }

            public ActionKind Action { get; private set; }

            /// <summary>The file position of the element a PreAdd is about.</summary>
            public uint FilePosition { get; set; }

            public Response ResponseCode { get; set; }
        }

        public delegate void UnloadingEventHandler (AddIn sender, UnloadingEventArgs eventArgs);
        public delegate void NewDesignFileEventHandler (AddIn sender, NewDesignFileEventArgs eventArgs);

        /// <summary>The argument of the event raised before a new design file is created: the file's name.</summary>
        public class BeforeNewDesignFileEventArgs : EventArgs
        {
            public string Name { get; set; }
        }

        public delegate void BeforeNewDesignFileEventHandler (AddIn sender, BeforeNewDesignFileEventArgs eventArgs);

        /// <summary>Raised before a new design file is created.</summary>
        public event BeforeNewDesignFileEventHandler BeforeNewDesignFileEvent;

        /// <summary>The argument of the save-as event: before or after the save, the new file's name.</summary>
        public class FileSaveAsEventArgs : EventArgs
        {
            public enum When
            {
                Before = 0,
                After = 1,
            }

            public When WhenCode { get; set; }

            public string NewFileName { get; set; }
        }

        public delegate void FileSaveAsEventHandler (AddIn sender, FileSaveAsEventArgs eventArgs);

        /// <summary>Raised around a save of the active design file under another name.</summary>
        public event FileSaveAsEventHandler FileSaveAsEvent;
        public delegate void ModelChangedEventHandler (AddIn sender, ModelChangedEventArgs eventArgs);
        public delegate void XAttributeUndoRedoEventHandler (AddIn sender, XAttributeUndoRedoEventArgs eventArgs);
        public delegate void UndoRedoFinishedEventHandler (AddIn sender, UndoRedoFinishedEventArgs eventArgs);
        public delegate void SelectionChangedEventHandler (AddIn sender, SelectionChangedEventArgs eventArgs);

        public event NewDesignFileEventHandler NewDesignFileEvent;
        public delegate void EventHandler (AddIn sender, EventArgs eventArgs);

        /// <summary>Raised when the host leaves the active design file (here: when it ends).</summary>
        public event EventHandler ExitDesignFileStateEvent;
        public event ModelChangedEventHandler ModelChangedEvent;
        public event XAttributeUndoRedoEventHandler XAttributeUndoRedoEvent;
        public event UndoRedoFinishedEventHandler UndoRedoFinishedEvent;
        public event SelectionChangedEventHandler SelectionChangedEvent;
        public delegate void UnloadedEventHandler (AddIn sender, UnloadedEventArgs eventArgs);

        public event UnloadingEventHandler UnloadingEvent;
        public event UnloadedEventHandler UnloadedEvent;

        /// <summary>The argument of the reload event: the host reloaded the add-in's session state.</summary>
        public class ReloadEventArgs : EventArgs
        {
        }

        public delegate void ReloadEventHandler (AddIn sender, ReloadEventArgs eventArgs);

        public event ReloadEventHandler ReloadEvent;

        /// <summary>The argument of the element-changed event: the element before (its model and reference) and after.</summary>
        public class ElementChangedEventArgs : EventArgs
        {
            public ChangeTrackKind Change { get; set; }

            /// <summary>The element after the change; null when it was deleted.</summary>
            public Bentley.Internal.MicroStation.Elements.Element NewElement { get; set; }

            /// <summary>The native model reference (DgnModelRef*) and element reference (IElementRef*) before the change.</summary>
            public IntPtr OldModelRef { get; set; }

            public IntPtr OldElementRef { get; set; }

            /// <summary>The native element descriptors (msElementDescr*) after and before the change.</summary>
            public IntPtr NewElemDescr { get; set; }

            public IntPtr OldElemDescr { get; set; }
        }

        /// <summary>The argument of the XAttribute-changed event: the XAttribute and what happened to it.</summary>
        public class XAttributeChangedEventArgs : EventArgs
        {
            public ChangeTrackKind Change { get; set; }

            public Bentley.Internal.MicroStation.Elements.XAttribute XAttribute { get; set; }
        }

        /// <summary>The argument of the selected-view-changed event: the user picked another view.</summary>
        public class SelectedViewChangeEventArgs : EventArgs
        {
        }

        /// <summary>The argument of the model-reference-destroyed event: the native model reference (DgnModelRef*).</summary>
        public class ModelRefDestroyedEventArgs : EventArgs
        {
            public IntPtr ModelRef { get; set; }
        }

        /// <summary>The argument of the dimension-style-changed event: which style and what happened to it.</summary>
        public class DimensionStyleChangeEventArgs : EventArgs
        {
            public enum StyleChangedTypes
            {
                Activate = 1,
                Modify = 2,
                Create = 3,
                Delete = 4,
            }

            public StyleChangedTypes ChangeType { get; set; }

            /// <summary>The style's id.</summary>
            public uint Style { get; set; }
        }

        public delegate void XAttributeChangedEventHandler (AddIn sender, XAttributeChangedEventArgs eventArgs);
        public delegate void SelectedViewChangeEventHandler (AddIn sender, SelectedViewChangeEventArgs eventArgs);
        public delegate void ModelRefDestroyedEventHandler (AddIn sender, ModelRefDestroyedEventArgs eventArgs);
        public delegate void DimensionStyleChangeEventHandler (AddIn sender, DimensionStyleChangeEventArgs eventArgs);

        public event XAttributeChangedEventHandler XAttributeChangedEvent;
        public event SelectedViewChangeEventHandler SelectedViewChangeEvent;
        public event ModelRefDestroyedEventHandler ModelRefDestroyedEvent;
        public event DimensionStyleChangeEventHandler DimensionStyleChangeEvent;

        /// <summary>What a change-tracked element change was.</summary>
        public enum ChangeTrackKind
        {
            Delete = 1,
            Add = 2,
            Modify = 3,
            Drop = 7,
        }

        public class ElementUndoRedoEventArgs : EventArgs
        {
            public ChangeTrackKind Change { get; set; }

            /// <summary>True on an undo, false on a redo.</summary>
            public bool IsUndo { get; set; }

            /// <summary>The element after the undo or redo; null when it is gone.</summary>
            public Bentley.Internal.MicroStation.Elements.Element NewElement { get; set; }

            /// <summary>The model (DgnModelRef*) and element (IElementRef*) before it; zero when there was none.</summary>
            public IntPtr OldModelRef { get; set; }

            public IntPtr OldElementRef { get; set; }

            /// <summary>The element descriptors (msElementDescr*) after and before a drop; zero otherwise.</summary>
            public IntPtr NewElemDescr { get; set; }

            public IntPtr OldElemDescr { get; set; }
        }

        public class CompressDesignFileEventArgs : EventArgs
        {
            public enum When
            {
                Before = 0,
                After = 1,
            }

            /// <summary>Whether the compress is about to happen or has happened.</summary>
            public When WhenCode { get; set; }
        }

        public class TextStyleChangeEventArgs : EventArgs
        {
        }

        /// <summary>The argument of the file-save event: before or after the save, whether it carries changes, the master file.</summary>
        public class FileSaveEventArgs : EventArgs
        {
            public enum When
            {
                Before = 0,
                After = 1,
            }

            public enum Changes
            {
                Unchanged = 0,
                Changed = 1,
            }

            /// <summary>Why the file is saved.</summary>
            public enum Reason
            {
                None = 0,
                Save = 1,
                Save_As = 2,
                SaveSettings = 3,
                CreateCopy = 4,
                SaveBeforeDocumentClosed = 5,
                SaveBeforeIndirectDocumentClosed = 6,
                PrintSave = 7,
                Rename = 8,
                AutoSave = 9,
            }

            public Reason ReasonCode { get; set; }

            public When WhenCode { get; set; }

            public Changes ChangesCode { get; set; }

            public string MasterFileName { get; set; }
        }

        public delegate void FileSaveEventHandler (AddIn sender, FileSaveEventArgs eventArgs);

        /// <summary>Raised around a save of the active design file (FILEDESIGN).</summary>
        public event FileSaveEventHandler FileSaveEvent;

        /// <summary>Raises the model-changed event of every loaded add-in.</summary>
        internal static void RaiseModelChanged (ModelChangedEventArgs.ChangeType change, Bentley.Internal.MicroStation.ModelReference model)
        {
            foreach (AddIn addIn in Bentley.Internal.MicroStation.HostSession.LoadedAddIns)
                addIn.ModelChangedEvent?.Invoke (addIn, new ModelChangedEventArgs (change) { ModelReference = model });
        }

        /// <summary>Raises the element-changed event of every loaded add-in: the element after the change (the element before it: its
        /// model and its id as element reference).</summary>
        internal static void RaiseElementChanged (ChangeTrackKind change, Bentley.Internal.MicroStation.Elements.Element element)
        {
            foreach (AddIn addIn in Bentley.Internal.MicroStation.HostSession.LoadedAddIns)
                addIn.ElementChangedEvent?.Invoke (addIn, new ElementChangedEventArgs { Change = change, NewElement = ChangeTrackKind.Delete == change ? null : element, OldModelRef = element.ModelRef, OldElementRef = element.ElemRef });
        }

        /// <summary>Raises the file-save event of every loaded add-in.</summary>
        internal static void RaiseFileSave (FileSaveEventArgs.When whenCode, string masterFileName)
        {
            foreach (AddIn addIn in Bentley.Internal.MicroStation.HostSession.LoadedAddIns)
                addIn.FileSaveEvent?.Invoke (addIn, new FileSaveEventArgs { WhenCode = whenCode, MasterFileName = masterFileName, ReasonCode = FileSaveEventArgs.Reason.Save });
        }

        public delegate void CompressDesignFileEventHandler (AddIn sender, CompressDesignFileEventArgs eventArgs);
        public delegate void TextStyleChangeEventHandler (AddIn sender, TextStyleChangeEventArgs eventArgs);

        /// <summary>Raised after the design file is compressed (element references change).</summary>
        public event CompressDesignFileEventHandler CompressDesignFileEvent;

        /// <summary>Raised when a text style is added, changed or deleted.</summary>
        public event TextStyleChangeEventHandler TextStyleChangedEvent;

        public class ReferenceAttachedEventArgs : EventArgs
        {
            public enum AttachCause { Real = 0, Undo = 1, Redo = 2 }

            public AttachCause Cause { get; set; }

            /// <summary>The attachment that was attached.</summary>
            public Bentley.Internal.MicroStation.ReferenceAttachment ReferenceAttachment { get; set; }
        }

        public class ReferenceDetachedEventArgs : EventArgs
        {
            public enum DetachCause { Real = 0, Undo = 1, Redo = 2 }

            public DetachCause Cause { get; set; }

            /// <summary>The attachment that was detached.</summary>
            public Bentley.Internal.MicroStation.ReferenceAttachment ReferenceAttachment { get; set; }
        }

        public class ReferenceModifiedEventArgs : EventArgs
        {
            /// <summary>The attachment that was modified.</summary>
            public Bentley.Internal.MicroStation.ReferenceAttachment ReferenceAttachment { get; set; }
        }

        public class LevelChangeEventArgs : EventArgs
        {
        }

        public class DgnCacheUnloadingEventArgs : EventArgs
        {
        }

        public delegate void ElementChangedEventHandler (AddIn sender, ElementChangedEventArgs eventArgs);
        public delegate void ElementUndoRedoEventHandler (AddIn sender, ElementUndoRedoEventArgs eventArgs);
        public delegate void ReferenceAttachedEventHandler (AddIn sender, ReferenceAttachedEventArgs eventArgs);
        public delegate void ReferenceDetachedEventHandler (AddIn sender, ReferenceDetachedEventArgs eventArgs);
        public delegate void ReferenceModifiedEventHandler (AddIn sender, ReferenceModifiedEventArgs eventArgs);
        public delegate void LevelChangeEventHandler (AddIn sender, LevelChangeEventArgs eventArgs);
        public delegate void DgnCacheUnloadingEventHandler (AddIn sender, DgnCacheUnloadingEventArgs eventArgs);

        public event ElementChangedEventHandler ElementChangedEvent;
        public event ElementUndoRedoEventHandler ElementUndoRedoEvent;
        public event ReferenceAttachedEventHandler ReferenceAttachedEvent;
        public event ReferenceDetachedEventHandler ReferenceDetachedEvent;
        public event ReferenceModifiedEventHandler ReferenceModifiedEvent;
        public event LevelChangeEventHandler LevelChangeEvent;
        public event DgnCacheUnloadingEventHandler DgnCacheUnloadingEvent;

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
        /// the one the host assigns). Returns 0, the host's success status.
        /// </summary>
        public static int Load (string[] commandLine, IntPtr mdlDesc)
        {
            Bentley.Internal.MicroStation.HostSession.LoadAddIn (System.Reflection.Assembly.GetCallingAssembly ().Location);
            return 0;
        }

        internal int InvokeRun (string[] commandLine)
        {
            return Run (commandLine);
        }

        /// <summary>Raises the selection-changed event of every loaded add-in (the selection set changed).</summary>
        internal static void RaiseSelectionChanged (SelectionChangedEventArgs.ActionKind action)
        {
            foreach (AddIn addIn in Bentley.Internal.MicroStation.HostSession.LoadedAddIns)
                addIn.SelectionChangedEvent?.Invoke (addIn, new SelectionChangedEventArgs (action));
        }

        /// <summary>Asks every loaded add-in before the element at the file position joins the selection; false when one rejects it.</summary>
        internal static bool RaisePreAdd (uint filePosition)
        {
            foreach (AddIn addIn in Bentley.Internal.MicroStation.HostSession.LoadedAddIns)
            {
                SelectionChangedEventArgs args = new SelectionChangedEventArgs (SelectionChangedEventArgs.ActionKind.PreAdd) { FilePosition = filePosition };
                addIn.SelectionChangedEvent?.Invoke (addIn, args);
                if (SelectionChangedEventArgs.Response.Reject == args.ResponseCode)
                    return false;
            }
            return true;
        }

        /// <summary>Raises the design-file event of every loaded add-in (a design file closes or opens).</summary>
        internal static void RaiseNewDesignFile (string name, NewDesignFileEventArgs.When whenCode)
        {
            foreach (AddIn addIn in Bentley.Internal.MicroStation.HostSession.LoadedAddIns)
                addIn.NewDesignFileEvent?.Invoke (addIn, new NewDesignFileEventArgs (name, whenCode));
        }

        /// <summary>Raises the exit-design-file event of every loaded add-in (the host leaves the file).</summary>
        internal static void RaiseExitDesignFileState ()
        {
            foreach (AddIn addIn in Bentley.Internal.MicroStation.HostSession.LoadedAddIns)
                addIn.ExitDesignFileStateEvent?.Invoke (addIn, EventArgs.Empty);
        }

        /// <summary>True when an add-in of that task id is loaded.</summary>
        public static bool IsAddInLoaded (string mdlTaskID)
        {
            return Bentley.Internal.MicroStation.HostSession.IsAddInLoaded (mdlTaskID);
        }

        /// <summary>Loads the add-in assembly of that name (beside the host) unless its task is loaded; false when it is not there.</summary>
        public static bool LoadLibraryAddIn (string assemblyName, string mdlTaskID, string domainName, string commandLine)
        {
            if (IsAddInLoaded (mdlTaskID))
                return true;
            string path = System.IO.Path.Combine (System.IO.Path.GetDirectoryName (typeof (AddIn).Assembly.Location), assemblyName + ".dll");
            if (!System.IO.File.Exists (path))
                return false;
            Bentley.Internal.MicroStation.HostSession.LoadAddIn (path);
            return true;
        }

        /// <summary>
        /// Loads the assemblies the configuration variable lists (separated by ';', relative names beside the host)
        /// and creates each of their classes marked with the attribute; returns how many assemblies loaded. A failure
        /// is printed when reportErrors is set, else skipped.
        /// </summary>
        public static int LoadAssemblyListByConfigVar (string configVariable, string mdlTaskID, Type instanceOnLoadAttribute, bool reportErrors, object reserved)
        {
            string list = Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar (configVariable);
            if (string.IsNullOrEmpty (list))
                return 0;
            int loaded = 0;
            string baseDir = System.IO.Path.GetDirectoryName (typeof (AddIn).Assembly.Location);
            foreach (string entry in list.Split (new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = entry.Trim ();
                try
                {
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom (System.IO.Path.IsPathRooted (name) ? name : System.IO.Path.Combine (baseDir, name));
                    foreach (Type type in assembly.GetTypes ())
                    {
                        if (!type.IsAbstract && type.IsDefined (instanceOnLoadAttribute, false))
                            Activator.CreateInstance (type, true);
                    }
                    loaded++;
                }
                catch (Exception ex)
                {
                    if (reportErrors)
                        HostMessageCenter.ShowErrorMessage (mdlTaskID + ": cannot load " + name, ex.Message, false);
                }
            }
            return loaded;
        }

        internal void Unload ()
        {
            OnUnloading (new UnloadingEventArgs ());
            OnUnloaded (new UnloadedEventArgs ());
            Dispose ();
        }
    }
}
