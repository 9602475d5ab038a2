/*
 * Tree-node adapter for cell elements: it reports whether the wrapped element carries a cell name,
 * writes new names into that cell, and answers the "Type" property from the element's description.
 * Other properties and all actions are passed on to NavElement.
 */
using System;
using System.Collections.Generic;

using Bentley.MicroStation.InteropServices;

using Bentley.Geometry;

using Bentley.DesignExplorer;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.UI.Controls.WinForms;
using Bentley.Properties;

namespace Bentley.DesignExplorer.ElementExplorer
	{
	public class NavCell : NavElement, ISetNameHandler
		{				
		public static string CELL_EDIT_ACTION   = "CellEdit";

		public NavCell
		(
		Element      elementIn
		) : base (elementIn){}

        /// <summary>
        /// True only when the wrapped element is a Cell whose CellName is non-null and non-empty; a
        /// non-cell element or an empty name gives false.
        /// </summary>
        public bool HasUserSpecifiedName
            {
            get
                {
                Cell    cell    =   m_element as Cell;
                if (null == cell)
                    return false;

                string  cellName    =   cell.CellName;
                if (null != cellName && 0 < cellName.Length)
                    return true;
                
                return false;
                
                }
            }

        #region ISetNameHandler 
        public virtual int SetName
            (
            NavigatorNode       nodeIn,
            string              nameIn
            )
            {
            // Renaming works only on Cell elements; for any other element ERROR is returned and
            // nothing changes.
            Cell    cell    =   m_element as Cell;
            if (null == cell)
                return ERROR;

            cell.CellName   =   nameIn;
            return SUCCESS;
            }

        /// <summary>
        /// Always allows renaming, even for a non-cell element, where SetName then returns ERROR.
        /// </summary>
        public virtual bool CanBeRenamed
            (
            NavigatorNode       nodeIn
            )
            {
            return true;
            }
        #endregion
        #region IPropertyGenerator members
        public override string GetPropertyString
            (
            NavigatorNode       nodeIn,            
            string              propertyNameIn
            )
            {
            Element         element     =   m_element;
            // Only the exact, case-sensitive name "Type" is answered here, and propertyNameIn must
            // not be null because Equals is called on it.
            if (propertyNameIn.Equals ("Type"))
				return element.Description;
            
            return base.GetPropertyString (nodeIn, propertyNameIn);
            }
        #endregion IPropertyGenerator members
        #region IActionGenerator members
        public override int GetActionList
            (
            NavigatorNode       nodeIn,
            List<Action>        actionListOut
            )
            {
            if (null == m_element)
                return ERROR;

            // The base status is discarded, so any node with a non-null element reports SUCCESS.
            base.GetActionList (nodeIn, actionListOut);

            return SUCCESS;
            }
        #endregion
		}
	} // namespace Bentley.DesignExplorer.ElementExplorer
