// Stand-in for the Janus controls: a radio button, on a RadioButton.
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
    public class UIRadioButton : RadioButton
    {
        public OfficeColorScheme OfficeColorScheme { get; set; }

        public VisualStyle VisualStyle { get; set; }
    }
}
