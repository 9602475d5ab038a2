// Stand-in for the design-explorer framework: a control placed on a form the form manager keeps.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class GuiControl
    {
        public Control WinformsControl { get; set; }
    }
}
