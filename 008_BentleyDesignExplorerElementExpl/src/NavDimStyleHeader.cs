using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.Internal.MicroStation.Collections;
using Bentley.UI.Controls.WinForms;
using Bentley.ECObjects.Instance;
using Bentley.Designlinks.ElementView;
using Bentley.Ustn;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <summary>
    /// Navigator node handler implementation for ElementExplorer dimension style header.
    /// </summary>
    public partial class NavDimStyleHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IActionGenerator
        {
        /// <summary>
        /// Identifiers for this header's menu actions. Code that matches on them must use these
        /// exact strings.
        /// </summary>
        public static string DIMENSIONSTYLE_DIALOG_ACTION = "DimensionStyleDialog";
        public static string DIMENSIONSTYLE_NEW_ACTION = "DimensionStyleNew";
        public static string DIMENSIONSTYLE_IMPORT_ACTION = "DimensionStyleImport";
        public static string DIMENSIONSTYLE_SYNC_ACTION = "DimensionStyleSync";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="modelRefIn">Model reference</param>
        public unsafe NavDimStyleHeader(DgnModelRef* modelRefIn)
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
            // Always true, even when the file has no dimension styles, so the header can still be
            // expanded.
            return true;
            } // End CanHaveChildren method

        /// <summary>
        /// Get the children for the specified navigator node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get children for</param>
        /// <param name="typeIn">Children type</param>
        /// <returns>List of child navigator nodes</returns>
        public virtual List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
            {
            // A new list is built on each call, so children reflect the current styles whenever
            // the node is expanded.
            List<NavigatorNode> childNodeArray = new List<NavigatorNode>();

            // FillDimStyles appends into the list in place. If it adds nothing, an empty list is
            // returned rather than null.
            FillDimStyles(childNodeArray, nodeIn);

            return childNodeArray;
            } // End GetChildren method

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
            return ElementExplorer.Get().GetLocalizedString("NODE_NAME_DimStyleHeaderName");
            } // End GetName method

        /// <summary>
        /// Get an image index for this node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get image for</param>
        /// <param name="imageTypeIn">Type of image to get</param>
        /// <returns>Image index</returns>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
            {
            // The icon is looked up by the name "DimensionStyle". nodeIn must be non-null here,
            // unlike in GetName.
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "DimensionStyle");
            } // End GetImageIndex method
        } // End NavDimStyleHeader class
    } // End ElementExplorer namespace
