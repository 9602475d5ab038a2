/*
 * Wraps any WinForms control in a MicroStation Adapter so it can be shown in the tool settings
 * area. The constructor adds the control under the given title and sizes the adapter to fit it.
 * Callers then use Attach and Detach to show or remove it.
 */
namespace Bentley.topoGRAPH.Forms
{
    using System.Windows.Forms;
    using Bentley.MicroStation.WinForms;

    public class ToolSettingsAdapter<TInnerControl> : Adapter where TInnerControl : Control
    {
        public ToolSettingsAdapter(TInnerControl innerControl, string title)
        {
            this.InnerControl = innerControl;
            this.Initialize(title);
        }

        public TInnerControl InnerControl { get; private set; }

        public void Attach()
        {
            this.AttachToToolSettings(null);
        }

        public void Detach()
        {
            this.DetachFromToolSettings();
        }

        private void Initialize(string title)
        {
            this.Text = title;
            this.Controls.Add(this.InnerControl);
            // GrowAndShrink with AutoSize makes the adapter follow the inner control's size in
            // both directions.
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoSize = true;
        }
    }
}
