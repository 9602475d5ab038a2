using Bentley.UI.Controls.WinForms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.Ustn;
using Bentley.PowerPlatform;
using IProvider = Bentley.MicroStation.General.IProvider;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    /// <summary>
    /// A public class which inherits from ProviderToolBoxHandler and controls the tool items of the saved views.
    /// </summary>

    public partial class SavedViewToolBoxHandler : ProviderToolBoxHandler
        {
        /// <summary>
        /// Only used to unhook tree events on dispose, and only when it is a DgnModelProvider; the
        /// key and refresh handlers read the static s_provider instead.
        /// </summary>
        private IProvider m_provider;
        /// <summary>
        /// Static, so every handler instance shares it; each call to
        /// SetProviderToolItemsEnableStatus overwrites it.
        /// </summary>
        static ProviderToolItem[] s_toolItems = null;
        /// <summary>
        /// Static provider read by KeyDownCallback and RefreshAction, shared by all instances.
        /// </summary>
        static IProvider s_provider = null;

        /// <summary>
        /// Constructor 
        /// </summary>
        public SavedViewToolBoxHandler()
            {
            m_provider = null;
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
            // Events are unhooked only on explicit dispose; the finally block makes base disposal
            // run even if unhooking throws.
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
        /// Unassigns the component events, if already added for event handling.
        /// </summary> 
        void ClearComponentRef()
            {
            // For any other provider type the cast gives null and no events are unhooked.
            DgnModelProvider provider = m_provider as DgnModelProvider;
            if (null != provider)
                {
                provider.NavigatorTree.SelectChanged -= TreeSelectChangedCallBack;
                provider.NavigatorTree.WinformsControl.KeyDown -= KeyDownCallback;
                }
            }
        /// <summary>
        /// Updates the enable status of tool items corresponding to selection status of nodes of the visible provider
        /// </summary>
        /// <param name="senderIn"></param>
        /// <param name="eventArgsIn"></param>
        unsafe void TreeSelectChangedCallBack(Object senderIn, NavigatorTreeEventArgs eventArgsIn)
            {
            // With no tool items, or when UI editing is not allowed, the buttons keep whatever
            // state they had.
            if (null != m_toolItems && 0 < m_toolItems.Length && FeatureAspects.IsAllowed(AspectID.ElementExplorer_UiEdit))
                {
                // Empty selection disables only Update and Delete; the other buttons keep their
                // state.
                if (0 == eventArgsIn.Nodes.Count)
                    {
                    foreach (ProviderToolItem item in m_toolItems)
                        {
                        if ("Update" == item.Action.Name)
                            {
                            item.ToolItem.Enabled = false;
                            }
                        if ("Delete" == item.Action.Name)
                            {
                            item.ToolItem.Enabled = false;
                            }
                        }
                    }

                else
                    {
                    NavigatorTree tree = senderIn as NavigatorTree;
                    if (null != tree)
                        {
                        List<NavigatorNode> navigatorNodes = tree.GetSelectedNavigatorNodes();
                        if (null != navigatorNodes)
                            {
                            bool isReference = false;
                            bool isXreference = false;


                            // The scan stops at the first attachment or reference-model view;
                            // nodes that are neither a view nor an attachment are skipped.
                            foreach (NavigatorNode navNode in navigatorNodes)
                            {
                                NavView view = navNode.DomainAdapter as NavView;
                                if (null == view)
                                {
                                    // we are surely not a Default Saved View if it is an Attachment
                                    NavAttachment attachment = navNode.DomainAdapter as NavAttachment;
                                    if (null != attachment)
                                    {
                                        isXreference = true;
                                        break;
                                    }
                                    continue;
                                }
                                DgnModelRef* viewDgnModel = view.DgnModelRef;
                                // A view without a model ref leaves every button unchanged.
                                if (null == viewDgnModel)
                                {
                                    return;
                                }
                                // A nonzero result marks the view's model as a reference.
                                if (0 != Module1.mdlModelRef_isReference(viewDgnModel))
                                {
                                    isReference = true;
                                    break;
                                }
                            }

                            // With several nodes selected, Update is always disabled and Delete is
                            // enabled only if no scanned node is a reference view or attachment.
                            if (eventArgsIn.Nodes.Count > 1)
                                {

   
                                foreach(ProviderToolItem item in m_toolItems)
                                    {
                                    if ("Update" == item.Action.Name)
                                        {
                                        item.ToolItem.Enabled = false;
                                        }

                                    if ("Delete" == item.Action.Name)
                                        {
                                        if (!isReference && !isXreference)
                                            {
                                            item.ToolItem.Enabled = true;
                                            }
                                        else
                                            {
                                            item.ToolItem.Enabled = false;
                                            }
                                        }
                                    }

                                }
                            else // single node has been selected
                                {
                                // A single local view enables every item, through both
                                // ToolItem.Enabled and Enable.
                                if (!isReference && !isXreference)
                                    {

                                    foreach (ProviderToolItem item in m_toolItems)
                                        {
                                        item.ToolItem.Enabled = true;
                                        item.Enable = true;
                                        }

                                    }
                                else
                                    {
                                    // For a reference view or attachment only Create and Refresh
                                    // are enabled; every other item is disabled.
                                    foreach (ProviderToolItem item in m_toolItems)
                                        {
                                        if ("Create" == item.Action.Name)
                                            {
                                            item.Enable = true;
                                            }
                                        else if ("Refresh" == item.Action.Name)
                                            {
                                            item.Enable = true;
                                            }
                                        else
                                            item.ToolItem.Enabled = false;
                                        }
                                    }

                                }

                            }
                        }
                    }
                }
            }
        /// <summary>
        /// Implements the keyboard delete key operation
        /// </summary>
        /// <param name=" senderIn "></param>
        /// <param name=" eventArgsIn "></param>
        public void KeyDownCallback(Object senderIn, KeyEventArgs eventArgsIn)
            {
            // Delete removes all selected nodes, and the key is marked handled and suppressed so
            // the tree does not process it too; other keys pass through.
            DgnModelProvider dgnModelProvider = s_provider as DgnModelProvider;
            if (eventArgsIn.KeyCode == Keys.Delete)
                {
                DeleteSavedViewAction(dgnModelProvider.NavigatorTree.GetSelectedNavigatorNodes());
                eventArgsIn.Handled = true;
                eventArgsIn.SuppressKeyPress = true;
                }
            }
        /// <summary>
        /// controls enable status of the controls
        /// </summary>
        /// <param name="providerIn"></param>
        public override void SetProviderToolItemsEnableStatus(IProvider providerIn)
            {
            // Default state: Create only when creation is allowed, Refresh always, everything else
            // disabled.
            s_toolItems = m_toolItems;
            if (null != m_toolItems && 0 < m_toolItems.Length)
                {
                foreach (var item in m_toolItems)
                    {
                    if ("Create" == item.Action.Name && FeatureAspects.IsAllowed(AspectID.ElementExplorer_UiCreate))
                        {
                        item.Enable = true;
                        }
                    else if ("Refresh" == item.Action.Name)
                        {
                        item.Enable = true;
                        }
                    else
                        {
                        item.ToolItem.Enabled = false;
                        }
                    }
                }
            }
        /// <summary>
        /// Only the first node is used, so the list must hold at least one. Returns 32768 if that
        /// node is not a saved view, and 0 after activating it.
        /// </summary>
        static public int ApplySavedViewAction(List<NavigatorNode> navigatorNodesIn)
            {
            NavView savedView = navigatorNodesIn[0].DomainAdapter as NavView;
            if (null == savedView)
                {
                return 32768;
                }
            savedView.SetActive();
            return 0;
            }
        /// <summary>
        /// Renames only the first node; an empty list throws.
        /// </summary>
        static public int RenameSavedViewAction(List<NavigatorNode> navigatorNodesIn)
            {
            navigatorNodesIn[0].EditName();
            return 0;
            }
        /// <summary>
        /// Reloads the whole shared provider whatever nodes are passed.
        /// </summary>
        static public int RefreshAction(List<NavigatorNode> navigatorNodesIn)
            {
            DgnModelProvider dgnModelProvider = s_provider as DgnModelProvider;
            dgnModelProvider.Reload();
            return 0;
            }
        /// <summary>
        /// Abstract method of the base class ProviderToolBoxhandler, this would be task of the providerIn passed IProvider
        /// This concrete implementation of ProviderToolBoxHandler just returns null, it does neither create nor register any GUI elements
        /// </summary>
        /// <param name="providerIn"></param>
        /// <returns></returns>
        override protected System.Windows.Forms.Control CreateProviderPanel(IProvider providerIn)
            {
            // No panel is created; this handler only contributes tool items.
            return null;
            }
        }
    }
