/*
 * Pairs a native XML node pointer with a free flag and, when constructed, fetches every attribute
 * of the node into a named-node map held in attrs.
 */
namespace Bentley.PrintPreparation
{
    public unsafe struct XmlNode
    {        
        public XmlNode(CXmlNode* xmlNodeRef, bool freeNode)
        {
            this.xmlNodeRef = xmlNodeRef;
            this.freeNode = freeNode;
            
            CXmlNamedNodeMap* pAttrs = null;

            Mdl.XMLDomElement_getAllAttributes(&pAttrs, xmlNodeRef);
            
            attrs = new XmlNamedNodeMap(pAttrs);
        }

        public CXmlNode* xmlNodeRef;
        public bool freeNode;
        public XmlNamedNodeMap attrs;
    }
}
