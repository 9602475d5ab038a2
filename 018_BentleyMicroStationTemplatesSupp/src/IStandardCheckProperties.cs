using System;
using Bentley.Ustn.Element;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Interface to extend the standard checking dialog template properties to compare customized
    ///  data for a template type.
    /// </summary>
    public interface IStandardCheckProperties
        {
        #region methods
        /// <summary>
        /// Obtain the list of predefined check types supported by this object
        /// </summary>
        /// <returns>a semicolon seperated list of check type names supported by this object.</returns>
        String GetCheckTypes();

        /// <summary>
        /// Compare dgnlib standard template instance Data with the active file instance data to determine if they are the 
        /// same, and if not, generate additional difference xml for the specified check types.
        /// </summary>
        /// <param name="localNode">the template instance data from the file that owns the potentially different template</param>
        /// <param name="dgnlibNode">the standard template instance data from dgnlib to compare against the file</param>
        /// <param name="differenceXmlText">the current xml text that defines differences found so far for the local and dgnlib templates. if processing
        /// here results in additional differenecs, the new text should be appended here,</param>
        /// <param name="checkTypes">a semicolon seperated list of check types to apply when performing the standard check, this is the subset
        /// of all suppoirted check types that the user has enabled for checking</param>
        /// <param name="fixableError"> returns true if the error discovered is fixable, false if not.</param>
        /// <returns>true if the local template has been found to be different from the dgnlib template</returns>
        bool CompareInstanceData(ECXDataTreeNode localNode, ECXDataTreeNode dgnlibNode, ref string differenceXmlText, String checkTypes, out bool fixableError);

        /// <summary>
        /// Compare the stamped element properties and linkages against the template properties to determine
        /// if any differences exist and if so generate help information to allow the caller to show that.
        /// </summary>
        /// <param name="graphicElement">the element having its properties compared</param>
        /// <param name="templateNode">the dataTree Node that contains the template information to compare against element</param>
        /// <param name="differenceXmlText">the text built up to hold the xml used to show the case differences</param>
        /// <param name="checkTypes"> the current list of check types applicable to this template</param>
        /// <param name="fixableError">indicates if the error is a fixable error or not</param>
        /// <returns>true if the element does not match the template, implying the properties don't match the template or are missing</returns>
        unsafe bool CompareElementData(ElemHandle* graphicElement, ECXDataTreeNode templateNode, ref string differenceXmlText, String checkTypes, out bool fixableError);
        #endregion
        }
    }
