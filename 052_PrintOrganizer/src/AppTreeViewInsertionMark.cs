using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Bentley.MicroStation.Print;

namespace PrintOrganizer
{
	/// <summary>
	/// Draws and erases the drop marker while items from the tree or the document list are dragged.
	/// </summary>
	internal sealed class	AppTreeViewInsertionMark
	{		
		private AppTreeView					m_treeView;
		private DragDropType				m_dragDropType;

		private TreeNode					m_node;
		private TreeNode					m_previousNode;
		private LocationHints				m_position;
		private LocationHints				m_previousPosition;

		private TreeNode					m_dragNode;
		private List<TreeNode>				m_dragNodes;

		public AppTreeViewInsertionMark(DragDropType type, TreeNode draggedNode)
		{
			m_treeView = AppTreeView.GetInstance();
			m_dragDropType = type;

			m_node = null;
			m_previousNode = null;
			m_position = LocationHints.Undefined;
			m_previousPosition = LocationHints.Undefined;

			m_dragNode = draggedNode;
			m_dragNodes = null;
		}

		public AppTreeViewInsertionMark(DragDropType type, List<TreeNode> draggedNodes)
		{
			m_treeView = AppTreeView.GetInstance();
			m_dragDropType = type;

			m_node = null;
			m_previousNode = null;
			m_position = LocationHints.Undefined;
			m_previousPosition = LocationHints.Undefined;

			m_dragNodes = draggedNodes;
			m_dragNode = null;
		}

		public TreeNode	Node
		{
			get {return m_node;}
			set
			{
				// Clearing the node keeps the current position as previous so the last marker is
				// erased with the hint it was drawn with.
				if (value == null) m_previousPosition = m_position;

				// Erase must precede draw so the old line is painted over before the new one
				// appears.
				ErasePrevious();
				m_node = value;
				DrawNew();
				m_previousNode = m_node;
			}
		}

		public LocationHints Position
		{
			get {return m_position;}
			set
			{			
				m_previousPosition = m_position;
				m_position = value;

				// On the first set there is no prior mark, so previous mirrors current to avoid
				// erasing with Undefined.
				if (m_previousPosition == LocationHints.Undefined)
					m_previousPosition = m_position;
			}
		}

		public TreeNode NearestDropNode(Point clientPoint)
		{
			TreeNode destNode = m_treeView.FindNearestNodeAt(clientPoint.X, clientPoint.Y);

			if (destNode == null) return null;

			if( m_dragDropType == DragDropType.TreeNodeDrop )
			{
				// A node cannot be dropped on itself or any of its descendants.
				if (m_dragNode != null && (destNode == m_dragNode || ContainsNode(m_dragNode, destNode)))
					return null;
			}
			else //source is doc list view
			{
				if (m_treeView.GetNodeType(destNode) ==  PrintSetItemType.File)
					destNode = destNode.Parent;

				if (m_dragDropType == DragDropType.ListViewItemsDrop &&
					 m_dragNodes != null && m_dragNodes.Count > 0)
				{
					foreach (TreeNode dragNode in m_dragNodes)
					{
						// Dropping into the current parent would be a no-op, so it is refused as
						// well.
						if (destNode == dragNode || destNode.Equals(dragNode.Parent) || ContainsNode(dragNode, destNode))
							return null;
					}
				}
			}

			return destNode;
		}

		private bool ContainsNode(TreeNode node1, TreeNode node2)
		{
			// Walks up from node2; true when node1 is any ancestor, false at the root.
			if (node2.Parent == null) return false;
			if (node2.Parent.Equals(node1)) return true;

			return ContainsNode(node1, node2.Parent);
		}

		private void DrawLineWithPen(bool draw, Point startPoint, Point endPoint)
		{
			// Erasing redraws the same line in the background colour, so erase must use the exact
			// points used to draw.
			Color color = draw ? Color.Green : m_treeView.BackColor;

			Pen		pen;
			Graphics graphics;
	
			pen = new Pen(color, 1.0f);
            graphics = m_treeView.CreateGraphics();
			graphics.DrawLine(pen, startPoint, endPoint); 
			pen.Dispose();
		}

		private void DrawReversibleLine(Point startPoint, Point endPoint)
		{
			Rectangle clientRectangle;
			
			clientRectangle =  m_treeView.ClientRectangle;

			// Clamping keeps the reversible line inside the tree's client area.
			if (startPoint.X < clientRectangle.Left) startPoint.X = clientRectangle.Left;
			if (endPoint.X > clientRectangle.Right) endPoint.X = clientRectangle.Right;

			startPoint = m_treeView.PointToScreen(startPoint);
			endPoint = m_treeView.PointToScreen(endPoint);
			
			ControlPaint.DrawReversibleLine(startPoint, endPoint, Color.Green);
		}
		//Reversible ilne did not show with Vista theme so taking another approach
		//that uses a pen to draw and erase insertion mark

		private void Draw(bool draw, TreeNode node, LocationHints position)
		{
			if (node == null) return;

			if (position == LocationHints.BeforeItem || position == LocationHints.AfterItem)
			{
				Rectangle nodeRectangle;
				Rectangle parentRectangle;
				Point startPoint;
				Point endPoint;

				int insertMarkXOffset = 4;
				int endPointXOffset = 30;
				
				nodeRectangle = node.Bounds;
				// Root nodes have no parent, so their own bounds set the indent.
				parentRectangle = node.Parent != null ? node.Parent.Bounds : node.Bounds;

				if (position == LocationHints.BeforeItem)
				{
					startPoint = new Point(parentRectangle.Left + insertMarkXOffset, nodeRectangle.Top);
					endPoint = new Point(m_treeView.Right - endPointXOffset, nodeRectangle.Top);
				}
				else
				{
					// After an expanded node the mark indents to the child level, since the drop
					// lands among its children.
					if (node.IsExpanded)
					{
						startPoint = new Point(nodeRectangle.Left + insertMarkXOffset, nodeRectangle.Bottom);
						endPoint = new Point(m_treeView.Right - endPointXOffset, nodeRectangle.Bottom);
					}
					else
					{
						startPoint = new Point(parentRectangle.Left + insertMarkXOffset, nodeRectangle.Bottom);
						endPoint = new Point(m_treeView.Right - endPointXOffset, nodeRectangle.Bottom);
					}
				}
				
				/*	
				*	In OS versions lower than Windows XP, DrawReversibleLine had to be used instead
				* to draw and erase insertion mark. The Vista theme disallowed drawing a line anywhere
				* on the TreeView and using system DrawReversibleLine is required to draw the mark. 
				* This is asynchronous mechanism, the application can still receive messages during 
				* this drag/drop operation, thus making the insertion mark look erratic.
				*	Since the sample is needed for only Windows XP and Vista, use of DrawLineWithPen is preferred
				* to simplify this ddata provider and avoid maintaining different code base for Pre-XP versions.
				*	This approach allows drawing any line on the TreeView control.
				*/
				DrawLineWithPen(draw, startPoint, endPoint);
			}
			else if (position == LocationHints.IntoItem)
			{
				if (draw)
					m_treeView.HighlightNode(node);
				else
					m_treeView.DeHighlightNode(node);
			}
		}

		private void DrawNew()
		{
			if (m_node == null) return;
			Draw(true, m_node, m_position);
		}

		private void ErasePrevious()
		{
			if (m_previousNode == null) return;
			Draw(false , m_previousNode, m_previousPosition);
		}
	}
}
