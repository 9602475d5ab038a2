using System;
using System.Collections.Generic;
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// A tree of template data (tasks, tool boxes, element templates) gathered from the active file and the libraries.
    /// Each file contributes a <see cref="DgnFileEntry"/> whose nodes hold EC instances read from instance XML.
    /// </summary>
    public class ECXDataTree
        {
        private readonly String m_name;
        private readonly List<DgnFileEntry> m_files = new List<DgnFileEntry>();

        public ECXDataTree(String name)
            {
            m_name = name;
            }

        public String Name
            {
            get { return m_name; }
            }

        /// <summary>
        /// The file entries, the active file first.
        /// </summary>
        public IList<DgnFileEntry> Files
            {
            get { return m_files; }
            }

        /// <summary>
        /// The entry of the active design file, or null when none is loaded.
        /// </summary>
        public DgnFileEntry CurrentFile
            {
            get { return m_files.Find(file => file.IsInActiveFile); }
            }

        /// <summary>
        /// Finds a node by its path (names joined by backslashes, compared without case) in the given file, or in
        /// each file in turn when none is given; null when no file holds it.
        /// </summary>
        public ECXDataTreeNode FindNodeByPath(String path, DgnFileEntry fileEntry)
            {
            if (String.IsNullOrEmpty(path))
                return null;
            String[] names = path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (DgnFileEntry file in m_files)
                {
                if (null != fileEntry && file != fileEntry)
                    continue;
                ECXDataTreeNodeCollection nodes = file.Nodes;
                ECXDataTreeNode node = null;
                foreach (String name in names)
                    {
                    if (null == (node = nodes[name]))
                        break;
                    nodes = node.Nodes;
                    }
                if (null != node)
                    return node;
                }
            return null;
            }

        /// <summary>
        /// Loads a file entry from XML: a File element (attributes name and active) holding Node elements; each Node
        /// has a name attribute, an Instances element with EC instance XML and its child Node elements.
        /// </summary>
        public DgnFileEntry LoadFile(XmlElement fileElement, IECSchema schema)
            {
            DgnFileEntry entry = new DgnFileEntry(this, fileElement.GetAttribute("name"), "true" == fileElement.GetAttribute("active"));
            ECInstanceXmlReader reader = new ECInstanceXmlReader(schema);
            LoadNodes(entry.Nodes, fileElement, reader);
            if (entry.IsInActiveFile)
                m_files.Insert(0, entry);
            else
                m_files.Add(entry);
            return entry;
            }

        private static void LoadNodes(ECXDataTreeNodeCollection nodes, XmlElement parent, ECInstanceXmlReader reader)
            {
            foreach (XmlNode child in parent.ChildNodes)
                {
                XmlElement nodeElement = child as XmlElement;
                if (null == nodeElement || "Node" != nodeElement.LocalName)
                    continue;
                ECInstanceList instances = new ECInstanceList();
                XmlElement instancesElement = nodeElement["Instances"];
                if (null != instancesElement)
                    {
                    foreach (XmlNode instanceNode in instancesElement.ChildNodes)
                        {
                        IECInstance instance;
                        if (instanceNode is XmlElement && null != (instance = reader.Deserialize((XmlElement)instanceNode)))
                            instances.Add(instance);
                        }
                    }
                ECXDataTreeNode node = new ECXDataTreeNode(nodeElement.GetAttribute("name"), instances);
                nodes.Add(node);
                LoadNodes(node.Nodes, nodeElement, reader);
                }
            }
        }
    }
