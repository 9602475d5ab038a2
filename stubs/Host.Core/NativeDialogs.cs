// Stand-in for the host program: dialogs that native code opens by id (mdlDialog_open) shown as top-level WinForms
// windows; each opening and closing is printed.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bentley.Internal.MicroStation
{
    public static class NativeDialogs
    {
        private delegate void DialogHook (int dialogId, int open);

        private static readonly DialogHook s_hook = OnDialog;
        private static readonly Dictionary<int, Form> s_windows = new Dictionary<int, Form> ();

        [DllImport ("ustation")]
        private static extern void standin_setDialogHook (DialogHook hook);

        /// <summary>Lets the native dialogs show as windows; done once by each part that opens dialogs by id.</summary>
        public static void Install ()
        {
            standin_setDialogHook (s_hook);
        }

        /// <summary>True while the window of the dialog is shown.</summary>
        public static bool IsOpen (int dialogId)
        {
            return s_windows.ContainsKey (dialogId);
        }

        private static void OnDialog (int dialogId, int open)
        {
            Form window;
            if (0 != open)
            {
                if (s_windows.ContainsKey (dialogId))
                    return;
                window = new Form { Text = "Dialog " + dialogId, Name = "Dialog" + dialogId };
                s_windows[dialogId] = window;
                window.Show ();
                Console.Out.WriteLine ("Dialog " + dialogId + " opened");
            }
            else if (s_windows.TryGetValue (dialogId, out window))
            {
                s_windows.Remove (dialogId);
                window.Close ();
                Console.Out.WriteLine ("Dialog " + dialogId + " closed");
            }
        }
    }
}
