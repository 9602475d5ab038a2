// Stand-in for the UI control library: the plain look of a group panel (the stand-in draws with WinForms defaults).
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class StandardGroupPanelRenderer
    {
        /// <summary>Size of the icon drawn in a group's header.</summary>
        public System.Drawing.Size HeaderIconSize
        {
            get { return new System.Drawing.Size (16, 16); }
        }

        /// <summary>Colour the content panel of the group is filled with.</summary>
        public System.Drawing.Color GetContentPanelFillColor (GroupPanel groupPanel)
        {
            return groupPanel.ContentPanel.BackColor;
        }
    }
}
