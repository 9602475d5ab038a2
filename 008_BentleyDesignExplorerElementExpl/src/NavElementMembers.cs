using System;
using System.Collections.Generic;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using Bentley.Internal.MicroStation.Elements;
    using Bentley.UI.Controls.WinForms;

    public partial class NavElement
    {
        protected const int SUCCESS = 0;
        protected const int ERROR = 32768;

        /// <summary>
        /// Only complex elements have components (tags come with them).
        /// </summary>
        public virtual bool CanHaveChildren (NavigatorNode nodeIn)
        {
            return (m_element is ComplexElement);
        }

        /// <summary>
        /// The image is named by the numeric element type, as the names are: "ElementType_3" for a line.
        /// </summary>
        public virtual int GetImageIndex (NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            if (null == m_element)
                return -1;

            return GetImageIndexFromName (nodeIn, "ElementType_" + ((int) m_element.Type).ToString ());
        }

        /// <summary>
        /// Name and Type give the node's name and the element description; Level the level's name. Other names give null.
        /// </summary>
        public virtual string GetPropertyString (NavigatorNode nodeIn, string propertyNameIn)
        {
            if (null == m_element)
                return null;

            if (propertyNameIn.Equals (DgnProvider.PROPERTY_NAME))
                return GetName (nodeIn);
            if (propertyNameIn.Equals (DgnProvider.PROPERTY_TYPE))
                return m_element.Description;
            if (propertyNameIn.Equals (DgnProvider.PROPERTY_LEVEL))
                return (null == m_element.Level) ? null : m_element.Level.DisplayName;

            return null;
        }

        /// <summary>
        /// Element properties are changed through the property pane, not as text: nothing is set.
        /// </summary>
        public virtual bool SetPropertyString (NavigatorNode nodeIn, string propertyNameIn, string valueIn)
        {
            return false;
        }

        /// <summary>
        /// Delete and the display-set actions; ERROR without an element.
        /// </summary>
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            if (null == m_element)
                return ERROR;

            ElementExplorer elementExplorer = ElementExplorer.Get ();
            if (IsEditable)
                actionListOut.Add (new Action (ELEMENT_DELETE_ACTION, ELEMENT_DELETE_ACTION, null, ActionType.Function, ActionItemType.TopMenu, DeleteAction, Action.ACTION_GROUP_2, 0, null, elementExplorer, elementExplorer, this));

            Action displaySetGroup = new Action (ELEMENT_DISPLAY_SET_GROUP_ACTION, ELEMENT_DISPLAY_SET_GROUP_ACTION, null, ActionType.SubMenu, ActionItemType.TopMenu, null, Action.ACTION_GROUP_6, 0, null, elementExplorer, elementExplorer, this);
            actionListOut.Add (displaySetGroup);
            actionListOut.Add (new Action (ELEMENT_SET_DISPLAY_SET_ACTION, ELEMENT_SET_DISPLAY_SET_ACTION, null, ActionType.Function, ActionItemType.SubMenu, SetDisplaySetAction, Action.ACTION_GROUP_6, 0, displaySetGroup, elementExplorer, elementExplorer, this));
            actionListOut.Add (new Action (ELEMENT_ADD_TO_DISPLAY_SET_ACTION, ELEMENT_ADD_TO_DISPLAY_SET_ACTION, null, ActionType.Function, ActionItemType.SubMenu, AddToDisplaySetAction, Action.ACTION_GROUP_6, 1, displaySetGroup, elementExplorer, elementExplorer, this));
            actionListOut.Add (new Action (ELEMENT_REMOVE_FROM_DISPLAY_SET_ACTION, ELEMENT_REMOVE_FROM_DISPLAY_SET_ACTION, null, ActionType.Function, ActionItemType.SubMenu, RemoveFromDisplaySetAction, Action.ACTION_GROUP_6, 2, displaySetGroup, elementExplorer, elementExplorer, this));

            return SUCCESS;
        }
    }
}
