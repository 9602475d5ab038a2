// Stand-in for the UI control library: a tab of a TabCtl dragged over another one (PrevTab).
using System;

namespace Bentley.UI.Controls.WinForms.TabControl
{
    public class TabDragEventArgs : EventArgs
    {
        public TabDragEventArgs (Tab tab, Tab prevTab)
        {
            Tab = tab;
            PrevTab = prevTab;
        }

        public Tab Tab { get; private set; }

        public Tab PrevTab { get; private set; }
    }
}
