/*
 * Builds the child nodes shown beneath a model in a navigator tree. For each node it checks which
 * optional hint interfaces the node's provider implements and, for each category (named groups,
 * rasters, point clouds, saved views, attachments, levels, elements), either adds one sortable
 * header node or lets the category's header object add its items directly beneath the node. The
 * per-category parent properties record which node ended up holding each category's items. The
 * class owns its ModelHandle: disposal releases the handle and clears it, after which the native
 * pointer properties return null and GetChildren returns null.
 */
using Bentley.Internal.MicroStation;
using Bentley.Ustn;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.ECObjects.Instance;

namespace Bentley.DesignExplorer.ElementExplorer
{
    /// <summary>
    /// Abstract base; derived classes may override FillChildren and the virtual handler members,
    /// while the per-category fill steps stay private.
    /// </summary>
    public abstract class NavModel : IChildHandler
                                   , IPropertyGenerator
                                   , IDomainObjectHandler
                                   , System.IDisposable
    {
        #region Private Member Variables

        /// <summary>
        /// Status codes for the fill methods; GetChildren treats only 0 as success, so
        /// STATUS_USE_DEFAULT makes it return null.
        /// </summary>
        private const int STATUS_SUCCESS = 0;
        private const int STATUS_USE_DEFAULT = 32768;

        /// <summary>
        /// Owned handle; once disposal sets it to null, DgnModelRef, DgnCache and GetPropertyList
        /// all return null.
        /// </summary>
        ModelHandle m_modelHandle;
        /// <summary>
        /// Each parent field records where the last fill put that category's items: the header node
        /// created for it, or the filled node itself when the items were added flat. A field is
        /// written only when its category is shown, so otherwise it keeps its earlier value, which
        /// is null until first set.
        /// </summary>
        NavigatorNode m_navSavedViewParentNode;
        NavigatorNode m_navNamedGroupParentNode;
        NavigatorNode m_navLevelParentNode;
        NavigatorNode m_navAttachmentParentNode;
        NavigatorNode m_navElementParentNode;
        NavigatorNode m_navRasterParentNode;
        NavigatorNode m_navPointCloudParentNode;

        #endregion Private Member Variables

        #region Constructor, Destructor and Disposal

        protected NavModel(ModelHandle modelHandleIn)
        {
            m_modelHandle = modelHandleIn;
        }

        #endregion

        #region NativeMethods

        /// <summary>
        /// Converts the handle's light-weight model reference IntPtr into a native pointer, or
        /// returns null when the handle is gone; FillChildren checks this before anything else.
        /// </summary>
        internal unsafe DgnModelRef* DgnModelRef
        {
            get
            {
                if (null == m_modelHandle)
                {
                    return null;
                }
                IntPtr mrPtr = m_modelHandle.LightWeightModelReference.DgnModelRefIntPtr;
                return (DgnModelRef*)mrPtr.ToPointer();
            }
        }

        /// <summary>
        /// Native cache pointer taken from the handle; null once the handle has been released.
        /// </summary>
        internal unsafe DgnCache* DgnCache
        {
            get
            {
                if (null == m_modelHandle)
                {
                    return null;
                }

                IntPtr dcPtr = m_modelHandle.DgnCachePtr;
                return (DgnCache*)dcPtr.ToPointer();
            }
        }

        /// <summary>
        /// True only when a cache exists and dgnCache_isFilled returns exactly 1 for
        /// BasicModelData; no cache, or any other return value, gives false.
        /// </summary>
        internal unsafe bool IsLoaded
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (null == DgnCache)
                {
                    return false;
                }

                return 1 == Module1.dgnCache_isFilled(DgnCache, DgnCacheSections.BasicModelData) ? true : false;
            }
        }

        #endregion NativeMethods

        #region INavModel Interface

        public ModelHandle ModelHandle
        {
            get { return m_modelHandle; }
        }

        public NavigatorNode SavedViewParentNode
        {
            get { return m_navSavedViewParentNode; }
            set { m_navSavedViewParentNode = value; }
        }

        public NavigatorNode NamedGroupParentNode
        {
            get { return m_navNamedGroupParentNode; }
            set { m_navNamedGroupParentNode = value; }
        }

        public NavigatorNode LevelParentNode
        {
            get { return m_navLevelParentNode; }
            set { m_navLevelParentNode = value; }
        }

        public NavigatorNode AttachmentParentNode
        {
            get { return m_navAttachmentParentNode; }
            set { m_navAttachmentParentNode = value; }
        }

        public NavigatorNode ElementParentNode
        {
            get { return m_navElementParentNode; }
            set { m_navElementParentNode = value; }
        }

        public NavigatorNode RasterParentNode
        {
            get { return m_navRasterParentNode; }
            set { m_navRasterParentNode = value; }
        }

        public NavigatorNode PointCloudParentNode
        {
            get { return m_navPointCloudParentNode; }
            set { m_navPointCloudParentNode = value; }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Sort priorities passed to each category's header node or flat items, from 70000 for
        /// saved views down to 10000 for elements, in steps of 10000.
        /// </summary>
        static uint NAVMODEL_SAVED_VIEW_NODE_SORT_PRIORITY = 70000;
        static uint NAVMODEL_LEVEL_NODE_SORT_PRIORITY = 60000;
        static uint NAVMODEL_NAMED_GROUP_NODE_SORT_PRIORITY = 50000;
        static uint NAVMODEL_ATTACHMENT_NODE_SORT_PRIORITY = 40000;
        static uint NAVMODEL_RASTER_NODE_SORT_PRIORITY = 30000;
        static uint NAVMODEL_POINT_CLOUD_NODE_SORT_PRIORITY = 20000;
        static uint NAVMODEL_ELEMENT_NODE_SORT_PRIORITY = 10000;

        /// <summary>
        /// Runs every category fill against the same output list; each fill adds nothing unless the
        /// provider's hints ask for that category, so a provider with no hint interfaces yields an
        /// empty list and STATUS_SUCCESS.
        /// </summary>
        protected virtual unsafe int FillChildren(List<NavigatorNode> childNodeArrayOut,
                                                  NavigatorNode nodeIn)
        {
            // Without a model reference no category is filled, and the non-zero status makes
            // GetChildren return null instead of an empty list.
            if (null == DgnModelRef)
            {
                return STATUS_USE_DEFAULT;
            }

            // The per-category results are ignored, because each of these methods returns
            // STATUS_SUCCESS.
            FillNamedGroupChildren(childNodeArrayOut, nodeIn);
            FillRasterChildren(childNodeArrayOut, nodeIn);
            FillPointCloudChildren(childNodeArrayOut, nodeIn);
            FillSavedViewChildren(childNodeArrayOut, nodeIn);
            FillAttachmentChildren(childNodeArrayOut, nodeIn);
            FillLevelChildren(childNodeArrayOut, nodeIn);
            FillElementChildren(childNodeArrayOut, nodeIn);

            return STATUS_SUCCESS;
        }

        /// <summary>
        /// Adds saved views only when the provider implements ISavedViewHints with ShowSavedViews
        /// set; for any other provider the list and m_navSavedViewParentNode stay untouched.
        /// </summary>
        private unsafe int FillSavedViewChildren(List<NavigatorNode> childNodeArrayOut,
                                                 NavigatorNode nodeIn)
        {
            DgnModelRef* dmRef = DgnModelRef;
            INavigatorTreeProvider navigatorTreeProvider = nodeIn.Provider;

            ISavedViewHints savedViewHints = navigatorTreeProvider as ISavedViewHints;
            if ((null != savedViewHints) && (savedViewHints.ShowSavedViews))
            {
                NavSavedViewHeader navSavedViewHeader = new NavSavedViewHeader(dmRef);

                // Header mode adds one node that sorts its children when expanded; otherwise the
                // items go straight into the output list as siblings of the other categories.
                if (savedViewHints.OrganizeSavedViewsByHeader)
                {
                    NavigatorNode navigatorNode = new NavigatorNode(navigatorTreeProvider, new NavSavedViewHeader(dmRef));
                    navigatorNode.SortChildrenOfNode = true;
                    navigatorNode.SortChildrenOnExpand = true;
                    navigatorNode.SetSortPriority(NAVMODEL_SAVED_VIEW_NODE_SORT_PRIORITY);

                    childNodeArrayOut.Add(navigatorNode);
                    m_navSavedViewParentNode = navigatorNode;
                }
                else
                {
                    // Flat mode: the header object adds its items with the saved-view priority,
                    // and nodeIn itself becomes the saved-view parent.
                    navSavedViewHeader.FillChildren(childNodeArrayOut, dmRef, nodeIn, NAVMODEL_SAVED_VIEW_NODE_SORT_PRIORITY);
                    m_navSavedViewParentNode = nodeIn;
                }
            }

            return STATUS_SUCCESS;
        }

        /// <summary>
        /// Named groups follow the same header-or-flat choice, governed by INamedGroupHints.
        /// </summary>
        private unsafe int FillNamedGroupChildren(List<NavigatorNode> childNodeArrayOut,
                                                  NavigatorNode nodeIn)
        {
            DgnModelRef* dmRef = DgnModelRef;
            INavigatorTreeProvider navigatorTreeProvider = nodeIn.Provider;

            INamedGroupHints namedGroupHints = navigatorTreeProvider as INamedGroupHints;
            if ((null != namedGroupHints) && (namedGroupHints.ShowNamedGroups))
            {
                NavNamedGroupHeader navNamedGroupHeader = new NavNamedGroupHeader(dmRef);
                // Copied before the branch so that both the header node and the flat items honour
                // the element-visibility hint.
                navNamedGroupHeader.ShowNamedGroupElements = namedGroupHints.ShowNamedGroupElements;

                if (namedGroupHints.OrganizeNamedGroupsByHeader)
                {
                    NavigatorNode navigatorNode = new NavigatorNode(navigatorTreeProvider, navNamedGroupHeader);
                    navigatorNode.SortChildrenOfNode = true;
                    navigatorNode.SortChildrenOnExpand = true;
                    navigatorNode.SetSortPriority(NAVMODEL_NAMED_GROUP_NODE_SORT_PRIORITY);

                    childNodeArrayOut.Add(navigatorNode);
                    m_navNamedGroupParentNode = navigatorNode;
                }
                else
                {
                    navNamedGroupHeader.FillChildren(childNodeArrayOut, nodeIn, NAVMODEL_NAMED_GROUP_NODE_SORT_PRIORITY);
                    m_navNamedGroupParentNode = nodeIn;
                }
            }

            return STATUS_SUCCESS;
        }

        /// <summary>
        /// Levels follow the header-or-flat pattern, and ShowUsedModelLevelsOnly is applied to the
        /// header before either branch.
        /// </summary>
        private unsafe int FillLevelChildren(List<NavigatorNode> childNodeArrayOut,
                                             NavigatorNode nodeIn)
        {
            DgnModelRef* dmRef = DgnModelRef;
            IModelLevelHints modelLevelHints = nodeIn.Provider as IModelLevelHints;
            if ((null != modelLevelHints) && (modelLevelHints.ShowModelLevels))
            {
                NavLevelHeader navLevelHeader = new NavLevelHeader(dmRef);
                navLevelHeader.ShowUsedLevelsOnly = modelLevelHints.ShowUsedModelLevelsOnly;

                if (modelLevelHints.OrganizeModelLevelsByHeader)
                {
                    NavigatorNode navigatorNode = new NavigatorNode(nodeIn.Provider, navLevelHeader);
                    navigatorNode.SortChildrenOfNode = true;
                    navigatorNode.SortChildrenOnExpand = true;
                    navigatorNode.SetSortPriority(NAVMODEL_LEVEL_NODE_SORT_PRIORITY);

                    childNodeArrayOut.Add(navigatorNode);
                    m_navLevelParentNode = navigatorNode;
                }
                else
                {
                    navLevelHeader.FillChildren(childNodeArrayOut, nodeIn, NAVMODEL_LEVEL_NODE_SORT_PRIORITY);
                    m_navLevelParentNode = nodeIn;
                }
            }

            return STATUS_SUCCESS;
        }

        /// <summary>
        /// Attachments are built from m_modelHandle, not the raw pointer; the pointer is needed
        /// only for the nested-reference test.
        /// </summary>
        private unsafe int FillAttachmentChildren(List<NavigatorNode> childNodeArrayOut,
                                                  NavigatorNode nodeIn)
        {
            IAttachmentHints attachmentHints = nodeIn.Provider as IAttachmentHints;
            if ((null != attachmentHints) && (attachmentHints.ShowAttachments))
            {
                DgnModelRef* dmRef = DgnModelRef;
                // When nested attachments are hidden and this model is itself a reference
                // (mdlModelRef_isReference non-zero), the method returns at once, adding nothing
                // and leaving m_navAttachmentParentNode unchanged.
                if (!attachmentHints.ShowNestedAttachments)
                {
                    if (0 != Module1.mdlModelRef_isReference(dmRef))
                    {
                        return STATUS_SUCCESS;
                    }
                }

                NavReferenceHeader navReferenceHeader = new NavReferenceHeader(m_modelHandle);

                if (attachmentHints.OrganizeAttachmentsByHeader)
                {
                    NavigatorNode navigatorNode = new NavigatorNode(nodeIn.Provider, navReferenceHeader);
                    navigatorNode.SortChildrenOfNode = true;
                    navigatorNode.SortChildrenOnExpand = true;
                    navigatorNode.SetSortPriority(NAVMODEL_ATTACHMENT_NODE_SORT_PRIORITY);

                    childNodeArrayOut.Add(navigatorNode);
                    m_navAttachmentParentNode = navigatorNode;
                }
                else
                {
                    navReferenceHeader.FillChildren(childNodeArrayOut, nodeIn, NAVMODEL_ATTACHMENT_NODE_SORT_PRIORITY);
                    m_navAttachmentParentNode = nodeIn;
                }

              }

            return STATUS_SUCCESS;
        }

        /// <summary>
        /// Elements use the header-or-flat choice too, but the header node sets only
        /// SortChildrenOfNode, not SortChildrenOnExpand.
        /// </summary>
        private int FillElementChildren(List<NavigatorNode> childNodeArrayOut,
                                        NavigatorNode nodeIn)
        {
            INavigatorTreeProvider navTreeProvider = nodeIn.Provider;
            IElementHints                     elementHints = navTreeProvider as IElementHints;
            if ((null != elementHints)   &&
                (elementHints.ShowElements))
            {
                IElementOrganizeByHints organizeByHints = navTreeProvider as IElementOrganizeByHints;
                NavElementHeader navElementHeader = new NavElementHeader(m_modelHandle);

                if (elementHints.OrganizeElementsByHeader)
                {
                    NavigatorNode navigatorNode = new NavigatorNode(navTreeProvider, navElementHeader);
                    navigatorNode.SetSortPriority(NAVMODEL_ELEMENT_NODE_SORT_PRIORITY);
                    navigatorNode.SortChildrenOfNode = true;
                    // Organize style and property name are optional; they are copied only when the
                    // provider also implements IElementOrganizeByHints, and only in header mode.
                    if (null != organizeByHints)
                    {
                        navigatorNode.OrganizeStyle        = organizeByHints.ElementOrganizeStyle;
                        navigatorNode.OrganizePropertyName = organizeByHints.ElementOrganizePropertyName;
                    }
                    childNodeArrayOut.Add(navigatorNode);
                    m_navElementParentNode = navigatorNode;
                }
                else
                {
                    navElementHeader.FillChildren(childNodeArrayOut, nodeIn, NAVMODEL_ELEMENT_NODE_SORT_PRIORITY);
                    m_navElementParentNode = nodeIn;
                }
            }
            return STATUS_SUCCESS;
        }

        /// <summary>
        /// Rasters: the header node gets a sort priority but neither sort flag, so only its own
        /// position among siblings is ranked.
        /// </summary>
        private int FillRasterChildren(List<NavigatorNode> childNodeArrayOut,
                                       NavigatorNode nodeIn)
        {
            INavigatorTreeProvider navTreeProvider = nodeIn.Provider;
            IRasterHints           rasterHints     = navTreeProvider as IRasterHints;
            if ((null != rasterHints) &&
                (rasterHints.ShowRasters))
            {
                NavRasterHeader navRasterHeader = new NavRasterHeader(m_modelHandle);

                if (rasterHints.OrganizeRastersByHeader)
                {
                    NavigatorNode navigatorNode = new NavigatorNode(navTreeProvider, navRasterHeader);
                    navigatorNode.SetSortPriority(NAVMODEL_RASTER_NODE_SORT_PRIORITY);
                    childNodeArrayOut.Add(navigatorNode);
                    m_navRasterParentNode = navigatorNode;
                }
                else
                {
                    navRasterHeader.FillChildren(childNodeArrayOut, nodeIn, NAVMODEL_RASTER_NODE_SORT_PRIORITY);
                    m_navRasterParentNode = nodeIn;
                }
            }
            return STATUS_SUCCESS;
        }

        /// <summary>
        /// Point clouds are handled like rasters, with no sort flags on the header node.
        /// </summary>
        private int FillPointCloudChildren(List<NavigatorNode> childNodeArrayOut,
                                           NavigatorNode nodeIn)
        {
            INavigatorTreeProvider navTreeProvider = nodeIn.Provider;
            IPointCloudHints       pointCloudHints = navTreeProvider as IPointCloudHints;
            if ((null != pointCloudHints) &&
                (pointCloudHints.ShowPointClouds))
            {
                NavPointCloudHeader navPointCloudHeader = new NavPointCloudHeader(m_modelHandle);

                if (pointCloudHints.OrganizePointCloudsByHeader)
                {
                    NavigatorNode navigatorNode = new NavigatorNode(navTreeProvider, navPointCloudHeader);
                    navigatorNode.SetSortPriority(NAVMODEL_POINT_CLOUD_NODE_SORT_PRIORITY);
                    childNodeArrayOut.Add(navigatorNode);
                    m_navPointCloudParentNode = navigatorNode;
                }
                else
                {
                    navPointCloudHeader.FillChildren(childNodeArrayOut, nodeIn, NAVMODEL_RASTER_NODE_SORT_PRIORITY);
                    m_navPointCloudParentNode = nodeIn;
                }
            }
            return STATUS_SUCCESS;
        }

        #endregion Utility Methods

        #region INavModel Interface

        /// <summary>
        /// Always reports children, even though GetChildren returns null once the model reference
        /// is gone.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
        {
            return true;
        }

        /// <summary>
        /// Builds a new list on every call; typeIn is not consulted. A null return means
        /// FillChildren gave a non-zero status.
        /// </summary>
        public virtual List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
        {
            List<NavigatorNode> childNodeArray = new List<NavigatorNode>();

            if (0 == FillChildren(childNodeArray, nodeIn))
            {
                return childNodeArray;
            }
            return null;
        }

        /// <summary>
        /// Properties come from the handle's light-weight model reference; null after disposal.
        /// </summary>
        public virtual ECInstanceList GetPropertyList(NavigatorNode nodeIn)
        {
            if (null == m_modelHandle)
            {
                return null;
            }

            return Properties.PropertyManager.Instance.GetObjectProperties(m_modelHandle.LightWeightModelReference);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PassesThruChildrenProperties(NavigatorNode nodeIn)
        {
            return false;
        }

        /// <summary>
        /// Returns the handle itself, which is null after disposal.
        /// </summary>
        public virtual object GetDomainObject(NavigatorNode nodeIn)
        {
            return m_modelHandle;
        }

        #endregion INavModel Interface

        #region IDisposable

        /// <summary>
        /// Releases the handle and clears the field, so a second call, such as Dispose followed by
        /// the finalizer, finds null and does nothing; disposingIn is not read.
        /// </summary>
        private void ReleaseNativeResources([MarshalAs(UnmanagedType.U1)] bool disposingIn)
        {
            ModelHandle modelHandle = m_modelHandle;
            if (null != modelHandle)
            {
                modelHandle.Dispose();
                m_modelHandle = null;
            }
        }

        /// <summary>
        /// Both branches reach the same release routine, so explicit disposal and finalization free
        /// the handle the same way.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNativeResources(true);
            }
            else
            {
                ReleaseNativeResources(false);
            }
        }

        /// <summary>
        /// Disposes now and suppresses the finalizer, because the handle is already released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer path: releases the handle if Dispose was never called.
        /// </summary>
        ~NavModel()
        {
            Dispose(false);
        }

        #endregion IDisposable
    }
}
