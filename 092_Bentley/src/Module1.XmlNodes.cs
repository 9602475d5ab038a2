using Bentley.PrintPreparation;

internal partial class Module1
    {
    #region Xml Utility Functions
    // Select the node at the given path and load its attributes.
    internal static unsafe XmlNode* SelectXmlNode(XmlNode* e, CXmlNode* xmlNodeRef, char* pXPath)
        {
        // The selected node belongs to this wrapper and is freed by ReleaseXmlNode.
        mdlXMLDomNode_selectSingleNode(&e->xmlNodeRef, xmlNodeRef, pXPath);
        e->freeNode = true;
        // Attributes are set to null before loading so that a failed load leaves nothing for the
        // release call to free.
        e->attrs.nodeMap = null;
        mdlXMLDomElement_getAllAttributes(&e->attrs.nodeMap, e->xmlNodeRef);
        return e;
        }   

    // Free the attributes of the node and the node itself when owned.
    internal static unsafe void ReleaseXmlNode(XmlNode* e)
        {
        if (e->attrs.nodeMap != null)
            {
            mdlXMLDomAttrList_free(e->attrs.nodeMap);
            e->attrs.nodeMap = null;
            }
        // A node is freed only when the wrapper owns it; attributes are always freed.
        if (e->xmlNodeRef != null && e->freeNode)
            {
            mdlXMLDomNode_free(e->xmlNodeRef);
            e->xmlNodeRef = null;
            }
        }

    // Get an attribute value of the node.
    internal static unsafe int ReadXmlAttribute(XmlNode* e, uint* pValue, char* pAttributeName)
        {
        mdlXMLDomElement_getAttribute(pValue, 0, e->xmlNodeRef, pAttributeName, 4);
        return CheckXmlAttribute(e, pAttributeName);
        }

    // Return the element id of the frame area identified by the key.
    internal static unsafe ulong GetAreaLongValue(int areaKey)
        {
        FrameRuntimeInfo* e = GetFrameRuntimeInfo();

        if (e == null)
            {
            // 0 means either that there is no runtime info or that no area exists for the key.
            return 0;
            }

        FrameArea* area = GetFrameArea(e, (uint) areaKey);

        if (area == null)
            {
            return 0;
            }

        return (ulong) area->ElementId;
        }
    #endregion //XML Utility Functions
    }
