/*
 * Adapts one model entry of a design file for display as a navigator tree leaf. It supplies the
 * node's name, properties, domain object, icon, text colour, rename permission and clipboard
 * behaviour. Load and active state are read through native pointers: the file pointer comes from
 * the file object, and the cache pointer is looked up by model ID on first use and then kept. The
 * display colour depends on that state, and a static action handler makes the model active.
 */
using Bentley.UI.Controls.WinForms;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.ECObjects.Instance;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    public partial class NavModelItem : IChildHandler
                              , IPropertyGenerator
                              , IDomainObjectHandler
                              , IGetNameHandler
                              , IDisplayForeColorHandler
                              , IDisplayImageHandler
                              , IActionGenerator
                              , IClipboardSourceHandler 
                              , Bentley.Internal.MicroStation.IGetModelDescriptor
                              , ISetNameHandler
                              , System.IDisposable
    {
        #region Private Member Variables

        /// <summary>
        /// Status codes; SetActiveModelAction returns STATUS_USE_DEFAULT when the first node is not
        /// backed by a NavModelItem.
        /// </summary>
        private const int STATUS_SUCCESS = 0;
        private const int STATUS_USE_DEFAULT = 32768;

        private DgnFileObject m_dgnFileObject;
        private ModelItem m_modelItem;
        /// <summary>
        /// Lazily filled cache pointer; it stays null until a lookup returns a non-null attachment.
        /// </summary>
        private unsafe DgnCache* m_dgnCache;
        /// <summary>
        /// Handle released and cleared by FreeNativeResources; GetPropertyList prefers it through
        /// the ModelHandle property.
        /// </summary>
        private ModelHandle m_modelHandle;

        #endregion

        #region Constructor, Destructor and Disposal

        /// <summary>
        /// Stores both arguments without checks; Name, DgnCache, GetImageIndex and GetDomainObject
        /// read m_modelItem directly, so it must be non-null for them.
        /// </summary>
        public NavModelItem(DgnFileObject dgnFileObjectIn, ModelItem modelItemIn)
        {
            m_dgnFileObject = dgnFileObjectIn;
            m_modelItem = modelItemIn;
        }

        #endregion Constructor, Destructor and Disposal

        #region NativeMethods

        /// <summary>
        /// Native file pointer taken from the file object; null when there is no file object.
        /// </summary>
        internal unsafe DgnFile* DgnFile
        {
            get
            {
                if (null == m_dgnFileObject)
                {
                    return null;
                }

                IntPtr dfPtr = m_dgnFileObject.DgnFileIntPtr;
                return (DgnFile*)dfPtr.ToPointer();
            }
        }

        #endregion NativeMethods

        #region INavModel Interface

        /// <summary>
        /// Returns the cached pointer if set; otherwise looks up the attachment for this model ID
        /// in the file and stores the result. A null result is not cached, so the next read repeats
        /// the lookup.
        /// </summary>
        internal unsafe DgnCache* DgnCache
        {
            get
            {
                if (null != m_dgnCache)
                {
                    return m_dgnCache;
                }

                int iModel = m_modelItem.ModelID;
                m_dgnCache = Module1.getDgnCacheAttachment(DgnFile, iModel, false);
                return m_dgnCache;
            }
        }

        /// <summary>
        /// Reading this triggers the DgnCache lookup; true only when dgnCache_isFilled returns
        /// exactly 1 for BasicModelData.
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

        /// <summary>
        /// Active only if this item's file is the master file, its model reference exists, and
        /// mdlModelRef_isActiveModel returns exactly 1; the file check runs first, so non-master
        /// files never touch the model reference.
        /// </summary>
        internal unsafe bool IsActive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (Module1.mdlDgnFileObj_getMasterFile() != DgnFile)
                {
                    return false;
                }

                DgnModelRef* dgnModelRef = DgnModelRef;
                if (null == dgnModelRef)
                {
                    return false;
                }

                return 1 == Module1.mdlModelRef_isActiveModel(dgnModelRef) ? true : false;
            }
        }

        #endregion INavModel Interface

        #region INavModelItem Interface

        public DgnFileObject DgnFileObject
        {
            get { return m_dgnFileObject; }
        }

        public ModelItem ModelItem
        {
            get { return m_modelItem; }
        }

        public string Name
        {
            get { return m_modelItem.ModelName; }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
        {
            return false; //Model Items currently don't have children, however this may change...
        }

        public virtual List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
        {
            return null;
        }

        /// <summary>
        /// Prefers the loaded handle's model reference and falls back to the model item itself;
        /// null only when there is no model item.
        /// </summary>
        public virtual ECInstanceList GetPropertyList(NavigatorNode nodeIn)
        {
            if (null == m_modelItem)
            {
                return null;
            }

            if (null != ModelHandle)
            {
                return Properties.PropertyManager.Instance.GetObjectProperties(ModelHandle.LightWeightModelReference);
            }

            return Properties.PropertyManager.Instance.GetObjectProperties(m_modelItem);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PassesThruChildrenProperties(NavigatorNode nodeIn)
        {
            return false;
        }

        public virtual object GetDomainObject(NavigatorNode nodeIn)
        {
            return m_modelItem;
        }

        public virtual string GetName(NavigatorNode nodeIn)
        {
            return Name;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanBeRenamed(NavigatorNode nodeIn)
        {
            return true;
        }

        /// <summary>
        /// The unloaded check comes before the active check. For example, an unloaded model on a
        /// provider without IModelColorHints shows GrayText even if it would be active; a loaded
        /// active model shows Cyan; anything else shows ControlText.
        /// </summary>
        public virtual System.Drawing.Color GetForegroundColor(NavigatorNode nodeIn)
        {
            IModelColorHints modelColorHints = nodeIn.Provider as IModelColorHints;

            if ((null == modelColorHints) || (modelColorHints.ColorUnloadedModels))
            {
                if (!IsLoaded)
                {
                    return System.Drawing.SystemColors.GrayText;
                }
            }

            if (IsActive)
            {
                return System.Drawing.Color.Cyan;
            }
            return System.Drawing.SystemColors.ControlText;
        }

        /// <summary>
        /// Starts from the design icon and switches only for Sheet and Drawing models; every other
        /// extended type keeps "DesignModel". The name is then resolved against the tree's named
        /// image list.
        /// </summary>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            string imageName = "DesignModel";

            switch (m_modelItem.ModelTypeExtended)
            {
                case ModelReference.ModelTypeExtended.Sheet:
                {
                    imageName = "SheetModel";
                    break;
                }
                case ModelReference.ModelTypeExtended.Drawing:
                {
                    imageName = "DrawingModel";
                    break;
                }
            }

            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), imageName);
        }

        /// <summary>
        /// Returns a new single-entry list on each call.
        /// </summary>
        public virtual List<string> GetDataObjectNames(NavigatorNode nodeIn)
        {
            List<string> dataObjectNames = new List<string>();
            dataObjectNames.Add("ModelDataObject");
            return dataObjectNames;
        }

        /// <summary>
        /// Copy and cut are both refused, even though clipboard data object names are offered.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanBeClipboardCopied(NavigatorNode nodeIn)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanBeClipboardCut(NavigatorNode nodeIn)
        {
            return false;
        }

        #endregion INavModelItem Interface

        #region Utility Methods

        /// <summary>
        /// Action identifiers for setting a model active and attaching a model.
        /// </summary>
        public static string MODEL_ITEM_SET_ACTIVE_ACTION = "ModelItemSetActive";

        public static string MODEL_ITEM_ATTACH_ACTION = "ModelItemAttach";

        /// <summary>
        /// Acts only on the first node, so the list must hold at least one node; an empty list
        /// makes the indexer throw. Extra nodes are ignored.
        /// </summary>
        private static int SetActiveModelAction(List<NavigatorNode> navigatorNodesIn)
        {
            NavModelItem navModelItem = navigatorNodesIn[0].DomainAdapter as NavModelItem;
            if (null == navModelItem)
            {
                return STATUS_USE_DEFAULT;
            }

            navModelItem.SetActive(false);
            return STATUS_SUCCESS;
        }

        /// <summary>
        /// Calls the overload with false, as SetActiveModelAction does.
        /// </summary>
        public void SetActive()
        {
            SetActive(false);
        }

        #endregion Utility Methods

        #region IDisposable

        /// <summary>
        /// Both branches reach the same release routine.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                FreeNativeResources(true);
            }
            else
            {
                FreeNativeResources(false);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~NavModelItem()
        {
            Dispose(false);
        }

        /// <summary>
        /// Copies the field to a local, disposes it, then clears the field, so repeated calls are
        /// no-ops.
        /// </summary>
        private void FreeNativeResources([MarshalAs(UnmanagedType.U1)] bool disposingIn)
        {
            ModelHandle modelHandle = m_modelHandle;
            if (null != modelHandle)
            {
                modelHandle.Dispose();
                m_modelHandle = null;
            }
        }

        #endregion IDisposable
    }
}
