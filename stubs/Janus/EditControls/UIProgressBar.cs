// Stand-in for the Janus controls: a progress bar, on a ProgressBar.
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
    public class UIProgressBar : ProgressBar
    {
        public OfficeColorScheme OfficeColorScheme { get; set; }

        public VisualStyle VisualStyle { get; set; }

        public bool ShowPercentage { get; set; }

        public Janus.Windows.UI.BorderStyle BorderStyle { get; set; }
    }
}
