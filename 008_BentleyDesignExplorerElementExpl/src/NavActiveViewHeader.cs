using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.UI.Controls.WinForms;
using Bentley.Geometry;
using Bentley.Designlinks.DgnView;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <summary>
    /// Navigator node handler implementation for ElementExplorer active view header.
    /// </summary>
    public partial class NavActiveViewHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler
        {
        private DgnNavigatorNodeCreatorManager m_creatorManager;
        private List<NavigatorNode> m_childNodeArray;
        private NavigatorNode m_nodeIn;

        /// <summary>
        /// Constructor
        /// </summary>
        public NavActiveViewHeader()
            {
            } // End constructor

        /* INavigatorProvider method implementations */

        /// <summary>
        /// Determine if specified node is able to have children
        /// </summary>
        /// <param name="nodeIn">Navigator node to test</param>
        /// <returns>True if node can have children</returns>
        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
            {
            // Always true, so the active view header is always expandable whatever it holds.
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

            // A fixed localized label; only a null node returns null.
            return ElementExplorer.Get().GetLocalizedString("NODE_NAME_ActiveViewHeaderName");
            } // End GetName method

        /// <summary>
        /// Get an image index for this node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get image for</param>
        /// <param name="imageTypeIn">Type of image to get</param>
        /// <returns>Image index</returns>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
            {
            // The icon is looked up by the name "View". nodeIn and its NavigatorTree must be
            // non-null, because nothing here guards them.
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "View");
            } // End GetImageIndex method
        } // End NavActiveViewHeader class
    } // End ElementExplorer namespace
