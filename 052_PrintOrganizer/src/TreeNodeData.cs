/*
 * Ties a tree node to the print set item it stands for, plus a numeric id set only by the
 * constructor; the owner and the item can be reassigned later.
 */
using Bentley.MicroStation.Print;
using System.Windows.Forms;

namespace PrintOrganizer
{
	internal sealed class TreeNodeData
	{
		private	TreeNode			m_owningNode;
		private	IPrintSetItem		m_psItem;
		private int					m_nodeId;


		public TreeNodeData(TreeNode node, int nodeId, IPrintSetItem psItem)
		{	
			m_owningNode = node;
			m_psItem	 = psItem;
			m_nodeId	 = nodeId;
		}

		public TreeNode Owner
		{
			get{ return m_owningNode; }
			set{ m_owningNode = value; }
		}

		public int	NodeId
		{
			get{ return m_nodeId; }
		}

		public IPrintSetItem PrintSetItem
		{
			get{ return m_psItem; }
			set{ m_psItem = value; }
		}
	}
}
