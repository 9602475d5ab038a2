using System;
using System.Collections.Generic;

using Bentley.Geometry;
using Bentley.MicroStation;
using Bentley.UI.Controls.WinForms;
using Bentley.Internal.MicroStation;
using Bentley.Designlinks.ElementView;
using Bentley.Designlinks.References;
using Bentley.Designlinks.PointCloud;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Ustn;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <summary>
    /// Navigator node handler implementation for ElementExplorer point cloud header.
    /// </summary>
    public partial class NavPointCloudHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IActionGenerator
        {
        /// <summary>
        /// Identifiers for this header's menu actions. Code that matches on them must use these
        /// exact strings.
        /// </summary>
        public static string POINT_CLOUD_DIALOG_ACTION = "PointCloudDialog";
        public static string POINT_CLOUD_ATTACH_ACTION = "PointCloudAttach";
        public static string POINT_CLOUD_ATTACHALL_ACTION = "PointCloudAttachAll";
        public static string POINT_CLOUD_DETACHALL_ACTION = "PointCloudDetachAll";
        public static string POINT_CLOUD_CONVERT_ACTION = "PointCloudConvert";

        /// <summary>
        /// May be null; the DgnModelRef property then yields a null pointer.
        /// </summary>
        private ModelHandle m_modelHandle;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="m_modelHandle">Model handle</param>
        public NavPointCloudHeader(ModelHandle m_modelHandle)
            {
            // The parameter has the same name as the field, so this. is needed to assign the
            // field.
            this.m_modelHandle = m_modelHandle;
            }// End constructor

        /// <summary>
        /// Gets the dgn model reference
        /// </summary>
        private unsafe DgnModelRef* DgnModelRef
            {
            get
                {
                ModelHandle mh = m_modelHandle;
                // No handle means no model ref, and null is returned.
                if (null == mh)
                    {
                    return null;
                    }

                // The pointer is read through LightWeightModelReference on every access, not
                // cached.
                IntPtr modelRef = mh.LightWeightModelReference.DgnModelRefIntPtr;
                return (DgnModelRef*)modelRef.ToPointer();
                } // End DgnModelRef property getter
            } // End DgnModelRef property

        /* INavigatorProvider method implementations */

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

            return ElementExplorer.Get().GetLocalizedString("NODE_NAME_PointCloudHeaderName");
            } // End GetName method

        /// <summary>
        /// Get an image index for this node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get image for</param>
        /// <param name="imageTypeIn">Type of image to get</param>
        /// <returns>Image index</returns>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
            {
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "PointCloudElement");
            } // End GetImageIndex method

        /// <summary>
        /// Determine if specified node is able to have children
        /// </summary>
        /// <param name="nodeIn">Navigator node to test</param>
        /// <returns>True if node can have children</returns>
        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
            {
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
            List<NavigatorNode> childNodeArray = new List<NavigatorNode>();
            // The list is rebuilt on each expand. FillChildren appends to it, starting at level 0.
            FillChildren(childNodeArray, nodeIn, 0);
            return childNodeArray;
            } // End GetChildren method

        /* IActionGenerator method implementations */

        /// <summary>
        /// Generate a list of actions for the specified navigator node
        /// </summary>
        /// <param name="nodeIn">Navigator node to generate actions for</param>
        /// <param name="actionListOut">List of actions</param>
        /// <returns>Status code, 0 for success</returns>
        public virtual unsafe int GetActionList(NavigatorNode nodeIn, List<Action> actionListOut)
            {
            ElementExplorer.Get();

            // Manage is always added first and is the double-click action, whatever state the
            // model is in.
            Action tmpAction = new KeyinMenuAction(POINT_CLOUD_DIALOG_ACTION, "ACTION_Manage", "PointClouds", "POINTCLOUD DIALOG TOGGLE", Action.ACTION_GROUP_1, 1, this);
            tmpAction.IsDoubleClickAction = true;
            actionListOut.Add(tmpAction);

            DgnModelRef* modelRef = DgnModelRef;
            // When attachments are not allowed, only Manage is offered.
            if (!NativeMethods.mdlReference_attachmentsAllowed(modelRef))
                {
                return 0;
                }

            // Attach, Detach All and Convert all need a non-null, writable model.
            if ((IntPtr.Zero != (IntPtr)modelRef) && (0 == NativeMethods.mdlModelRef_isReadOnly(modelRef)))
                {
                actionListOut.Add(new KeyinMenuAction(POINT_CLOUD_ATTACH_ACTION, "ACTION_Attach", "PointCloudAttach", "POINTCLOUD ATTACH", Action.ACTION_GROUP_2, 1, this));
                actionListOut.Add(new KeyinMenuAction(POINT_CLOUD_DETACHALL_ACTION, "ACTION_DetachAll", "PointCloudDetach", "POINTCLOUD DETACH ALL", Action.ACTION_GROUP_2, 2, this));
                // Unlike in the raster header, Convert here is offered only for writable models.
                actionListOut.Add(new KeyinMenuAction(POINT_CLOUD_CONVERT_ACTION, "ACTION_Convert", "PointCloudImport", "POINTCLOUD CONVERT", Action.ACTION_GROUP_2, 3, this));
                }

            return 0;
            } // End GetActionList method
        }// End NavPointCloudHeader class
    } // End ElementExplorer namespace
