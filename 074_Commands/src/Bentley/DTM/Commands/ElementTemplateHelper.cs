/*
 * Recursively copies a template data tree into WinForms TreeNodes. Each copied node is tagged with
 * its ECXDataTreeNode, and the method also finds the node whose full path matches a given
 * selection.
 */
using System;
using System.Windows.Forms;
using Bentley.MicroStation.Templates.Support;

namespace Bentley.DTM.Commands
{
  // This is a helper class used to load element templates into a tree view.
  internal class ElementTemplateHelper
    {
    internal static void LoadTemplatesIntoTree
        (
        TreeNodeCollection treeNodes,
        SimpleDataTreeNodeCollection dataTreeNodes,
        string selected,
        ref TreeNode selectedNode
        )
      {
      foreach (SimpleDataTreeNode dataTreeNode in dataTreeNodes)
        {
        ECXDataTreeNode ecxDataTreeNode = dataTreeNode.Tag as ECXDataTreeNode;
        if (null != ecxDataTreeNode)
          {
          // Keeps leaves and folders that have children; empty folders and entries whose tag is
          // not an ECXDataTreeNode are skipped, along with their subtrees.
          if ((ecxDataTreeNode.AllowChildren && 0 != ecxDataTreeNode.Nodes.Count) || !ecxDataTreeNode.AllowChildren)
            {
            // The selection test below is case-insensitive and runs before the node's children are
            // loaded, so the first match in pre-order wins and later matches see selectedNode
            // already set.
            TreeNode treeNode = new TreeNode(ecxDataTreeNode.Name, 0, 0);

            // Store the node associated with the selected path.
            if (null != selected && null == selectedNode && 0 == string.Compare(ecxDataTreeNode.FullPath, selected, true))
              selectedNode = treeNode;
            treeNode.Tag = ecxDataTreeNode;
            if (dataTreeNode.Nodes.Count > 0)
              LoadTemplatesIntoTree(treeNode.Nodes, dataTreeNode.Nodes, selected, ref selectedNode);
            treeNodes.Add(treeNode);
            }
          }
        }
      }
    }
}
