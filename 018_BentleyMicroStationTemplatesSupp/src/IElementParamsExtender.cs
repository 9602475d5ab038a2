using Bentley.MicroStation;
using Bentley.Ustn.Element;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Interface to extend Element Parameter template instance customization
    /// </summary>
    public interface IElementParamsExtender : ICustomizeExtender
        {
        #region template plugin handling routines
        /// <summary>
        /// Activate the Element Parameter values from a template
        /// As a design you know a template is active
        /// </summary>
        /// <param name="templateToActivate"></param>
        void ActivateElementParams(ECXDataTreeNode templateToActivate);

        /// <summary>
        /// called when the indicated template is being copied from the specified library element type to the file element type
        /// to allow the UI plugin to perform any fixup needed and to transfer any additional
        /// properties from the Library style to the file style.
        /// </summary>
        /// <param name="copiedTemplate">the new copied template instance data for the active file</param>
        /// <param name="dgnLibTemplate">the source file instance in the dgnlib being copied</param>
        void CopyTemplateToFile(ECXDataTreeNode copiedTemplate, ECXDataTreeNode dgnLibTemplate);

        /// <summary>
        /// Apply the Styling to the indicated element
        /// </summary>
        /// <param name="mustReferenceMatchingTemplate">true to apply properties for reference elements if the reference matches the template active, false to apply properties for reference references</param>
        unsafe bool ApplyElementParams(EditElemHandle* element, ECXDataTreeNode templateToActivate, ECInstanceList originalECInstanceList, bool mustReferenceMatchingTemplate);

        /// <summary>
        /// Attach the required element linkages to the indicated element according to the specified template data.
        /// </summary>
        /// <param name="element">the element we are to attach linkages to.</param>
        /// <param name="templateDataNode">the template data providing any addon element parameters settings</param>
        unsafe bool AttachRequiredElementLinkages(EditElemHandle* element, ECXDataTreeNode templateDataNode);
        #endregion
        }
    }
