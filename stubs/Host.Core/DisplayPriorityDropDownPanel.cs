// Stand-in for the host program's WinForms controls: the drop-down of display priorities -500 to 500.
using System.Linq;

namespace Bentley.MicroStation.WinForms.Controls
{
    public class DisplayPriorityDropDownPanel : ValueDropDownPanel
    {
        public DisplayPriorityDropDownPanel () : base (Enumerable.Range (-500, 1001).Cast<object> ().ToArray (), Enumerable.Range (-500, 1001).Select (p => p.ToString ()).ToArray ())
        {
        }

        public int SelectedValue
        {
            get { return null == SelectedObject ? 0 : (int)SelectedObject; }
            set { SelectedObject = value; }
        }
    }
}
