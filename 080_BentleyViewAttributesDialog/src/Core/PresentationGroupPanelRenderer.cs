namespace Bentley.ViewAttributesDialog.Core
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Bentley.UI.Controls.WinForms.GroupPanel;

    /// <summary>
    /// GroupPanel renderer with customizations for the ViewAttributesDialog's rendering.
    /// </summary>
    internal sealed class PresentationGroupPanelRenderer : StandardGroupPanelRenderer
    {
        // Instance Variables.
        private static PresentationGroupPanelRenderer s_sharedInstance = null;

        /// <summary>
        /// Access method for the one renderer singleton.
        /// </summary>
        public static PresentationGroupPanelRenderer SharedInstance
        {
            // The renderer is created lazily on first access and then shared by every header; the
            // check is not locked, which relies on painting happening on the UI thread.
            get
            {
                if (null == s_sharedInstance)
                {
                    s_sharedInstance = new PresentationGroupPanelRenderer();
                }
                return s_sharedInstance;
            }
        }

        // /////////////////////////////////////////////////////////////////////////////
        // Rendering Virtual Methods:
        // /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Layout logic for the header text. This function is used by the base
        /// PaintHeaderForeground to draw the header's text. Its purpose was to override the
        /// text layout to account for the list & grid indicator.
        /// </summary>
        /// <param name="header"> Group header to compute the text rectangle for. </param>
        /// <returns> Computed rectangle for the passed in group header's text. </returns>
        protected sealed override Rectangle ComputeHeaderTextRectangle(GroupHeader header)
        {
            // Get the boundary rectangle for the text from the base class first. This takes
            //  care of accounting for padding and other logic out of the scope of this
            //  function.
            if (!(header is PresentationGroupHeader))
            {
                // Headers of other types keep the base layout, because only
                // PresentationGroupHeader reserves space for the icon and list indicators.
                return base.ComputeHeaderTextRectangle(header); // no overload
            }

            // Cast to PresentationGroupHeader and check to see if its collapsed. If it is then
            //  its just going to use the implementation from the base class.
            PresentationGroupHeader gvHeader = (PresentationGroupHeader)header;
            if (GroupDisplayState.Open != gvHeader.DisplayState)
            {
                // Collapsed headers draw no indicators, so the text may use the full width that
                // the base class computes.
                return base.ComputeHeaderTextRectangle(header); // no overload
            }

            // Header is not collapsed, do the stuff for GVPanels that does not occur in the
            //  base class implementation of this method.
            Rectangle baseTxtRect = base.ComputeHeaderTextRectangle(header); // no overload
            // Determine the rectangle for the whole of the list & grid indicator.
            Rectangle fullIndiRect = this.ComputeHeaderIconIndicatorRectangle(gvHeader);
            // Shrink the width of the boundary rectangle to account for the
            //  PresentationGroupPanel indicator. Base rect currently defines a rectangle that
            //  extends to the maximum right bounds of allowed drawing within the header. The
            //  list & grid indicator was originally drawn within this rectangle, but now it
            //  is being moved so that it sits round the edge of a decorated open close group
            //  indicator when the header is in the open state. The result is that this
            //  routine must move the right wall of the boundary rectangle in to account for
            //  the new position of the list & grid indicator.
            baseTxtRect.Width = fullIndiRect.X - baseTxtRect.X;
            // The icon indicator is the leftmost of the three right-hand indicators, so its left
            // edge becomes the text's right wall. For example, with text starting at X 10 and the
            // icon indicator at X 150, the text width becomes 140.
            return baseTxtRect;
        }

        // /////////////////////////////////////////////////////////////////////////////
        // More Rendering Helper Methods:
        // /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Renders the background for the group panel header. This override's purpose is to
        /// paint the list & grid indicator square fill and colors.
        /// </summary>
        /// <param name="header"> GroupHeader object to render. </param>
        /// <param name="args"> Active paint event args to use for drawing. </param>
        public sealed override void PaintHeaderBackground(GroupHeader header, PaintEventArgs args)
        {
            // Do the base class implementation first. This will paint the general background
            //  color used for the whole header and subentities specific styling.
            base.PaintHeaderBackground(header, args); // no overload
            // Attempt to cast the header parameter to the PresentationGroupHeader class type;
            //  the standard group panel header types are not the only type of GroupHeader
            //  that exists in the GroupPanel third party UI library package, other types of
            //  group panel header types are conceivable. Only PresentationGroupHeader
            //  headers will draw the list & grid indicator.
            if (!(header is PresentationGroupHeader))
            {
                // Other header types get only the base background.
                return;
            }

            // Cast to type PresentationGroupHeader, validate the required condition, and
            //  compute paint colors. The list & grid indicator appears only for open
            //  headers.
            PresentationGroupHeader gvHeader = (PresentationGroupHeader)header;
            if (GroupDisplayState.Open != header.DisplayState)
            {
                // Indicator squares are filled only while the header is open, which matches the
                // text layout in ComputeHeaderTextRectangle.
                return;
            }

            // Fill the indicator squares. Compute the colors first, as the indicator may or
            //  may not be displayed based on if the header is moused over.
            Color iconFillColor = this.ComputeHeaderIconIndicatorFillColor(gvHeader);
            // Color.Empty means the square is neither active nor hovered, so no fill is drawn and
            // the header background shows through.
            if (Color.Empty != iconFillColor)
            {
                using (SolidBrush iconFillBrush = new SolidBrush(iconFillColor))
                {
                    Rectangle headerIconIndiRectangle =
                        this.ComputeHeaderIconIndicatorRectangle(gvHeader);
                    args.Graphics.FillRectangle(iconFillBrush, headerIconIndiRectangle);
                }
            }

            // The list square is filled independently, so both squares can be filled at once when
            // one is active and the other is hovered.
            Color listFillColor = this.ComputeHeaderListIndicatorFillColor(gvHeader);
            if (Color.Empty != listFillColor)
            {
                using (SolidBrush listFillBrush = new SolidBrush(listFillColor))
                {
                    Rectangle headerListIndiRectangle =
                        this.ComputeHeaderListIndicatorRectangle(gvHeader);
                    args.Graphics.FillRectangle(listFillBrush, headerListIndiRectangle);
                }
            }
        }

        /// <summary>
        /// Renders the foreground for the group panel header. This override's purpose is to
        /// paint the icon & list indicator square shape, images, and indicator specific
        /// borders.
        /// </summary>
        /// <param name="header"> GroupHeader object to render. </param>
        /// <param name="args"> Active paint event args to use for drawing. </param>
        public sealed override void PaintHeaderForeground(GroupHeader header, PaintEventArgs args)
        {
            // Do the base class implementation first. This will paint the header specific
            //  text, buttons, images, and open close indicator.
            base.PaintHeaderForeground(header, args); // no overload
            // Attempt to cast the header parameter to the PresentationGroupHeader class type;
            //  the standard group panel header types are not the only type of GroupHeader
            //  that exists in the GroupPanel package, other types of group panel header
            //  types are conceivable. Only PresentationGroupHeader headers will draw the
            //  icon & list indicator.
            if (!(header is PresentationGroupHeader))
            {
                // The background pass and the foreground pass make the same type check, so the two
                // passes always agree on which headers get indicators.
                return;
            }

            // Cast to type PresentationGroupHeader, validate the required condition, and
            //  compute paint colors. The list & grid indicator appears only for open headers.
            PresentationGroupHeader gvHeader = (PresentationGroupHeader)header;
            if (GroupDisplayState.Open != header.DisplayState)
            {
                // The indicators are not drawn for collapsed headers, so the mouse hit tests below
                // only matter while the header is open.
                return;
            }

            // Compute the icon indicator colors and draw the icon indicator.
            Color outlineColor = this.ComputeHeaderIndicatorOutlineColor(gvHeader);
            Color shadowColor = this.ComputeHeaderIndicatorShadowColor(gvHeader);
            Color strokeColor = this.ComputeHeaderIndicatorStrokeColor(gvHeader);
            // Determine the state of the icon indicator button. It's image will change
            //  depending on the active layout mode and mouse hovering state.
            byte iconIndicatorFlags = 0; // Use bits to define different options.
            // The icon glyph is drawn in its selected style when icon layout is active, or as
            // hover feedback while the mouse is over it.
            if ((PresentationGroupPanel.LayoutMode.Icon ==
                 gvHeader.TypedParentGroupPanel.ContentLayoutMode) ||
                this.IsMouseOverHeaderIconIndicator(gvHeader))
            {
                const byte iconTypeBitMask = 1; // 00000001b
                iconIndicatorFlags |= iconTypeBitMask;
            }
            // Bit 1 of the flags is the only bit that is read; it becomes the highlighted
            // argument.
            CommonHeaderIndicatorIcons.PaintIconIndicator(
                this.ComputeHeaderIconIndicatorRectangle(gvHeader),
                args.Graphics,
                (0 != (iconIndicatorFlags & 1)),
                strokeColor,
                shadowColor,
                outlineColor);

            // Compute the list indicator colors and draw the list indicator.
            outlineColor = this.ComputeHeaderIndicatorOutlineColor(gvHeader);
            shadowColor = this.ComputeHeaderIndicatorShadowColor(gvHeader);
            strokeColor = this.ComputeHeaderIndicatorStrokeColor(gvHeader);
            // Determine the state of the list indicator button.
            byte listIndicatorFlags = 0; // Use bits to define different options.
            // This mirrors the icon indicator, using list layout and the list rectangle.
            if ((PresentationGroupPanel.LayoutMode.List ==
                 gvHeader.TypedParentGroupPanel.ContentLayoutMode) ||
                this.IsMouseOverHeaderListIndicator(gvHeader))
            {
                const byte listTypeBitMask = 1; // 00000001b
                listIndicatorFlags |= listTypeBitMask;
            }
            CommonHeaderIndicatorIcons.PaintListIndicator(
                this.ComputeHeaderListIndicatorRectangle(gvHeader),
                args.Graphics,
                (0 != (listIndicatorFlags & 1)),
                strokeColor,
                shadowColor,
                outlineColor);
        }

        // /////////////////////////////////////////////////////////////////////////////
        // Rendering Helper Methods:
        // /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Check the mouse position to determine if the mouse is currently hovering over the
        /// icon indicator rectangle of the header.
        /// </summary>
        /// <param name="header"> The group header to check. </param>
        /// <returns> True if the mouse is over the icon indicator within this open header. </returns>
        /// Strongly dependent on the layout of GroupPanel Headers.
        public bool IsMouseOverHeaderIconIndicator(PresentationGroupHeader header)
        {
            // IsMouseOver is checked first, so the screen-to-client conversion and the hit test
            // are skipped when the mouse is elsewhere.
            if (header.IsMouseOver)
            {
                // Get the mouse position in client coordinates of the header. This is already
                //  in screen coordinates so just convert.
                Point pointInHeaderCoordinates =
                    header.PointToClient(Control.MousePosition);
                // Test if the point is contained within the icon indicator's rectangle, which
                //  is located within the figure of the header.
                Rectangle indicatorRecangle =
                    this.ComputeHeaderIconIndicatorRectangle(header);
                // The rectangle is in header client coordinates, so the mouse position must be
                // converted before the containment test.
                if (indicatorRecangle.Contains(pointInHeaderCoordinates))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check the mouse position to determine if the mouse is currently hovering over the
        /// list indicator rectangle of the header.
        /// </summary>
        /// <param name="header"> The group header to check. </param>
        /// <returns> True if the mouse is over the list indicator within this open header. </returns>
        /// Strongly dependent on the layout of GroupPanel Headers.
        public bool IsMouseOverHeaderListIndicator(PresentationGroupHeader header)
        {
            // This uses the same hit-test approach as IsMouseOverHeaderIconIndicator, applied to
            // the list rectangle.
            if (header.IsMouseOver)
            {
                // Get the mouse position in client coordinates of the header. This is already
                //  in screen coordinates so just convert.
                Point pointInHeaderCoordinates =
                    header.PointToClient(Control.MousePosition);
                // Test if the point is contained within the list indicator's rectangle, which
                //  is located within the figure of the header.
                Rectangle indicatorRecangle =
                    this.ComputeHeaderListIndicatorRectangle(header);
                if (indicatorRecangle.Contains(pointInHeaderCoordinates))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Running home position for the icon indicator which sits before the list
        /// indicator. This rectangle is used every time the header is painted. Strongly
        /// dependent on the layout of GroupPanel Headers.
        /// </summary>
        /// <param name="header"> Header to create the header indicator rectangle for. </param>
        /// <returns> The home position rectangle for the header icon open close indicator. </returns>
        private Rectangle ComputeHeaderIconIndicatorRectangle(PresentationGroupHeader header)
        {
            Rectangle listIndicatorRect =
                this.ComputeHeaderListIndicatorRectangle(header);
            // The offset is the indicator width plus a 2-pixel gap. For example, a list square at
            // X 120 that is 16 wide gives an icon square at X 102.
            int fixedDistanceBetweenIndicators = -2 - listIndicatorRect.Width;

            // Shift the new icon indicator rectangle left by the width of the list indicator
            //  it sits next to.
            return new Rectangle(
                listIndicatorRect.X + fixedDistanceBetweenIndicators,
                listIndicatorRect.Y,
                listIndicatorRect.Width,
                listIndicatorRect.Height);
        }

        /// <summary>
        /// Running home position for the list indicator. This rectangle is used every time
        /// the header is painted. Strongly dependent on the layout of GroupPanel Headers.
        /// </summary>
        /// <param name="header"> Header to create the header indicator rectangle for. </param>
        /// <returns> The home position rectangle for the header list open close indicator. </returns>
        private Rectangle ComputeHeaderListIndicatorRectangle(PresentationGroupHeader header)
        {
            // The open/close indicator's position from the base class anchors the whole chain:
            // open, then list to its left, then icon to the left of that.
            Rectangle openIndiRect =
                this.ComputeHeaderOpenIndicatorRectangle(header);
            // This applies the same width plus 2-pixel gap. For example, an open indicator at X
            // 140 that is 16 wide puts the list square at X 122.
            int fixedDistanceBetweenIndicators = -2 - openIndiRect.Width;

            // Shift the new list indicator rectangle left by the width of the open indicator
            //  it sits next to.
            return new Rectangle(
                openIndiRect.X + fixedDistanceBetweenIndicators,
                openIndiRect.Y,
                openIndiRect.Width,
                openIndiRect.Height);
        }

        /// <summary>
        /// Compute the Icon Indicator fill color based on the header state.
        /// </summary>
        /// <param name="header"> The group header to enumerate for. </param>
        /// <returns> The indicator rectangle fill brush color for the header. </returns>
        private Color ComputeHeaderIconIndicatorFillColor(PresentationGroupHeader header)
        {
            // The active layout's square is always filled. The hover color replaces the activated
            // color only while the left button is not held down, so a press shows the activated
            // color.
            if (PresentationGroupPanel.LayoutMode.Icon ==
                header.TypedParentGroupPanel.ContentLayoutMode)
            {
                if (this.IsMouseOverHeaderIconIndicator(header) &&
                    (MouseButtons.Left != Control.MouseButtons))
                {
                    return this.ComputeHeaderIndicatorHoveredFillColor(header);
                }
                else
                {
                    return this.ComputeHeaderIndicatorActivatedFillColor(header);
                }
            }
            else // (PresentationGroupPanel.LayoutMode.List ==
            //  header.TypedParentGroupPanel.ContentLayoutMode)
            {
                // The inactive square is filled only while hovered with the left button up. Any
                // layout mode other than Icon takes this branch.
                if (this.IsMouseOverHeaderIconIndicator(header) &&
                    (MouseButtons.Left != Control.MouseButtons))
                {
                    return this.ComputeHeaderIndicatorHoveredFillColor(header);
                }
                else
                {
                    return Color.Empty; // nothing to fill in
                }
            }
        }

        /// <summary>
        /// Compute the List Indicator fill color based on the header state.
        /// </summary>
        /// <param name="header"> The group header to enumerate for. </param>
        /// <returns> The indicator rectangle fill brush color for the header. </returns>
        private Color ComputeHeaderListIndicatorFillColor(PresentationGroupHeader header)
        {
            // This mirrors the icon fill logic, with List as the active mode.
            if (PresentationGroupPanel.LayoutMode.List ==
                header.TypedParentGroupPanel.ContentLayoutMode)
            {
                if (this.IsMouseOverHeaderListIndicator(header) &&
                    (MouseButtons.Left != Control.MouseButtons))
                {
                    return this.ComputeHeaderIndicatorHoveredFillColor(header);
                }
                else
                {
                    return this.ComputeHeaderIndicatorActivatedFillColor(header);
                }
            }
            else // (PresentationGroupPanel.LayoutMode.Icon ==
            //  header.TypedParentGroupPanel.ContentLayoutMode)
            {
                // Any layout mode other than List lands here, and the square is filled only as
                // hover feedback.
                if (this.IsMouseOverHeaderListIndicator(header) &&
                    (MouseButtons.Left != Control.MouseButtons))
                {
                    return this.ComputeHeaderIndicatorHoveredFillColor(header);
                }
                else
                {
                    return Color.Empty; // nothing to fill in
                }
            }
        }
    }
}
