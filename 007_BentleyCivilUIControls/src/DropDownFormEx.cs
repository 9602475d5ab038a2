/*
 * Subclasses Popup with a control-wrapping constructor and no added behavior.
 */
using System.Windows.Forms;

namespace Bentley.Civil.UI.Controls
{
    class DropDownFormEx : Popup
    {
        public DropDownFormEx(Control control)
            : base(control)
        {
        }
    }
}
