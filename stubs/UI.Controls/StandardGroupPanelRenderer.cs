// Stand-in for the UI control library: the plain look of a group panel: a header with icon, title and an open
// indicator (a triangle at the right) over a gradient, the content panel in the control colour.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class StandardGroupPanelRenderer : IGroupPanelRenderer
    {
        /// <summary>Size of the icon drawn in a header.</summary>
        public static readonly Size HEADER_ICON_SIZE = new Size (16, 16);
        /// <summary>Space around the header's title text.</summary>
        protected static readonly Padding HEADER_TEXT_MARGIN = new Padding (4, 2, 4, 2);
        /// <summary>Space between the header's edge and what it holds.</summary>
        protected static readonly Padding HEADER_CONTENT_PADDING = new Padding (3, 2, 3, 2);

        /// <summary>Size of the icon drawn in a group's header.</summary>
        public virtual Size HeaderIconSize
        {
            get { return HEADER_ICON_SIZE; }
        }

        public virtual int ComputeHeaderHeight (GroupHeader header)
        {
            return Math.Max (HeaderIconSize.Height, header.Font.Height) + HEADER_CONTENT_PADDING.Vertical + 2;
        }

        /// <summary>Colour the content panel of the group is filled with.</summary>
        public virtual Color GetContentPanelFillColor (GroupPanel groupPanel)
        {
            return groupPanel.ContentPanel.BackColor;
        }

        /// <summary>The header's client area less its padding.</summary>
        protected virtual Rectangle ComputeHeaderContentRectangle (GroupHeader header)
        {
            Rectangle client = header.ClientRectangle;
            return new Rectangle (client.X + HEADER_CONTENT_PADDING.Left, client.Y + HEADER_CONTENT_PADDING.Top,
                                  Math.Max (0, client.Width - HEADER_CONTENT_PADDING.Horizontal), Math.Max (0, client.Height - HEADER_CONTENT_PADDING.Vertical));
        }

        /// <summary>The icon at the left of the header, centred vertically; empty width when the header has no icon.</summary>
        protected virtual Rectangle ComputeHeaderIconRectangle (GroupHeader header)
        {
            Rectangle content = ComputeHeaderContentRectangle (header);
            int width = null == header.Icon ? 0 : HeaderIconSize.Width;
            return new Rectangle (content.X, content.Y + (content.Height - HeaderIconSize.Height) / 2, width, HeaderIconSize.Height);
        }

        /// <summary>The open indicator at the right of the header, a square as high as the icon.</summary>
        protected virtual Rectangle ComputeHeaderOpenIndicatorRectangle (GroupHeader header)
        {
            Rectangle content = ComputeHeaderContentRectangle (header);
            int side = HeaderIconSize.Height;
            return new Rectangle (content.Right - side, content.Y + (content.Height - side) / 2, side, side);
        }

        /// <summary>The title between the icon and the open indicator.</summary>
        protected virtual Rectangle ComputeHeaderTextRectangle (GroupHeader header)
        {
            Rectangle content = ComputeHeaderContentRectangle (header);
            Rectangle icon = ComputeHeaderIconRectangle (header);
            int left = icon.Right + HEADER_TEXT_MARGIN.Left;
            int right = ShouldDrawHeaderOpenIndicator (header) ? ComputeHeaderOpenIndicatorRectangle (header).X - HEADER_TEXT_MARGIN.Right : content.Right;
            return new Rectangle (left, content.Y, Math.Max (0, right - left), content.Height);
        }

        protected virtual bool ShouldDrawHeaderOpenIndicator (GroupHeader header)
        {
            return GroupDisplayState.Fixed != header.DisplayState;
        }

        public virtual bool IsMouseOverHeaderOpenIndicator (GroupHeader header)
        {
            if (!header.IsMouseOver || !ShouldDrawHeaderOpenIndicator (header))
                return false;
            return ComputeHeaderOpenIndicatorRectangle (header).Contains (header.PointToClient (Control.MousePosition));
        }

        protected virtual Color ComputeHeaderIndicatorHoveredFillColor (GroupHeader header)
        {
            return SystemColors.ControlLightLight;
        }

        protected virtual Color ComputeHeaderIndicatorActivatedFillColor (GroupHeader header)
        {
            return SystemColors.ControlLight;
        }

        protected virtual Color ComputeHeaderIndicatorStrokeColor (GroupHeader header)
        {
            return header.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
        }

        protected virtual Color ComputeHeaderIndicatorShadowColor (GroupHeader header)
        {
            return SystemColors.ControlDark;
        }

        protected virtual Color ComputeHeaderIndicatorOutlineColor (GroupHeader header)
        {
            return SystemColors.ControlDarkDark;
        }

        public virtual void PaintHeaderBackground (GroupHeader header, PaintEventArgs args)
        {
            Rectangle client = header.ClientRectangle;
            if (client.Width <= 0 || client.Height <= 0)
                return;
            Color top = header.IsMouseOver ? SystemColors.ControlLightLight : SystemColors.Control;
            using (Brush brush = new LinearGradientBrush (client, top, SystemColors.ControlDark, LinearGradientMode.Vertical))
                args.Graphics.FillRectangle (brush, client);
        }

        public virtual void PaintHeaderForeground (GroupHeader header, PaintEventArgs args)
        {
            Bitmap icon = header.Icon;
            if (null != icon)
                args.Graphics.DrawImage (icon, ComputeHeaderIconRectangle (header));
            TextRenderer.DrawText (args.Graphics, header.Title, header.Font, ComputeHeaderTextRectangle (header),
                                   header.Enabled ? header.ForeColor : SystemColors.GrayText,
                                   TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            if (!ShouldDrawHeaderOpenIndicator (header))
                return;
            Rectangle rect = ComputeHeaderOpenIndicatorRectangle (header);
            rect.Inflate (-rect.Width / 4, -rect.Height / 4);
            Point[] triangle = GroupDisplayState.Expanded == header.DisplayState
                ? new[] { new Point (rect.Left, rect.Bottom), new Point (rect.Right, rect.Bottom), new Point (rect.Left + rect.Width / 2, rect.Top) }
                : new[] { new Point (rect.Left, rect.Top), new Point (rect.Right, rect.Top), new Point (rect.Left + rect.Width / 2, rect.Bottom) };
            using (Brush brush = new SolidBrush (ComputeHeaderIndicatorStrokeColor (header)))
                args.Graphics.FillPolygon (brush, triangle);
        }
    }
}
