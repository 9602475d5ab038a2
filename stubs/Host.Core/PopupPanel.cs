// Stand-in for the host program's WinForms controls: a panel shown as a pop-up (a drop-down of the property pane).
using System.Windows.Forms;

namespace Bentley.MicroStation.WinForms.Controls
{
    public class PopupPanel : UserControl
    {
    }
}
