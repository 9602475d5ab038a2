/*
 * Supplies a model's element-header node in a navigator tree. It names the node from a localized
 * string, picks its picture from the tree's named image list, reports that it can have children
 * and builds the child list through FillChildren. The static action methods change how a node's
 * children are organized, either not at all or by one property. Each stores the choice on both the
 * provider's hints and the node, then refills the children only when the choice has changed.
 * SetName and SetImage replace the keys that GetName and GetImageIndex look up.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.Geometry;
using Bentley.UI.Controls.WinForms;
using Bentley.Interop.MicroStationDGN;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;
using Bentley.Ustn.UstnElementHandleNavigate;


namespace Bentley.DesignExplorer.ElementExplorer
{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    public partial class NavElementHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IActionGenerator
    {
        public static string ELEMENT_HEADER_ORGANIZE_GROUP_ACTION = "ElementOrganize";
        public static string ELEMENT_HEADER_ORGANIZE_BY_NONE_ACTION = "ElementOrganizeByNone";
        public static string ELEMENT_HEADER_ORGANIZE_BY_NAME_ACTION = "ElementOrganizeByName";
        public static string ELEMENT_HEADER_ORGANIZE_BY_TYPE_ACTION = "ElementOrganizeByType";
        public static string ELEMENT_HEADER_ORGANIZE_BY_LEVEL_ACTION = "ElementOrganizeByLevel";
        public static string ELEMENT_HEADER_ORGANIZE_BY_COLOR_ACTION = "ElementOrganizeByColor";
        public static string ELEMENT_HEADER_ORGANIZE_BY_STYLE_ACTION = "ElementOrganizeByStyle";
        public static string ELEMENT_HEADER_ORGANIZE_BY_WEIGHT_ACTION = "ElementOrganizeByWeight";

        /// <summary>
        /// Set to -1 by the constructor; it changes only through SingleElementType.
        /// </summary>
        private int m_singleElementType;
        private ModelHandle m_modelHandle;
        private String m_name;
        private String m_image;

        public ModelHandle ModelHandle
        {
            get { return m_modelHandle; }
        }

        public int SingleElementType
        {
            get { return m_singleElementType; }
            set { m_singleElementType = value; }
        }

        /// <summary>
        /// The parameter shares the field's name, so the assignment needs this to reach the field.
        /// m_name starts as a localization key and m_image as an image-list name.
        /// </summary>
        public NavElementHeader(ModelHandle m_modelHandle)
        {
            this.m_modelHandle = m_modelHandle;
            this.m_singleElementType = -1;
            this.m_name = "NODE_NAME_ElementHeaderName";
            this.m_image = "Elements";
        }

        #region Local Properties

        unsafe private DgnModelRef* DgnModelRef
        {
            // Yields null when there is no model handle. Otherwise it turns the lightweight model
            // reference's IntPtr into a native pointer, which needs an unsafe context.
            get { return null == m_modelHandle ? null : (DgnModelRef*)m_modelHandle.LightWeightModelReference.DgnModelRefIntPtr.ToPointer(); }
        }

        #endregion

        #region Static Action Methods

        /// <summary>
        /// Like the other organize actions, it reads only the first node, so an empty list throws.
        /// It always returns 0, and the node's provider must implement IElementOrganizeByHints.
        /// </summary>
        private static int OrganizeByNoneAction(List<NavigatorNode> navigatorNodesIn)
        {
            NavigatorNode navigatorNode = navigatorNodesIn[0];
            IElementOrganizeByHints elementOrganizeByHints = navigatorNode.Provider as IElementOrganizeByHints;

            // Returning early when nothing is organized already avoids a needless RefillChildren.
            if (elementOrganizeByHints.ElementOrganizeStyle == NavigatorOrganizeStyle.NONE)
                return 0;

            // The provider hint and the node's own style are set together so that both hold the
            // same choice before the children are rebuilt.
            elementOrganizeByHints.ElementOrganizeStyle = NavigatorOrganizeStyle.NONE;
            navigatorNode.OrganizeStyle = NavigatorOrganizeStyle.NONE;
            navigatorNode.RefillChildren();

            return 0; 
        }

        private static int OrganizeByNameAction(List<NavigatorNode> navigatorNodesIn)
        {
            SetOrganizeByProperty(navigatorNodesIn[0], DgnProvider.PROPERTY_NAME);

            return 0;
        }

        private static int OrganizeByTypeAction(List<NavigatorNode> navigatorNodesIn)
        {
            SetOrganizeByProperty(navigatorNodesIn[0], DgnProvider.PROPERTY_TYPE);

            return 0;
        }

        private static int OrganizeByLevelAction(List<NavigatorNode> navigatorNodesIn)
        {
            SetOrganizeByProperty(navigatorNodesIn[0], DgnProvider.PROPERTY_LEVEL);

            return 0;
        }

        private static int OrganizeByColorAction(List<NavigatorNode> navigatorNodesIn)
        {
            SetOrganizeByProperty(navigatorNodesIn[0], DgnProvider.PROPERTY_COLOR);

            return 0;
        }

        private static int OrganizeByStyleAction(List<NavigatorNode> navigatorNodesIn)
        {
            SetOrganizeByProperty(navigatorNodesIn[0], DgnProvider.PROPERTY_STYLE);

            return 0;
        }

        private static int OrganizeByWeightAction(List<NavigatorNode> navigatorNodesIn)
        {
            SetOrganizeByProperty(navigatorNodesIn[0], DgnProvider.PROPERTY_WEIGHT);

            return 0;
        }

        /// <summary>
        /// Refills only when the style or the property differs. For example, if the node is
        /// BY_PROPERTY on PROPERTY_LEVEL, choosing PROPERTY_COLOR fails the name check, so both
        /// names are updated and the children are refilled. Choosing PROPERTY_LEVEL again changes
        /// nothing.
        /// </summary>
        private static void SetOrganizeByProperty(NavigatorNode nodeIn, String propertyNameIn)
        {
            IElementOrganizeByHints elementOrganizeByHints = nodeIn.Provider as IElementOrganizeByHints;

            if (elementOrganizeByHints.ElementOrganizeStyle != NavigatorOrganizeStyle.BY_PROPERTY ||
                elementOrganizeByHints.ElementOrganizePropertyName != propertyNameIn)
            {
                elementOrganizeByHints.ElementOrganizeStyle = NavigatorOrganizeStyle.BY_PROPERTY;
                nodeIn.OrganizeStyle = NavigatorOrganizeStyle.BY_PROPERTY;

                elementOrganizeByHints.ElementOrganizePropertyName = propertyNameIn;
                nodeIn.OrganizePropertyName = propertyNameIn;

                nodeIn.RefillChildren();
            }
        }

        #endregion

        #region Helper Methods - For Setting UI Name and Image

        public void SetName (String nameIn)
        {
            m_name = nameIn;
        }

        public void SetImage (String imageNameIn)
        {
            m_image = imageNameIn;
        }

        #endregion

        #region IChildHandler Implementation

        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
        {
            return true; 
        }

        /// <summary>
        /// typeIn is ignored. Each call fills a fresh list, starting FillChildren at 0.
        /// </summary>
        public virtual List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
        {
            List<NavigatorNode> navigatorNodes = new List<NavigatorNode>();

            this.FillChildren(navigatorNodes, nodeIn, 0); 

            return navigatorNodes;
        }

        #endregion

        #region IGetNameHandler Implementation

        /// <summary>
        /// A null node yields null. Any other node gets the same localized string for the current
        /// m_name key, so SetName takes effect on the next call.
        /// </summary>
        public virtual String GetName(NavigatorNode nodeIn)
        {
            if (null == nodeIn)
                return null;

            return ElementExplorer.Get().GetLocalizedString(m_name); 
        }

        #endregion

        #region IDisplayImageHandler Implementation

        /// <summary>
        /// imageTypeIn is ignored, and nodeIn must be non-null because its tree's image list is
        /// read. The index comes from looking up m_image, so SetImage takes effect on the next
        /// call.
        /// </summary>
        public virtual Int32 GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), m_image);
        }
        
        #endregion
    }
}
