// Stand-in for the host program: the WinForms form that the host docks or shows as one of its own windows. Here it
// is a plain top-level form.
using System.Windows.Forms;
using Bentley.ResourceManagement;

namespace Bentley.MicroStation.WinForms
{
    public class Adapter : Form
    {
        /// <summary>A modal form is shown with ShowDialog.</summary>
        public bool Modal { get; set; }

        private System.IntPtr m_msWindow;

        /// <summary>The form's host window: a block of 512 bytes the host keeps for it, the form's handle at offset 12.</summary>
        public System.IntPtr MSWindowPtr
        {
            get
            {
                if (System.IntPtr.Zero == m_msWindow)
                {
                    m_msWindow = System.Runtime.InteropServices.Marshal.AllocHGlobal (512);
                    System.Runtime.InteropServices.Marshal.Copy (new byte[512], 0, m_msWindow, 512);
                }
                System.Runtime.InteropServices.Marshal.WriteInt32 (m_msWindow, 12, Handle.ToInt32 ());
                return m_msWindow;
            }
        }

        /// <summary>A handle made again (the form docked or floated) is kept in the host window.</summary>
        protected override void OnHandleCreated (System.EventArgs e)
        {
            base.OnHandleCreated (e);
            if (System.IntPtr.Zero != m_msWindow)
                System.Runtime.InteropServices.Marshal.WriteInt32 (m_msWindow, 12, Handle.ToInt32 ());
        }

        /// <summary>True while the form is docked in the host's docking system.</summary>
        public bool NETDocked { get; set; }

        /// <summary>True when the form may dock in the host's docking system.</summary>
        public bool NETDockable { get; set; }

        /// <summary>Whether the host keeps the form where it is put rather than placing it.</summary>
        public bool AbsolutePosition { get; set; }

        public string HelpNamespace { get; private set; }

        public string HelpTag { get; private set; }

        /// <summary>The owner whose lifetime the form follows (the add-in that shows it).</summary>
        public IMatchLifetime LifetimeOwner { get; private set; }

        /// <summary>Registers the form as a top-level window of the host, under its own name.</summary>
        private static readonly System.Collections.Generic.HashSet<string> s_loadedWindowNames = new System.Collections.Generic.HashSet<string> ();

        /// <summary>True until a top-level form of the name has been attached in this session.</summary>
        public static bool IsFirstLoad (string windowName)
        {
            return !s_loadedWindowNames.Contains (windowName);
        }

        public void AttachAsTopLevelForm (IMatchLifetime owner, bool restoreSizeAndPosition)
        {
            AttachAsTopLevelForm (owner, restoreSizeAndPosition, null);
        }

        /// <summary>Registers the form as a top-level window of the host, tied to the owner's lifetime.</summary>
        public void AttachAsTopLevelForm (IMatchLifetime owner, bool restoreSizeAndPosition, string windowName)
        {
            LifetimeOwner = owner;
            if (!string.IsNullOrEmpty (windowName))
            {
                Name = windowName;
                s_loadedWindowNames.Add (windowName);
            }
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>Registers the form as a popup window of the host: a top-level window that closes with its owner, shown where the mouse is.</summary>
        public void AttachToPopupWindow (IMatchLifetime owner)
        {
            LifetimeOwner = owner;
            StartPosition = FormStartPosition.Manual;
            Location = Cursor.Position;
        }

        /// <summary>Shows the form as the host's tool settings window (here a top-level form), tied to the owner's lifetime.</summary>
        public void AttachToToolSettings (IMatchLifetime owner)
        {
            AttachAsTopLevelForm (owner, false, null);
            Show ();
        }

        /// <summary>Takes the form out of the tool settings window: it closes.</summary>
        public void DetachFromToolSettings ()
        {
            DetachFromMicroStation ();
            Close ();
        }

        /// <summary>Ends the form's registration as a window of the host.</summary>
        public void DetachFromMicroStation ()
        {
            LifetimeOwner = null;
        }

        /// <summary>Shows a minimized form again at its size and position.</summary>
        public void Restore ()
        {
            WindowState = FormWindowState.Normal;
            Show ();
        }

        /// <summary>Called when the host's window of the form goes away (here: the form closed).</summary>
        public virtual void OnHostDestroyed ()
        {
            OnHostDestroyedEvent?.Invoke (this, System.EventArgs.Empty);
        }

        protected override void OnFormClosed (FormClosedEventArgs e)
        {
            base.OnFormClosed (e);
            OnHostDestroyed ();
        }

        /// <summary>The host's icon size for tool icons (its user preference: 24 pixels).</summary>
        public System.Drawing.Size CommonIconSize
        {
            get { return new System.Drawing.Size (24, 24); }
        }

        /// <summary>The host's size for a docked bar (its dock height).</summary>
        public System.Drawing.Size CommonDockSize
        {
            get { return new System.Drawing.Size (200, 30); }
        }

        /// <summary>True when the host sizes the form's window from the form.</summary>
        public bool UseHostSize { get; set; }

        /// <summary>True when the host reopens the form at its next start with AutoOpenKeyin.</summary>
        public bool AutoOpen { get; set; }

        /// <summary>Name of the host icon the window shows when docked.</summary>
        public string IconName { get; set; }

        public string AutoOpenKeyin { get; set; }

        /// <summary>Raised when the host's window of the form goes away.</summary>
        public event System.EventHandler OnHostDestroyedEvent;

        /// <summary>Registers the form as a dockable window of the host (here a top-level form), tied to the owner's lifetime.</summary>
        public void AttachAsGuiDockable (IMatchLifetime owner, string windowName)
        {
            AttachAsTopLevelForm (owner, false, windowName);
            NETDockable = true;
        }

        /// <summary>Ends the form's registration as a dockable window of the host.</summary>
        public void DetachGuiDockable ()
        {
            DetachFromMicroStation ();
            NETDockable = false;
        }

        /// <summary>Called when the host resizes the form's window.</summary>
        protected virtual void OnHostResize ()
        {
        }

        /// <summary>Called when the host has updated the form's window after a resize.</summary>
        protected virtual void OnHostUpdate ()
        {
        }

        protected override void OnResize (System.EventArgs e)
        {
            OnHostResize ();
            base.OnResize (e);
            OnHostUpdate ();
        }

        /// <summary>The form opens at this screen point.</summary>
        public void SetLocation (System.Drawing.Point location)
        {
            StartPosition = FormStartPosition.Manual;
            Location = location;
        }

        public void SetHelpInfo (string helpNamespace, string helpTag)
        {
            HelpNamespace = helpNamespace;
            HelpTag = helpTag;
        }
    }
}
