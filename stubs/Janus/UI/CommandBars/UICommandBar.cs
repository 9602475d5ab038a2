// Stand-in for the Janus command bars: a tool bar showing its commands, on a ToolStrip.
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
    public class UICommandBar : ToolStrip, System.ComponentModel.ISupportInitialize
    {
        // The designer brackets its settings with these; the bar applies each setting as it is made.
        public void BeginInit() { }

        public void EndInit() { }

        private UICommandManager commandManager;

        public UICommandBar()
        {
            this.Commands = new UICommandCollection(this);
            this.Commands.Changed += delegate { this.Rebuild(); };
            this.GripStyle = ToolStripGripStyle.Hidden;
        }

        public UICommandCollection Commands { get; private set; }
        public string Key { get; set; }
        public InheritableBoolean AllowClose { get; set; }
        public InheritableBoolean AllowCustomize { get; set; }
        public InheritableBoolean LockCommandBar { get; set; }
        public InheritableBoolean ShowAddRemoveButton { get; set; }
        public InheritableBoolean ShowCustomizeButton { get; set; }
        public InheritableBoolean Wrappable { get; set; }
        public new InheritableBoolean AllowMerge { get { return base.AllowMerge ? InheritableBoolean.True : InheritableBoolean.False; } set { base.AllowMerge = value != InheritableBoolean.False; } }
        public InheritableBoolean ShowToolTips { get { return this.ShowItemToolTips ? InheritableBoolean.True : InheritableBoolean.False; } set { this.ShowItemToolTips = value != InheritableBoolean.False; } }
        public CommandStyle CommandsStyle { get; set; }
        public bool FullRow { get; set; }
        public OfficeColorScheme OfficeColorScheme { get; set; }
        public VisualStyle VisualStyle { get; set; }

        public UICommandManager CommandManager
        {
            get { return this.commandManager; }
            set { this.commandManager = value; this.Rebuild(); }
        }

        /// <summary>Makes one item per command (again after the commands or the manager change).</summary>
        internal void Rebuild()
        {
            this.Items.Clear();
            foreach (UICommand command in this.Commands)
            {
                if (this.CommandsStyle != CommandStyle.Default && command.CommandStyle == CommandStyle.Default)
                    command.CommandStyle = this.CommandsStyle;
                this.Items.Add(command.CreateItem(false, this.commandManager));
            }
        }
    }
}
