/*
 * Static helpers that move from any node of a DataBaseNode tree to its feature node, APM element
 * node or element node. They test the node's runtime type and follow its Parent, Children or
 * ElementNode link. Each helper returns null for a null node or for a node type it does not
 * handle.
 */
using System.Windows.Forms;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Utils;
using Bentley.MicroStation;
using Bentley.MicroStation.CustomSelection;
using Bentley.MicroStation.InteropServices;
using Bentley.Geometry;
using Bentley.DGNECPlugin;

namespace Bentley.Properties.APProperties 
{
    internal sealed class InfoUtil
    {
        private InfoUtil()
        {
        }


        /// <summary>
        /// A FeatureNode is returned as is, and a DataItemNode yields its parent only when that
        /// parent is a FeatureNode.
        /// </summary>
        public static FeatureNode GetFeatureNode(DataBaseNode node)
        {
            if (null == node)
            {
                return null;
            }

            if (null != node as FeatureNode)
            {
                return node as FeatureNode;
            }

            if (null != node as DataItemNode)
            {
                return node.Parent as FeatureNode;
            }

            if (null != node as ApmElemNode)
            {
                // The feature of an APM element is its last child, so no children, or a last child
                // that is not a FeatureNode, gives null.
                int idx = node.Children.Count - 1;
                return ((idx >= 0) ? node.Children[idx] as FeatureNode : null);
            }

            return null;
        }
        
        public static ApmElemNode GetApmElemNode(DataBaseNode node)
        {
            if (null == node)
            {
                return null;
            }

            if (null != node as ApmElemNode)
            {
                return node as ApmElemNode;
            }

            if (null != node as FeatureNode)
            {
                return node.Parent as ApmElemNode;
            }

            if (null != node as DataItemNode)
            {
                // A data item reaches its element through ElementNode rather than through Parent.
                return (node as DataItemNode).ElementNode;
            }

            return null;
        }

        public static ElementNode GetElementNode(DataBaseNode node)
        {
            if (null == node)
            {
                return null;
            }

            if (null != node as ElementNode)
            {
                return node as ElementNode;
            }

            // Nodes that are not an ElementNode go on to GetApmElemNode, so a FeatureNode or
            // DataItemNode resolves to its APM element.
            return GetApmElemNode(node);
        }
     
  
    }// InfoUtil
}// Namespace
