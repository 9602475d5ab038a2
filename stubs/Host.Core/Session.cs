// Stand-in for the host program: the session: typed keyins and queued commands. A queued command runs the handler
// registered for its number (the host's command table).
using System;
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation
{
    public class Session
    {
        private static readonly Session s_instance = new Session ();
        private readonly Dictionary<int, Action<string>> m_commandHandlers = new Dictionary<int, Action<string>> ();

        public static Session Instance
        {
            get { return s_instance; }
        }

        /// <summary>The workspaces the configuration names: the user's (_USTN_USERNAME), the project's (_USTN_PROJECTNAME), the interface's (_USTN_USERINTNAME).</summary>
        public static string[] GetWorkspaceList (bool users, bool projects, bool interfaces)
        {
            List<string> names = new List<string> ();
            foreach (KeyValuePair<bool, string> wanted in new[] { new KeyValuePair<bool, string> (users, "_USTN_USERNAME"), new KeyValuePair<bool, string> (projects, "_USTN_PROJECTNAME"), new KeyValuePair<bool, string> (interfaces, "_USTN_USERINTNAME") })
            {
                string name = wanted.Key ? Interop.MdlConfigVar.GetExpandedConfigVar (wanted.Value) : null;
                if (!string.IsNullOrEmpty (name))
                    names.Add (name);
            }
            return names.ToArray ();
        }

        /// <summary>The product the host runs as (mdlVersion_getProductID's value).</summary>
        public enum ProductID
        {
            MicroStation = 0,
            PowerDraft = 1,
            BentleyView = 2,
            PowerMap = 3,
        }

        private string m_activeFileName;

        /// <summary>The active design file, kept in memory: Untitled.dgn in the current folder until another is named.</summary>
        public string GetActiveFileName ()
        {
            if (null == m_activeFileName)
                m_activeFileName = System.IO.Path.Combine (System.IO.Directory.GetCurrentDirectory (), "Untitled.dgn");
            return m_activeFileName;
        }

        /// <summary>Makes the named file the active design file (the host's RD= keyin).</summary>
        internal void SetActiveFileName (string fileName)
        {
            m_activeFileName = fileName;
            NativeDocumentManager.DesignFileOpened (fileName);
        }

        /// <summary>The master file: the active design file (the stand-in opens no other).</summary>
        public string GetMasterFileName ()
        {
            return GetActiveFileName ();
        }

        /// <summary>True when windows can be shown (a display is there).</summary>
        public bool IsGraphicsInitialized
        {
            get { return System.Environment.OSVersion.Platform == System.PlatformID.Win32NT || !string.IsNullOrEmpty (System.Environment.GetEnvironmentVariable ("DISPLAY")); }
        }

        /// <summary>Whether the active model may not be changed.</summary>
        public bool IsActiveModelReadOnly ()
        {
            ModelReference model = ModelReference.Active;
            return null != model && model.IsReadOnly;
        }

        /// <summary>The active model's native reference (its handle).</summary>
        public unsafe Bentley.Ustn.DgnModelRef* GetActiveDgnModelRef ()
        {
            return (Bentley.Ustn.DgnModelRef*) ModelReference.Active.Handle;
        }

        /// <summary>The active design file's native pointer (the active model's handle).</summary>
        public unsafe Bentley.DgnFile* GetActiveDgnFile ()
        {
            return (Bentley.DgnFile*) ModelReference.Active.MSDgnFileIntPtr;
        }

        /// <summary>Size of the icons on tool bars, in pixels.</summary>
        public int PreferredIconWidth
        {
            get { return 16; }
        }

        public int PreferredIconHeight
        {
            get { return 16; }
        }

        /// <summary>Size of the tool icons in task navigation dialogs, in pixels (MS_TASKICONSIZE, else 24).</summary>
        public int PreferredTaskIconWidth
        {
            get { return TaskIconSize (); }
        }

        public int PreferredTaskIconHeight
        {
            get { return TaskIconSize (); }
        }

        private static int TaskIconSize ()
        {
            int size;
            return int.TryParse (Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar ("MS_TASKICONSIZE"), out size) && size > 0 ? size : 24;
        }

        /// <summary>Whether task navigation dialogs show their navigation tool bar (MS_TASKNAVSHOWTOOLS other than 0; on by default).</summary>
        public bool ShowNavToolsInTaskNavDialog
        {
            get { return "0" != Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar ("MS_TASKNAVSHOWTOOLS"); }
        }

        /// <summary>Whether task navigation dialogs show the main task group (MS_TASKNAVSHOWMAIN other than 0; on by default).</summary>
        public bool ShowMainInTaskNavigation
        {
            get { return "0" != Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar ("MS_TASKNAVSHOWMAIN"); }
        }

        /// <summary>The host's product code; the stand-in host is product 0.</summary>
        public int Product
        {
            get { return 0; }
        }

        public void Keyin (string keyin)
        {
            HostSession.ProcessKeyin (keyin);
        }

        /// <summary>Queues a keyin as if typed; the stand-in runs it at once.</summary>
        public void EnqueueKeyin (string keyin)
        {
            HostSession.ProcessKeyin (keyin);
        }

        /// <summary>Where a queued keyin goes in the input queue.</summary>
        public enum InputQueuePosition
        {
            Front = 0,
            Back = 1,
            FRONT = Front,
        }

        /// <summary>Who a queued keyin comes from.</summary>
        public enum InputSource
        {
            Unknown = 0,
            AddIn = 1,
            Other = 2,
            /// <summary>A browse button of a dialog.</summary>
            vAdvancedBrowse = 3,
            REALITY_MODELING_MANAGER = 4,
        }

        /// <summary>The sources a keyin is sent from, cast to InputSource by callers.</summary>
        public enum KeyinSource
        {
            Unknown = 0,
            Application = 1,
            Command = 2,
        }

        /// <summary>Queues a keyin from a source; the stand-in runs it at once.</summary>
        public void EnqueueKeyinFrom (string keyin, InputSource source)
        {
            HostSession.ProcessKeyin (keyin);
        }

        /// <summary>Queues a keyin with the host's queue options; the stand-in runs it at once, front or back alike.</summary>
        public void EnqueueKeyinFromExtended (string keyin, bool fromUser, InputQueuePosition position, string taskId, InputSource source, bool doImmediate, bool notUndoable)
        {
            HostSession.ProcessKeyin (keyin);
        }

        /// <summary>Registers what a command number runs; the unparsed text is its argument.</summary>
        public void AddCommandHandler (int commandNumber, Action<string> handler)
        {
            m_commandHandlers[commandNumber] = handler;
        }

        /// <summary>The unsigned form of a command number, as the host's command tables hold it.</summary>
        public bool EnqueueCmd (uint commandNumber, string taskId, string unparsed, bool fromUser)
        {
            return EnqueueCmd (unchecked ((int)commandNumber), taskId, unparsed, fromUser);
        }

        /// <summary>The name the undo steps of the current command take; null: the command's own.</summary>
        public string CurrentCommandName { get; private set; }

        public void SetCurrentCommandName (string name)
        {
            CurrentCommandName = name;
        }

        public void RestartCurrentCommand ()
        {
            new Bentley.Interop.MicroStationDGN.CommandState ().RestartPrimitive ();
        }

        /// <summary>Ends the undo step so far: the changes made under the current command name become one step.</summary>
        public void SetUndoMark ()
        {
            UndoMark mark = new UndoMark (CurrentCommandName, false);
            mark.Modified = null != CurrentCommandName;
            mark.Clear ();
        }

        /// <summary>Updates the elements that depend on changed ones; the stand-in's elements have no dependents.</summary>
        public void ProcessDependencies ()
        {
        }

        /// <summary>Runs the command of that number with its unparsed text; false when no handler takes the number.</summary>
        public bool EnqueueCmd (int commandNumber, string taskId, string unparsed, bool fromUser)
        {
            Action<string> handler;
            if (!m_commandHandlers.TryGetValue (commandNumber, out handler))
            {
                Bentley.MicroStation.AddIn.HostMessageCenter.ShowErrorMessage ("Unknown command " + commandNumber + " of " + taskId, null, false);
                return false;
            }
            handler (unparsed);
            return true;
        }
    }
}
