/*
 * Arranges a panel's child controls in a grid of equal cells and paints an emblem strip down its
 * left edge for an associated task item. The task item's state-change event sets the padding,
 * which reserves room for the emblem when it is shown. ComputeControlBounds turns that padding and
 * a working width into one cell per child. Both the custom layout engine and GetPreferredSize use
 * it, so measuring and arranging agree. Background painting draws the emblem inside the reserved
 * left padding, plus a bottom separator when the panel is not its parent's last child.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Collections.Generic;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Drawing;
using Bentley.TaskNavigation.TaskCombo;
using Bentley.MicroStation.Templates.Support;

namespace Bentley.TaskNavigation
{
    internal sealed class PositionMapPanel : Panel 
    {
        #region Private Members 

        /// <summary>
        /// May be null; every use checks it, and null means no emblem and minimal padding.
        /// </summary>
        private TaskItem m_taskItem;
    
        #endregion 

        #region Constructors

        public PositionMapPanel(TaskItem taskItem, bool leaveLayoutSuspended)
        {
            // Layout stays suspended while padding and styles are set; when leaveLayoutSuspended
            // is true the caller must call ResumeLayout itself.
            SuspendLayout();

            m_taskItem = taskItem;

            Margin = new Padding(0); 
            // Called directly, with arguments it never reads, to set the initial padding before
            // any state change occurs.
            TaskItem_PositionMappingStateChanged(null, null);

            if (null != m_taskItem)
                m_taskItem.PositionMappingStateChanged += TaskItem_PositionMappingStateChanged;

            // ResizeRedraw repaints the whole panel on resize, keeping the full-height emblem and
            // bottom line correct; double buffering with AllPaintingInWmPaint avoids flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            if (!leaveLayoutSuspended)
                ResumeLayout();            
        }

        public PositionMapPanel(TaskItem taskItem) : this(taskItem, false)
        {
        }

        #endregion 

        #region Public Methods 

        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
        {
            // An empty proposed size falls back to the current client area minus padding;
            // otherwise horizontal padding, including any emblem width, is removed first.
            int totalWidth = proposedSize.IsEmpty ? EffectiveWorkingArea.Width : proposedSize.Width - Padding.Horizontal;
            var rect = ControlUtilities.RectangleUnion(ComputeControlBounds(totalWidth));

            // Only right and bottom padding are added to the size of the union of all cells.
            return rect.Size + new System.Drawing.Size(Padding.Right, Padding.Bottom);
        }
                
        #endregion 

        #region Layout engine 

        private sealed class PositionMapPanelLayoutEngine : LayoutEngine
        {            
            public override bool Layout(object sender, LayoutEventArgs layoutEventArgs)
            {
                // While the shared toolbox flag is set, nothing is positioned and false is
                // returned, so no parent layout follows.
                if (TaskToolBox.IgnoreLayoutRequest)
                    return false;

                PositionMapPanel panel = (PositionMapPanel)sender;

                var bounds = panel.ComputeControlBounds(panel.EffectiveWorkingArea.Width);

                // Bounds holds exactly one rectangle per control, in Controls order, so indexes
                // line up.
                for (int i = 0; i < panel.Controls.Count; i++)
                    panel.Controls[i].Bounds = bounds[i];

                // True asks the parent to lay out again; skipping that when the parent itself
                // triggered this pass prevents a layout loop.
                return layoutEventArgs.AffectedControl != panel.Parent;             
            }
        }

        public override LayoutEngine LayoutEngine
        {
            get
            {
                // Created lazily on first access and reused for the panel's lifetime.
                if (null == m_layoutEngine)
                    m_layoutEngine = new PositionMapPanelLayoutEngine();
                
                return m_layoutEngine;
            }
        }

        private PositionMapPanelLayoutEngine m_layoutEngine = null;

        #endregion 

        #region Private Methods 

        protected override void OnPaintBackground(PaintEventArgs args)
        {
            base.OnPaintBackground(args);

            if (null == m_taskItem)
                return; 

            // Paint a border on the bottom side, to avoid look awkward for the group box
            if (Parent.Controls.IndexOf(this) != Parent.Controls.Count - 1)
            {
                // Starts at Padding.Left - 1: with the emblem shown that is the emblem width, just
                // right of the strip; without it Padding.Left is 1, so the line starts at x = 0.
                args.Graphics.DrawLine(SystemPens.ControlDark, 
                                       ClientRectangle.Left + Padding.Left - 1, ClientRectangle.Bottom - 1, 
                                       ClientRectangle.Right, ClientRectangle.Bottom - 1);
            }

            if (m_taskItem.ShouldShowPositionMappingEmblem)
            {
                // The strip width matches what the state handler adds to the left padding, so
                // cells never overlap it.
                Rectangle emblemRect = new Rectangle(0, 0, TaskNavigationConstants.PositionMappingEmblemWidth, this.ClientRectangle.Height);

                using (Brush emblemGradientBrush = m_taskItem.IsPositionMappingHot ? BentleyProfessionalColorTableBrushFactory.CreateActivePositionMappingEmblemFillBrush(BentleyProfessionalColorTable.SharedInstance, emblemRect, false) : BentleyProfessionalColorTableBrushFactory.CreateInactivePositionMappingEmblemFillBrush(BentleyProfessionalColorTable.SharedInstance, emblemRect, false))
                    args.Graphics.FillRectangle(emblemGradientBrush, emblemRect);

                // The key label is drawn only for a positive key code; otherwise the strip stays
                // blank.
                if (m_taskItem.PositionMappingKeyCode > 0)
                {
                    using (Font font = new Font(SystemFonts.DefaultFont.FontFamily, TaskNavigationConstants.PositionMappingTextSize))
                    {
                        string descr = IconUtils.GetStringForKeystroke(m_taskItem.PositionMappingKeyCode);

                        using (StringFormat format = new StringFormat())
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;

                            using (Brush brush = new SolidBrush(m_taskItem.IsPositionMappingHot ? BentleyProfessionalColorTable.SharedInstance.ActivePositionMappingTextColor : BentleyProfessionalColorTable.SharedInstance.InactivePositionMappingTextColor))
                                args.Graphics.DrawString(descr, font, brush, emblemRect, format);
                        }
                    }
                }

                // Top edge uses the gradient-begin color and bottom edge the gradient-end color;
                // Right - 1 and Bottom - 1 keep both lines inside the strip.
                using (Pen border = new Pen(m_taskItem.IsPositionMappingHot ? BentleyProfessionalColorTable.SharedInstance.ActivePositionMappingEmblemGradientBegin : BentleyProfessionalColorTable.SharedInstance.InactivePositionMappingEmblemGradientBegin))
                    args.Graphics.DrawLine(border, emblemRect.Left, emblemRect.Top, emblemRect.Right - 1, emblemRect.Top);

                using (Pen border = new Pen(m_taskItem.IsPositionMappingHot ? BentleyProfessionalColorTable.SharedInstance.ActivePositionMappingEmblemGradientEnd : BentleyProfessionalColorTable.SharedInstance.InactivePositionMappingEmblemGradientEnd))
                    args.Graphics.DrawLine(border, emblemRect.Left, emblemRect.Bottom - 1, emblemRect.Right - 1, emblemRect.Bottom - 1);
            }
        }

        private Size EffectiveWorkingArea
        {
            // Can be negative for a very narrow panel; ComputeControlBounds then still yields one
            // column.
            get { return ClientSize - Padding.Size; }
        }

        private List<Rectangle> ComputeControlBounds(int workingWidth)
        {
            List<Rectangle> bounds = new List<Rectangle>();    
               
            if (0 == Controls.Count)
                return bounds;

            // Every cell takes the first control's preferred size plus margin; the other controls'
            // own sizes are ignored.
            Size controlSize = Controls[0].PreferredSize + Controls[0].Margin.Size;

            // Example: working width 130 and cell width 40 give floor(3.25) = 3 per row; a width
            // below one cell gives 1.
            int controlsPerRow = System.Math.Max((int)System.Math.Floor((workingWidth / (double)controlSize.Width)), 1);

            for (int i = 0; i < Controls.Count; i ++)
            {
                // With 3 per row, index 4 lands in row 1, column 1, at Padding.Left + 40 and
                // Padding.Top plus one cell height.
                int row = (int)System.Math.Floor(i / (double)controlsPerRow);
                int column = i % controlsPerRow;

                bounds.Add(new Rectangle(Padding.Left + (column * controlSize.Width), Padding.Top + (row * controlSize.Height), controlSize.Width, controlSize.Height));
            }

            return bounds; 
        }
                       
        #endregion 

        #region Event handlers 

        private void TaskItem_PositionMappingStateChanged(object sender, System.EventArgs args)
        {
            if ((null == m_taskItem) || (!m_taskItem.ShouldShowPositionMappingEmblem))
            {
                // Two pixels of bottom padding keep the cells clear of the separator drawn on the
                // bottom row.
                Padding = new Padding(1, 1, 0, 2);
                return; 
            }

            // The extra pixel puts the first column one pixel right of the emblem, where the
            // separator line begins.
            Padding = new Padding(TaskNavigationConstants.PositionMappingEmblemWidth + 1, 1, 0, 2); 
        }

        #endregion 
    }
}
