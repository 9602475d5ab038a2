/*
 * Holds the add-in's shared state: it registers one change handler with the link manager, builds
 * three tree-list sources and picks the active one from the saved user preference, and owns the
 * native view drop handler and the project MSDocument. Switching the active source goes through
 * TreeListSourceChanged, which rebuilds the project document from the file name the source
 * suggests and then tells the project and link-set dialogs to reload. When CAD input journaling is
 * active, property edits made between StartRecordPropertyChanges and EndRecordPropertyChanges are
 * written out as LINKS SET PROPERTY keyins, which SetProperty replays. Static helpers read size,
 * point and string resources and fall back to defaults when one is missing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using Bentley.Internal.MicroStation;

using Bentley.MicroStation;
using Bentley.MicroStation.Interfaces;
using Bentley.MicroStation.WinForms;

using Bentley.DesignLinks;
using Bentley.ECObjects.Instance;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;

using Module1 = c.Module1;

namespace Bentley.DesignLinksApp
{
    [AddIn(KeyinTree = "designlinksapp.xml.Deflate", MdlTaskID = "DesignLinks", Password = "YOUR_ADDIN_PASSWORD")]
    internal partial class DesignLinksApp : AddIn, IDisposable, IStringLocalizer
    {
        // make this class a singleton class
        private static DesignLinksApp s_designLinksApp = null;
        /// <summary>
        /// Created on first access from the "designlinksapp" resources of this assembly and cached
        /// in s_rscmgr, so later calls reuse the same manager; every Get*Resource helper below
        /// reads through this property.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (null == s_rscmgr)
                    {
                    System.Reflection.Assembly thisAssemb = System.Reflection.Assembly.GetAssembly(typeof(DesignLinksApp));
                    s_rscmgr = new System.Resources.ResourceManager("designlinksapp", thisAssemb);
                    }
                return s_rscmgr;
            }
        }
        /// <summary>
        /// One object serves as node, project and tree change handler; OnUnloaded must pass this
        /// same instance to the three Remove calls, so it is kept until then.
        /// </summary>
        private DesignLinksChangeHandler m_designLinksChangeHandler = null;

        /// <summary>
        /// Opened by NewProjectDocument for the file the active source suggests and released by
        /// DisposeProjectDocument; the private setter keeps replacement inside this class.
        /// </summary>
        private Bentley.Internal.MicroStation.MSDocument m_projectDocument = null;
        public Bentley.Internal.MicroStation.MSDocument ProjectDocument
        {
            get
            {
                return m_projectDocument;
            }
            private set
            {
                m_projectDocument = value;
            }
        }

        /// <summary>
        /// The steps run in order: close the explorer, unhook the change handler, release the
        /// project document, save the active source's location with the active project, run the
        /// base unload, and finally dispose the singleton.
        /// </summary>
        protected override void OnUnloaded(UnloadedEventArgs eventArgs)
            {
            // The project panel closes with the add-in, on the window's thread: its tool strip's hosts are not
            // left to the finalizer as the host exits.
            ProjectExplorerDialog projectExplorer = ProjectExplorerDialog.Get();
            if (null != projectExplorer)
                projectExplorer.Dispose();

            // These three calls undo the three Add calls made in the constructor and must use the
            // same handler instance.
            ILinkManager linkMgr = Bentley.DesignLinks.DesignLinks.GetManager();
            linkMgr.RemoveNodeChangeHandler(m_designLinksChangeHandler);
            linkMgr.RemoveProjectChangeHandler(m_designLinksChangeHandler);
            linkMgr.RemoveTreeChangeHandler(m_designLinksChangeHandler);

            if (null != m_projectDocument)
                DisposeProjectDocument();

            // The saved location is what the constructor's ReadActiveProjectUserPref reads back,
            // so the same source becomes active on the next load.
            ProjectLocation location = Get().ActiveTreeListSource.GetProjectLocation();
            linkMgr.SaveActiveProjectUserPref(linkMgr.GetActiveProject(), location);
            base.OnUnloaded(eventArgs);

            // Dispose(true) itself clears s_designLinksApp when it refers to this instance; the
            // assignment afterwards clears it in every case.
            if (null != s_designLinksApp)
                {
                if (null != s_designLinksApp)
                    s_designLinksApp.Dispose();
                s_designLinksApp = null;
                }
            }
        /// <summary>
        /// Native list pointer, set to null by the constructor and returned as-is by
        /// GetFileWatchList; the timer handle starts at 0.
        /// </summary>
        unsafe private FileWatchList* m_fileWatchList;
        private int m_fileWatchTimerHandle;

        /// <summary>
        /// Filled once by the constructor in the order Library, MasterFile, SelectedFile;
        /// FindTreeListSource and SynchSource scan in this order, so the first match wins.
        /// </summary>
        private List<ITreeListSource> m_sourceArray;
        public List<ITreeListSource> LinkTreeSources
            {
            get { return m_sourceArray; }
            }
        public ITreeListSource ActiveTreeListSource
            {
            get { return m_activeSource; }
            }
        /// <summary>
        /// Does nothing when the source is already active, so re-selecting it neither rebuilds the
        /// project document nor reloads dialogs; the flag is passed on to TreeListSourceChanged.
        /// </summary>
        public void SetActiveTreeListSource(ITreeListSource source, bool synchWithActiveProject)
            {
            if (m_activeSource != source)
                {
                    m_activeSource = source;
                    TreeListSourceChanged(synchWithActiveProject);
                }
            }
        private ITreeListSource m_activeSource;

        /// <summary>
        /// Registers the change handler, subscribes to design file openings, builds the sources,
        /// restores the active one from the user preference and registers the native view drop
        /// handler.
        /// </summary>
        unsafe public DesignLinksApp(System.IntPtr mdlDescIn)
            : base(mdlDescIn)
            {
            ILinkManager linkMgr = Bentley.DesignLinks.DesignLinks.GetManager();
            {
            // The same handler is added for node, project and tree changes; OnUnloaded removes it
            // from all three.
            DesignLinksChangeHandler handler = new DesignLinksChangeHandler();
            this.m_designLinksChangeHandler = handler;
            linkMgr.AddNodeChangeHandler(handler);
            linkMgr.AddProjectChangeHandler(this.m_designLinksChangeHandler);
            linkMgr.AddTreeChangeHandler(this.m_designLinksChangeHandler);
            }

        // Lets the master-file source reload its project after a design file has opened.
        NewDesignFileEvent += new NewDesignFileEventHandler(OnNewDesignFile);

            m_fileWatchList = null;
            m_fileWatchTimerHandle = 0;
            m_sourceArray = new System.Collections.Generic.List<ITreeListSource>();
            m_sourceArray.Add(new LibraryTreeListSource());
            m_sourceArray.Add(new MasterFileTreeListSource());
            m_sourceArray.Add(new SelectedFileTreeListSource());

            string userSuppliedContext = null;
            Bentley.DesignLinks.ProjectLocation location = default(Bentley.DesignLinks.ProjectLocation);
            // A nonzero status means no usable preference was read, so the selected-file source is
            // chosen by default.
            if (0 != linkMgr.ReadActiveProjectUserPref(ref userSuppliedContext, ref location))
                location = Bentley.DesignLinks.ProjectLocation.SelectedFile;
            ITreeListSource activeSource = this.FindTreeListSource(location);
            // Assigned directly instead of through SetActiveTreeListSource, so no project document
            // is opened and no dialog reload happens during construction.
            this.m_activeSource = activeSource;
            // Sources that take a user context get back the string that was stored with the
            // preference.
            if (activeSource.NeedsUserSuppliedContext())
                m_activeSource.SetUserContextFromString(userSuppliedContext);

            // The native handler created here is destroyed and freed by DeRegisterViewDropHandler
            // when Dispose runs.
            this.RegisterViewDropHandler();
            }

        #region IDisposable Members

        /// <summary>
        /// Managed cleanup runs only when disposing is true: the handler reference is dropped
        /// (OnUnloaded has already removed it from the link manager), the native drop handler is
        /// freed, and the static singleton is cleared if it points here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
            {
            if (disposing)
                {
                if (null !=  m_designLinksChangeHandler)
                    m_designLinksChangeHandler = null;

                DeRegisterViewDropHandler();

                if (this == s_designLinksApp)
                    s_designLinksApp = null;
                }
            }
        /// <summary>
        /// Runs full cleanup and suppresses finalization so Dispose(false) is not run again later.
        /// </summary>
        public sealed override void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        #endregion
        #region AddIn events and methods
        /// <summary>
        /// Allocates native memory through Module1.@new and constructs the drop handler in it. If
        /// construction throws, ok stays false and the finally block frees the raw allocation; a
        /// null allocation leaves the field null.
        /// </summary>
        unsafe private void RegisterViewDropHandler()
            {
            DgnLinksViewDropHandler* handler = (DgnLinksViewDropHandler*)Module1.@new(28);
            bool ok = false;
            DgnLinksViewDropHandler* viewDropHandler;
            try
                {
                if (null != handler)
                    viewDropHandler = Module1.DgnLinksViewDropHandlerConstruct(handler);
                else
                    viewDropHandler = null;
                ok = true;
                }
            finally
                {
                if (!ok)
                    Module1.delete(handler);
                }
            this.m_viewDropHandler = viewDropHandler;
            }
        /// <summary>
        /// Non-null only between StartRecordPropertyChanges and EndRecordPropertyChanges while
        /// journaling is active; at other times ECInstanceChanged drops events.
        /// </summary>
        private List<ECPropertyValueChangedEventArgs> m_ecInstanceChangedSet = null;
        /// <summary>
        /// Appends each property change in arrival order, which is the order
        /// EndRecordPropertyChanges journals them.
        /// </summary>
        private void ECInstanceChanged(object parent, ECPropertyValueChangedEventArgs eCPropertyValueChangedEventArgs)
            {
            if (null != this.m_ecInstanceChangedSet)
                this.m_ecInstanceChangedSet.Add(eCPropertyValueChangedEventArgs);
            }

        /// <summary>
        /// Destruct and delete mirror the construct and new calls in RegisterViewDropHandler;
        /// clearing the field makes a second call do nothing.
        /// </summary>
        unsafe private void DeRegisterViewDropHandler()
            {
            DgnLinksViewDropHandler* handler = this.m_viewDropHandler;
            if (null != handler)
                {
                Module1.DgnLinksViewDropHandlerDestruct(handler);
                Module1.delete(handler);
                }
            this.m_viewDropHandler = null;
            }

        /// <summary>
        /// Acts only after a design file has opened and only while the master-file source is
        /// active. If the opened file's path matches the active project's path exactly (a
        /// case-sensitive comparison), the reload keeps the active project; otherwise it reloads
        /// without that synchronisation.
        /// </summary>
        public void OnNewDesignFile(AddIn addIn, AddIn.NewDesignFileEventArgs eventArgs)
            {
            if (AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen == eventArgs.WhenCode
                && ProjectLocation.MasterFile == ActiveTreeListSource.GetProjectLocation())
                {
                ILinkTreeSpec treeSpec = Bentley.DesignLinks.DesignLinks.GetManager().GetActiveProject();
                string masterFilePath = eventArgs.Name;
                if (null != treeSpec
                    && 0 == string.Compare(treeSpec.GetFilePath(), masterFilePath))
                    {
                    this.TreeListSourceChanged(true);
                    }
                else
                    {
                    this.TreeListSourceChanged(false);
                    }
                }
            }
        #endregion

        #region PropertyChangeHandling

        /// <summary>
        /// With journaling inactive, nothing is recorded. With it active, a fresh list is created
        /// and one delegate is attached to every instance in every list, so each later value change
        /// is captured.
        /// </summary>
        unsafe public void StartRecordPropertyChanges(ECInstanceListSet iECInstanceListArray, bool isModal)
        {
            if (0 != Module1.mdlSystem_CADInputJournalActive())
                {
                this.m_ecInstanceChangedSet = new List<ECPropertyValueChangedEventArgs>();
                ECPropertyValueChangedHandler handler = new ECPropertyValueChangedHandler(this.ECInstanceChanged);
                foreach (ECInstanceList array in iECInstanceListArray)
                    {
                    foreach (ECInstance instance in array)
                        {
                        instance.ECPropertyValueChanged += handler;
                        }
                    }
                }
            }
        /// <summary>
        /// When accepted, each recorded change becomes a keyin of the form LINKS SET PROPERTY
        /// "access string" "xml value", in recorded order. Accepted or not, the list is then set to
        /// null so later events are ignored. This relies on StartRecordPropertyChanges having
        /// created the list while journaling was active.
        /// </summary>
        unsafe public void EndRecordPropertyChanges(bool accepted)
        {
            if (0 != Module1.mdlSystem_CADInputJournalActive())
                {
                if (accepted)
                    {
                    foreach (ECPropertyValueChangedEventArgs eventArgs in this.m_ecInstanceChangedSet)
                        {
                        this.JournalKeyin(@"LINKS SET PROPERTY """ + eventArgs.PropertyValue.AccessString + @""" """ + eventArgs.PropertyValue.XmlStringValue + @"""");
                        }
                    }
                this.m_ecInstanceChangedSet = null;
                }
            }
        /// <summary>
        /// Replays a journaled property keyin. The value goes to every instance, on every selected
        /// project node, that has the access string, and the project tree is then written once.
        /// With no selection list, nothing is written.
        /// </summary>
        public void SetProperty(string accessString, string xmlStringValue)
        {
            List<NavigatorNode> selNodeList = this.GetSelectedNodes(this.ProjectTree.GetTypeKey());
            if (null != selNodeList)
                {
                foreach (NavigatorNode node in selNodeList)
                    {
                    foreach (ECInstance instance in node.PropertyList)
                        {
                        if (null != instance[accessString])
                            instance[accessString].XmlStringValue = xmlStringValue;
                        }
                    }
                this.UtilSaveLinkTree(this.ProjectTree);
                }
            }


        /// <summary>
        /// Returns 32768 for a name that is empty after trimming and 0 when the trimmed name equals
        /// the current name exactly. Otherwise it returns SetName's status, showing a
        /// duplicate-name message for -2202 and a rename-failed message for any other nonzero
        /// value. Example: "  Pump  " becomes "Pump"; if the node is already called "Pump", SetName
        /// is not called.
        /// </summary>
        public int SetLinkName(ILinkTreeNode linkNode, string nameIn)
            {
            nameIn = nameIn.Trim();
            if (string.IsNullOrEmpty(nameIn))
                {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_EmptyName");
                return 32768;
                }
            if (0 == String.Compare(nameIn, linkNode.GetName()))
                return 0;
            int linkaStatus = linkNode.SetName(nameIn);
            if (0 != linkaStatus)
                {
                if (-2202 == linkaStatus)
                    DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_DuplicateName", nameIn);
                else
                    DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkRenameFailed");
                }
            return linkaStatus;
            }
        #endregion
        /// <summary>
        /// The stored object is used only if its runtime type is exactly Size; a null tag, a
        /// missing resource or a value of another type all give 0 by 0.
        /// </summary>
        public static Size GetResourceSize(string resTag)
            {
            if (null == resTag || null == DesignLinksApp.ResourceManager)
                return new Size(0, 0);
            object obj = DesignLinksApp.ResourceManager.GetObject(resTag);
            if (null != obj && obj.GetType() == typeof(Size))
                return (Size)obj;
            return new Size(0, 0);
            }
        /// <summary>
        /// Same rules as GetResourceSize, but for Point values.
        /// </summary>
        public static Point GetResourcePoint(string resTag)
            {
            if (null == resTag || null == DesignLinksApp.ResourceManager)
                return new Point(0, 0);
            object obj = DesignLinksApp.ResourceManager.GetObject(resTag);
            if (null != obj && obj.GetType() == typeof(Point))
                return (Point)obj;
            return new Point(0, 0);
            }
        /// <summary>
        /// A null tag gives null. A missing or empty resource gives a visible placeholder instead
        /// of blank text; for example, a missing "ERROR_EmptyName" yields
        /// "--&lt;ERROR_EmptyName&gt;--".
        /// </summary>
        public static string GetResourceString(string resTag)
            {
            if (null == resTag)
                return null;
            string str = null;
            if (null != DesignLinksApp.ResourceManager)
                str = DesignLinksApp.ResourceManager.GetString(resTag);
            if (null != str && str.Length > 0)
                return str;
            return string.Format("--<{0}>--", resTag);
            }
        /// <summary>
        /// The resource string is used as a format pattern. When the resource is missing, the
        /// placeholder contains no {0} or {1}, so the arguments simply do not appear in the result.
        /// </summary>
        public static string FormatResourceString(string resTag, string str1, string str2)
            {
            return string.Format(DesignLinksApp.GetResourceString(resTag), str1, str2);
            }
        public static  string FormatResourceString(string resTag, string str1)
            {
            return string.Format(DesignLinksApp.GetResourceString(resTag), str1);
            }
        // String localization
        public virtual string GetLocalizedString(string resourceStringIn)
        {
            // Localization requests use the same lookup, so they get the same placeholder fallback
            // for missing tags.
            return DesignLinksApp.GetResourceString( resourceStringIn );
        }
        /// <summary>
        /// Makes the active source agree with the link manager's active project. Nothing happens if
        /// the active source already finds the project's tree spec. Otherwise the other sources are
        /// tried in list order, and the first that finds it becomes active.
        /// </summary>
        public void SynchSource()
            {
            bool SearchForProjectPath = true;
            List<ITreeListSource> sourceArray = this.LinkTreeSources;
            if (null != sourceArray)
                {
                    int count = sourceArray.Count;
                    if (count > 0)
                    {
                        ILinkTreeSpec activeProject = Bentley.DesignLinks.DesignLinks.GetManager().GetActiveProject();
                        if (null != activeProject)
                            {
                            if (null == this.ActiveTreeListSource
                                || SearchForProjectPath != TreeListSources.SearchTreeSpec(this.ActiveTreeListSource, activeProject))
                                {
                                // parse through the tree spec
                                ITreeListSource source = null;
                                for (int ndx = 0; ndx < count; ++ndx)
                                    {
                                    source = sourceArray[ndx];
                                    if (source != this.ActiveTreeListSource
                                        && SearchForProjectPath == TreeListSources.SearchTreeSpec(source, activeProject))
                                        {
                                        this.SetActiveTreeListSource(source, true);
                                        return;
                                        }
                                    }
                                // After the loop, source holds the last list entry; with the
                                // constructor's list this is the selected-file source, which then
                                // takes the project's file path as its user context.
                                Debug.Assert(source != null);
                                // parse as SharedSettings user supplied context
                                source.ParseUserSuppliedContext(activeProject.GetFilePath());
                                // When the fallback is already active, SetActiveTreeListSource
                                // would do nothing, so the reload is triggered directly.
                                if (source == this.ActiveTreeListSource)
                                    this.TreeListSourceChanged(true);
                                else
                                    this.SetActiveTreeListSource(source, true);
                                }
                            }
                    }
                }
            }
        /// <summary>
        /// Only the Project key has a dialog; any other key, or a closed dialog, gives null.
        /// </summary>
        public static TreeDialogBase GetTreeDialog(LinkTreeKey key)
        {
            ProjectDialog projectTreeDlg = null;

            if ( key == LinkTreeKey.Project )
            {
                projectTreeDlg = ProjectDialog.Get();
            }

            if ( projectTreeDlg != null )
                return projectTreeDlg;
            else
                return null;
        }
        /// <summary>
        /// Both overloads forward to the four-argument ShowMessage and pass null for the arguments
        /// they lack.
        /// </summary>
        public static string ShowMessage(int priority, string messageID, string name)
        {
            return ShowMessage(priority, messageID, name, null);
        }
        public static string ShowMessage(int priority, string messageID)
            {
            return ShowMessage(priority, messageID, null, null);
            }
        /// <summary>
        /// For each node whose proxy adapter is a link header, Collapsed is called on it; nodes
        /// without a proxy adapter, or with another kind of adapter, are skipped.
        /// </summary>
        public static void UnfillBookmarkProxies(List<NavigatorNode> navigatorNodeArray)
            {
            foreach (NavigatorNode node in navigatorNodeArray)
                {
                object proxyDomainAdapter = node.ProxyDomainAdapter;
                if (null != proxyDomainAdapter)
                    {
                    NavDgnLinkHeader bmProxyParent = proxyDomainAdapter as NavDgnLinkHeader;
                    if (null != bmProxyParent)
                        bmProxyParent.Collapsed();
                    }
                }
            }
        /// <summary>
        /// Adds 6 pixels to each side of the image size; for example, 16 by 16 images give a 22 by
        /// 22 button.
        /// </summary>
        public static Size ButtonSizeFromImage(ImageList imageList)
            {
            Size imageSize = imageList.ImageSize;
            { Size sz = imageList.ImageSize; return new Size(sz.Width + 6, imageSize.Height + 6); }
            }
        /// <summary>
        /// Drops the cached m_projectIndexTree before reading ProjectTree, so the result does not
        /// come from the cached field.
        /// </summary>
        public ILinkTree ReloadProjectTree()
            {
            this.m_projectIndexTree = null;
            return this.ProjectTree;
            }

        unsafe public FileWatchList* GetFileWatchList()
        {
            return m_fileWatchList;
        }
        /// <summary>
        /// Linear scan returning the first source whose location matches; returns null if the list
        /// is null or nothing matches.
        /// </summary>
        public ITreeListSource FindTreeListSource(ProjectLocation location)
            {
            List<ITreeListSource> sourceArray = this.m_sourceArray;
            if (null == sourceArray)
                return null;
            int count = sourceArray.Count;
            for (int ndx = 0; ndx < count; ++ndx)
                {
                ITreeListSource source = this.m_sourceArray[ndx];
                if (location == source.GetProjectLocation())
                    return source;
                }
            return null;
            }
        public void TreeListSourceChanged()
            {
            this.TreeListSourceChanged(false);
            }
        /// <summary>
        /// The project document is rebuilt first so the dialogs reload against the new source's
        /// file; the project picker gets the negated flag, and a dialog that is not open is
        /// skipped.
        /// </summary>
        public void TreeListSourceChanged(bool SynchWithActiveProject)
        {
            this.NewProjectDocument();
            ProjectDialog projectTreeDialog = ProjectDialog.Get();
            if (null != projectTreeDialog)
                {
                projectTreeDialog.ReloadProjectPicker(!SynchWithActiveProject);
                }
            ManageLinkSetsDialog dlg = ManageLinkSetsDialog.Get();
            if (null != dlg)
                dlg.ActiveSourceChanged();
            }
        /// <summary>
        /// Returns null when the key is not Project, when the project dialog is not open or when it
        /// has no navigator tree; callers must check for null.
        /// </summary>
        public List<NavigatorNode> GetSelectedNodes(LinkTreeKey key)
        {
            TreeDialogBase treeDlg = null;

            if ( key == LinkTreeKey.Project )
            {
                treeDlg = ProjectDialog.Get();
            }

            if ( null == treeDlg )
                return null;

            Bentley.UI.Controls.WinForms.NavigatorTree navTree = treeDlg.NavTree;
            if ( null == navTree )
                return null;

            return navTree.GetSelectedNavigatorNodes();
        }
        /// <summary>
        /// Returns a node only when exactly one is selected; no selection or a multiple selection
        /// gives null.
        /// </summary>
        public NavigatorNode GetSingleSelectedNode(LinkTreeKey tkey)
        {
            List<NavigatorNode> nodes = this.GetSelectedNodes(tkey);

            if ( null != nodes && 1 == nodes.Count )
                return nodes[0];

            return null;
        }
        /// <summary>
        /// The write sits between two undo marks, with the command name set to empty during the
        /// write and reset to null afterwards; the returned status is WriteLinkTree's own.
        /// </summary>
        public int UtilSaveLinkTree(ILinkTree linkTree)
        {
            ILinkManager linkMgr = Bentley.DesignLinks.DesignLinks.GetManager();
            Session session = Bentley.Internal.MicroStation.Session.Instance;
            session.SetUndoMark();
            session.SetCurrentCommandName( string.Empty );
            int status = linkMgr.WriteLinkTree( linkTree );
            session.SetUndoMark();
            session.SetCurrentCommandName( null );
            return status;
        }
        /// <summary>
        /// Picks the branch that should hold a new link: the tree root when nothing is selected,
        /// the selected branch itself, or, for a selected leaf, the branch of its parent header. It
        /// returns null when that branch cannot be reached.
        /// </summary>
        public ILinkTreeBranch UtilFindLinkParent(ILinkTree linkTree, NavigatorNode selectedNavNode)
        {
            if ( null == selectedNavNode )
            {
                // no node selected; return root
                {
                    ILinkTreeBranch root = linkTree.GetRoot();
                    if ( null != root ) return root;
                }

                return null;
            }
            NavDgnLinkBranch navLinkBranch = selectedNavNode.DomainAdapter as NavDgnLinkBranch;

            // The selected node is not a branch, so it is treated as a leaf and its parent decides
            // the result.
            if ( null == navLinkBranch )
            {
                // a leaf node was selected; return leaf's parent if accessible
                if ( null == selectedNavNode.Parent )
                {
                    // parent is the project's root node
                    {
                        ILinkTreeBranch root = linkTree.GetRoot();
                        if ( null != root ) return root;
                    }

                    return null;
                }

                // Only a link header parent can give a branch; any other parent adapter leads to
                // null.
                NavDgnLinkHeader navLinkHeader = selectedNavNode.Parent.DomainAdapter as NavDgnLinkHeader;
                if ( null == navLinkHeader )
                    return null; // bookmarks and other MDL leaf nodes cannot supply a branch

                {
                    ILinkTreeBranch navLinkBranch2 = navLinkHeader.TreeBranch;
                    if ( null != navLinkBranch2 ) return navLinkBranch2;
                }

                return null;
            }

            // return selected branch node
            {
                ILinkTreeBranch navLinkBranch2 = navLinkBranch.TreeBranch;
                if ( null != navLinkBranch2 ) return navLinkBranch2;
            }

            return null;
        }
        /// <summary>
        /// All three overloads pass throwaway defaults for the outputs they do not return to
        /// DesignLinksTargetPicker.UtilNodeDataFromNavNode; the others also hand back the key or
        /// the link.
        /// </summary>
        public static ILinkTreeNode UtilNodeDataFromNavNode(NavigatorNode navNode)
            {
            LinkTreeKey key = default(LinkTreeKey);
            bool removeTree = false;
            { ILink link = null; ILinkSet linkSet = null; return DesignLinksTargetPicker.UtilNodeDataFromNavNode(ref link, ref linkSet, ref removeTree, ref key, navNode); }
            }
        public static ILinkTreeNode UtilNodeDataFromNavNode(ref LinkTreeKey key, NavigatorNode navNode)
            {
            bool removeTree = false;
            { ILink link = null; ILinkSet linkSet = null; return DesignLinksTargetPicker.UtilNodeDataFromNavNode(ref link, ref linkSet, ref removeTree, ref key, navNode); }
            }
        public static ILinkTreeNode UtilNodeDataFromNavNode(ref ILink link, NavigatorNode navNode)
            {
            LinkTreeKey key = default(LinkTreeKey);
            bool removeTree = false;
            ILinkSet linkSet = null;
            return DesignLinksTargetPicker.UtilNodeDataFromNavNode(ref link, ref linkSet, ref removeTree, ref key, navNode);
            }
        /// <summary>
        /// Returns true only for a link leaf whose link implements IBookmarkProvider. For such a
        /// leaf, the cached bookmark tree is discarded and the node's proxy is then collapsed
        /// through a one-item list.
        /// </summary>
        public static bool UtilInvalidateBookmarkTree(NavigatorNode navNode)
        {
            if ( null == navNode || null == navNode.Provider )
                return false;

            NavDgnLinkLeaf navLinkLeaf = navNode.DomainAdapter as NavDgnLinkLeaf;
            if ( null == navLinkLeaf)
                return false;

            ILinkTreeLeaf leafData = navLinkLeaf.TreeLeaf;

            IBookmarkProvider linkData = (null == leafData) ? null : leafData.GetLink() as IBookmarkProvider;
            if ( null == linkData)
                return false;

            List<NavigatorNode> selNodeList = new List<NavigatorNode>();
            selNodeList.Add(navNode);
            // clear the cached bookmark tree; to clear the tree for all views of this project, use the static LinkManager,
            // and to clear the tree for all projects, use the static IModelDocLinks;
            linkData.DiscardBookmarkTreeCachedValue();
            DesignLinksApp.UnfillBookmarkProxies(selNodeList);
            return true;
            }
        /// <summary>
        /// Built once and then reused: 16 by 16 icons at 32-bit depth, where the add order fixes
        /// index 0 as Browse and index 1 as LinkSet. Each MicroStation icon wrapper is disposed
        /// once its icon has been added.
        /// </summary>
        public ImageList GetImageList()
            {
            if (null == m_imageList)
                {
                m_imageList = new ImageList();

                Size iconSize = new Size(16,16);
                m_imageList.ImageSize = iconSize;
                m_imageList.ColorDepth = ColorDepth.Depth32Bit;

                using (Bentley.MicroStation.WinForms.Icon browseIcon = new Bentley.MicroStation.WinForms.Icon("Browse", Bentley.MicroStation.IconType.Stream, Bentley.MicroStation.IconStyle.Default, Bentley.MicroStation.ColorIndex.TransparentOrNone, ref iconSize))
                    {
                    System.Drawing.Icon currentIcon = browseIcon.GetIcon();
                    m_imageList.Images.Add(currentIcon);
                    }
                using (Bentley.MicroStation.WinForms.Icon projectsIcon = new Bentley.MicroStation.WinForms.Icon("LinkSet", Bentley.MicroStation.IconType.Stream, Bentley.MicroStation.IconStyle.Default, Bentley.MicroStation.ColorIndex.TransparentOrNone, ref iconSize))
                    {
                    System.Drawing.Icon currentIcon = projectsIcon.GetIcon();
                    m_imageList.Images.Add(currentIcon);
                    }
                }
            return m_imageList;
            }
        /// <summary>
        /// Returns null when the active source suggests no name and no project tree is cached.
        /// </summary>
        public string GetProjectFileName()
            {
            // Use the active tree source to choose the file name first
            string fileName;
            fileName = this.ActiveTreeListSource.GetFileNameForNewProject();
            if (null != fileName)
                return fileName;

            {
            // but if the active treelist source suggests no filename, we use whatever
            // project treeSpec has been saved.
            ILinkTree projTree = this.m_projectIndexTree;
            if (null != projTree)
                return projTree.GetTreeSpec().GetFilePath();
            }
            return null;
            }
        /// <summary>
        /// The current document is kept only when the new file name matches its name, ignoring
        /// case; for example, "Proj.dgn" keeps a document opened as "proj.DGN". A null file name
        /// leaves sameFile false, so the document is released, and no new one is opened.
        /// </summary>
        public MSDocument NewProjectDocument()
            {
            string fileName = this.GetProjectFileName();
            if (null != this.ProjectDocument)
                {
                bool sameFile = false;
                if (null != fileName)
                    {
                    string docFileName = this.ProjectDocument.GetFileName();
                    sameFile = (0 == string.Compare(fileName, docFileName, true));
                    }
                if (!sameFile)
                    DisposeProjectDocument();
                }

            if (null == this.ProjectDocument && null != fileName)
                {
                MSDocumentManager docMgr = MSDocumentManager.GetInstance();

                // The moniker is only needed to open the document and is disposed right after.
                using (MSDocumentMoniker moniker = docMgr.MonikerFromFileName(fileName, null, null))
                    ProjectDocument = docMgr.DocumentFromMoniker(moniker, -273, MSDocumentOpenMode.Normal);
                }
            return m_projectDocument;
            }
        /// <summary>
        /// Clears the reference after disposing, so a second call, or the check in
        /// NewProjectDocument, finds no document.
        /// </summary>
        public void DisposeProjectDocument()
            {
            if (null != m_projectDocument)
                {
                ProjectDocument.Dispose();
                ProjectDocument = null;
                }
            }
        /// <summary>
        /// Cached project tree; ReloadProjectTree clears it and GetProjectFileName falls back to
        /// its tree spec path.
        /// </summary>
        private ILinkTree m_projectIndexTree;
        private NavigatorNode m_selectedProjectNode = null;

        private static ResourceManager s_rscmgr = null;
        private ImageList m_imageList;
        /// <summary>
        /// Native drop handler from RegisterViewDropHandler; null when none is registered or after
        /// DeRegisterViewDropHandler.
        /// </summary>
        private unsafe DgnLinksViewDropHandler* m_viewDropHandler;
    }
}
