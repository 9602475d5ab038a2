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

        public void SetHelpInfo (string helpNamespace, string helpTag)
        {
            HelpNamespace = helpNamespace;
            HelpTag = helpTag;
        }
    }
}
