// Stand-in for the host program's WinForms controls: the drop-down list of line weights 0 to 31.
using System.Linq;
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.WinForms.Controls
{
    public class LineWeightDropDownPanel : ValueDropDownPanel
    {
        public LineWeightDropDownPanel () : base (Enumerable.Range (0, (int)Weight.MaximumLineWeights + 1).Cast<object> ().ToArray (), Enumerable.Range (0, (int)Weight.MaximumLineWeights + 1).Select (w => w.ToString ()).ToArray ())
        {
        }

        public int SelectedValue
        {
            get { return null == SelectedObject ? 0 : (int)SelectedObject; }
            set { SelectedObject = value; }
        }
    }
}
