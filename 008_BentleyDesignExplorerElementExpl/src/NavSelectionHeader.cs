using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.Collections;
using Bentley.MicroStation;
using Bentley.UI.Controls.WinForms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Collections;
using Bentley.Geometry;
using Bentley.Geometry.SpatialIndex;
using Bentley.ECObjects.Instance;
using Bentley.Designlinks.DgnView;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <summary>
    /// Navigator node handler implementation for ElementExplorer selection header.
    /// </summary>
    public partial class NavSelectionHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IPropertyGenerator
        {
        /// <summary>
        /// Holds the objects shown under this header. Only Element and NamedGroup entries produce
        /// nodes. It stays null until OverrideSelectionSet is assigned.
        /// </summary>
        private ArrayList m_overrideSelectionSet;

        /// <summary>
        /// Constructor
        /// </summary>
        public NavSelectionHeader()
            {
            } // End constructor

        /// <summary>
        /// Override current selection set
        /// </summary>
        public ArrayList OverrideSelectionSet
            {
            get { return m_overrideSelectionSet; }
            set { m_overrideSelectionSet = value; }
            } // End OverrideSelectionSet property getter

        /// <summary>
        /// Get the selection set children from an override selection set
        /// </summary>
        /// <param name="nodeIn">Navigator node to get children for</param>
        /// <param name="typeIn">Children type</param>
        /// <returns>List of child navigator nodes</returns>
        private List<NavigatorNode> GetOverrideSelectionSetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
            {
            NavigatorNode tmpNode = null;

            // Without the creator manager no element nodes can be built, so the caller gets null
            // rather than an empty list.
            DgnNavigatorNodeCreatorManager creatorMgrPtr = DgnNavigatorNodeCreatorManager.Get();
            if (null == creatorMgrPtr)
                {
                return null;
                }

            List<NavigatorNode> cachedNodeList = new List<NavigatorNode>();
            // OverrideSelectionSet must be assigned before this runs, because foreach over a null
            // ArrayList throws NullReferenceException.
            foreach (object tmpObject in m_overrideSelectionSet)
                {
                // Reset on every pass so that an object matching neither type cannot re-add the
                // node built on the previous pass.
                tmpNode = null;

                // Try element
                Element tmpElement = tmpObject as Element;
                if (null != tmpElement)
                    {
                    tmpNode = creatorMgrPtr.CreateNavigatorNodeForElement(nodeIn.Provider, tmpElement);
                    }

                // Try named group
                Bentley.Internal.MicroStation.NamedGroup tmpNamedGroup = tmpObject as Bentley.Internal.MicroStation.NamedGroup;
                // Tested after the element check, so an object that casts to both types ends up as
                // a named group node.
                if (null != tmpNamedGroup)
                    {
                    tmpNode = new NavigatorNode(nodeIn.Provider, new NavNamedGroup(tmpNamedGroup));
                    }

                // Objects of any other type are skipped without notice. Duplicate entries in the
                // set give duplicate nodes.
                if (null != tmpNode)
                    {
                    cachedNodeList.Add(tmpNode);
                    }
                }

            // Return list
            return cachedNodeList;
            } // End GetOverrideSelectionSetChildren method

        /// <summary>
        /// Gets the element reference to be used by ElementExplorer depending on ElementExplorer working mode.
        /// </summary>
        /// <param name="elementRefIn">The element ref</param>
        /// <param name="modelRef">The model ref</param>
        /// <returns>Input element ref or flattened element ref depending on ElementExplorer mode</returns>
        protected virtual unsafe IElementRef* GetElementRefForSelection(IElementRef* elementRefIn, IntPtr modelRef)
            {
            // The base returns the input unchanged. Subclasses override this to choose which ref
            // the explorer uses.
            return elementRefIn;
            } // End GetElementRefForSelection method

        /* INavigatorProvider method implementations */

        /// <summary>
        /// Determine if specified node is able to have children
        /// </summary>
        /// <param name="nodeIn">Navigator node to test</param>
        /// <returns>True if node can have children</returns>
        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
            {
            // Always true, even when the selection is empty, so the header can always be expanded.
            return true;
            } // End CanHaveChildren method

        /// <summary>
        /// Get the display name of the specified navigator node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get name for.</param>
        /// <returns>Display name of specified node</returns>
        public virtual string GetName(NavigatorNode nodeIn)
            {
            if (null == nodeIn)
                {
                return null;
                }

            // The name is fixed and localized. The node content does not change it, and only a
            // null node returns null.
            return ElementExplorer.Get().GetLocalizedString("NODE_NAME_SelectionHeaderName");
            } // End GetName method

        /// <summary>
        /// Get an image index for this node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get image for</param>
        /// <param name="imageTypeIn">Type of image to get</param>
        /// <returns>Image index</returns>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
            {
            // Unlike GetName, nodeIn is dereferenced without a null check, so it must be attached
            // to a tree.
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "ElementSelection");
            } // End GetImageIndex method

        /* IPropertyGenerator method implementations */

        /// <summary>
        /// Gets the localized property list for the specified navigator node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get property list for</param>
        /// <returns>List of either ECInstances or wrapped extended types</returns>
        public virtual ECInstanceList GetPropertyList(NavigatorNode nodeIn)
            {
            // The header has no properties of its own; its children supply them through the
            // pass-through below.
            return null;
            } // End GetPropertyList method

        /// <summary>
        /// Indicates if this node passes thru the properties of its children.
        /// If true then the children's properties will be included in the navigator's language sync for common column generation.
        /// </summary>
        /// <param name="nodeIn">Navigator node to test</param>
        /// <returns>True if the properties of the children of this node are to be passed thru</returns>
        public virtual bool PassesThruChildrenProperties(NavigatorNode nodeIn)
            {
            // True, so the children's properties take part in the common column generation.
            return true;
            } // End PassesThruChildrenProperties method
        } // End NavSelectionHeader class
    } // End ElementExplorer namespace
