// Stand-in for the UI control library: a tool strip of tool buttons that can take a click while its window is not
// active.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class ToolBoxToolStrip : ToolStrip
    {
        /// <summary>A click on the strip of an inactive window acts at once instead of only activating the window.</summary>
        public bool AllowClickThrough { get; set; }

        public ToolBoxToolStrip ()
        {
            SetDefaultPropertyValues ();
        }

        /// <summary>The look of a tool box strip: no grip, the professional renderer; derived strips may change it.</summary>
        protected virtual void SetDefaultPropertyValues ()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            Renderer = BentleyToolStripProfessionalRenderer.SharedInstance;
        }
    }
}
