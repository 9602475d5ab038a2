using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PrintOrganizer
    {
    /// <summary>
    /// Flexible combo box:
    ///  - allows combo box items to be drawn seperately for display and editing
    ///  - allows a separator to be drawn between items
    /// </summary>
    internal class SeparatorComboBox : ComboBox
        {
        //
        // Set of item indices that will have separators
        // 
        private List<int>           m_separatorPositions;
        /// <summary>
        /// These pixel sizes control both how tall a separator item is measured and where its line
        /// is drawn. They must agree, or the line overlaps the item's text.
        /// </summary>
        private DashStyle           m_separatorStyle;
        private Color               m_separatorColor;
        private int                 m_separatorHeight;
        /// <summary>
        /// This is cached as padding*2 + height. With the defaults, 2*2 + 1 = 5 extra pixels go
        /// above each separator item.
        /// </summary>
        private int                 m_separatorTotalHeight;
        private int                 m_separatorPadding;
        private int                 m_separatorMargin;
        
        public SeparatorComboBox()
            {
            m_separatorPositions = new List<int>();
            m_separatorStyle = DashStyle.Solid;
            m_separatorColor = Color.Gray;
            m_separatorMargin = 1;
            m_separatorHeight = 1;
            // No setter for padding is shown, so it stays 2 and SeparatorHeight only needs to
            // recompute the total from the new line height.
            m_separatorPadding = 2;
            m_separatorTotalHeight = m_separatorPadding * 2 + m_separatorHeight;
            // OwnerDrawVariable is required so that OnMeasureItem can give separator items a
            // taller height than ordinary items.
            this.DrawMode = DrawMode.OwnerDrawVariable;
            } 
        
        /// <summary>
        /// Add an item to the combo box
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(object item)
            {
            // Adding through Items.Add directly works the same way. Separators are tracked only by
            // index, so inserting or removing items later shifts which item gets the line.
            Items.Add(item);
            }
        /// <summary>
        /// Add a separator, placed at the bottom of existing items
        /// </summary>
        public void AddSeparator() 
            {
            // the next item to be added will have a separator above it (e.g., End of current
            // list)
            m_separatorPositions.Add(Items.Count);
            }
        /// <summary>
        /// Get/set the separator style
        /// </summary>
        [System.ComponentModel.Category("Separator"),
         System.ComponentModel.Description("Gets or sets the separator style")]
        public DashStyle SeparatorStyle
            {
            get { return m_separatorStyle; }
            set { m_separatorStyle = value; }
            }
        /// <summary>
        /// Get/set the separator color
        /// </summary>
        [System.ComponentModel.Category("Separator"),
         System.ComponentModel.Description("Gets or sets the separator color")]
        public Color SeparatorColor
            {
            get { return m_separatorColor; }
            set { m_separatorColor = value; }
            }
        /// <summary>
        /// Get/set the separator height
        /// </summary>
        [System.ComponentModel.Category("Separator"),
         System.ComponentModel.Description("Gets or sets the separator height")]
        public int SeparatorHeight
            {
            get { return m_separatorHeight; }
            set 
                { 
                m_separatorHeight = value;
                // The total is recalculated together with the height so that the measured space
                // and the drawn band always match.
                m_separatorTotalHeight = m_separatorPadding* 2 + m_separatorHeight;
                }
            }
        /// <summary>
        /// Get/set the separator margin
        /// </summary>
        [System.ComponentModel.Category("Separator"),
         System.ComponentModel.Description("Gets or sets the separator margin")]
        public int SeparatorMargin
            {
            get { return m_separatorMargin; }
            set { m_separatorMargin = value; }
            }
        /// <summary>
        /// Find out if an item has a separator
        /// </summary>
        /// <param name="itemIndex">the zero-based item index to test</param>
        /// <returns>true if the item has a separator, false otherwise</returns>
        private bool IsSeparatorItem(int itemIndex)
            {
            // This is a linear scan, run for every measure and draw call, which is fine for short
            // lists.
            for (int i=0; i<m_separatorPositions.Count; i++)
                {
                int sepIndex = m_separatorPositions[i];
                // Negative indices are ignored, so they can never match an item.
                if (sepIndex >= 0)
                    {
                    if (itemIndex == sepIndex)
                        return true;
                    }
                }
            return false;
            }
        /// <summary>
        /// Performs custom measurement of the specified item in the combo box.
        /// </summary>
        /// <param name="e">A MeasureItemEventArgs that contains the event data.</param>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
            {
            if (IsSeparatorItem(e.Index) )
                {
                // Only the extra band is added to the default height; the base handler then raises
                // the MeasureItem event with the enlarged size.
                e.ItemHeight += m_separatorTotalHeight;
                }
            base.OnMeasureItem(e);
            }
        /// <summary>
        /// Performs custom drawing of the specified item in the combo box.
        /// </summary>
        /// <param name="e">A DrawItemEventArgs that contains the event 
        ///                    data. </param>
        protected override void OnDrawItem(DrawItemEventArgs e)
            {
            // Index -1 is passed when there is no item to draw, such as an empty edit portion, so
            // there is nothing to index into Items.
            if (e.Index == -1 )
                {
                return;
                }
            bool isSeparatorItem = IsSeparatorItem(e.Index);
            
            // Draw the background
            e.DrawBackground();
            
            using(Brush brush = new SolidBrush(e.ForeColor))
                {
                Rectangle bounds = e.Bounds;
                // The edit box shows the selected item without its separator, so the text area is
                // only shifted down inside the drop-down list.
                if (isSeparatorItem && 
                    (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
                    {
                    // Shrink the bounds of the text rectangle if the item has a line
                    // drawn with it, and we are not editing in the control's edit box
                    // Remove the size of the line from the whole height of the item
                    // to create the text display area.
                    bounds.Y += m_separatorTotalHeight;
                    // This shrinks the text area by the band height so that, with the Y shift
                    // above, the text stays centered in the remaining space below the line.
                    bounds.Height -= m_separatorTotalHeight;
                    }                
                using(StringFormat stringFormat = new StringFormat())
                    {
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment     = StringAlignment.Near;
                    e.Graphics.DrawString(Items[e.Index].ToString(), 
                                          e.Font, brush, bounds, stringFormat);
                    }
                }
                
            // Draw a line above the item
            if (isSeparatorItem &&
                (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
                {
                // Create a line with custom style and thickness.
                Rectangle rect = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width,
                                               m_separatorTotalHeight);
                                               
                // The background beind the line should not be transparent
                // Fill in the background with the current background color
                using(Brush backBrush = new SolidBrush(this.BackColor))
                    {
                    // The band is filled with the control's BackColor, not the selection
                    // highlight, so the line never sits on a highlighted background.
                    e.Graphics.FillRectangle(backBrush, rect);
                    }
                using (Pen linePen = new Pen(m_separatorColor,m_separatorHeight))
                    {
                    // The line is drawn across the middle of the band, inset by SeparatorMargin on
                    // each side. With the defaults, it sits 2 pixels below the top of the 5 pixel
                    // band.
                    linePen.DashStyle = m_separatorStyle;
                  
                    // Draw the line.
                    e.Graphics.DrawLine(linePen, rect.Left + m_separatorMargin, rect.Top + rect.Height/2, rect.Right - m_separatorMargin, rect.Top + rect.Height/2);
                    }
                }
                
            // Call the base class big draw routine
            base.OnDrawItem(e);
            }
        }
    }
