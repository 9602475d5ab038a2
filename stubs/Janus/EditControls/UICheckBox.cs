// Stand-in for the Janus controls: a check box, on a CheckBox.
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
    public class UICheckBox : CheckBox
    {
        public OfficeColorScheme OfficeColorScheme { get; set; }

        public VisualStyle VisualStyle { get; set; }
    }
}
