// Stand-in for the Janus docking panels: the panels of a manager or a group. A panel added to a
// group becomes the group's child (leaving the group it was in).
using System.Collections.Generic;

namespace Janus.Windows.UI.Dock
{
    public class UIPanelCollection : List<UIPanelBase>
    {
        private readonly UIPanelGroup group;
        private readonly UIPanelManager manager;

        internal UIPanelCollection(UIPanelGroup group, UIPanelManager manager)
        {
            this.group = group;
            this.manager = manager;
        }

        public UIPanelBase this[string name]
        {
            get { return this.Find(p => p.Name == name); }
        }

        public new void Add(UIPanelBase panel)
        {
            if (panel.ParentGroup != null && panel.ParentGroup != this.group)
                panel.ParentGroup.Panels.Remove(panel);
            panel.ParentGroup = this.group;
            base.Add(panel);
            if (this.group != null)
                this.group.Arrange();
            else if (this.manager != null)
                this.manager.Arrange();
        }

        public new void Remove(UIPanelBase panel)
        {
            base.Remove(panel);
            panel.ParentGroup = null;
            if (panel.Parent != null)
                panel.Parent.Controls.Remove(panel);
            if (this.group != null)
                this.group.Arrange();
        }
    }
}
