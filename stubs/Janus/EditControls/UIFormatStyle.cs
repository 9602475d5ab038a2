// Stand-in for the Janus controls: the appearance overrides of a combo item or group box.
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
    public class UIFormatStyle
    {
        public int Alpha { get; set; }

        public TriState FontBold { get; set; }
    }
}
