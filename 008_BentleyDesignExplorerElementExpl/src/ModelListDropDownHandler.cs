using Bentley.UI.Controls.WinForms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.MicroStation;
using IProvider = Bentley.MicroStation.General.IProvider;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    /// <summary>
    /// A public class which inherits from ProviderToolBoxHandler and shows the list of models as a drop down
    /// </summary>

    public class ModelListDropDownHandler : ProviderToolBoxHandler
        {
        /// <summary>
        /// Static provider read by RefreshAction, shared by all instances.
        /// </summary>
        static IProvider s_provider = null;
        private DgnModelListProvider m_modelListProvider;
        /// <summary>
        /// Constructor 
        /// </summary>
        public ModelListDropDownHandler(AddIn addIn, IStringLocalizer stringLocalizerIn)
            {
            m_modelListProvider = new DgnModelListProvider(addIn, "ModelListDropDown", stringLocalizerIn);
            m_modelListProvider.AutoSelectActiveModel = true;
            }
        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios, In case if it is true then it is called from Client code else by Finalizer
        /// If disposing equals true, the method has been called directly or indirectly by a user's code. Both managed and unmanaged resources 
        /// can be disposed.if disposing equals false, the method has been called by the finalizer and you should not reference  other objects
        ///  if they exist . Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The owned model list provider is disposed only on explicit dispose; the finally
            // block still runs base disposal if that throws.
            if (disposing)
            {
                try
                {
                    this.ClearComponentRef();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        /// <summary>
        /// Disposes the model list provider.
        /// </summary> 
        void ClearComponentRef()
            {
            if (null != m_modelListProvider)
                {
                m_modelListProvider.Dispose();
                }
            }

        /// <summary>
        /// Make the selected node active model and view as active view of the drop down list
        /// </summary>
        /// <param name="objectIn"></param>
        /// <param name="argsIn"></param>
        unsafe void NodeSelectCallback(object objectIn, NavigatorTreeEventArgs argsIn)
            {
            // Only the first selected node is acted on; a null or empty selection, or a node that
            // is not a model item, does nothing.
            List<NavigatorNode> navigatorNodes = argsIn.Nodes;
            if (null != navigatorNodes && navigatorNodes.Count > 0)
                {
                NavModelItem modelItem = navigatorNodes[0].DomainAdapter as NavModelItem;
                if (null != modelItem)
                    {
                    bool rootActive;
                    // Stays true only in file-overlay mode when the item's file differs from the
                    // value derived from the active model's root parent; otherwise false is passed
                    // to SetActive.
                    rootActive = m_modelListProvider.IsDgnFileOverlay;
                    if (rootActive)
                        rootActive = ((IntPtr)Module1.GetModelRefDgnFile(Module1.mdlModelRef_getRootParent(Module1.mdlModelRef_getActive())) != (IntPtr)modelItem.DgnFile);
                    modelItem.SetActive(rootActive);
                    }
                }
            }
        static int RefreshAction(List<NavigatorNode> navigatorNodesIn)
            {
            DgnModelProvider dgnModelProvider = s_provider as DgnModelProvider;
            dgnModelProvider.Reload();
            return 0;
            }
        /// <summary>
        /// The abstract method implemented from the base member
        /// Creates the model list
        /// </summary>
        /// <param name="providerIn"></param>
        /// <returns></returns>
        override protected System.Windows.Forms.Control CreateProviderPanel(IProvider providerIn) 
            {
            // The provider must be enabled before its tree is configured and reloaded.
            m_modelListProvider.Enable();
            NavigatorTree modelListTree = m_modelListProvider.NavigatorTree;
            modelListTree.ViewType = NavigatorTreeViewType.Flat;
            modelListTree.IsRootNodeInvisible = true;
            m_modelListProvider.Reload();
            // Subscribing after Reload keeps selection changes raised during that load from
            // reaching NodeSelectCallback.
            modelListTree.SelectChanged += new NavigatorTreeEventHandler(NodeSelectCallback);

            return modelListTree.WinformsControl;
            }
        }
    }
