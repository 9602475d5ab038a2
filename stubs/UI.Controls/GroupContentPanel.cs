// Stand-in for the UI control library: the panel of a group panel that holds its controls.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class GroupContentPanel : Panel
    {
        public GroupContentPanel ()
        {
        }

        public GroupContentPanel (GroupPanel parentGroupPanel)
        {
            ParentGroupPanel = parentGroupPanel;
        }

        /// <summary>The group panel this content panel belongs to (null when made on its own).</summary>
        public GroupPanel ParentGroupPanel { get; private set; }

        /// <summary>Whether the group's colours are passed on to the controls in it.</summary>
        public bool RecolorChildren { get; set; } = true;
    }
}
