// Stand-in for the Janus command bars: owns the commands, bars, rebars and context menus of a
// container. Bars placed on a rebar are shown at EndInit (or when the bar gets its manager).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
    public class UICommandManager : Component, ISupportInitialize
    {
        public UICommandManager()
        {
            this.Commands = new UICommandCollection(this);
            this.CommandBars = new UICommandBarCollection(null);
            this.ContextMenus = new List<UIContextMenu>();
            this.Categories = new List<UICommandCategory>();
            this.EditContextMenu = new UIContextMenu();
        }

        public UICommandManager(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>Any command of this manager was clicked.</summary>
        public event CommandEventHandler CommandClick;

        public UICommandCollection Commands { get; private set; }
        public UICommandBarCollection CommandBars { get; private set; }
        public List<UIContextMenu> ContextMenus { get; private set; }
        public List<UICommandCategory> Categories { get; private set; }
        public UIContextMenu EditContextMenu { get; private set; }
        public UIRebar TopRebar { get; set; }
        public UIRebar BottomRebar { get; set; }
        public UIRebar LeftRebar { get; set; }
        public UIRebar RightRebar { get; set; }
        public Control ContainerControl { get; set; }
        public ImageList ImageList { get; set; }
        public Guid Id { get; set; }
        public InheritableBoolean AllowClose { get; set; }
        public InheritableBoolean AllowCustomize { get; set; }
        public InheritableBoolean ShowAddRemoveButton { get; set; }
        public InheritableBoolean ShowCustomizeButton { get; set; }
        public OfficeColorScheme OfficeColorScheme { get; set; }
        public VisualStyle VisualStyle { get; set; }

        /// <summary>The menu opens on a right click on the control.</summary>
        public void SetContextMenu(Control control, UIContextMenu menu)
        {
            if (menu.CommandManager == null)
                menu.CommandManager = this;
            control.ContextMenuStrip = menu;
        }

        internal void OnCommandClick(CommandEventArgs e)
        {
            if (this.CommandClick != null)
                this.CommandClick(this, e);
        }

        public void BeginInit()
        {
        }

        /// <summary>Every command learns its manager; bars show their items.</summary>
        public void EndInit()
        {
            foreach (UICommand command in this.Commands)
                command.CommandManager = this;
            foreach (UICommandBar bar in this.CommandBars)
            {
                if (bar.CommandManager == null)
                    bar.CommandManager = this;
                else
                    bar.Rebuild();
            }
            foreach (UIContextMenu menu in this.ContextMenus)
                if (menu.CommandManager == null)
                    menu.CommandManager = this;
        }
    }
}
