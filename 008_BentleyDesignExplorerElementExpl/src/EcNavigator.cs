/*
 * Supplies the navigator tree with adapter objects for a design file's model header, level-mask
 * entries, saved views and named groups, each answering the tree's requests for a node's name,
 * icon, text colour, children, properties and context-menu actions. NavModelHeader keeps only a
 * file name until its file object is first needed, then loads it on demand. NavLevelMask draws
 * switched-off entries in grey text with a grey icon, building that icon once and caching it in
 * the tree's named image list. NavView and its marker subclasses differ only in icon, while
 * NavView.SetActionFlag enables or disables the saved-view actions from the view's dimension, its
 * reference status, feature aspects and how many nodes are selected.
 */
using static Module1;
using Bentley.UI.Controls.WinForms;
using System;
using System.Drawing;
using System.Collections.Generic;

using Bentley.Platform;
using Bentley.Geometry;
using Bentley.UI;
using Bentley.UI.Attributes;
using Bentley.UI.Navigation;

using Bentley.MicroStation;
using Bentley.MicroStation.Interfaces;
using Bentley.MicroStation.WinForms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.PowerPlatform;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    //-----------------------------------------------------------------
    // NavModelHeader
    //-----------------------------------------------------------------
    public partial class NavModelHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IActionGenerator
    {
        /// <summary>
        /// Action name for the double-click "Manage" entry that GetActionList adds first.
        /// </summary>
        public static string MODEL_DIALOG_ACTION = "ModelDialog";

        /// <summary>
        /// Cached file object; may start null and is then filled by InitFileObj from m_fileName.
        /// </summary>
        private DgnFileObject m_dgnFileObject;
        /// <summary>
        /// Kept apart from the file object so the file can be loaded later, and so IsMasterFile can
        /// be answered without loading it.
        /// </summary>
        private string        m_fileName;
        private bool          m_showActiveFileModels;
        /// <summary>
        /// Picks which localized name GetName shows; the constructor sets it to false.
        /// </summary>
        private bool          m_isOverlayModelHeader;
        private bool          m_showMarkupModels;

        //--------------
        // Constructor
        //--------------
        public NavModelHeader(DgnFileObject dgnFileObjectIn)
        {
            // Defaults: active-file models hidden, markup models shown, and the node named as an
            // ordinary model header.
            m_showActiveFileModels = false;
            m_isOverlayModelHeader = false;
            m_showMarkupModels     = true;

            m_fileName = null;

            m_dgnFileObject = dgnFileObjectIn;

            // With a null file object the file name also stays null, so a later lazy load has no
            // name to work from.
            if (null != dgnFileObjectIn)
            {
                m_fileName = dgnFileObjectIn.Filename;
            }
        }
        private void InitFileObj()
        {
            // Loads only once: after a successful load the field is non-null and later calls
            // return at once.
            if ((null == m_dgnFileObject))
            {
                m_dgnFileObject = DgnFileObject.LoadFile(m_fileName, 1, false);
            }
        }
        internal bool ShowActiveFileModels
        {
            get { return m_showActiveFileModels; }
            set { m_showActiveFileModels = value; }
        }
        internal bool ShowMarkupModels
        {
            get { return m_showMarkupModels; }
            set { m_showMarkupModels = value; }
        }
        /// <summary>
        /// Raw native pointer to the file, or null when there is no file object; reading it goes
        /// through the DgnFileObject getter and can therefore trigger a load.
        /// </summary>
        public unsafe DgnFile* DgnFile
        {
            get
            {
                DgnFileObject dgnFileObject = this.DgnFileObject;

                if (null == dgnFileObject)
                {
                    return null;
                }

                IntPtr ptrMm = dgnFileObject.DgnFileIntPtr;

                return (DgnFile*)(ptrMm.ToPointer());
            }
        }
        //--------------------------------------------------
        // Use to get at DgnFileObject, may load on demand.
        //--------------------------------------------------
        public DgnFileObject DgnFileObject
        {
            // Every read first runs InitFileObj, so callers get the loaded object, not the
            // possibly empty cached field.
            get
            {
                InitFileObj();

                return m_dgnFileObject;
            }
            // Replaces the cached object without changing m_fileName, so IsMasterFile still checks
            // the name given at construction.
            set
            {
                m_dgnFileObject = value;
            }
        }
        public bool IsMasterFile
        {
            // Checks by stored file name through a static call, so it works even before the file
            // object is loaded.
            get
            {
                return DgnFileObject.CheckIfMasterFile(m_fileName);
            }
        }
        //----------------
        // IChildHandler
        //----------------
        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
        {
            return true;
        }
        //----------------
        // IChildHandler
        //----------------
        public virtual List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
        {
            // The children are built by FillChildren, which is given the node and a start value of
            // 0u.
            List<NavigatorNode> nodes = new List<NavigatorNode>();

            FillChildren(nodes, nodeIn, 0u);

            return nodes;
        }
        //-------------------
        // IGetNameHandler
        //-------------------
        public virtual string GetName(NavigatorNode nodeIn)
        {
            if (null == nodeIn)
            {
                return null;
            }

            string name;

            // The two cases differ only in the resource key passed to the localized-string lookup.
            if (m_isOverlayModelHeader)
            {
                name = ElementExplorer.Get().GetLocalizedString("NODE_NAME_OverlayModelHeaderName");
            }
            else
            {
                name = ElementExplorer.Get().GetLocalizedString("NODE_NAME_ModelHeaderName");
            }

            return name;
        }
        //-----------------------
        // IDisplayImageHandler
        //-----------------------
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "DesignModel");
        }
        //-------------------
        // IActionGenerator
        //-------------------
        public virtual unsafe int GetActionList(NavigatorNode nodeIn, List<Action> actionListOut)
        {
            // The local ee is not read afterwards; the actions below are built without it.
            ElementExplorer ee = ElementExplorer.Get();

            // The Manage action opens the model dialog by key-in and is marked as the node's
            // double-click action.
            Action act = new KeyinMenuAction(MODEL_DIALOG_ACTION, "ACTION_Manage", "ModelDialog", "MODEL DIALOG OPEN",
                                                                                                   Action.ACTION_GROUP_1, 1, this);
            act.IsDoubleClickAction = true;

            actionListOut.Add(act);

            DgnFile* dgnFile = this.DgnFile;
            // New and Import are offered only when a file pointer exists and dgnFileObj_isReadOnly
            // does not report 1; both sit in group 2 with order 1 and 2.
            if ((null != dgnFile) && 1 != dgnFileObj_isReadOnly(dgnFile))
            {
                actionListOut.Add(new KeyinMenuAction("ModelDialog_ACTION_New", "ACTION_New", "New", "MODEL CREATE",
                                                                                                          Action.ACTION_GROUP_2, 1, this));

                actionListOut.Add(new KeyinMenuAction("ModelDialog_ACTION_Import", "ACTION_Import", "Import", "MODEL IMPORT",
                                                                                                             Action.ACTION_GROUP_2, 2, this));
            }

            // Always reports 0 once the actions are added.
            return 0;
        }
    }

    //-----------------------------------------------------------------
    // NavLevelMask
    //-----------------------------------------------------------------
    public partial class NavLevelMask : IGetNameHandler, IDisplayImageHandler, IPropertyGenerator, IDisplayForeColorHandler, IActionGenerator
    {
        public static string LEVEL_MASK_REFERENCE_STATE = "LeveLMaskReferenceState";

        /// <summary>
        /// The level-mask entry this node shows; its reference state drives both icon and text
        /// colour.
        /// </summary>
        private LMTreeEntry m_lmEntry;
        /// <summary>
        /// Element that owns the level mask; paired with the entry for properties and when writing
        /// the state back.
        /// </summary>
        private Element     m_hostElement;

        public NavLevelMask(LMTreeEntry lmEntry, Element element)
        {
            m_lmEntry     = lmEntry;
            m_hostElement = element;
        }
        //-------------------
        // IGetNameHandler
        //-------------------
        public virtual string GetName(NavigatorNode nodeIn)
        {
            // Null-safe only here: the icon and colour handlers below read
            // m_lmEntry.ReferenceState directly.
            return m_lmEntry?.DisplayName;
        }
        //-----------------------
        // IDisplayImageHandler
        //-----------------------
        public virtual int GetImageIndex(NavigatorNode e, ImageType r)
        {
            // An entry whose state is Off gets the grey variant of the "Reference" icon; any other
            // state gets the normal icon.
            if (LMReferenceState.Off == m_lmEntry.ReferenceState)
            {
                return GetGreyImageIndex(e, "Reference");
            }

            return DesignExplorer.Get().GetImageIndexFromName(e.NavigatorTree.NamedImageList, ElementExplorer.Get(), "Reference");
        }
        //--------------------------
        // IDisplayForeColorHandler
        //--------------------------
        public virtual Color GetForegroundColor(NavigatorNode nodeIn)
        {
            // Same Off test as the icon, so a switched-off entry shows grey text beside its grey
            // icon.
            if (LMReferenceState.Off == m_lmEntry.ReferenceState)
            {
                return SystemColors.GrayText;
            }

            return SystemColors.WindowText;
        }
        //----------------------
        // IPropertyGenerator
        //----------------------
        public virtual Bentley.ECObjects.Instance.ECInstanceList GetPropertyList(NavigatorNode nodeIn)
        {
            LMTreeEntry lmEntry = m_lmEntry;
            if (null == lmEntry)
            {
                return null;
            }

            // Properties come from the property manager for a holder that pairs the host element
            // with the entry.
            return Bentley.Properties.PropertyManager.Instance.GetObjectProperties(new HostAndLMTreeEntryHolder(m_hostElement, lmEntry));
        }
        //---------------------------
        // IPropertyGenerator
        //---------------------------
        public virtual bool PassesThruChildrenProperties(NavigatorNode nodeIn)
        {
            // Returns false, so the property view shows this entry's own properties only, not
            // those of child nodes.
            return false;
        }

        //-------------------
        // internal methods
        //-------------------

        static Bitmap CreateGreyImage(Bentley.MicroStation.WinForms.Icon icon)
        {
            // Makes a dimmed copy of the icon: white background, icon drawn unscaled on top, then
            // white at alpha 128 over everything.
            Bitmap bmOut;

            using (Bitmap bm = icon.GetIcon().ToBitmap())
            {
                // The output is 24-bit RGB with no alpha channel, so transparent parts of the icon
                // end up as the white background.
                bmOut = new Bitmap(bm.Width, bm.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Color colorWhite   = Color.White;
                // Alpha 128 of 255 blends each pixel about halfway toward white; for example a
                // black pixel (0,0,0) becomes about (128,128,128).
                Color colorDimmest = Color.FromArgb(128, (colorWhite));

                using (Graphics graphics = Graphics.FromImage(bmOut))
                {
                    Color colorBackground = Color.White;
                    graphics.FillRectangle(new SolidBrush(colorBackground), 0, 0, bmOut.Width, bmOut.Height);
                    graphics.DrawImageUnscaled(bm, 0, 0);
                    graphics.FillRectangle(new SolidBrush(colorDimmest), 0, 0, bmOut.Width, bmOut.Height);
                }
            }

            return bmOut;
        }
        /// <summary>
        /// Looks up a grey icon by name first and builds one only when the lookup returns a
        /// negative index, so each grey image is made once per image list.
        /// </summary>
        public static int GetGreyImageIndex(NavigatorNode nodeIn, string imageName)
        {
            // For example "Reference" is stored and looked up as "Reference__Grey".
            string grayImageName = imageName + "__Grey";
            int    grayIndex     = DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), grayImageName);
            if (grayIndex >= 0)
            {
                return grayIndex;
            }

            // The grey icon is drawn from the named 16 by 16 icon; -1 is returned if either the
            // icon or the grey bitmap cannot be had.
            Size iconSize = new Size(16, 16);
            using (Bentley.MicroStation.WinForms.Icon icon = new Bentley.MicroStation.WinForms.Icon(imageName, (Bentley.MicroStation.IconType)0x5749636E, Bentley.MicroStation.IconStyle.Items, Bentley.MicroStation.ColorIndex.Default, ref iconSize))
            {
                if (null == icon)
                {
                    return -1;
                }

                Bitmap bmGray = CreateGreyImage(icon);
                if (null == bmGray)
                {
                    return -1;
                }

                // Adds the image under the grey name so the next call finds it through the lookup
                // above; the index is then read back by that same name.
                nodeIn.Provider.NavigatorTree.NamedImageList.AddNamedImage(grayImageName, bmGray);

                return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), grayImageName);
            }
        }
        /// <summary>
        /// Copies the entry's reference state into the host element: the level mask tree is read
        /// from the host, changed, then written back with SetLevelMask. Nothing happens if either
        /// argument is null, the element is not a level-mask host, or it has no level mask.
        /// </summary>
        public static void WriteReferenceStateToElement(LMTreeEntry lmEntry, Element hostElement)
        {
            if ((null != lmEntry) && (null != hostElement))
            {
                ILevelMaskHost lmh = hostElement as ILevelMaskHost;
                if (null != lmh)
                {
                    LevelMaskTreeHandle lmthH = lmh.GetLevelMask();
                    if (null != lmthH)
                    {
                        lmthH.ModifyReferenceState(lmEntry);
                        lmh.SetLevelMask(lmthH);
                    }
                }
            }
        }
    }

    //-----------------------------------------------------------------
    // NavView
    //-----------------------------------------------------------------
    public partial class NavView : NavElement, ISetNameHandler
    {
        /// <summary>
        /// Action names that SetActionFlag matches against to enable or disable saved-view menu
        /// entries.
        /// </summary>
        public static string VIEW_SET_ACTIVE_ACTION         = "ViewSetActive";
        public static string VIEW_CREATE_SAVED_VIEW_ACTION  = "ViewCreateSavedView";
        public static string VIEW_UPDATE_SAVED_VIEW_ACTION  = "ViewUpdateSavedView";
        public static string VIEW_DELETE_SAVED_VIEW_ACTION  = "ViewDeleteSavedView";
        public static string VIEW_RENAME_SAVED_VIEW_ACTION  = "ViewRenameSavedView";

        public NavView(Bentley.Internal.MicroStation.Elements.Element elementIn)
            : base(elementIn)
        {
        }
        public override string GetName(NavigatorNode nodeIn)
        {
            // The element is cast to View; for an element of any other type the node has no name.
            View m_view = m_element as View;

            if (null != m_view)
            {
                return m_view.Name;
            }

            return null;
        }
        public override unsafe bool IsEditable
        {
            // Editable only when dgnFileObj_isReadOnly returns 0 for the view's file; any other
            // value counts as read-only.
            get { return (dgnFileObj_isReadOnly(this.DgnFile) == 0 ? true : false); }
        }

        //----------------
        // IChildHandler
        //----------------
        public override bool CanHaveChildren(NavigatorNode e)
        {
            // A view listed under a saved-view header never expands; elsewhere it expands only
            // when its provider is not a DgnModelProvider.
            if (null != e.Parent.DomainAdapter as NavSavedViewHeader)
            {
                return false;
            }

            return (null == e.Provider as DgnModelProvider);
        }
        //----------------
        // IChildHandler
        //----------------
        public override List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
        {
            // Returns null, not an empty list, when the element is not a level-mask host or has no
            // level mask.
            ILevelMaskHost lmh = m_element as ILevelMaskHost;
            if (null == lmh)
            {
                return null;
            }

            LevelMaskTreeHandle lmth = lmh.GetLevelMask();
            if (null == lmth)
            {
                return null;
            }

            List<NavigatorNode> nodes = new List<NavigatorNode>();

            // The only child is one level-mask header node wrapping the view's level mask tree and
            // its element, under the same provider.
            NavLevelMaskHeader navLevelMaskHeader = new NavLevelMaskHeader(lmth, m_element);

            NavigatorNode node = new NavigatorNode(nodeIn.Provider, navLevelMaskHeader);
            nodes.Add(node);

            return nodes;
        }
        public virtual bool CanBeRenamed(NavigatorNode nodeIn)
        {
            // Renaming needs the view-modify feature aspect and a writable file.
            if (!FeatureAspects.IsAllowed(AspectID.DesignForMfgViewModify))
            {
                return false;
            }

            return IsEditable;
        }
        public override int GetImageIndex(NavigatorNode e, ImageType r)
        {
            return DesignExplorer.Get().GetImageIndexFromName(e.NavigatorTree.NamedImageList, ElementExplorer.Get(), "SavedView");
        }
        public override List<string> GetDataObjectNames(NavigatorNode nodeIn)
        {
            List<string> dataObjectNames = new List<string>();
            // Only one data object name is offered for drag and drop of a view node.
            dataObjectNames.Add("NamedViewDataObject");

            return dataObjectNames;
        }
        /// <summary>
        /// Changes IsEnabled and IsDoubleClickAction on the given actions in place; it returns
        /// 32768 early when a node is not a NavView or has no model ref, and 0 after all checks.
        /// </summary>
        public unsafe int SetActionFlag(NavigatorNode nodeIn, List<Action> actionArrayIn)
        {
            NavView navViewRef = nodeIn.DomainAdapter as NavView;
            if (null == navViewRef)
            {
                return 32768;
            }
            Bentley.Ustn.DgnModelRef* refModelRef = navViewRef.DgnModelRef;
            string       actDim;
            string       refDim;
            // Dimension labels for the active model and the view's model are compared as strings;
            // for example an active 3D model with a 2D view gives "3D" against "2D".
            if (mdlModelRef_is3D(mdlModelRef_getActive()) != 0)
            {
                actDim = "3D";
            }
            else
            {
                actDim = "2D";
            }
            if (mdlModelRef_is3D(refModelRef) != 0)
            {
                refDim = "3D";
            }
            else
            {
                refDim = "2D";
            }

            // For a referenced view whose dimension differs from the active model, Set Active is
            // disabled and no action stays the double-click action.
            if (actDim != refDim && mdlModelRef_isReference(refModelRef) != 0)
            {
                foreach (Action actDel in actionArrayIn)
                {
                    //To disable View SetActive action when attached named views don't match the active dimension
                    if (actDel.Name == VIEW_SET_ACTIVE_ACTION)
                    {
                        actDel.IsEnabled = false;
                    }
                    actDel.IsDoubleClickAction = false;
                }
            }
            // Referenced views can never be updated, deleted or renamed; Create is allowed only
            // with the create aspect.
            if (mdlModelRef_isReference(refModelRef) != 0)
            {
                foreach (Action actDel in actionArrayIn)
                {
                    //To disable createsavedview from reference models 
                    //If the AspectID.DesignForMfgViewCreate is not ENABLED 
                    if (actDel.Name == VIEW_CREATE_SAVED_VIEW_ACTION)
                    {
                        if (!FeatureAspects.IsAllowed(AspectID.DesignForMfgViewCreate))
                        {
                            actDel.IsEnabled = false;
                        }
                    }
                    //To disable updatesavedview , renamesavedview and deletesavedview from reference models
                    if (actDel.Name == VIEW_UPDATE_SAVED_VIEW_ACTION || actDel.Name == VIEW_DELETE_SAVED_VIEW_ACTION || actDel.Name == VIEW_RENAME_SAVED_VIEW_ACTION)
                    {
                        actDel.IsEnabled = false;
                    }
                }
            }
            else
            {
                // For views of the file itself, each action is gated by its own feature aspect;
                // delete uses the modify aspect.
                foreach (Action actDel in actionArrayIn)
                {
                    // To disable the create saved view option if AspectID.DesignForMfgViewCreate is NOT allowed
                    if (actDel.Name == VIEW_CREATE_SAVED_VIEW_ACTION)
                    {
                        if (!FeatureAspects.IsAllowed(AspectID.DesignForMfgViewCreate))
                        {
                            actDel.IsEnabled = false;
                        }
                    }

                    // To disable the update saved view option if AspectID.DesignForMfgViewUpdate is NOT allowed
                    if (actDel.Name == VIEW_UPDATE_SAVED_VIEW_ACTION)
                    {
                        if (!FeatureAspects.IsAllowed(AspectID.DesignForMfgViewUpdate))
                        {
                            actDel.IsEnabled = false;
                        }
                    }
                    // To disable the rename saved view option if AspectID.DesignForMfgViewRename is NOT allowed
                    if (actDel.Name == VIEW_RENAME_SAVED_VIEW_ACTION)
                    {
                        if (!FeatureAspects.IsAllowed(AspectID.DesignForMfgViewRename))
                        {
                            actDel.IsEnabled = false;
                        }
                    }
                    // To disable the delete saved view option if AspectID.DesignForMfgViewModify is NOT allowed
                    if (actDel.Name == VIEW_DELETE_SAVED_VIEW_ACTION)
                    {
                        if (!FeatureAspects.IsAllowed(AspectID.DesignForMfgViewModify))
                        {
                            actDel.IsEnabled = false;
                        }
                    }
                }
            }
            List<NavigatorNode> nodeListFromTree = null;
            if (nodeIn.NavigatorTree != null)
            {
                nodeListFromTree = nodeIn.NavigatorTree.GetSelectedNavigatorNodes();
            }
            //Additionally for NamedView , check for RO files only among the multiple selected items , not checking for single click . 
            //So , don't disable these actions if it is RW in single click 
            bool isReadOnly = false;

            foreach (NavigatorNode navNode in nodeListFromTree)
            {
                NavView navView = navNode.DomainAdapter as NavView;
                if (null == navView)
                {
                    // Any selected node that is not a view stops the checks here, leaving the
                    // changes already made above in place.
                    return 32768;
                }
                Bentley.Ustn.DgnModelRef* modelRef = navView.DgnModelRef;
                if (null == modelRef)
                {
                    return 32768;
                }
                if (mdlModelRef_isReference(modelRef) != 0)
                {
                    isReadOnly = true;
                    break;
                }
            }
            // With two or more nodes selected, Set Active, Update and Rename are disabled, and
            // Delete is disabled if any selected view is referenced; a single selection keeps
            // Delete as set above.
            if (nodeListFromTree.Count > 1)
            {
                foreach (Action act in actionArrayIn)
                {
                    //Disable Set Active action when multiple nodes are selected
                    if (act.Name == VIEW_SET_ACTIVE_ACTION || act.Name == VIEW_UPDATE_SAVED_VIEW_ACTION || act.Name == VIEW_RENAME_SAVED_VIEW_ACTION)
                    {
                        act.IsEnabled = false;
                    }
                    //Disable RO status modifications as well for multiple selection
                    if (act.Name == VIEW_DELETE_SAVED_VIEW_ACTION)
                    {
                        if (isReadOnly)
                        {
                            act.IsEnabled = false;
                        }
                    }
                }
            }

            return 0;
        }
    }

    /// <summary>
    /// Section-marker view; differs from NavView only in its icon.
    /// </summary>
    public class NavSectionView : NavView
    {
        public NavSectionView(Bentley.Internal.MicroStation.Elements.Element elementIn)
            : base(elementIn)
        {
        }
        public override int GetImageIndex(NavigatorNode e, ImageType r)
        {
            return DesignExplorer.Get().GetImageIndexFromName(e.NavigatorTree.NamedImageList, ElementExplorer.Get(), "SectionMarker");
        }
    }

    /// <summary>
    /// Elevation-marker view; differs from NavView only in its icon.
    /// </summary>
    public class NavElevationView : NavView
    {
        public NavElevationView(Bentley.Internal.MicroStation.Elements.Element elementIn)
            : base(elementIn)
        {
        }
        public override int GetImageIndex(NavigatorNode e, ImageType r)
        {
            return DesignExplorer.Get().GetImageIndexFromName(e.NavigatorTree.NamedImageList, ElementExplorer.Get(), "ElevationMarker");
        }
    }

    /// <summary>
    /// Detail-marker view; differs from NavView only in its icon.
    /// </summary>
    public class NavDetailView : NavView
    {
        public NavDetailView(Bentley.Internal.MicroStation.Elements.Element elementIn)
            : base(elementIn)
        {
        }
        public override int GetImageIndex(NavigatorNode e, ImageType r)
        {
            return DesignExplorer.Get().GetImageIndexFromName(e.NavigatorTree.NamedImageList, ElementExplorer.Get(), "DetailMarker");
        }
    }

    /// <summary>
    /// Plan-marker view; differs from NavView only in its icon.
    /// </summary>
    public class NavPlanView : NavView
    {
        public NavPlanView(Bentley.Internal.MicroStation.Elements.Element elementIn)
            : base(elementIn)
        {
        }
        public override int GetImageIndex(NavigatorNode e, ImageType r)
        {
            return DesignExplorer.Get().GetImageIndexFromName(e.NavigatorTree.NamedImageList, ElementExplorer.Get(), "PlanMarker");
        }
    }

    //-----------------------------------------------------------------
    // NavNamedGroupHeader
    //-----------------------------------------------------------------
    public partial class NavNamedGroupHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IActionGenerator, IPropertyGenerator
    {
        public static string NAMED_GROUP_CREATE_ACTION = "NamedGroupCreate";
        public static string NAMED_GROUP_DIALOG_ACTION = "NamedGroupDialog";

        /// <summary>
        /// Native model reference given at construction; this class only stores it.
        /// </summary>
        private unsafe Bentley.Ustn.DgnModelRef* m_modelRef;
        /// <summary>
        /// Public flag, true by default; nothing in this class reads it.
        /// </summary>
        public bool ShowNamedGroupElements;

        //--------------
        // Constructor
        //--------------
        public unsafe NavNamedGroupHeader(Bentley.Ustn.DgnModelRef* modelRefIn)
        {
            m_modelRef = modelRefIn;

            ShowNamedGroupElements = true;
        }
        //----------------
        // IChildHandler
        //----------------
        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
        {
            return true;
        }
        //----------------
        // IChildHandler
        //----------------
        public virtual List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
        {
            List<NavigatorNode> nodes = new List<NavigatorNode>();

            // The children are built by FillChildren, which is given the node and a start value of
            // 0u.
            FillChildren(nodes, nodeIn, 0u);

            return nodes;
        }
        //-------------------
        // IGetNameHandler
        //-------------------
        public virtual string GetName(NavigatorNode nodeIn)
        {
            if (null == nodeIn)
            {
                return null;
            }

            // Every non-null node gets the same localized header name; a null node gets null.
            return ElementExplorer.Get().GetLocalizedString("NODE_NAME_NamedGroupHeaderName");
        }
        //-----------------------
        // IDisplayImageHandler
        //-----------------------
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "NamedGroup");
        }
        //----------------------
        // IPropertyGenerator
        //----------------------
        public virtual Bentley.ECObjects.Instance.ECInstanceList GetPropertyList(NavigatorNode nodeIn)
        {
            // The header has no properties of its own.
            return null;
        }
        //---------------------------
        // IPropertyGenerator
        //---------------------------
        public virtual bool PassesThruChildrenProperties(NavigatorNode nodeIn)
        {
            // Unlike NavLevelMask, returns true so the property view passes through to the
            // properties of child nodes.
            return true;
        }
    }
}
