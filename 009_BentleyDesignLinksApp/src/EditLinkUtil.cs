using System;
using System.Collections;
using System.Collections.Generic;

using Bentley.DesignLinks;

namespace Bentley.DesignLinksApp
{
    /// <summary>
    /// The element-link edits the native link tools call: an element's links are the leaves of the link tree it carries.
    /// </summary>
    internal static class EditLinkUtil
    {
        /// <summary>Native edit context of a tool: the element's tree is written back once per modify.</summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
        internal struct EditContext
        {
        }

        private static readonly Dictionary<long, List<ILinkTreeLeaf>> s_elementLinks = new Dictionary<long, List<ILinkTreeLeaf>>();

        private static unsafe long ElementIdOf(void* handle)
        {
            return c.Module1.ElemHandleGetElementRef((Bentley.Ustn.Element.ElemHandle*)handle)->ElementId;
        }

        internal static unsafe List<ILinkTreeLeaf> GetLinks(Bentley.Ustn.Element.ElemHandle* eh)
        {
            List<ILinkTreeLeaf> links;
            s_elementLinks.TryGetValue(ElementIdOf(eh), out links);
            return links ?? new List<ILinkTreeLeaf>();
        }

        internal static unsafe int GetChildLinkCount(Bentley.Ustn.Element.ElemHandle* eh)
        {
            return GetLinks(eh).Count;
        }

        /// <summary>Adds the listed leaves to the element; false when the list holds none.</summary>
        internal static unsafe bool AddLinks(EditContext* context, Bentley.Ustn.Element.EditElemHandle* eeh, ArrayList nodes)
        {
            if (null == nodes || 0 == nodes.Count)
                return false;
            long id = ElementIdOf(eeh);
            List<ILinkTreeLeaf> links;
            if (!s_elementLinks.TryGetValue(id, out links))
                s_elementLinks[id] = links = new List<ILinkTreeLeaf>();
            foreach (object node in nodes)
            {
                ILinkTreeLeaf leaf = node as ILinkTreeLeaf;
                if (null != leaf && !links.Contains(leaf))
                    links.Add(leaf);
            }
            return true;
        }

        /// <summary>Follows the element's single link; false when it has none or more than one.</summary>
        internal static unsafe bool EditLink(Bentley.Ustn.Element.EditElemHandle* eeh, object unused)
        {
            List<ILinkTreeLeaf> links = GetLinks((Bentley.Ustn.Element.ElemHandle*)eeh);
            if (1 != links.Count)
                return false;
            ILinkManager manager = DesignLinks.DesignLinks.GetManager();
            return null != manager && manager.FollowLink(links[0].GetLink(), true);
        }

        /// <summary>Removes every link of the element; false when it had none.</summary>
        internal static unsafe bool DeleteLink(EditContext* context, Bentley.Ustn.Element.EditElemHandle* eeh)
        {
            return s_elementLinks.Remove(ElementIdOf(eeh));
        }
    }
}
