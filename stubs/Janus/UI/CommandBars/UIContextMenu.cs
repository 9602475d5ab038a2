// Stand-in for the Janus command bars: a context menu of commands, on a ContextMenuStrip. Its
// items are made each time it opens, after Popup has run.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
    public class UIContextMenu : ContextMenuStrip, ISupportInitialize
    {
        // The designer brackets its settings with these; the menu applies each setting as it is made.
        public void BeginInit() { }

        public void EndInit() { }

        public UIContextMenu()
        {
            this.Commands = new UICommandCollection(this);
            this.Items.Add(new ToolStripSeparator());
        }

        public UIContextMenu(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public event EventHandler Popup;

        public UICommandCollection Commands { get; private set; }
        public string Key { get; set; }
        public UICommandManager CommandManager { get; set; }
        public ImageList LargeImageList { get; set; }

        protected override void OnOpening(CancelEventArgs e)
        {
            if (this.Popup != null)
                this.Popup(this, EventArgs.Empty);
            this.Items.Clear();
            foreach (UICommand command in this.Commands)
                this.Items.Add(command.CreateItem(true, this.CommandManager));
            base.OnOpening(e);
        }

        /// <summary>Shows the menu at a point of a control.</summary>
        public void Show(Control control, System.Drawing.Point point, bool unused)
        {
            this.Show(control, point);
        }
    }
}
