/*
 * Toolbox handler for references that supplies Attach, Properties and Detach buttons and no
 * provider panel. Each button wraps a ProviderToolAction bound to the ElementExplorer instance,
 * and its action function runs on the selected navigator nodes. DetachReferenceAction detaches
 * every selected attachment inside one undo group.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.Ustn;
using Bentley.DesignExplorer;
using IProvider = Bentley.MicroStation.General.IProvider;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    public partial class ReferenceToolBoxHandler : ProviderToolBoxHandler
        {
        public ReferenceToolBoxHandler()
            {
            }

        unsafe int DetachReferenceAction(List<NavigatorNode> navigatorNodesIn)
            {
            // Opening the undo group before the loop makes the detaches of all selected nodes undo
            // as a single step, and mdlUndo_endGroup after the loop closes that group.
            Module1.mdlUndo_startGroup();
            foreach (NavigatorNode navigatorNode in navigatorNodesIn)
                {
                DgnModelRef* pDgnModelRef = (DgnModelRef*)(navigatorNode.DomainAdapter as NavAttachment).ModelHandle.LightWeightModelReference.DgnModelRefPtr;
                Module1.mdlRefFile_detachExtended(pDgnModelRef, 1);
                }
            Module1.mdlUndo_endGroup();
            return 0;
            }
        override protected ProviderToolItem[] CreateProviderToolItems(IProvider providerIn)
            {
            ElementExplorer elementExplorer = ElementExplorer.Get();
            ProviderToolAction attachAction = new ProviderToolAction("Attach", "", "Attach Reference", "AttachReference", new ActionFunction(AttachReferenceAction), elementExplorer);
            String properries = "Properties";
            ProviderToolAction propertyAction = new ProviderToolAction(properries, "", "Reference Properties", properries, new ActionFunction(PropertiesReferenceAction), elementExplorer);
            ProviderToolAction detachAction = new ProviderToolAction("Detatch", "", "Detach Reference", "DetachReference", new ActionFunction(DetachReferenceAction), elementExplorer);
            ProviderToolItem attachButton = new ProviderToolButton(providerIn, attachAction);
            ProviderToolItem propertyButton = new ProviderToolButton(providerIn, propertyAction);
            ProviderToolItem detachButton = new ProviderToolButton(providerIn, detachAction);
            // The order of this array sets the order of the buttons: Attach, Properties, Detach.
            ProviderToolItem[] providerToolItems = { attachButton, propertyButton, detachButton} ;
            return providerToolItems;
            }
        override protected System.Windows.Forms.Control CreateProviderPanel(IProvider providerIn) 
            {
            // Returning null means this handler adds only tool buttons and no panel of its own.
            return null;
            }
        }
    }
