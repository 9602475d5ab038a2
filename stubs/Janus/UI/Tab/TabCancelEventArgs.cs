// Stand-in for the Janus tab control: a page about to be selected; Cancel keeps the current one.
namespace Janus.Windows.UI.Tab
{
    public class TabCancelEventArgs : TabEventArgs
    {
        public TabCancelEventArgs(UITabPage page) : base(page)
        {
        }

        public bool Cancel { get; set; }
    }

    public delegate void TabCancelEventHandler(object sender, TabCancelEventArgs e);
}
