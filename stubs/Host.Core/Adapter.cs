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

        public string HelpNamespace { get; private set; }

        public string HelpTag { get; private set; }

        /// <summary>The owner whose lifetime the form follows (the add-in that shows it).</summary>
        public IMatchLifetime LifetimeOwner { get; private set; }

        /// <summary>Registers the form as a top-level window of the host, tied to the owner's lifetime.</summary>
        public void AttachAsTopLevelForm (IMatchLifetime owner, bool restoreSizeAndPosition, string windowName)
        {
            LifetimeOwner = owner;
            if (!string.IsNullOrEmpty (windowName))
                Name = windowName;
            StartPosition = FormStartPosition.CenterScreen;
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
        }

        protected override void OnFormClosed (FormClosedEventArgs e)
        {
            base.OnFormClosed (e);
            OnHostDestroyed ();
        }

        public void SetHelpInfo (string helpNamespace, string helpTag)
        {
            HelpNamespace = helpNamespace;
            HelpTag = helpTag;
        }
    }
}
