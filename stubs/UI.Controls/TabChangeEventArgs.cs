// Stand-in for the UI control library: the tab a TabCtl selected.
using System;

namespace Bentley.UI.Controls.WinForms.TabControl
{
    public class TabChangeEventArgs : EventArgs
    {
        public TabChangeEventArgs (Tab tab)
        {
            Tab = tab;
        }

        public Tab Tab { get; private set; }
    }
}
