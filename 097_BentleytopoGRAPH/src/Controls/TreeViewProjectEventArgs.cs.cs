/*
 * Event data that pairs a tree view node with an optional graph document.
 */
using System;
using System.Windows.Forms;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Controls
{
    public class TreeViewProjectEventArgs : EventArgs
    {
        public TreeNode Node { get; private set; }
        /// <summary>
        /// Unlike Node, this stays publicly settable, so a handler can attach a document
        /// afterwards.
        /// </summary>
        public CPGraphDoc GraphDoc { get; set; }

        public TreeViewProjectEventArgs(TreeNode node)
        {
            Node = node;
            // Without a document it stays null.
            GraphDoc = null;
        }

        public TreeViewProjectEventArgs(TreeNode node, CPGraphDoc graphDoc)
        {
            Node = node;
            GraphDoc = graphDoc;
        }
    }
}
