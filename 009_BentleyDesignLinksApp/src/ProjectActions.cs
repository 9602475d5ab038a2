/*
 * Builds the context-menu actions offered for DesignLinks project explorer nodes, and defines
 * helpers that turn toolbar buttons and menu items into keyins. ProjectActionGenerator holds one
 * shared set of ProjectAction templates, built once in its static constructor. For each node,
 * GenerateActionList reads the node's link, folder and key, checks feature aspects and the
 * read-only state of the active model, and appends explorer actions made from those templates;
 * GetActionList then hands the same list to other registered generators. ToolDef objects describe
 * toolbar buttons and add them to a ToolStrip, with clicks routed through a shared
 * ToolStripButtonHandler that finds the ToolDef by the item's position. KeyinToolMenuItem and
 * KeyinMenuItem store a keyin string and subscribe their Click during construction.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using System.Management;

using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.DesignLinks;
using Bentley.Internal.RealDwg;
using Bentley.MicroStation.Interfaces;
using Bentley.MicroStation.WinForms;
using Bentley.PowerPlatform;

using Action = Bentley.DesignExplorer.Action;

namespace Bentley.DesignLinksApp   {
    //=======================================================================================
    //! Project Explorer Actions
    //=======================================================================================
    internal class SavedViewsProjectAction : ProjectAction
        {
        /// <summary>
        /// Passes every argument unchanged to ProjectAction and adds no state of its own, so its
        /// only effect is a distinct runtime type. Only the Find Uses template is built with it.
        /// </summary>
        public SavedViewsProjectAction(string actionName, string menuString, string keyin, ActionType actionType, UInt32 group, 
                                       bool appendPathToKeyin, int orderPriority)
            : base(actionName, menuString, keyin, actionType, group, appendPathToKeyin, orderPriority) 
            {
            }
        }        

    //=======================================================================================
    //! Navigator Project Explorer ActionGenerator
    //=======================================================================================
    internal class ProjectActionGenerator : IActionGenerator
        {
        /// <summary>
        /// Templates shared by all generator instances. Each is created once in the static
        /// constructor, and CreateExplorerAction turns it into a fresh Action for each node.
        /// </summary>
        private static ProjectAction s_followAction;
        private static ProjectAction s_validateAction;
        private static ProjectAction s_renumberAction;
        private static ProjectAction s_renumFolderAction;
        private static ProjectAction s_refreshAction;
        private static ProjectAction s_addLinkToElmAction;
        private static ProjectAction s_printAction;
        private static ProjectAction s_renameAction;
        private static ProjectAction s_deleteAction;
        private static ProjectAction s_propertiesAction;
        private static ProjectAction s_targetPropertiesAction;
        private static ProjectAction s_printOrganizerAction;
        private static ProjectAction s_interplotOrgAction;
        private static ProjectAction s_findUsesAction;

        /// <summary>
        /// Arguments follow the list that SavedViewsProjectAction forwards: action name, menu
        /// resource key, keyin, action type, group, append-path flag and order priority. The last
        /// two set placement, so Follow, Print, Print Organizer and Interplot Organizer sit in
        /// group 1 at priorities 1 to 4.
        /// </summary>
        static ProjectActionGenerator()
            {
            // Follow, Find Uses, Rename and Refresh are Command-type templates; all the others are
            // Keyin-type.
            s_followAction = new ProjectAction("FollowLink", "ACTION_FollowLink", "PROJECT FOLLOW", ActionType.Command, Action.ACTION_GROUP_1, false, 1);

            s_printAction = new ProjectAction("PrintLink", "ACTION_Print", "PROJECT PRINT", ActionType.Keyin, Action.ACTION_GROUP_1, false, 2);
            s_printOrganizerAction = new ProjectAction("PrintOrganizer", "ACTION_PrintOrganizer", "PROJECT ORGANIZER", ActionType.Keyin, Action.ACTION_GROUP_1, false, 3);
            s_interplotOrgAction = new ProjectAction("InterplotOrganizer", "ACTION_InterplotOrganizer", "PROJECT IPLOTORG", ActionType.Keyin, Action.ACTION_GROUP_1, false, 4);                
            s_addLinkToElmAction = new ProjectAction("LinkToElem", "ACTION_AddLinkToElement", "LINKS ADD ELEMENT BYSELECTEDNODES", ActionType.Keyin, Action.ACTION_GROUP_2, false, 1);
            s_validateAction = new ProjectAction("Validate", "ACTION_Validate", "PROJECT VALIDATE", ActionType.Keyin, Action.ACTION_GROUP_2, false, 3);
            // The keyin text holds two keyins separated by a semicolon, and this is the only
            // template built as SavedViewsProjectAction.
            s_findUsesAction = new SavedViewsProjectAction("FindUses", "ACTION_FindUses", "MDL SILENTLOAD NAMEDVWTOOL; NAMEDVIEW FINDUSES", ActionType.Command, Action.ACTION_GROUP_2, false, 5);          
            s_renumberAction = new ProjectAction("Renumber", "ACTION_Renumber", "PROJECT RENUMBER", ActionType.Keyin, Action.ACTION_GROUP_3, false, 3);
            s_deleteAction = new ProjectAction("Delete", "ACTION_Delete", "PROJECT DELETE", ActionType.Keyin, Action.ACTION_GROUP_5, false, 1);
            s_renameAction = new ProjectAction("Rename", "ACTION_Rename", "PROJECT RENAME", ActionType.Command, Action.ACTION_GROUP_5, false, 6);
            // Rename, Properties and Target Properties are the only templates switched to
            // SetJournal(false); the rest keep ProjectAction's default.
            s_renameAction.SetJournal(false);
            s_refreshAction = new ProjectAction("Refresh", "ACTION_Refresh", "PROJECT TREE REFRESH", ActionType.Command, Action.ACTION_GROUP_6, false, 1);
            s_propertiesAction = new ProjectAction("Properties", "ACTION_LinkProperties", "PROJECT PROPERTIES", ActionType.Keyin, Action.ACTION_GROUP_6, false, 2);
            // Target Properties shares group 6 and priority 2 with Properties; when both are
            // added, Properties goes into the list first.
            s_targetPropertiesAction = new ProjectAction("TargetProperties", "ACTION_TargetProperties", "PROJECT TARGETPROPERTIES", ActionType.Keyin, Action.ACTION_GROUP_6, false, 2);
            s_propertiesAction.SetJournal(false);
            s_targetPropertiesAction.SetJournal(false);
            }


        /*---------------------------------------------------------------------------------**//**
        * Test that selection contains DesignLinks leaf nodes whose links are of type
        * RDSET_Sheet.
        +---------------+---------------+---------------+---------------+---------------+------*/
        int CanSelectionBeRenumbered(NavigatorNode navigatorNode)
            {
            // Returns 1 when this node, or any node below it, is a link leaf whose link is a
            // sheet-type model link and not also a print definition; otherwise it returns 0. A
            // leaf is judged only by its own link, and its children are never searched. A non-leaf
            // with a null child list gives 0. For example, a folder holding a sheet-type print
            // definition and then a plain sheet model link gives 0 for the first child and 1 for
            // the second, so the folder returns 1.
            NavDgnLinkLeaf domainAdapter = navigatorNode.DomainAdapter as NavDgnLinkLeaf;

            if (null == domainAdapter)
                {
                List<NavigatorNode> theChildren = navigatorNode.Children;
                if (null == theChildren)
                    return 0;
                else
                    {
                    foreach (NavigatorNode child in theChildren)
                        {
                        // The depth-first search stops at the first child subtree that reports 1,
                        // so later siblings are not visited.
                        if (1 == CanSelectionBeRenumbered(child))
                            return 1;
                        }
                    }
                return 0;
                }

            ILinkTreeLeaf linkTreeLeaf = domainAdapter.TreeLeaf;
            if (null != linkTreeLeaf)
                {
                ILink link = linkTreeLeaf.GetLink();
                if (null != link)
                    {
                    // Both casts are taken because a link implementing IModelLink and
                    // IPrintDefinitionLink must be rejected even though its model type is a sheet.
                    IModelLink pModelLink = link as IModelLink;
                    IPrintDefinitionLink pPrintDef = link as IPrintDefinitionLink;
                    if (null != pModelLink &&
                        ModelType.RDSET_Sheet == pModelLink.GetModelType() &&
                        null == pPrintDef)
                        {
                        return 1;
                        }
                    }
                }
            return 0;
            }

        /*---------------------------------------------------------------------------------**//**
        * Test that selection contains DesignLinks leaf nodes whose links provide bookmarks.
        +---------------+---------------+---------------+---------------+---------------+------*/
        bool CanSelectionBeRefreshed(NavigatorNode navigatorNode)
            {
            // Returns true when this node, or any node below it, is a link leaf whose link
            // implements IBookmarkProvider. A leaf with no tree leaf or no link returns false
            // without looking at children, and a non-leaf with a null child list also returns
            // false.
            NavDgnLinkLeaf domainAdapter = navigatorNode.DomainAdapter as NavDgnLinkLeaf;
            if (null != domainAdapter)
                {
                ILinkTreeLeaf linkTreeLeaf = domainAdapter.TreeLeaf;
                if (null != linkTreeLeaf)
                    {
                    ILink link = linkTreeLeaf.GetLink();
                    if (null != link)
                        {
                        return null != link as IBookmarkProvider;
                        }
                    }
                return false;
                }

            List<NavigatorNode> theChildren = navigatorNode.Children;
            if (null == theChildren)
                return false;
            else
                {
                foreach (NavigatorNode child in theChildren)
                    {
                    // Stops at the first child subtree that can be refreshed.
                    if (CanSelectionBeRefreshed(child))
                        return true;
                    }
                }
            return false;
            }
        
        /*---------------------------------------------------------------------------------**//**
        * Determines if any of the selected links is of type RDSET_Sheet.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private static bool AnySelectedIsSheetModel(NavigatorNode navigatorNode)
            {
            // Same recursive walk as CanSelectionBeRenumbered, but it returns bool and does not
            // exclude print definitions. A sheet-type print definition link therefore counts here.
            NavDgnLinkLeaf domainAdapter = navigatorNode.DomainAdapter as NavDgnLinkLeaf;
            if (null != domainAdapter)
                {
                ILinkTreeLeaf linkTreeLeaf = domainAdapter.TreeLeaf;
                if (null == linkTreeLeaf) 
                    {
                    return false; 
                    }

                ILink link = linkTreeLeaf.GetLink();
                if (null == link) 
                    { 
                    return false; 
                    }

                IModelLink pModelLink = link as IModelLink;
                return ((null != pModelLink) && (ModelType.RDSET_Sheet == pModelLink.GetModelType()));  
                }

            List<NavigatorNode> theChildren = navigatorNode.Children;
            if (null != theChildren)
                {
                foreach (NavigatorNode child in theChildren)
                    {
                    if (AnySelectedIsSheetModel(child))
                        { 
                        return true; 
                        }
                    }
                }

            return false;
            }

        /*---------------------------------------------------------------------------------**//**
        * Generate a list of the actions appropriate to the node.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public unsafe int GenerateActionList(NavigatorNode nodeIn, List<Action> actionArrayOut)
            {
            // The node's data is passed by ref to DesignLinksTargetPicker.UtilNodeDataFromNavNode,
            // so these locals start as null, false and default. Every later test then reads a
            // defined value.
            CommandAllowedContext cntxt;
            ILink                 link = null;
            ILinkSet              linkFolder = null;
            bool                  linkFolderIsLocked = false;
            LinkTreeKey           listEntryKey = default(LinkTreeKey);
            string                activationKeyStr = null;
            bool                  isFixedLinkFolder = false;
            // isProjectView becomes true when the DesignLinks_Mutate aspect is not allowed, or
            // when UseWriteAccessTypeInformation is allowed and the active model ref reports
            // read-only. When true, Delete, Renumber, Rename and Link To Element are withheld.
            bool                  isProjectView = false;

            ElementExplorer pElementExplorer = ElementExplorer.Get();

            // A single context is built for the node and passed to every CreateExplorerAction call
            // below.
            cntxt = new CommandAllowedContext(nodeIn);

            // allow read-only or workspace filter logged in
            if (! FeatureAspects.IsAllowed (AspectID.DesignLinks_Mutate))
                isProjectView = true;
            // must have write access to locate dialog
            else if (FeatureAspects.IsAllowed(AspectID.UseWriteAccessTypeInformation) && c.Module1.mdlModelRef_isReadOnly (c.Module1.mdlModelRef_getActive ()) != 0)
                isProjectView = true;
              
            //read the keys
            DesignLinksTargetPicker.UtilNodeDataFromNavNode (ref link, ref linkFolder, ref isFixedLinkFolder, ref listEntryKey, nodeIn);
           
            // FOLLOW
            if (null != link)
                {
                Action pAction;

                // Follow is offered for any node that has a link, and it always goes into the list
                // first. activationKeyStr is cleared before the ref call. The action becomes the
                // double-click action only when IsTargetFullyQualified returns true.
                pAction = s_followAction.CreateExplorerAction(this, cntxt);
                activationKeyStr = null;
                if (link.IsTargetFullyQualified(ref activationKeyStr))
                    pAction.IsDoubleClickAction = true;

                // add action to array
                actionArrayOut.Add(pAction);
                }

            // FIND USES
            IRegionLink pRegionLink = link as IRegionLink;

            // Find Uses needs a region link that targets a saved view. A null or non-region link
            // makes pRegionLink null, so the action is skipped.
            if (null != pRegionLink && RegionType.RDSET_RT_SavedView == pRegionLink.GetTargetType())
                {
                Action findUsesAction = s_findUsesAction.CreateExplorerAction(this, cntxt);
                actionArrayOut.Add(findUsesAction);
                }
                    
            // Actions tied to a specific link type
            switch (listEntryKey)
                {
                // Only the Collection key gets these actions; any other key adds nothing in this
                // switch. The resulting order is Validate, Delete, Renumber, Rename, then Refresh.
                case LinkTreeKey.Collection :
                    {
                    // add validate, renumber, & rename for sets
                    actionArrayOut.Add(s_validateAction.CreateExplorerAction(this, cntxt));
                
                    // In project view, Validate and Refresh are still offered, but nothing that
                    // changes the set is offered.
                    if (! isProjectView)     // not when in project view
                        {
                        actionArrayOut.Add(s_deleteAction.CreateExplorerAction(this, cntxt));
                        // Renumber checks the whole subtree under nodeIn, so a collection
                        // qualifies when at least one descendant is a non-print-definition sheet
                        // link.
                        if (CanSelectionBeRenumbered(nodeIn) != 0)
                            actionArrayOut.Add(s_renumberAction.CreateExplorerAction(this, cntxt));                       
                        actionArrayOut.Add(s_renameAction.CreateExplorerAction(this, cntxt));
                        }

                    // Refresh depends only on whether some descendant link provides bookmarks; the
                    // project-view state does not affect it.
                    if (CanSelectionBeRefreshed (nodeIn))
                        actionArrayOut.Add(s_refreshAction.CreateExplorerAction(this, cntxt));                
                    break;
                    }
                }

            // PROPS
            if (!isFixedLinkFolder)
                {
                // Properties is added for every node that is not a fixed link folder, including
                // folder nodes with no link. Target Properties also needs a link that is not a
                // configuration variable link.
                actionArrayOut.Add(s_propertiesAction.CreateExplorerAction(this, cntxt));
                // Because of the null check, a folder node never gets Target Properties.
                if (link != null && null == link as IConfigurationVariableLink)
                    actionArrayOut.Add(s_targetPropertiesAction.CreateExplorerAction(this, cntxt));
                }                     
            // PLOT            
            if (!isFixedLinkFolder && null == link as IPrintSetLink)
                {
                // This whole plot block is skipped for fixed folders and for print set links.
                // Print Organizer then needs one of three things: a file descriptor that is not a
                // plot set, a print definition, or a print link folder. It also needs the
                // DesignLinks_Print aspect.
                if ((null != link as IFileDescriptor && null == link as IPlotSetLink) || 
                    null != link as IPrintDefinitionLink || null != linkFolder as IPrintLinkFolder)
                    {
                    // Even when the node type qualifies, the action is left out if the print
                    // aspect is disallowed.
                    if (FeatureAspects.IsAllowed(AspectID.DesignLinks_Print))
                        actionArrayOut.Add(s_printOrganizerAction.CreateExplorerAction(this, cntxt));
                    }
                // Interplot Organizer is checked separately from Print Organizer, so one node can
                // receive both.
                IPlotDescriptor pIPlotDescriptor = link as IPlotDescriptor;

                // The plot descriptor itself decides, through CanSelectPlot, whether the Interplot
                // action appears.
                if (null != pIPlotDescriptor && pIPlotDescriptor.CanSelectPlot ())
                    actionArrayOut.Add(s_interplotOrgAction.CreateExplorerAction(this, cntxt));
                }
            
            // OPEN/LINK TO ELEM
            if (!isProjectView && null == linkFolder)
                actionArrayOut.Add(s_addLinkToElmAction.CreateExplorerAction (this, cntxt));        
            // Link To Element, added just above, needs write mode and a null linkFolder. The
            // method appends to actionArrayOut without clearing it and always returns 0.
            return 0;                   
            }

        /*---------------------------------------------------------------------------------**//**
        * Generate a list of the actions appropriate to the node.
        * Next notify any other providers of actions to contribute to the list.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual int GetActionList(NavigatorNode nodeIn, List<Action> actionArrayOut)
            {
            // Built-in actions go in first, so providers notified next receive the same list and
            // see them. The return value of GenerateActionList is not checked, and this method
            // also always returns 0.
            GenerateActionList(nodeIn, actionArrayOut);

            // Notify other action providers.
            DesignLinksAppApi.Get().NotifyActionGenerators(nodeIn, actionArrayOut);

            return 0;
            }


        } // end ProjectActionGenerator

    //=======================================================================================
    //! ToolStripButtonHandler
    //=======================================================================================
    internal class ToolStripButtonHandler
        {
        /// <summary>
        /// Holds the ToolDef entries in the same order as the items on the ToolStrip. Only the
        /// reference is stored, so later changes to the caller's ArrayList are seen here.
        /// </summary>
        private ArrayList m_toolArray;

        public ToolStripButtonHandler(ArrayList toolArray)
            {
            m_toolArray = toolArray;                    
            }
        public void HandleButtonClick(Object sender, EventArgs e)
            {
            // Senders that are not ToolStripItems are ignored. The item's position in its owner's
            // Items collection is used as the index into m_toolArray, so the two sequences must
            // line up. For example, if a separator sits at position 1, toolArray[1] must be the
            // separator's entry, so that the button at position 2 resolves to toolArray[2].
            ToolStripItem toolItem = sender as ToolStripItem;

            if (null != toolItem)
                {
                ToolDef toolDef;
                int index = toolItem.Owner.Items.IndexOf(toolItem);

                toolDef = m_toolArray[index] as ToolDef;

                // An entry that is not a ToolDef is skipped silently; otherwise that ToolDef's
                // DoAction runs.
                if (null != toolDef)
                    toolDef.DoAction();
                }               
            }    
        }

    //=======================================================================================
    //! ToolDef
    //=======================================================================================
    internal partial class ToolDef
        {
        /// <summary>
        /// A keyin of "-" makes AddButtonToToolStrip create a separator instead of a button.
        /// </summary>
        public string m_keyin;
        public string m_iconName;
        public System.Drawing.Size m_iconSize;
        public string m_toolTipStr;
        public bool m_journalKeyin;

        /// <summary>
        /// The return value of DesignLinksApp.Get() is discarded; the call stays ahead of the
        /// resource lookup that fills m_toolTipStr from the toolTip key.
        /// </summary>
        public ToolDef(string iconName, System.Drawing.Size imageSize, string toolTip, string keyin, bool journalKeyin)
            {            
            m_iconName = iconName;
            m_iconSize = imageSize;          
            DesignLinksApp.Get();
            m_toolTipStr = DesignLinksApp.GetResourceString(toolTip);
            m_keyin = keyin;
            m_journalKeyin = journalKeyin;
            }

        /// <summary>
        /// Same as the constructor above, except that m_journalKeyin is always set to true.
        /// </summary>
        public ToolDef(string iconName, System.Drawing.Size imageSize, string toolTip, string keyin)
            {
            m_iconName = iconName;
            m_iconSize = imageSize;
            DesignLinksApp.Get();
            m_toolTipStr = DesignLinksApp.GetResourceString(toolTip);
            m_keyin = keyin;
            m_journalKeyin = true;
            }

        public void AddButtonSpecifications(System.Windows.Forms.ToolStrip toolStrip, System.Windows.Forms.ToolStripItem button)
            {
            Icon icon;
            ImageList imageList = toolStrip.ImageList;
            // m_iconSize is passed by ref, so the Icon constructor may change the stored size. A
            // System.Drawing.Icon is preferred, and the bitmap is used only when GetIcon returns
            // null. Adding either image requires toolStrip.ImageList to be non-null.
            icon = new Icon(m_iconName, Bentley.MicroStation.IconType.Pcx, Bentley.MicroStation.IconStyle.Normal, Bentley.MicroStation.ColorIndex.None, ref m_iconSize);
            if (null != icon)
                { 
                System.Drawing.Icon	pIcon = icon.GetIcon ();
                System.Drawing.Bitmap   pBitmap;
                if (null != pIcon)
                    {
                    imageList.Images.Add (pIcon);
                    // The image was just appended, so its index is the last slot, Count - 1. With
                    // three images already present, the new image is at index 3.
                    button.ImageIndex = imageList.Images.Count - 1;
                    }
                else
                    {
                    pBitmap = icon.GetBitmap ();
                    if (null != pBitmap)
                        {
                        // The top-left pixel's color becomes the transparent color for the whole
                        // bitmap. For example, if that pixel is white, every white pixel is drawn
                        // as transparent.
                        System.Drawing.Color Key = pBitmap.GetPixel(0, 0);
                        imageList.Images.Add (pBitmap, Key);
                        button.ImageIndex = imageList.Images.Count - 1;
                        }
                    }
                // The wrapper is disposed once its image has been passed to the image list.
                icon.Dispose();
                }
            // Tooltip and Tag are set even when no image was found, so a button without an icon
            // still carries its keyin in Tag.
            button.ToolTipText = m_toolTipStr;
            button.Tag = m_keyin;
            }

        public virtual ToolStripItem AddButtonToToolStrip(ToolStrip toolStrip, ArrayList toolArray, ToolStripButtonHandler handler)
            {
            ToolStripItem button;
            // A null m_keyin compares as unequal to "-", so it produces a normal button.
            if (0 == string.Compare(m_keyin, "-"))
                {
                button = new ToolStripSeparator();
                }
            else
                {
                button = new ToolStripButton();
                }
            AddButtonSpecifications(toolStrip, button);

            // Separators also get the handler, so every appended item has one. Because Items.Add
            // puts the item at the end, its index equals the item count before the add, and this
            // is the index HandleButtonClick will look up.
            button.Click += new EventHandler(handler.HandleButtonClick);

            toolStrip.Items.Add(button);
            return button;
            }
        }

    //=======================================================================================
    //! MenuSplitToolDef
    //=======================================================================================
    internal class MenuSplitToolDef : ToolDef
        {
        /// <summary>
        /// Items supplied by the caller; the whole array is added to the split button's drop-down.
        /// </summary>
        ToolStripItem[] m_dropDownItems;

        public MenuSplitToolDef(string iconName, System.Drawing.Size imageSize, string toolTip, string keyin, ToolStripItem[] dropDownItems) :
        base(iconName, imageSize, toolTip, keyin)
            {
            m_dropDownItems = dropDownItems;                   
            }

        public override ToolStripItem AddButtonToToolStrip(ToolStrip toolStrip, ArrayList toolArray, ToolStripButtonHandler handler)
            {
            // ButtonClick fires only for the main part of a split button, so opening the drop-down
            // arrow does not run the handler.
            ToolStripSplitButton splitButton = new ToolStripSplitButton();
            AddButtonSpecifications(toolStrip, splitButton);
            splitButton.ButtonClick += new EventHandler(handler.HandleButtonClick);
    
            splitButton.DropDownItems.AddRange(m_dropDownItems);

            toolStrip.Items.Add(splitButton);
            return splitButton;
            }
        }

    //=======================================================================================
    //! MenuDropDownToolDef
    //=======================================================================================
    internal class MenuDropDownToolDef : ToolDef
        {
        /// <summary>
        /// Items supplied by the caller; the whole array is added to the drop-down button.
        /// </summary>
        ToolStripItem[] m_dropDownItems;
        public MenuDropDownToolDef(string iconName, System.Drawing.Size imageSize, string toolTip, string keyin, ToolStripItem[] dropDownItems) :
        base(iconName, imageSize, toolTip, keyin)
            {
            m_dropDownItems = dropDownItems;
            }

        public override ToolStripItem AddButtonToToolStrip(ToolStrip toolStrip, ArrayList toolArray, ToolStripButtonHandler handler)
            {
            // No click handler is attached here, so the button's main action comes only from the
            // drop-down items it shows.
            ToolStripDropDownButton dropDownButton = new ToolStripDropDownButton();
            AddButtonSpecifications(toolStrip, dropDownButton);

            dropDownButton.DropDownItems.AddRange(m_dropDownItems);
            
            toolStrip.Items.Add(dropDownButton);
            return dropDownButton;
            }
        }

    //=======================================================================================
    //! KeyinToolMenuItem
    //=======================================================================================
    internal partial class KeyinToolMenuItem : ToolStripMenuItem
        {
        string m_keyin;
        private void SetIcon(string iconName, System.Drawing.Size imageSize)
            {
            // With a null iconName the item keeps text only. The same happens if GetIcon returns
            // null, because the image and display style are left unchanged.
            if (null != iconName)
                {
                Icon icon = null;
                try
                    {   
                    icon = new Icon(iconName, Bentley.MicroStation.IconType.Pcx, Bentley.MicroStation.IconStyle.Normal, Bentley.MicroStation.ColorIndex.None, ref imageSize);
                    System.Drawing.Bitmap   pBitmap;
                    System.Drawing.Icon     pIcon = icon.GetIcon();
                    if (null != pIcon)
                        {
                        pBitmap = pIcon.ToBitmap();
                        if (null != pBitmap)
                            {
                            this.Image = pBitmap;
                            // Make a menu item display both an icon and text.
                            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                            }
                        }
                    }
                finally
                    {
                    // The finally block disposes the icon wrapper even when GetIcon or ToBitmap
                    // throws.
                    if (null != icon)
                        icon.Dispose();
                    }
                }
            }
        public string Keyin { get{return m_keyin;} }
        /// <summary>
        /// The label is looked up from labelKey before this body runs. If storing the keyin or
        /// subscribing Click throws, the finally block disposes the item and the exception still
        /// propagates.
        /// </summary>
        public KeyinToolMenuItem(string labelKey, string keyin) : base(DesignLinksApp.GetResourceString(labelKey))
            {
            bool initSucceeded = false;
            try
                {
                m_keyin = keyin;
                this.Click += new EventHandler(SendKeyin);
                initSucceeded = true;
                }
            finally
                {
                if (!initSucceeded)
                    this.Dispose(true);
                }
            }

        /// <summary>
        /// Same as the two-argument constructor, but SetIcon runs inside the try, so a failure
        /// while loading the icon also disposes the partly built item.
        /// </summary>
        public KeyinToolMenuItem(string iconName, System.Drawing.Size imageSize, string labelKey, string keyin) : base(DesignLinksApp.GetResourceString(labelKey))
            {
            bool initSucceeded = false;
            try
                {
                m_keyin = keyin;
                SetIcon(iconName, imageSize);
                this.Click += new EventHandler(SendKeyin);
                initSucceeded = true;
                }
            finally
                {
                if (!initSucceeded)
                    this.Dispose(true);
                }
            }
        }

    //=======================================================================================
    //! KeyinMenuItem
    //=======================================================================================
    internal partial class KeyinMenuItem : MenuItem
        {
        /// <summary>
        /// Menu item for the classic MenuItem menus: it has a keyin and a resource-based label but
        /// no icon support.
        /// </summary>
        string m_keyin;
        
        public string Keyin    {get {return m_keyin;}}

        /// <summary>
        /// If the keyin assignment or the Click subscription fails, the item is disposed in the
        /// finally block before the exception leaves the constructor.
        /// </summary>
        public KeyinMenuItem(string labelKey, string keyin) : base(DesignLinksApp.GetResourceString(labelKey))
            {
            bool initSucceeded = false;
            try
                {
                m_keyin = keyin;
                Click += new EventHandler(SendKeyin);
                initSucceeded = true;
                }
            finally
                {
                if (!initSucceeded)
                    Dispose (true);
                }
            }
        }
    }   // end Bentley.DesignLinksApp namespace
