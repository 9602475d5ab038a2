using System.Linq;
using System.Text;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.Templates.Support;
using Bentley.Ustn.Element;
using Ele = Bentley.Internal.MicroStation.Elements.Element;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Templates by full path in the element template tree of the active file: applied to an element (its level,
    /// colour, weight and line style) with the path kept on the element, removed again, or made active.
    /// </summary>
    public partial class TGTemplateHelper
    {
        /// <summary>XAttribute handler id under which an element keeps the path of the template attached to it.</summary>
        private const uint TemplateReferenceHandlerId = 22858u << 16;

        private static ECXDataTreeNode FindTemplate(string path)
        {
            ECXDataTree tree = TemplateExtensionManager.ElementTemplateDataTree;
            return tree.CurrentFile == null ? null : tree.FindNodeByPath(path, tree.CurrentFile);
        }

        /// <summary>
        /// Applies the template to the element and keeps its path there; false when there is no such template, the
        /// element is in no model, or the template sets nothing.
        /// </summary>
        public static unsafe bool AttachAndApplyAnyToElement(string path, Ele element)
        {
            ECXDataTreeNode template = FindTemplate(path);
            if (template == null || element == null)
                return false;
            EditElemHandle handle = new EditElemHandle { ElementId = element.ElementId, ModelRef = element.ModelRef };
            if (!TemplateExtensionManager.ElementParamsExtender.ApplyElementParams(&handle, template, null, false))
                return false;
            RemoveAnyFromElement(null, element);
            element.XAttributes.Add(new XAttribute(TemplateReferenceHandlerId, 0, Encoding.Unicode.GetBytes(template.FullPath)));
            return true;
        }

        /// <summary>
        /// An element of the COM-style object model takes the template once it is in a model.
        /// </summary>
        public static bool AttachAndApplyAnyToElement(string path, Bentley.Interop.MicroStationDGN.Element element)
        {
            return element != null && AttachAndApplyAnyToElement(path, Ele.FromElementId(element.ID));
        }

        /// <summary>
        /// Removes the template of that path (any template for a null path) from the element; false when it had none.
        /// </summary>
        public static bool RemoveAnyFromElement(string path, Ele element)
        {
            if (element == null)
                return false;
            ECXDataTreeNode template = path == null ? null : FindTemplate(path);
            string fullPath = template == null ? path : template.FullPath;
            var attached = element.XAttributes.Where(x => x.HandlerId == TemplateReferenceHandlerId
                && (fullPath == null || Encoding.Unicode.GetString(x.ReadRawData()) == fullPath)).ToList();
            foreach (XAttribute reference in attached)
                element.XAttributes.Remove(reference);
            return attached.Count > 0;
        }

        /// <summary>
        /// Makes the template's settings the active ones; false when there is no such template.
        /// </summary>
        public static bool ActivateAny(string path)
        {
            ECXDataTreeNode template = FindTemplate(path);
            if (template == null)
                return false;
            TemplateExtensionManager.ElementParamsExtender.ActivateElementParams(template);
            return true;
        }
    }
}
