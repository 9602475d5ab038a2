// Stand-in for the EC framework: the browser of a repository's trees; a blank panel with the options its hosts set.
using System.Windows.Forms;

namespace Bentley.EC.Controls
{
    public class ECBrowserControl : UserControl
    {
        public bool ActivateFirstTreeOnLoad { get; set; }

        public bool IsNewTreeCreationEnabled { get; set; }

        public bool IsRepositoryOptionsChangingEnabled { get; set; }

        public bool IsTreeDeletionEnabled { get; set; }

        public bool IsTreeSavingEnabled { get; set; }
    }
}
