// Stand-in for the Janus controls: a push button, on a Button.
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
    public class UIButton : Button
    {
        private System.Drawing.Icon icon;

        // The icon is shown as the button's image.
        public System.Drawing.Icon Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                Image = value == null ? null : value.ToBitmap ();
            }
        }

        public OfficeColorScheme OfficeColorScheme { get; set; }

        // DropDown/Split buttons open their ContextMenuStrip when their owner shows it; the style is kept.
        public ButtonStyle ButtonStyle { get; set; }

        public VisualStyle VisualStyle { get; set; }
    }
}
