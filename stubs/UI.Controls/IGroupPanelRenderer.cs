// Stand-in for the UI control library: what draws a group panel's header and fills its content panel.
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public interface IGroupPanelRenderer
    {
        /// <summary>Size of the icon drawn in a group's header.</summary>
        Size HeaderIconSize { get; }

        /// <summary>Height of a header with the given font.</summary>
        int ComputeHeaderHeight (GroupHeader header);

        void PaintHeaderBackground (GroupHeader header, PaintEventArgs args);
        void PaintHeaderForeground (GroupHeader header, PaintEventArgs args);

        /// <summary>Whether the mouse is over the header's open/close indicator.</summary>
        bool IsMouseOverHeaderOpenIndicator (GroupHeader header);

        /// <summary>Colour the content panel of the group is filled with.</summary>
        Color GetContentPanelFillColor (GroupPanel groupPanel);
    }
}
