// Stand-in for the UI control library: the panel of a group panel that holds its controls.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class GroupContentPanel : Panel
    {
        /// <summary>Whether the group's colours are passed on to the controls in it.</summary>
        public bool RecolorChildren { get; set; } = true;
    }
}
