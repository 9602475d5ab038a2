namespace Bentley.PrintPreparation
{
    /// <summary>
    /// Holds the native attribute map of an XML node.
    /// </summary>
    public unsafe struct XmlNamedNodeMap
    {
        public XmlNamedNodeMap(CXmlNamedNodeMap* nodeMap)
        {
            this.nodeMap = nodeMap;
        }

        public CXmlNamedNodeMap* nodeMap;
    }
}
