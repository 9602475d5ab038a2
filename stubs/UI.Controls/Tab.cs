// Stand-in for the UI control library: one tab of a TabCtl.
namespace Bentley.UI.Controls.WinForms.TabControl
{
    public class Tab
    {
        public Tab (string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public string ToolTipText { get; set; }
    }
}
