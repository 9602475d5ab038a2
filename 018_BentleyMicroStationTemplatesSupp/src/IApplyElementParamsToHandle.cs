using Bentley.Ustn.Element;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Interface of an extender that writes a template's element parameters on an element being edited.
    /// </summary>
    public interface IApplyElementParamsToHandle
        {
        /// <summary>
        /// Writes the template's element parameters on the element; true when something was written.
        /// </summary>
        unsafe bool ApplyElementParamsToHandle(EditElemHandle* element, ECXDataTreeNode templateNode);
        }
    }
