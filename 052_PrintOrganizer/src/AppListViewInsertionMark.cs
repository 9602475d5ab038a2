/*
 * Draws and erases a drop-position marker in the application's list view while a drag is in
 * progress. The caller sets Position and then Item. Each Item assignment first erases the mark at
 * the previous item and previous position, then draws the new one. Marks are horizontal lines
 * along an item's top or bottom edge, or a highlight for a drop into the item. NearestDropItem
 * filters the nearest item by drag type, so callers can pass null to Item when the spot is not a
 * valid target.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace PrintOrganizer {

    /// <summary>
    /// Display marks for the insertion point in the list view during drag and drop.
    /// </summary>
    internal sealed class AppListViewInsertionMark 
        {
        /// <summary>
        /// Shared list view instance, fetched once in the constructor; all drawing and hit-testing
        /// go through it.
        /// </summary>
        private AppListView            m_listView;
        private DragDropType           m_dragDropType;

        #region AppListViewInsertionMark Properties
        //---------------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------------
        public AppListViewInsertionMark (DragDropType type, ListView.SelectedListViewItemCollection selectedItemList)
            {
            // Both the current and the previous item and position start cleared, so the first Item
            // assignment has nothing to erase.
            this.m_listView = AppListView.GetInstance ();
            this.m_dragDropType = type;
            this.m_item = null;
            this.m_previousItem = null;
            this.m_position = LocationHints.Undefined;
            this.m_previousPosition = LocationHints.Undefined;

            // Null list arg == no selected items
            if (selectedItemList == null)
                {
                this.m_dragItemList = null;
                }
            else
                {
                // Copies the selected items into a separate list, so the dragged set stays fixed
                // for this mark's lifetime even if the selection changes.
                this.m_dragItemList = new List<ListViewItem> ();
                foreach (ListViewItem item in selectedItemList)
                    this.m_dragItemList.Add (item);
                }
            }

#region PROPERTIES
        /// <summary>
        /// The item above or below which insertion will occur
        /// </summary>
        private ListViewItem m_item;

        /// <summary>
        /// Setting Item erases the old mark, draws the new one, and records the new item as the one
        /// to erase next time.
        /// </summary>
        public ListViewItem Item
            {
            get
                {
                return this.m_item;
                }
            set
                {
                // When the mark is cleared with null, erasing uses the current position instead of
                // the stored previous one.
                if (value == null)
                    {
                    this.m_previousPosition = this.m_position;
                    }
                ErasePrevious ();
                this.m_item = value;
                DrawNew ();
                this.m_previousItem = m_item;
                }
            }

        /// <summary>
        /// Item and position most recently drawn, used only to erase the old mark.
        /// </summary>
        private ListViewItem m_previousItem;
        private LocationHints m_position;
        private LocationHints m_previousPosition;
        private List<ListViewItem> m_dragItemList;

        /// <summary>
        /// Keep the old value when setting, so ErasePrevious can still undo the mark drawn at the
        /// old position; set this before Item.
        /// </summary>
        public LocationHints Position
            {
            get
                {
                return this.m_position;
                }
            set
                {
                this.m_previousPosition = this.m_position;
                this.m_position = value;
                // A literal 0 compares against the enum's zero-valued member. If the old position
                // had that value, previous is set equal to the new position, so the next erase
                // uses the same position as the draw.
                if (m_previousPosition == 0)
                    {
                    this.m_previousPosition = this.m_position;
                    }
                }
            }
#endregion

        //---------------------------------------------------------------------------------------
        // Returns the item nearest the clientpoint but checks that the node is in the 
        // active folder
        //---------------------------------------------------------------------------------------
        public ListViewItem NearestDropItem (Point clientPt)
            {
            ListViewItem nearest = this.m_listView.FindNearestItemAt (clientPt.X, clientPt.Y);
            if (nearest != null)
                {
                // When dragging list items, a dragged item cannot be its own target. Tree-node
                // drops never target a list item. Any other drag type only accepts items whose
                // attached node's parent is the active tree folder.
                switch (this.m_dragDropType)
                    {
                    case DragDropType.ListViewItemsDrop:
                        {
                        if (m_dragItemList != null)
                            {
                            foreach (ListViewItem item in this.m_dragItemList)
                                {
                                if (item.Equals (nearest))
                                    return null;
                                }
                            }
                        break;
                        }
                    case DragDropType.TreeNodeDrop:
                        return null;

                    default:
                        {
                        TreeNode node = this.m_listView.GetAttachedNode (nearest);
                        if (!AppTreeView.GetInstance ().ActiveFolder.Equals (node.Parent))
                            return null;
                        break;
                        }
                    }
                }
            // Also null when no item is found near the point.
            return nearest;
            }

        //---------------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------------
        private void DrawLineWithPen (bool draw, Point startPoint, Point endPoint)
            {
            // Erasing redraws the same line in the list's background colour, painting over the
            // pixels it covers instead of restoring them.
            Color color = draw ? Color.Green : this.m_listView.BackColor;
            Pen pen = new Pen (color, 1.0f);
            Graphics graph = this.m_listView.CreateGraphics ();
            graph.DrawLine (pen, startPoint, endPoint);
            pen.Dispose ();
            }

        //---------------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------------
        private void DrawReversibleLine (Point startPoint, Point endPoint)
            {
            // Clips the horizontal ends to the client area, then converts to screen coordinates,
            // because ControlPaint.DrawReversibleLine draws in screen space. Drawing the same line
            // again reverses it.
            Rectangle rect = this.m_listView.ClientRectangle;
            if (startPoint.X < rect.Left)
                {
                startPoint.X = rect.Left;
                }
            if (endPoint.X > rect.Right)
                {
                endPoint.X = rect.Right;
                }

            startPoint = this.m_listView.PointToScreen (startPoint);
            endPoint = this.m_listView.PointToScreen (endPoint);
            ControlPaint.DrawReversibleLine (startPoint, endPoint, Color.Green);
            }

        //---------------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------------
        private void Draw (bool draw, ListViewItem item, LocationHints position)
            {
            if (item == null)
                return;

            // Before and after marks are lines inset 5 pixels from each side of the item. For
            // bounds Left 0, Right 200 and Top 40, a BeforeItem line runs from (5,40) to (195,40);
            // AfterItem uses Bottom instead. Other LocationHints values draw nothing.
            if (position == LocationHints.BeforeItem || position == LocationHints.AfterItem)
                {
                Rectangle bounds = item.Bounds;
                int leftPad = 5;
                int rightPad = 5;
                Point startPoint;
                Point endPoint;
                if (position == LocationHints.BeforeItem)
                    {
                    startPoint = new Point (bounds.Left + leftPad, bounds.Top);
                    endPoint = new Point (bounds.Right - rightPad, bounds.Top);
                    }
                else
                    {
                    startPoint = new Point (bounds.Left + leftPad, bounds.Bottom);
                    endPoint = new Point (bounds.Right - rightPad, bounds.Bottom);
                    }

                DrawLineWithPen (draw, startPoint, endPoint);
                }
            else if (position == LocationHints.IntoItem)
                {
                // A drop into the item is shown by highlighting the whole item rather than drawing
                // a line.
                if (draw)
                    this.m_listView.HighlightItem (item);
                else
                    this.m_listView.DeHighlightItem (item);
                }
            }

        //---------------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------------
        private void DrawNew ()
            {
            // Draws with the current position, which the caller must set before assigning Item.
            if (m_item == null)
                return;
            Draw (true, m_item, m_position);
            }

        //---------------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------------
        private void ErasePrevious ()
            {
            if (m_previousItem == null)
                return;
            // Uses the stored previous item and position, so the mark is erased where it was drawn
            // even after Position has changed.
            Draw (false, m_previousItem, m_previousPosition);
            }
    } // class AppListViewInsertionMark
} // namespace

#endregion
