// Stand-in for the Janus tab control: the look of the tabs (kept, not drawn).
using System.Drawing;

namespace Janus.Windows.UI.Tab
{
    public class TabsStateStyles
    {
        public TabsStateStyles()
        {
            FormatStyle = new TabFormatStyle();
            SelectedFormatStyle = new TabFormatStyle();
        }

        public TabFormatStyle FormatStyle { get; private set; }

        public TabFormatStyle SelectedFormatStyle { get; private set; }
    }

    public class TabFormatStyle
    {
        public Color BackColor { get; set; }
    }
}
