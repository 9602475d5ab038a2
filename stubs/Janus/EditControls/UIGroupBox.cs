// Stand-in for the Janus controls: a captioned group frame, on a GroupBox.
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
    public class UIGroupBox : GroupBox, System.ComponentModel.ISupportInitialize
    {
        // The designer brackets its settings with these; the frame applies each setting as it is made.
        public void BeginInit() { }

        public void EndInit() { }

        public OfficeColorScheme OfficeColorScheme { get; set; }

        public Color OfficeCustomColor { get; set; }

        public Janus.Windows.UI.Dock.PanelVisualStyle VisualStyle { get; set; }

        public FrameStyle FrameStyle { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public Color BorderColor { get; set; }

        public UIFormatStyle FormatStyle { get; } = new UIFormatStyle ();

        public int TextOffset { get; set; }
    }
}
