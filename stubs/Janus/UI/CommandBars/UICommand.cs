// Stand-in for the Janus command bars: a command (button, toggle, separator, sub-menu or hosted
// control). A command placed on a bar or menu under the key of a command in the manager's
// Commands stands for that one: clicks go to it, and its Enabled/Checked/Visible show.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
    public class UICommand : Component
    {
        private string text;
        private Image image;
        private InheritableBoolean enabled = InheritableBoolean.Default;
        private InheritableBoolean visible = InheritableBoolean.Default;
        private InheritableBoolean isChecked = InheritableBoolean.Default;

        public UICommand() : this(null, null) { }

        public UICommand(string key) : this(key, null) { }

        public UICommand(string key, string text)
        {
            this.Key = key;
            this.Name = key;
            this.text = text;
            this.Commands = new UICommandCollection(this);
            this.PopupSettings = new PopupSettings();
        }

        public event CommandEventHandler Click;
        public event CommandEventHandler Popup;
        internal event EventHandler Changed;

        public string Key { get; set; }
        public string Name { get; set; }
        public string ToolTipText { get; set; }
        public int ImageIndex { get; set; } = -1;
        public object Tag { get; set; }
        public CommandType CommandType { get; set; }
        public CommandStyle CommandStyle { get; set; }
        public DropDownButtonStyle DropDownButtonStyle { get; set; }
        public bool ShowInCustomizeDialog { get; set; } = true;
        public InheritableBoolean AllowCustomizeCommands { get; set; }
        public InheritableBoolean IsEditableControl { get; set; }
        public Control Control { get; set; }
        public int ControlWidth { get; set; }
        public PopupSettings PopupSettings { get; private set; }
        public UICommandCollection Commands { get; private set; }

        /// <summary>The manager whose bar or menu holds this command.</summary>
        public UICommandManager CommandManager { get; internal set; }

        public string Text { get { return this.text; } set { this.text = value; this.OnChanged(); } }
        public Image Image { get { return this.image; } set { this.image = value; this.OnChanged(); } }
        public InheritableBoolean Enabled { get { return this.enabled; } set { this.enabled = value; this.OnChanged(); } }
        public InheritableBoolean Visible { get { return this.visible; } set { this.visible = value; this.OnChanged(); } }
        public InheritableBoolean Checked { get { return this.isChecked; } set { this.isChecked = value; this.OnChanged(); } }

        public bool IsChecked { get { return this.Master.Checked == InheritableBoolean.True; } }

        /// <summary>The manager's command of the same key, else this one.</summary>
        internal UICommand Master
        {
            get
            {
                UICommandManager manager = this.CommandManager;
                UICommand master = manager != null && this.Key != null ? manager.Commands[this.Key] : null;
                return master ?? this;
            }
        }

        private void OnChanged()
        {
            if (this.Changed != null)
                this.Changed(this, EventArgs.Empty);
        }

        /// <summary>A click: a toggle flips, then the command's Click and the manager's CommandClick run.</summary>
        public void PerformClick()
        {
            UICommand master = this.Master;
            if (master.CommandType == CommandType.ToggleButton)
                master.Checked = master.Checked == InheritableBoolean.True ? InheritableBoolean.False : InheritableBoolean.True;
            CommandEventArgs e = new CommandEventArgs(master);
            if (master.Click != null)
                master.Click(master, e);
            if (master.CommandManager != null)
                master.CommandManager.OnCommandClick(e);
        }

        internal void OnPopup()
        {
            UICommand master = this.Master;
            if (master.Popup != null)
                master.Popup(master, new CommandEventArgs(master));
        }

        /// <summary>Builds the tool strip item that shows this command on a bar (menu false) or in a menu.</summary>
        internal ToolStripItem CreateItem(bool menu, UICommandManager manager)
        {
            this.CommandManager = manager;
            if (this.CommandType == CommandType.Separator)
                return new ToolStripSeparator();
            UICommand master = this.Master;
            ToolStripItem item;
            if (master.Control != null)
            {
                item = new ToolStripControlHost(master.Control);
                if (master.ControlWidth > 0)
                    item.Width = master.ControlWidth;
            }
            else if (master.Commands.Count > 0 || this.Commands.Count > 0)
            {
                UICommandCollection children = this.Commands.Count > 0 ? this.Commands : master.Commands;
                ToolStripDropDownItem drop = menu ? new ToolStripMenuItem() : new ToolStripDropDownButton();
                drop.DropDownOpening += delegate
                {
                    this.OnPopup();
                    drop.DropDownItems.Clear();
                    foreach (UICommand child in children)
                        drop.DropDownItems.Add(child.CreateItem(true, manager));
                };
                drop.DropDownItems.Add(new ToolStripSeparator());
                item = drop;
            }
            else
            {
                item = menu ? new ToolStripMenuItem() : new ToolStripButton();
                item.Click += delegate { this.PerformClick(); };
            }
            EventHandler sync = delegate { this.Sync(item, menu); };
            this.Changed += sync;
            if (master != this)
                master.Changed += sync;
            this.Sync(item, menu);
            return item;
        }

        private void Sync(ToolStripItem item, bool menu)
        {
            UICommand master = this.Master;
            item.Name = this.Key;
            item.Text = this.text ?? master.text ?? this.Key;
            item.Image = this.image ?? master.image;
            item.ToolTipText = this.ToolTipText ?? master.ToolTipText;
            CommandStyle style = this.CommandStyle != CommandStyle.Default ? this.CommandStyle : master.CommandStyle;
            if (!menu && item.Image != null)
                item.DisplayStyle = style == CommandStyle.Text || style == CommandStyle.TextOnly ? ToolStripItemDisplayStyle.Text
                    : style == CommandStyle.TextImage || style == CommandStyle.ImageAndText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            item.Enabled = this.enabled != InheritableBoolean.False && master.enabled != InheritableBoolean.False;
            item.Visible = this.visible != InheritableBoolean.False && master.visible != InheritableBoolean.False;
            bool on = master.isChecked == InheritableBoolean.True;
            if (item is ToolStripButton)
                ((ToolStripButton)item).Checked = on;
            else if (item is ToolStripMenuItem)
                ((ToolStripMenuItem)item).Checked = on;
        }
    }

    /// <summary>Stand-in for the Janus command bars: how a command's sub-menu shows.</summary>
    public class PopupSettings
    {
        public InheritableBoolean SidebarVisible { get; set; }
    }
}
