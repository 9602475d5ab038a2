// Stand-in for the Janus tab control: the page a tab event is about.
using System;

namespace Janus.Windows.UI.Tab
{
    public class TabEventArgs : EventArgs
    {
        public TabEventArgs(UITabPage page)
        {
            Page = page;
        }

        public UITabPage Page { get; private set; }

        /// <summary>The page selected before the change.</summary>
        public UITabPage PreviousPage { get; set; }
    }

    public delegate void TabEventHandler(object sender, TabEventArgs e);
}
