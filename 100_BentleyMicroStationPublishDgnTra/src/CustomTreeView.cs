using System.Windows.Forms;

namespace Bentley.MicroStation.PublishDgn.TransformationControls
    {
    /// <summary>
    /// The schema tree: a TreeView that takes a double click on a node as two single clicks, so a double
    /// click on a check box toggles it twice with both checks raised (a plain TreeView flips it without raising them).
    /// </summary>
    public class CustomTreeView : TreeView
        {
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int WM_LBUTTONDOWN = 0x0201;

        protected override void WndProc (ref Message m)
            {
            if (m.Msg == WM_LBUTTONDBLCLK)
                m.Msg = WM_LBUTTONDOWN;
            base.WndProc (ref m);
            }
        }
    }
