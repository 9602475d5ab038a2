using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing.Drawing2D;
using System.Drawing;

namespace PrintOrganizer.Controls
    {
    /// <summary>
    /// A drop-down that draws a line above chosen items. Separators are not entries in Items; the
    /// list holds the indexes of the items they sit above.
    /// </summary>
    public class SeparatorComboBox : ComboBox
        {
        private List<int> m_separatorPositions;
        private DashStyle m_separatorStyle;
        private Color m_separatorColor;
        private int m_separatorHeight;
        private int m_separatorTotalHeight;
        private int m_separatorPadding;
        private int m_separatorMargin;

        public SeparatorComboBox()
            : base()
            {
            m_separatorPositions = new List<int>();

            m_separatorStyle = DashStyle.Solid;
            m_separatorColor = Color.Gray;

            m_separatorMargin = 1;
            m_separatorHeight = 1;
            m_separatorPadding = 2;

            // The total strip height is padding above and below plus the line. With the defaults
            // that is 2 * 2 + 1 = 5 pixels.
            m_separatorTotalHeight = (2 * m_separatorPadding) + m_separatorHeight;

            // OwnerDrawVariable is required so OnMeasureItem runs for each item and separator
            // items can be made taller.
            this.DrawMode = DrawMode.OwnerDrawVariable;
            }

        public void AddItem(object item)
            {
            this.Items.Add(item);
            }

        public void AddSeparator()
            {
            // The separator goes above the next item added, since that item will get the current
            // count as its index. A separator with no item added after it is never drawn. The
            // positions do not follow later inserts or removals in Items.
            int itemAfterSeparator = this.Items.Count;
            m_separatorPositions.Add(itemAfterSeparator);
            }

        /// <summary>
        /// Used for design-time support in enabling this custom control to behave on
        /// the design-time surface like typical controls
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the separator style")]
        [System.ComponentModel.Category("Separator")]
        public DashStyle SeparatorStyle
            {
            get { return m_separatorStyle; }
            set { m_separatorStyle = value; }
            }

        /// <summary>
        /// Used for design-time support in enabling this custom control to behave on
        /// the design-time surface like typical controls
        /// </summary>
        [System.ComponentModel.Category("Separator")]
        [System.ComponentModel.Description("Gets or sets the separator color")]
        public Color SeparatorColor
            {
            get { return m_separatorColor; }
            set { m_separatorColor = value; }
            }

        /// <summary>
        /// Used for design-time support in enabling this custom control to behave on
        /// the design-time surface like typical controls
        /// </summary>
        [System.ComponentModel.Category("Separator")]
        [System.ComponentModel.Description("Gets or sets the separator height")]
        public int SeparatorHeight
            {
            get { return m_separatorHeight; }
            set
                {
                m_separatorHeight = value;
                // The total height must be recomputed whenever the line height or the padding
                // changes.
                m_separatorTotalHeight = (2 * m_separatorPadding) + m_separatorHeight;
                }
            }

        /// <summary>
        /// Used for design-time support in enabling this custom control to behave on
        /// the design-time surface like typical controls
        /// </summary>
        [System.ComponentModel.Category("Separator")]
        [System.ComponentModel.Description("Gets or sets the separator padding")]
        public int SeparatorPadding
            {
            get { return m_separatorPadding; }
            set
                {
                m_separatorPadding = value;
                m_separatorTotalHeight = (2 * m_separatorPadding) + m_separatorHeight;
                }
            }

        /// <summary>
        /// Used for design-time support in enabling this custom control to behave on
        /// the design-time surface like typical controls
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the separator margin")]
        [System.ComponentModel.Category("Separator")]
        public int SeparatorMargin
            {
            get { return m_separatorMargin; }
            set
                {
                // The margin only insets the line from the left and right edges, so it does not
                // change the total height.
                m_separatorMargin = value;
                }
            }

        private bool IsSeparatorItem(int itemIndex)
            {
            for (int i = 0; i < m_separatorPositions.Count; i++)
                {
                int index = m_separatorPositions[i];
                // Negative positions never match. Duplicate positions give the same result as one.
                if (index >= 0 && itemIndex == index)
                    return true;
                }

            return false;
            }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
            {

            if (IsSeparatorItem(e.Index))
                {
                // The extra height is added before the base call, so MeasureItem handlers see the
                // enlarged value.
                e.ItemHeight = e.ItemHeight + m_separatorTotalHeight;
                }

            // Base call
            base.OnMeasureItem(e);
            }


        protected override void OnDrawItem(DrawItemEventArgs e)
            {

            // Index -1 means there is no item, for example an empty edit area. Nothing is drawn
            // then.
            if (e.Index == -1)
                return;

            bool isThisSeparatorItem = IsSeparatorItem(e.Index);

            // Draw the background
            e.DrawBackground();

            using (Brush foreColorBrush = new SolidBrush(e.ForeColor))
                {
                // Get text bounds
                Rectangle drawingRect = e.Bounds;

                // If not in editing mode and this is a separator
                // item, draw the separator's bounds
                if (isThisSeparatorItem &&
                    (e.State & DrawItemState.ComboBoxEdit) !=
                        DrawItemState.ComboBoxEdit)
                    {
                    // The text is moved below the separator strip. The edit area is skipped
                    // because its height is not enlarged.
                    drawingRect.Y += m_separatorTotalHeight;
                    drawingRect.Height -= m_separatorTotalHeight;
                    }

                // Draw string aligned
                using (StringFormat sf = new StringFormat())
                    {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Near;

                    e.Graphics.DrawString(this.Items[e.Index].ToString(),
                        e.Font, foreColorBrush, drawingRect, sf);
                    }
                }

            // If not in editing mode and this is a separator
            // item, draw the separator line
            if (isThisSeparatorItem &&
                (e.State & DrawItemState.ComboBoxEdit) !=
                    DrawItemState.ComboBoxEdit)
                {
                Rectangle sepRect = e.Bounds;
                // The strip is the top part of the bounds. It is filled with BackColor to cover
                // the selection highlight drawn by DrawBackground.
                sepRect = new Rectangle(sepRect.Left, e.Bounds.Top, e.Bounds.Width, m_separatorTotalHeight);
                using (Brush backColorBrush = new SolidBrush(this.BackColor))
                    e.Graphics.FillRectangle(backColorBrush, sepRect);

                using (Pen separatorPen = new Pen(m_separatorColor, m_separatorHeight))
                    {
                    separatorPen.DashStyle = m_separatorStyle;

                    // The pen is as wide as the separator height. The line is inset by the margin
                    // on each side and centred in the strip, so with a 5-pixel strip it sits at
                    // Top + 2.
                    e.Graphics.DrawLine(separatorPen, sepRect.Left + m_separatorMargin,
                        sepRect.Top + (sepRect.Height / 2),
                        sepRect.Right - m_separatorMargin,
                        sepRect.Top + (sepRect.Height / 2));
                    }
                }

            // Base call
            base.OnDrawItem(e);


            }

        }
    }
