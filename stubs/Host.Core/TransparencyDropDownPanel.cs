// Stand-in for the host program's WinForms controls: the drop-down of transparency percentages 0 to 100.
using System.Linq;

namespace Bentley.MicroStation.WinForms.Controls
{
    public class TransparencyDropDownPanel : ValueDropDownPanel
    {
        public TransparencyDropDownPanel () : base (Enumerable.Range (0, 101).Cast<object> ().ToArray (), Enumerable.Range (0, 101).Select (t => t + "%").ToArray ())
        {
        }

        public int SelectedValue
        {
            get { return null == SelectedObject ? 0 : (int)SelectedObject; }
            set { SelectedObject = value; }
        }
    }
}
