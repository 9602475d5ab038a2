// Stand-in for the design-links framework: link tree nodes gathered for the clipboard, written as XML: a Tree element
// per source tree (File, Name) holding a Node element per node (its full path).
using System.Collections.Generic;
using System.Xml;
using Bentley.DesignLinks.Adapter;

namespace Bentley.DesignLinks
{
    public class LinkTreeNodeArray : ILinkTreeNodeArray
    {
        private readonly List<ILinkTreeNode> m_nodes = new List<ILinkTreeNode> ();

        public void Add (ILinkTreeNode node)
        {
            if (null != node)
                m_nodes.Add (node);
        }

        public string GetClipboardData ()
        {
            XmlDocument document = new XmlDocument ();
            XmlElement rootElement = document.CreateElement ("DesignLinks");
            document.AppendChild (rootElement);
            Dictionary<ILinkTree, XmlElement> treeElements = new Dictionary<ILinkTree, XmlElement> ();
            foreach (ILinkTreeNode node in m_nodes)
            {
                ILinkTree tree = node.GetTree ();
                if (null == tree)
                    continue;
                XmlElement treeElement;
                if (!treeElements.TryGetValue (tree, out treeElement))
                {
                    treeElement = document.CreateElement ("Tree");
                    treeElement.SetAttribute ("File", tree.GetOwningFile ());
                    treeElement.SetAttribute ("Name", tree.GetName ());
                    rootElement.AppendChild (treeElements[tree] = treeElement);
                }
                XmlElement nodeElement = document.CreateElement ("Node");
                nodeElement.SetAttribute (DesignLinks.XMLTAG_LinkTreeFullPath, LinkTree.GetFullPath (node));
                treeElement.AppendChild (nodeElement);
            }
            return document.OuterXml;
        }
    }
}
