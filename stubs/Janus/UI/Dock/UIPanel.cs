// Stand-in for the Janus controls: a docking panel.
namespace Janus.Windows.UI.Dock
{
    public class UIPanel : UIPanelBase
    {
        private UIPanelInnerContainer innerContainer;

        public UIPanelInnerContainer InnerContainer
        {
            get { return innerContainer; }
            set
            {
                if (innerContainer != null)
                    Controls.Remove(innerContainer);
                innerContainer = value;
                if (value != null)
                {
                    value.Dock = System.Windows.Forms.DockStyle.Fill;
                    Controls.Add(value);
                }
            }
        }

        public InheritableBoolean CloseButtonVisible { get; set; }

        public InheritableBoolean BorderCaption { get; set; }

        public PanelCaptionStyle CaptionStyle { get; set; }

        public CaptionDoubleClickAction CaptionDoubleClickAction { get; set; }

        public PanelCaptionDisplayMode CaptionDisplayMode { get; set; }

        public TabDisplayMode AutoHideTabDisplay { get; set; }

        /// <summary>A new group of the given style holding this panel and the other one.</summary>
        public UIPanelGroup CreateGroup(PanelGroupStyle groupStyle, UIPanel other)
        {
            UIPanelGroup group = new UIPanelGroup { GroupStyle = groupStyle, DockStyle = DockStyle, Size = Size };
            group.Panels.Add(this);
            group.Panels.Add(other);
            return group;
        }
    }
}
