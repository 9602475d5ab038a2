/*
 * Shared renderer for TaskGroup headers that adds three layout-mode indicators (icon, list, panel)
 * to the left of the standard open indicator. For Workflow groups it draws a workflow icon in
 * place of the open indicator. Every indicator rectangle comes from the open indicator rectangle:
 * panel is placed first, then list to its left, then icon to the left of list. Painting, text
 * clipping and the public mouse hit tests therefore all use the same geometry. The indicators
 * appear only when the header is expanded and wide enough, as judged by
 * ShouldDrawLayoutIndicators. The header calls the IsMouseOver methods to choose tooltips and to
 * handle clicks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Bentley.UI.Controls.WinForms.GroupPanel;


namespace Bentley.TaskNavigation
    {
    internal sealed class TaskGroupRenderer : StandardGroupPanelRenderer
        {
        public static TaskGroupRenderer SharedInstance
            {
            // The single instance is created on first access and the same object is returned after
            // that, so one renderer serves every TaskGroup header.
            get
                {
                if (null == s_sharedInstance)
                    s_sharedInstance = new TaskGroupRenderer();
                return s_sharedInstance;
                }
            }

        /// <summary>
        /// Used as the number of indicator-sized slots reserved in the width check, so each slot
        /// costs one open-indicator width plus one spacing.
        /// </summary>
        private const int INDICATOR_COUNT                       = 4;
        private const int INDICATOR_SPACING                     = 2;
        /// <summary>
        /// Loaded once when the type is initialised, at the header icon size, and drawn over the
        /// open indicator of every Workflow header.
        /// </summary>
        private static readonly Image s_workflowIcon            = TaskToolBoxApp.GetIconBitmapByName("Workflow", HEADER_ICON_SIZE);
        private static TaskGroupRenderer s_sharedInstance       = null;
        /// <summary>
        /// Pixels of title text that must still fit beside the indicators before they are shown at
        /// all.
        /// </summary>
        private const int MINIMUM_DESIRED_TEXT_WIDTH            = 25;

        protected override Rectangle ComputeHeaderTextRectangle (GroupHeader header)
            {
            if (!(header is TaskGroupHeader))
                return base.ComputeHeaderTextRectangle (header);

            TaskGroupHeader     taskHeader = (TaskGroupHeader)header;

            // The text rectangle is trimmed only when indicators are actually drawn; collapsed or
            // narrow headers keep the full base text area.
            if (GroupDisplayState.Expanded != taskHeader.DisplayState)
                return base.ComputeHeaderTextRectangle (taskHeader);

            if (!ShouldDrawLayoutIndicators (taskHeader))
                return base.ComputeHeaderTextRectangle (taskHeader);

            // Always give precedence to the indicators, a little more than the available text space should be left for the text
            Rectangle           defaultedTextRect = base.ComputeHeaderTextRectangle (taskHeader);
            // The text is cut off where the leftmost (icon) indicator begins. For example, with
            // text starting at X=24 and the icon indicator at X=146, the text width becomes 122.
            defaultedTextRect.Width = ComputeHeaderIconIndicatorRectangle (taskHeader).X - defaultedTextRect.X;

            return defaultedTextRect;
            }

        /*---------------------------------------------------------------------------------**//**
        * We only want to draw an open indicator for Task (not Workflow) GroupPanels
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected override bool ShouldDrawHeaderOpenIndicator(GroupHeader header)
            {
            if (!(header is TaskGroupHeader))
                return base.ShouldDrawHeaderOpenIndicator (header);

            // Disabled headers fall back to the base decision; for enabled task headers the open
            // indicator is drawn for every group type except Workflow.
            if (!header.Enabled)
                return base.ShouldDrawHeaderOpenIndicator (header);

            TaskGroupHeader     typedHeader = (TaskGroupHeader)header;

            return TaskGroupType.Workflow != typedHeader.TypedParentGroupPanel.TaskGroupType;
            }

        public override void PaintHeaderBackground (GroupHeader header, PaintEventArgs args)
            {
            // The base background is painted first so that the indicator fills are drawn on top of
            // it.
            base.PaintHeaderBackground (header, args);
            
            if (!(header is TaskGroupHeader))
                return;

            TaskGroupHeader     typedHeader = (TaskGroupHeader)header;

            if (GroupDisplayState.Expanded != header.DisplayState)
                return;

            if (!ShouldDrawLayoutIndicators (typedHeader))
                return;
            
            if (!header.Enabled)
                return;

            // Each indicator gets a fill only when its colour is not Color.Empty. An indicator
            // that is neither active nor hovered therefore shows only the base background.
            Color               fillColor = ComputeHeaderIconIndicatorFillColor (typedHeader);
            if (Color.Empty != fillColor)
                {
                using (Brush brush = new SolidBrush (fillColor))
                    {
                    args.Graphics.FillRectangle (brush, ComputeHeaderIconIndicatorRectangle (typedHeader));
                    }
                }

            fillColor = ComputeHeaderListIndicatorFillColor (typedHeader);
            if (Color.Empty != fillColor)
                {
                using (Brush brush = new SolidBrush (fillColor))
                    {
                    args.Graphics.FillRectangle (brush, ComputeHeaderListIndicatorRectangle (typedHeader));
                    }
                }

            fillColor = ComputeHeaderPanelIndicatorFillColor (typedHeader);
            if (Color.Empty != fillColor)
                {
                using (Brush brush = new SolidBrush (fillColor))
                    {
                    args.Graphics.FillRectangle (brush, ComputeHeaderPanelIndicatorRectangle (typedHeader));
                    }
                }
            }

        public override void PaintHeaderForeground (GroupHeader header, PaintEventArgs args)
            {
            base.PaintHeaderForeground (header, args);
            
            if (!(header is TaskGroupHeader))
                return;

            TaskGroupHeader     typedHeader = (TaskGroupHeader)header;

            // Draw Workflow icon
            if (TaskGroupType.Workflow == typedHeader.TypedParentGroupPanel.TaskGroupType)
                args.Graphics.DrawImage (s_workflowIcon, ComputeHeaderOpenIndicatorRectangle (header));

            if (GroupDisplayState.Expanded != header.DisplayState)
                return;

            if (!ShouldDrawLayoutIndicators (typedHeader))
                return;
            
            if (!header.Enabled)
                return;

            // An indicator is drawn highlighted when its mode is the current TaskLayoutMode or
            // when the mouse is over it.
            CommonHeaderIndicatorIcons.PaintIconIndicator (ComputeHeaderIconIndicatorRectangle (typedHeader),
                                                          args.Graphics,
                                                          TaskLayoutMode.Icon == typedHeader.TypedParentGroupPanel.TaskLayoutMode || IsMouseOverHeaderIconIndicator (typedHeader),
                                                          ComputeHeaderIndicatorStrokeColor (typedHeader),
                                                          ComputeHeaderIndicatorShadowColor (typedHeader),
                                                          ComputeHeaderIndicatorOutlineColor (typedHeader));

            CommonHeaderIndicatorIcons.PaintListIndicator (ComputeHeaderListIndicatorRectangle (typedHeader),
                                                          args.Graphics,
                                                          TaskLayoutMode.List == typedHeader.TypedParentGroupPanel.TaskLayoutMode || IsMouseOverHeaderListIndicator (typedHeader),
                                                          ComputeHeaderIndicatorStrokeColor (typedHeader),
                                                          ComputeHeaderIndicatorShadowColor (typedHeader),
                                                          ComputeHeaderIndicatorOutlineColor (typedHeader));

            CommonHeaderIndicatorIcons.PaintPanelIndicator (ComputeHeaderPanelIndicatorRectangle (typedHeader),
                                                           args.Graphics,
                                                           TaskLayoutMode.Panel == typedHeader.TypedParentGroupPanel.TaskLayoutMode || IsMouseOverHeaderPanelIndicator (typedHeader),
                                                           ComputeHeaderIndicatorStrokeColor (typedHeader),
                                                           ComputeHeaderIndicatorShadowColor (typedHeader),
                                                           ComputeHeaderIndicatorOutlineColor (typedHeader));
            }

        private bool         ShouldDrawLayoutIndicators (TaskGroupHeader header)
            {
            // Collapsed headers never show the indicators, whatever their width.
            if (GroupDisplayState.Expanded != header.DisplayState)
                return false;
                
            Rectangle           openRect            = ComputeHeaderOpenIndicatorRectangle (header);
            // Reserves four open-indicator widths plus four spacings. For example, a 16-pixel open
            // indicator gives 16*4 + 2*4 = 72.
            int                 indicatorGroupWidth = (openRect.Width * INDICATOR_COUNT) + (INDICATOR_SPACING * INDICATOR_COUNT);

            Rectangle           iconRect            = ComputeHeaderIconRectangle(header);
            int                 textLeftStart       = iconRect.Right + HEADER_TEXT_MARGIN.Left;
            // Continuing the example, an icon ending at X=20 with a left text margin of 4 gives 24
            // + 72 + 25 = 121. The indicators then appear only when the content rectangle is at
            // least 121 pixels wide.
            int                 textLeftMin         = textLeftStart + indicatorGroupWidth + MINIMUM_DESIRED_TEXT_WIDTH;

            Rectangle           contentRect         = ComputeHeaderContentRectangle (header);

            return contentRect.Width >= textLeftMin;
            }
            
        public bool          IsMouseOverHeaderIconIndicator (TaskGroupHeader header)
            {
            // Returns false whenever the indicators are hidden, so clicks and tooltips cannot
            // respond to indicators that are not painted.
            if (!ShouldDrawLayoutIndicators (header))
                return false;

            if (!header.IsMouseOver)
                return false;

            // Control.MousePosition is in screen coordinates, so it is converted to header client
            // coordinates before the rectangle test.
            Point               mousePos = header.PointToClient (Control.MousePosition);
            Rectangle           rect     = ComputeHeaderIconIndicatorRectangle (header);
            
            return rect.Contains (mousePos);
            }

        public bool          IsMouseOverHeaderListIndicator (TaskGroupHeader header)
            {
            if (!ShouldDrawLayoutIndicators (header))
                return false;

            if (!header.IsMouseOver)
                return false;

            Point               mousePos = header.PointToClient (Control.MousePosition);
            Rectangle           rect     = ComputeHeaderListIndicatorRectangle (header);
            
            return rect.Contains (mousePos);
            }

        public bool          IsMouseOverHeaderPanelIndicator (TaskGroupHeader header)
            {
            if (!ShouldDrawLayoutIndicators (header))
                return false;

            if (!header.IsMouseOver)
                return false;

            Point               mousePos = header.PointToClient (Control.MousePosition);
            Rectangle           rect     = ComputeHeaderPanelIndicatorRectangle (header);
            
            return rect.Contains (mousePos);
            }
            
        private Rectangle    ComputeHeaderIconIndicatorRectangle (TaskGroupHeader header)
            {
            // Placed one indicator width plus INDICATOR_SPACING to the left of the list indicator,
            // with the same size and vertical position.
            Rectangle           rect = ComputeHeaderListIndicatorRectangle (header);
            
            return new Rectangle (rect.X - rect.Width - INDICATOR_SPACING, rect.Y, rect.Width, rect.Height);
            }

        private Rectangle    ComputeHeaderListIndicatorRectangle (TaskGroupHeader header)
            {
            // Placed one indicator width plus INDICATOR_SPACING to the left of the panel
            // indicator.
            Rectangle           rect = ComputeHeaderPanelIndicatorRectangle (header);
            
            return new Rectangle (rect.X - rect.Width - INDICATOR_SPACING, rect.Y, rect.Width, rect.Height);
            }

        private Rectangle    ComputeHeaderPanelIndicatorRectangle (TaskGroupHeader header)
            {
            Rectangle           openRect = ComputeHeaderOpenIndicatorRectangle (header);
            
            // Anchors the whole indicator chain to the open indicator: one slot to its left,
            // starting one pixel higher and one pixel taller. For example, open X=200, Y=5, 16x16
            // gives panel (182,4,16,17), list X=164 and icon X=146, all with the same Y and size.
            return new Rectangle(openRect.X - openRect.Width - INDICATOR_SPACING, openRect.Y - 1, openRect.Width, openRect.Height + 1);
            }

        private Color       ComputeHeaderIconIndicatorFillColor (TaskGroupHeader header)
            {
            // For the active mode the indicator always has a fill. It shows the hovered colour
            // while the mouse is over it with the left button up, and the activated colour
            // otherwise, including while it is being pressed.
            if (TaskLayoutMode.Icon == header.TypedParentGroupPanel.TaskLayoutMode)
                {
                if (IsMouseOverHeaderIconIndicator (header) && Control.MouseButtons != MouseButtons.Left)
                    return ComputeHeaderIndicatorHoveredFillColor (header);
                return ComputeHeaderIndicatorActivatedFillColor (header);
                }
            
            // An inactive indicator is filled only while hovered with the left button up; pressing
            // the left button over it removes the fill until release.
            if (IsMouseOverHeaderIconIndicator (header) && Control.MouseButtons != MouseButtons.Left)
                return ComputeHeaderIndicatorHoveredFillColor (header);
 
            return Color.Empty;
            }

        private Color       ComputeHeaderListIndicatorFillColor (TaskGroupHeader header)
            {
            // Same rules as the icon indicator, applied to List mode and the list indicator
            // rectangle.
            if (TaskLayoutMode.List == header.TypedParentGroupPanel.TaskLayoutMode)
                {
                if (IsMouseOverHeaderListIndicator (header) && Control.MouseButtons != MouseButtons.Left)
                    return ComputeHeaderIndicatorHoveredFillColor (header);
                return ComputeHeaderIndicatorActivatedFillColor (header);
                }
            
            if (IsMouseOverHeaderListIndicator (header) && Control.MouseButtons != MouseButtons.Left)
                return ComputeHeaderIndicatorHoveredFillColor (header);
 
            return Color.Empty;
            }
            
        private Color       ComputeHeaderPanelIndicatorFillColor (TaskGroupHeader header)
            {
            // Same rules as the icon indicator, applied to Panel mode and the panel indicator
            // rectangle.
            if (TaskLayoutMode.Panel == header.TypedParentGroupPanel.TaskLayoutMode)
                {
                if (IsMouseOverHeaderPanelIndicator (header) && Control.MouseButtons != MouseButtons.Left)
                    return ComputeHeaderIndicatorHoveredFillColor (header);
                return ComputeHeaderIndicatorActivatedFillColor (header);
                }
            
            if (IsMouseOverHeaderPanelIndicator (header) && Control.MouseButtons != MouseButtons.Left)
                return ComputeHeaderIndicatorHoveredFillColor (header);
 
            return Color.Empty;
            }
        }
    }
