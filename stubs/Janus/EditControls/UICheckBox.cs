// Stand-in for the Janus controls: a check box, on a CheckBox.
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
    public class UICheckBox : CheckBox
    {
        public OfficeColorScheme OfficeColorScheme { get; set; }

        public VisualStyle VisualStyle { get; set; }

        /// <summary>Where the text sits up and down: near is the top.</summary>
        public TextAlignment TextVerticalAlignment
        {
            get { return System.Drawing.ContentAlignment.TopLeft == TextAlign ? TextAlignment.Near : System.Drawing.ContentAlignment.BottomLeft == TextAlign ? TextAlignment.Far : TextAlignment.Center; }
            set { TextAlign = TextAlignment.Near == value ? System.Drawing.ContentAlignment.TopLeft : TextAlignment.Far == value ? System.Drawing.ContentAlignment.BottomLeft : System.Drawing.ContentAlignment.MiddleLeft; }
        }
    }
}
