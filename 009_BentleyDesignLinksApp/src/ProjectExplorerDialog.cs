/*
 * Builds and manages one dockable explorer window that hosts several tree providers: models, saved
 * views, link trees and file elements, each added only when its feature aspect is allowed.
 * GetOrCreate makes the single instance held in a static field, registers the providers, loads
 * extra provider assemblies named by a config variable, and reads user preferences.
 * BuildAndShowDialog then creates or reuses the host form, docks it when the form is new, reloads
 * and shows it. Disposal unsubscribes from new-design-file events, closes the docked window,
 * disposes the project dialog and clears the static. The file also defines the link-tree toolbox,
 * a registry of plug-in action generators, three tree-list sources and the base of a keyin-backed
 * menu action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Bentley.DesignExplorer;
using Bentley.Windowing;
using Bentley.UI.Controls.WinForms;
using Bentley.PowerPlatform;
using Bentley.DesignLinks;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Ustn;
using Bentley.MicroStation.General;

namespace Bentley.DesignLinksApp
{
    /// <summary>
    /// Acts as its own ITopLevelFormCreator: BuildAndShowDialog passes this to
    /// FormManager.CreateForm, which leads to CreateTopLevelForm building the host form.
    /// </summary>
    public class ProjectExplorerDialog : DesignExplorerDialog, ITopLevelFormCreator
    {
        /// <summary>
        /// The shared instance, set by GetOrCreate. It is cleared in
        /// ReleaseNativeAndStaticResources or the finalizer path only when it refers to this
        /// object, so disposing a stale dialog never clears a newer one.
        /// </summary>
        private static ProjectExplorerDialog s_projectExplorerDialog = null;
        /// <summary>
        /// The docking window, set only when BuildAndShowDialog has just created the form. Every
        /// close path nulls it, so a null value means no docked window is open.
        /// </summary>
        private WindowContent m_windowContent = null;
        /// <summary>
        /// Owns the link tree provider. It is created only when the project tree aspect is allowed,
        /// so it may stay null for the dialog's whole life.
        /// </summary>
        private ProjectDialog m_projectLinkDialog = null;

        static int REFRESH_TIMEOUT_MILLISECONDS = 10;
        public static string ORGANIZE_BY_NONE = "None";

        #region Constructors, Finalizer, and dispose methods

        // PURPOSE: Constructor must be private so users are forced to go through static factory.
        // --------
        private ProjectExplorerDialog(string formNameIn)
        : base(formNameIn)
        {
            // If subscribing or setting properties throws, the finally disposes the base so a
            // half-built dialog does not linger; the exception still propagates to GetOrCreate.
            bool createCompleted = false;
            try
            {
                DesignLinksApp app = DesignLinksApp.Get();
                // Removed again in ReleaseNativeAndStaticResources. While subscribed, the app's
                // event keeps a reference to this dialog.
                app.NewDesignFileEvent += new AddIn.NewDesignFileEventHandler(FileChangeCallback);

                ShowPropertyGrid = false;
                createCompleted = true;
            }
            finally
            {
                if (!createCompleted)
                    base.Dispose(true);
            }
        }

        // PURPOSE: WARNING! Don't synchronize or call methods which assume
        // -------- a valid app instance here - as this may be run during app shutdown!
        //
        private void finalize()
        {
            // From the finalizer only the static reference is dropped: the window and dialogs it
            // would close are managed objects that may be finalized already.
            if (this == s_projectExplorerDialog)
                s_projectExplorerDialog = null;
        }

        // PURPOSE: WARNING! Don't synchronize or call methods which assume
        // -------- a valid app instance here - as this may be run during app shutdown!
        //
        private void dispose()
        {
            // Explicit disposal is the only path that closes windows and unsubscribes; the
            // finalizer path only drops the static reference.
            ReleaseNativeAndStaticResources();
        }

        /// <summary>
        /// disposing true comes from Dispose() and runs the full cleanup, while false comes from
        /// the finalizer and runs only finalize. Each branch uses try/finally so the base class is
        /// disposed even if this class's cleanup throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    finalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        /// <summary>
        /// Hooked to the host form's Disposed event in CreateTopLevelForm. When the form goes away,
        /// preferences are saved first and then this dialog disposes itself, so the saved settings
        /// reflect the last state of the explorer.
        /// </summary>
        internal void FormDisposedCallback(Object senderIn, EventArgs eventArgsIn)
        {
            SaveSettingsToUserPref();
            Dispose();
        }

        // PURPOSE: This method isolates the part of dispose that releases native resources
        // -------- and ensures that static objects, regardless of whether they are Native,
        // Managed or both, are set to null.
        //
        private void ReleaseNativeAndStaticResources()
        {
            DesignLinksApp app = DesignLinksApp.Get();
            // The app is gone when this runs from the finalizer at shutdown.
            if (null != app)
                app.NewDesignFileEvent -= new AddIn.NewDesignFileEventHandler(FileChangeCallback);

            // Nulling the field after Close keeps later checks, such as DoCloseIfOpen and the
            // focus step in BuildAndShowDialog, from touching a closed window.
            if (null != m_windowContent)
            {
                m_windowContent.Close();
                m_windowContent = null;
            }

            // The project dialog is created for this explorer in GetOrCreate and is disposed
            // together with it.
            if (null != m_projectLinkDialog)
                m_projectLinkDialog.Dispose();

            // If this is the static object, set it to null so the next time it's referenced, we
            // know it must be re-created.
            if (this == s_projectExplorerDialog)
                s_projectExplorerDialog = null;
        }

        #endregion

        /// <summary>
        /// Closes the docked window if one is open; when the field is already null, nothing
        /// happens.
        /// </summary>
        private void DoCloseIfOpen()
        {
            if (null != m_windowContent)
            {
                FormManager.Instance.GetForm(FormName);
                m_windowContent.Close();
                m_windowContent = null;
            }
        }

        /// <summary>
        /// Reacts only after a design file has opened, clearing the property grid if there is one
        /// so it no longer shows values from the previous file. Every other When code is ignored.
        /// </summary>
        void FileChangeCallback(AddIn addIn, AddIn.NewDesignFileEventArgs eventArgsIn)
        {
            if (AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen == eventArgsIn.WhenCode)
            {
                if (null != PropertyGrid)
                {
                    PropertyGrid.Clear();
                }
            }
        }

        /// <summary>
        /// Stored on the form together with AutoOpen = true, both here and in BuildAndShowDialog,
        /// so the form carries a command that reopens this explorer.
        /// </summary>
        private string GetAutoOpenKeyin()
        {
            return "mdl keyin bentley.designlinksapp,designlinks dialog project open";
        }

        /// <summary>
        /// Config variable whose expanded value becomes the help topic in CreateTopLevelForm,
        /// paired with the expanded _USTN_HELPNAMESPACE.
        /// </summary>
        private string GetHelpTopicConfigVar()
        {
            return "_USTN_HELPTAG_PROJECTEXPLORER";
        }

        /// <summary>
        /// The same key is passed to AttachAsTopLevelForm and to Adapter.IsFirstLoad, which ties
        /// the FirstLoad query to this form.
        /// </summary>
        private string GetDialogName()
        {
            return "ProjectExplorer";
        }

        /// <summary>
        /// Tries one state change on the docked window, in fixed priority: restore if minimized,
        /// focus a tabbed window that is not active, expand if auto-hidden and collapsed, collapse
        /// if auto-hidden and expanded. It returns true when one applied and false when none did.
        /// Example: a tabbed, inactive window is focused and true is returned, but on the next call
        /// it is active, so false comes back and ToggleOrCloseDialogGUIState closes it. Requires
        /// m_windowContent to be non-null.
        /// </summary>
        private bool ChangeDialogGUIState()
        {
            GuiForm form = FormManager.Instance.GetForm(FormName);
            if (m_windowContent.Minimized)
            {
                // The restore goes through the form's Adapter rather than through the window
                // content.
                Adapter winform = form.WinformsControl;
                if (null != winform)
                    winform.Restore();

                return true;
            }
            else if (m_windowContent.Tabbed && !m_windowContent.Active)
            {
                m_windowContent.Focus();
                return true;
            }
            else if (m_windowContent.AutoHideCollapsed)
            {
                m_windowContent.AutoHideExpand();
                return true;
            }
            else if (m_windowContent.AutoHideExpanded)
            {
                m_windowContent.AutoHideCollapse();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Calls mdlWindow_closeBalloonTooltip only when the link tree provider has just become
        /// hidden. Other providers, and the provider becoming visible, do nothing.
        /// </summary>
        protected override void ProviderVisibilityChanged(AbstractTreeProvider provider)
        {
            DgnLinkTreeProvider linkTreeProvider = provider as DgnLinkTreeProvider;
            if (null != linkTreeProvider)
            {
                if (false == linkTreeProvider.Visible)
                {
                    c.Module1.mdlWindow_closeBalloonTooltip();
                }
            }
        }

        #region Properties
        internal ProjectDialog ProjectLinkDialog
        { get { return m_projectLinkDialog; } }

        /// <summary>
        /// Asks the adapter whether the form registered under GetDialogName is loading for the
        /// first time.
        /// </summary>
        internal bool FirstLoad
        { get { return Adapter.IsFirstLoad(GetDialogName()); } }

        internal WindowContent WindowContent
        { get { return m_windowContent; } }

        /// <summary>
        /// Returns null so the base explorer has no property pane, consistent with ShowPropertyGrid
        /// being set to false in the constructor.
        /// </summary>
        public override ECPropertyPane PropertyPane
        { get { return null; } }
        #endregion

        // PURPOSE: These implement ITopLevelFormCreator.  We want the ProjectExplorerDialog to act as its
        // --------  own creator.
        //
        #region ITopLevelFormCreator Implementation
        public Form CreateTopLevelForm(GuiForm formIn)
        {
            // Builds the host form: it is attached as a top-level form under the app with the
            // dialog name, wired so its disposal tears this dialog down, and given help info and
            // the auto-open keyin. Because the toolbar and main-menu creators below return null,
            // the form gets neither.
            Adapter form = new Adapter();
            form.AttachAsTopLevelForm(DesignLinksApp.Get(), true, GetDialogName());

            // Without this handler, closing the form would leave this dialog, its static reference
            // and its event subscription alive.
            form.Disposed += new EventHandler(FormDisposedCallback);

            string helpTopicConfigVar = GetHelpTopicConfigVar();
            if (null != helpTopicConfigVar)
            {
                // Both the help namespace and the help topic come from config variables that are
                // expanded at the moment the form is created.
                form.SetHelpInfo(Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"),
                                    Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar(helpTopicConfigVar));
            }
            form.AutoOpen = true;
            form.AutoOpenKeyin = GetAutoOpenKeyin();

            return form;
        }

        public ToolBar GetToolBarForTopLevelForm(GuiForm formIn)
        {
            return null;
        }

        public MainMenu GetMainMenuForTopLevelForm(GuiForm formIn)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Lazily builds the single instance; later calls return the same object until disposal
        /// clears the static. Providers are added to ProviderManager in the order written here,
        /// each guarded by its aspect. With no aspects allowed the dialog gets no built-in
        /// providers, but external provider assemblies are still loaded.
        /// </summary>
        public static ProjectExplorerDialog GetOrCreate()
        {
            if (null == s_projectExplorerDialog)
            {
                DesignLinksApp app = DesignLinksApp.Get();
                // The static is assigned before any provider is added, so Get returns the new
                // instance while the rest of the setup runs.
                s_projectExplorerDialog = new ProjectExplorerDialog(DesignLinksApp.GetResourceString("FORM_NAME_ProjectIndexExplorer"));

                if (FeatureAspects.IsAllowed(AspectID.DesignLinks_Panel_Provider_DataTree))
                {
                    // Model tree: shows checkboxes, follows the active model and the selected
                    // view, hides elements, named groups and saved views, and shows only used
                    // levels. The invisible root makes the models appear at the top level.
                    DgnModelProvider modelTreeProvider = new DgnModelProvider(app, "Model", app, null);
                    modelTreeProvider.RespondsToActiveModelChange = true;
                    modelTreeProvider.RespondsToSelectedViewChange = true;
                    modelTreeProvider.ShowCheckBoxes = true;
                    NavigatorTree navigatorTree = modelTreeProvider.NavigatorTree;
                    navigatorTree.IsRootNodeInvisible = true;
                    navigatorTree.QuickRefresh = false;
                    navigatorTree.RebuildExpansionOnReload = true;
                    navigatorTree.SortChildren = true;
                    modelTreeProvider.OrganizeModelLevelsByHeader = false;
                    modelTreeProvider.OrganizeAttachmentsByHeader = false;
                    modelTreeProvider.ShowElements = false;
                    modelTreeProvider.ShowNamedGroups = false;
                    modelTreeProvider.ShowSavedViews = false;
                    modelTreeProvider.ShowUsedModelLevelsOnly = true;
                    modelTreeProvider.Enable();

                    // Generators attached here add actions for nodes of this tree, and the
                    // drop-down handler becomes its toolbox.
                    ModelActionGenerator generator = new ModelActionGenerator();
                    modelTreeProvider.ActionGeneratorManager.AddActionGenerator(generator);

                    ModelListDropDownHandler toolbar = new ModelListDropDownHandler(app, app);
                    modelTreeProvider.ToolBoxHandler = toolbar;

                    s_projectExplorerDialog.ProviderManager.AddProvider(modelTreeProvider);
                }

                if (FeatureAspects.IsAllowed(AspectID.DesignLinks_Panel_Provider_DataTreeSavedView))
                {
                    // Same provider class configured the other way round: saved views are shown,
                    // while levels, elements, named groups and nested attachments are hidden.
                    DgnModelProvider savedViewProvider = new DgnModelProvider(app, "SavedView", app, null);
                    savedViewProvider.ImageName = "SavedView";
                    savedViewProvider.RespondsToActiveModelChange = true;
                    savedViewProvider.RespondsToSelectedViewChange = true;
                    NavigatorTree navigatorTree = savedViewProvider.NavigatorTree;
                    navigatorTree.IsRootNodeInvisible = true;
                    navigatorTree.QuickRefresh = false;
                    navigatorTree.RebuildExpansionOnReload = true;
                    navigatorTree.SortChildren = true;
                    savedViewProvider.OrganizeAttachmentsByHeader = false;
                    savedViewProvider.ShowNestedAttachments = false;
                    savedViewProvider.OrganizeSavedViewsByHeader = false;
                    savedViewProvider.ShowElements = false;
                    savedViewProvider.ShowNamedGroups = false;
                    savedViewProvider.ShowModelLevels = false;
                    savedViewProvider.Enable();

                    ViewActionGenerator generator = new ViewActionGenerator();
                    savedViewProvider.ActionGeneratorManager.AddActionGenerator(generator);
                    savedViewProvider.ToolBoxHandler = new SavedViewToolBoxHandler();

                    s_projectExplorerDialog.ProviderManager.AddProvider(savedViewProvider);
                }

                // Create and register the Provider for the Project / Design Link Tree.
                if (FeatureAspects.IsAllowed(AspectID.DesignLinks_Panel_Provider_ProjectTree))
                {
                    // The link tree provider comes from the project dialog.
                    // DesignLinksToolBoxHandler.CreateProviderPanel expects that provider's
                    // Application to be a ProjectDialog.
                    s_projectExplorerDialog.m_projectLinkDialog = (ProjectDialog.Create());
                    DgnLinkTreeProvider linkTreeProvider = s_projectExplorerDialog.m_projectLinkDialog.LinkTreeProvider;
                    linkTreeProvider.ImageName = "LinkSet";
                    linkTreeProvider.Enable();
                    linkTreeProvider.ToolBoxHandler = new DesignLinksToolBoxHandler();

                    s_projectExplorerDialog.ProviderManager.AddProvider(linkTreeProvider);
                }

                // Create and register the Provider for the Element Level Explorer tree.
                if (FeatureAspects.IsAllowed((AspectID)1469884400))
                {
                    // File provider: follows the active file and groups its elements by their type
                    // property.
                    DgnFileProvider dgnFileProvider = new DgnFileProvider(app, "File", app, null);
                    dgnFileProvider.RespondsToActiveFileChange = true;
                    dgnFileProvider.ElementOrganizeStyle = NavigatorOrganizeStyle.BY_PROPERTY;
                    dgnFileProvider.ElementOrganizePropertyName = DgnProvider.PROPERTY_TYPE;
                    dgnFileProvider.Enable();

                    Bentley.DesignExplorer.ElementExplorer.ActionGenerator generator;
                    generator = new Bentley.DesignExplorer.ElementExplorer.ActionGenerator();
                    dgnFileProvider.ActionGeneratorManager.AddActionGenerator(generator);

                    FileActionGenerator propertyActionGenerator = new FileActionGenerator(dgnFileProvider);
                    dgnFileProvider.ActionGeneratorManager.AddActionGenerator(propertyActionGenerator);

                    s_projectExplorerDialog.ProviderManager.AddProvider(dgnFileProvider);
                }

                // Loads the extra provider assemblies listed in the MS_DesignLinksApp_PROVIDERS
                // config variable, with InstanceOnLoadAttribute passed as the marker type. This
                // runs after every built-in provider has been registered.
                AddIn.LoadAssemblyListByConfigVar("MS_DesignLinksApp_PROVIDERS", "DesignLinksApp", typeof(InstanceOnLoadAttribute), false, null);

                // Preferences are read last, once all providers, built-in and loaded, are in
                // place.
                s_projectExplorerDialog.ReadSettingsFromUserPref();
            }

            return s_projectExplorerDialog;
        }

        /// <summary>
        /// Unlike GetOrCreate this never creates anything: it returns null before the first
        /// GetOrCreate and after disposal.
        /// </summary>
        public static ProjectExplorerDialog Get()
        {
            return s_projectExplorerDialog;
        }

        /// <summary>
        /// Shows a modal property dialog over a lightweight instance created for this dialog. If
        /// the explorer is displayed, OK rebuilds it in place. If it is not displayed, OK saves the
        /// settings, and with either result the hidden dialog is disposed, which clears the static
        /// so the next GetOrCreate starts afresh.
        /// </summary>
        public void DialogPropertiesAction()
        {
            ECInstanceList paramList = new ECInstanceList();
            ProjectExplorerDialogPropertyEnabler propertyEnabler = new ProjectExplorerDialogPropertyEnabler();
            IECSchema dialogPropertiesSchema = propertyEnabler.Schema;
            ECInstanceListSet schemaInstancesSet = new ECInstanceListSet();

            Bentley.ECObjects.Lightweight.LightweightClass propertiesEnablerClass = propertyEnabler.ProjectExplorerDialogPropertiesClass;
            IECInstance propertyEnablerInstance = propertiesEnablerClass.CreateInstance(this);
            paramList.Add(propertyEnablerInstance);
            schemaInstancesSet.Add(paramList);

            ModalPropertyDialog propertyDialog = new ModalPropertyDialog(DesignLinksApp.Get(), "Properties");
            DialogResult propResult = propertyDialog.ShowProperties(schemaInstancesSet);
            if (true == IsDisplayed())
            {
                if (DialogResult.OK == propResult)
                {
                    // Passing false for closeIfOpenIn keeps the open window from being toggled or
                    // closed; controls are re-added, the trees are reloaded and the form is shown
                    // again.
                    BuildAndShowDialog(null, false);
                }
            }
            else
            {
                if (DialogResult.OK == propResult)
                    SaveSettingsToUserPref();

                Dispose();
            }
        }

        #region Dialog creation and display
        /// <summary>
        /// When closeIfOpenIn is true and the form exists, this acts as a toggle through
        /// ToggleOrCloseDialogGUIState. Otherwise it makes sure the form exists, adds the controls,
        /// docks the form if it was just created, reloads the providers and shows it. A window that
        /// already existed is focused instead of docked again.
        /// </summary>
        public void BuildAndShowDialog(string stringIn, bool closeIfOpenIn)
        {
            GuiForm form;

            FormManager formManager = FormManager.Instance;
            form = formManager.GetForm(FormName);
            if (null != form && closeIfOpenIn)
            {
                ToggleOrCloseDialogGUIState();
            }
            else
            {
                // True only when the form was created in this call; it gates both the docking step
                // and, inverted, the focus step further down.
                bool turnColorSchemeOn = false;
                if (null == form)
                {
                    form = formManager.CreateForm(FormName, this, "");
                    turnColorSchemeOn = true;
                }

                AddControlsToForm(form, Bentley.DesignExplorer.ElementExplorer.ElementExplorer.Get());

                // Support Docking
                Adapter winformControl = form.WinformsControl;
                if (null != winformControl)
                {
                    winformControl.AutoOpen = true;
                    winformControl.AutoOpenKeyin = GetAutoOpenKeyin();

                    winformControl.NETDockable = true;
                    winformControl.IconName = "ProjectExplorer";
                }

                if (turnColorSchemeOn)
                {
                    WindowManager wm = WindowManager.GetForMicroStation();
                    // The dock location comes from the aspect setting: floating when it says
                    // Floating, otherwise docked on the left. Both size arguments are 100 by 100
                    // in either branch.
                    if (DockLocation.Floating == FeatureAspects.ProjectNavigation.DesignLinks.DialogDock)           // A floating Docked Window uses the Initial size specified.
                    {
                        Size initialSize = new Size(100, 100);
                        Size minimumSize = new Size(100, 100);
                        m_windowContent = wm.DockPanel(form.WinformsControl, "Project Explorer", FormName, DockLocation.Floating, minimumSize, initialSize);
                    }
                    else
                    {
                        Size minimumSize = new Size(100, 100);
                        Size pseudoSize = new Size(100, 100);
                        m_windowContent = wm.DockPanel(form.WinformsControl, "Project Explorer", FormName, DockLocation.Left, pseudoSize, minimumSize);
                    }

                    m_windowContent.CanDockHorizontally = false;

                    if (null != winformControl)
                    {
                        // Gives the docking window the same icon as the form; this is skipped when
                        // the form has no adapter.
                        m_windowContent.Icon = winformControl.Icon;
                        m_windowContent.IconName = winformControl.IconName;
                    }
                }

                // Reload comes before the project dialog's post-open step and before layout and
                // Show.
                Reload();
                // The post-open step runs only when the link tree exists and is enabled; without
                // the project tree aspect, m_projectLinkDialog is null.
                if (null != m_projectLinkDialog && m_projectLinkDialog.LinkTreeProvider.IsEnabled)
                    m_projectLinkDialog.DoPostOpenInitialization();

                form.DoLayout();
                form.Show();

                // A window docked in this call is left as it is, while a reused one gets focus so
                // that calling again brings it forward. The local copy and the null check cover a
                // form that exists while no window is docked.
                if (!turnColorSchemeOn)
                {
                    WindowContent windowContent = m_windowContent;
                    if (null != windowContent)
                        windowContent.Focus();
                }
            }
        }

        /// <summary>
        /// First tries a state change: restore, focus, expand or collapse. Only when none applies
        /// is the docked window closed and its field cleared. It returns true on every path and
        /// requires m_windowContent to be non-null.
        /// </summary>
        public bool ToggleOrCloseDialogGUIState()
        {
            GuiForm form = FormManager.Instance.GetForm(FormName);
            if (ChangeDialogGUIState())
                return true;

            m_windowContent.Close();
            m_windowContent = null;

            return true;
        }
        #endregion
    }

    /// <summary>
    /// Marker attribute, at most one per class and not inherited; its type is passed to
    /// LoadAssemblyListByConfigVar in GetOrCreate.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class InstanceOnLoadAttribute : Attribute
    {
    }

    // Defines the tool box for the Project Tree Selector.
    public class DesignLinksToolBoxHandler : ProviderToolBoxHandler
    {
        /// <summary>
        /// When the organization aspect is allowed, no tools are offered unless there is an active
        /// model that is not read-only; when it is not allowed, that check is skipped. Otherwise it
        /// returns four buttons in fixed order: add, a drop-down of link kinds, then new folder,
        /// delete and refresh, each running its keyin through the app.
        /// </summary>
        protected override ProviderToolItem[] CreateProviderToolItems(IProvider providerIn)
        {
            unsafe
            {
                if (FeatureAspects.IsAllowed(AspectID.DesignLinks_Panel_Provider_Action_Organization))
                {
                    DgnModelRef* modelRef = c.Module1.mdlModelRef_getActive();
                    if (modelRef == null)
                        return null;

                    if (c.Module1.mdlModelRef_isReadOnly(modelRef) != 0)
                        return null;
                }
            }

            DesignLinksApp app = DesignLinksApp.Get();
            string empty = "";
            // The add button is built with an empty keyin; the create keyins sit on the entries of
            // its drop-down.
            KeyinAction addDropDownAction = new KeyinAction(empty, "TOOLTIP_CreateLink", "NewLink", empty, app);
            KeyinAction createLinkFolderAction = new KeyinAction("", "TOOLTIP_CreateFolder", "NewFolder", "PROJECT CREATE LINKFOLDER", app);
            KeyinAction deleteAction = new KeyinAction("", "TOOLTIP_DeleteLink", "Delete", "PROJECT DELETE", app);
            KeyinAction refreshAction = new KeyinAction("", "TOOLTIP_Refresh", "Refresh", "PROJECT TREE REFRESH", app);

            List<ProviderToolAction> dropDownActions = new List<ProviderToolAction>();
            KeyinAction fileAction = new KeyinAction("MENU_FromFile", "MENU_FromFile", "File", "PROJECT CREATE LINK FROMFILE", app);
            KeyinAction folderHeaderAction = new KeyinAction("MENU_FromFolder", "MENU_FromFolder", "ExternalFolderLink", "PROJECT CREATE LINK FOLDER", app);
            empty = "";
            // An action with every string empty, placed third so that it falls between the file
            // and folder entries and the keyin, URL, linkset and config-variable entries.
            KeyinAction separatorAction = new KeyinAction(empty, empty, empty, empty, app);
            KeyinAction keyinAction = new KeyinAction("MENU_KeyinLink", "MENU_KeyinLink", "Keyin", "PROJECT CREATE LINK KEYIN", app);
            KeyinAction urlAction = new KeyinAction("MENU_URLLink", "MENU_URLLink", "NewLinkURL", "PROJECT CREATE LINK URL", app);
            KeyinAction linkSetFolderAction = new KeyinAction("MENU_LinkSetLink", "MENU_LinkSetLink", "LinksetFolderLink", "PROJECT CREATE LINK LINKSET", app);
            KeyinAction configVarFolderAction = new KeyinAction("MENU_CfgVarLink", "MENU_CfgVarLink", "ConfigVarFolderLink", "PROJECT CREATE LINK CONFIGVAR", app);

            dropDownActions.Add(fileAction);
            dropDownActions.Add(folderHeaderAction);
            dropDownActions.Add(separatorAction);
            dropDownActions.Add(keyinAction);
            dropDownActions.Add(urlAction);
            dropDownActions.Add(linkSetFolderAction);
            dropDownActions.Add(configVarFolderAction);

            ProviderToolButtonDropDown addDropDownButton = new ProviderToolButtonDropDown(providerIn, addDropDownAction, dropDownActions);
            ProviderToolButton createLinkFolderButton = new ProviderToolButton(providerIn, createLinkFolderAction);
            ProviderToolButton deleteButton = new ProviderToolButton(providerIn, deleteAction);
            ProviderToolButton refreshButton = new ProviderToolButton(providerIn, refreshAction);

            ProviderToolItem[] toolItem = new ProviderToolItem[4];
            toolItem[0] = addDropDownButton;
            toolItem[1] = createLinkFolderButton;
            toolItem[2] = deleteButton;
            toolItem[3] = refreshButton;

            return toolItem;
        }

        /// <summary>
        /// Builds the picker panel from the ProjectDialog behind the provider and runs that
        /// dialog's custom initialization. It expects providerIn.Application to be a ProjectDialog,
        /// so it fits only the link tree provider.
        /// </summary>
        protected override System.Windows.Forms.Control CreateProviderPanel(IProvider providerIn)
        {
            Control control;

            ProjectDialog projectDialog = providerIn.Application as ProjectDialog;
            control = projectDialog.CreatePickerPanel();
            projectDialog.DoCustomInitialization();

            control.VisibleChanged += new EventHandler(ProviderVisibilityChanged);

            return control;
        }
        /// <summary>
        /// Runs post-open initialization each time the picker panel becomes visible, not just once;
        /// nothing once the explorer is gone (its panel shows as it is disposed).
        /// </summary>
        protected void ProviderVisibilityChanged(object sender, EventArgs args)
        {
            // isVisible is fixed at true, so only a change to visible passes the check; hiding the
            // panel does nothing.
            Boolean isVisible = true;
            Control control = sender as Control;
            if (null != control)
            {
                if (isVisible == control.Visible)
                {
                    ProjectDialog projectDialog = ProjectDialog.Get();
                    if (null != projectDialog)
                        projectDialog.DoPostOpenInitialization();
                }
            }
        }

        protected int DoNothing(List<NavigatorNode> nodesIn)
        {
            return 0;
        }
    }

    // This API provides an area for other applications to plug in and access data shown in Project Explorer.
    // Currently ActionGenerators are supported.
    public class DesignLinksAppApi
    {
        /// <summary>
        /// Created on the first call to Get and kept from then on; it is never reset.
        /// </summary>
        private static DesignLinksAppApi s_designLinksAppApi = null;

        /// <summary>
        /// Created on the first registration. While it is null, no generator has been registered,
        /// and NotifyActionGenerators and DropActionGenerator do nothing.
        /// </summary>
        private ArrayList m_actionGenerators = null;

        public static DesignLinksAppApi Get()
        {
            if (null == s_designLinksAppApi)
                s_designLinksAppApi = new DesignLinksAppApi();

            return s_designLinksAppApi;
        }

        /// <summary>
        /// Lets each registered generator append its actions for the node to actionArray, in
        /// registration order. Entries that are not IActionGenerator are skipped, and a generator
        /// registered twice runs twice.
        /// </summary>
        public void NotifyActionGenerators(NavigatorNode node, List<Bentley.DesignExplorer.Action> actionArray)
        {
            if (null != m_actionGenerators)
            {
                int generatorCount = m_actionGenerators.Count;
                for (int generatorIndex = 0; generatorIndex < generatorCount; generatorIndex++)
                {
                    IActionGenerator generator = m_actionGenerators[generatorIndex] as IActionGenerator;
                    if (null != generator)
                        generator.GetActionList(node, actionArray);
                }
            }
        }

        /// <summary>
        /// ArrayList.Remove drops only the first matching entry, so a generator registered twice
        /// stays in the list once.
        /// </summary>
        public void DropActionGenerator(IActionGenerator actionGenerator)
        {
            if (null != m_actionGenerators)
                m_actionGenerators.Remove(actionGenerator);
        }

        /// <summary>
        /// There is no duplicate check; each call adds another entry.
        /// </summary>
        public void RegisterActionGenerator(IActionGenerator actionGenerator)
        {
            if (null == m_actionGenerators)
                m_actionGenerators = new ArrayList();
            m_actionGenerators.Add(actionGenerator);
        }
    }

    /// <summary>
    /// Lists and finds library project trees. It needs no user context, so the context methods
    /// return 0 or do nothing, and it supplies no file name for new projects.
    /// </summary>
    class LibraryTreeListSource : ITreeListSource
    {
        #region ITreeListSource Members

        public ProjectLocation GetProjectLocation()
        {
            return ProjectLocation.eLibrary;
        }

        public bool NeedsUserSuppliedContext()
        {
            return false;
        }

        public int QueryUserSuppliedContext()
        {
            return 0;
        }

        public int ParseUserSuppliedContext(string str)
        {
            return 0;
        }

        public void SetUserContextFromString(string context)
        {
        }

        public string GetFileNameForNewProject()
        {
            return null;
        }

        public override string ToString()
        {
            return DesignLinksApp.GetResourceString("PROJECTLIST_SOURCE_Library");
        }

        public ArrayList GetTreeSpecList()
        {
            return DesignLinks.DesignLinks.GetManager().ListLibraryProjectTrees();
        }


        public ILinkTreeSpec FindLinkTree(string name)
        {
            return DesignLinks.DesignLinks.GetManager().FindLibraryProjectTree(name);
        }
        #endregion
    }

    /// <summary>
    /// Lists and finds project trees stored in the master file. The file name is fetched anew on
    /// every call, so the results follow whichever master file is current.
    /// </summary>
    class MasterFileTreeListSource : ITreeListSource
    {
        #region ITreeListSource Members

        public ProjectLocation GetProjectLocation()
        {
            return ProjectLocation.eMasterFile;
        }

        public bool NeedsUserSuppliedContext()
        {
            return false;
        }

        public int QueryUserSuppliedContext()
        {
            return 0;
        }

        public int ParseUserSuppliedContext(string str)
        {
            return 0;
        }

        public void SetUserContextFromString(string context)
        {
        }

        public string GetFileNameForNewProject()
        {
            unsafe
            {
                // Converts the native wide-character file name into a managed string, which needs
                // the unsafe block.
                return new string(c.Module1.dgnFileObj_wGetName(c.Module1.mdlDgnFileObj_getMasterFile()));
            }
        }

        public override string ToString()
        {
            return DesignLinksApp.GetResourceString("PROJECTLIST_SOURCE_MasterFile");
        }

        public ArrayList GetTreeSpecList()
        {
            return DesignLinks.DesignLinks.GetManager().ListProjectTrees(GetFileNameForNewProject());
        }

        public ILinkTreeSpec FindLinkTree(string treeName)
        {
            return DesignLinks.DesignLinks.GetManager().FindProjectTree(treeName, GetFileNameForNewProject());
        }

        #endregion
    }
    /// <summary>
    /// Lists trees of a file the user names, either through a file dialog or through a keyin
    /// argument. Until a name is set, NeedsUserSuppliedContext is true and listing and finding
    /// return null.
    /// </summary>
    class SelectedFileTreeListSource : ITreeListSource
    {
        #region ITreeListSource Members

        public ProjectLocation GetProjectLocation()
        {
            return ProjectLocation.eActiveFile;
        }

        string m_fileName;

        public string GetFileNameForNewProject()
        {
            return m_fileName;
        }

        public void SetFileName(string name)
        {
            m_fileName = name;
        }

        public bool NeedsUserSuppliedContext()
        {
            return null == m_fileName;
        }

        public void SetUserContextFromString(string contextString)
        {
            m_fileName = contextString;
        }

        /// <summary>
        /// Asks the user for the design file whose trees are listed; 0 once one is chosen, 1 when cancelled.
        /// </summary>
        public int QueryUserSuppliedContext()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = DesignLinksApp.GetResourceString("PROJECTLIST_SOURCE_File");
                // Offers .dgn files first, with all files as the second choice.
                dialog.Filter = "*.dgn|*.dgn|*.*|*.*";
                dialog.CheckFileExists = true;
                if (DialogResult.OK != dialog.ShowDialog())
                    return 1;
                m_fileName = dialog.FileName;
            }
            return 0;
        }

        /// <summary>
        /// Takes the file named in a keyin's argument; 0 when it exists, 1 (file name left as it was) when not.
        /// </summary>
        public int ParseUserSuppliedContext(string context)
        {
            if (null == context)
                return 1;
            // Spaces are trimmed first and quotes second. Example: an argument of spaces around
            // "plan.dgn" becomes plan.dgn, while an argument made only of quotes ends empty and
            // returns 1.
            string fileName = context.Trim().Trim('"');
            if (0 == fileName.Length || !System.IO.File.Exists(fileName))
                return 1;
            m_fileName = fileName;
            return 0;
        }

        public override string ToString()
        {
            string treeType = DesignLinksApp.GetResourceString("PROJECTLIST_SOURCE_File");
            if (null != m_fileName)
            {
                // Example: a chosen file ending in plan.dgn makes the label the resource text
                // followed by " (plan.dgn)".
                string tempFileName = System.IO.Path.GetFileName(m_fileName);
                treeType += " (" + tempFileName + ")";
            }

            return treeType;
        }

        public ArrayList GetTreeSpecList()
        {
            if (null == m_fileName)
                return null;

            return DesignLinks.DesignLinks.GetManager().ListProjectTrees(m_fileName);
        }

        public ILinkTreeSpec FindLinkTree(string treeName)
        {
            if (null == m_fileName)
                return null;

            return DesignLinks.DesignLinks.GetManager().FindProjectTree(treeName, m_fileName);
        }

        #endregion
    }

    partial class ProjectAction
    {
        protected string m_actionName;
        protected string m_menuString;
        protected string m_keyin;
        protected ActionType m_actionType;
        protected ActionItemType m_itemType;
        protected uint m_group;
        protected bool m_appendPathToKeyin;
        protected int m_orderPriority;
        protected bool m_journalKeyin;

        /// <summary>
        /// Every action starts as a top-menu item whose keyin is journaled; SetJournal can turn
        /// journaling off afterwards.
        /// </summary>
        public ProjectAction(string actionName, string menuString, string keyin, ActionType actionType, uint group, bool appendPathToKeyin, int orderPriority)
        {
            m_actionName = actionName;
            m_menuString = menuString;
            m_keyin = keyin;
            m_actionType = actionType;
            m_itemType = ActionItemType.TopMenu;
            m_group = group;
            m_appendPathToKeyin = appendPathToKeyin;
            m_orderPriority = orderPriority;
            m_journalKeyin = true;
        }

        public void SetJournal(bool b)
        {
            m_journalKeyin = b;
        }

        /// <summary>
        /// Wraps the stored values in an explorer action that calls DoAction, with the order
        /// priority cast to uint; under the default unchecked cast, -1 becomes 4294967295. Whether
        /// the action is enabled is decided once, here, by asking the context about this keyin.
        /// </summary>
        public virtual Bentley.DesignExplorer.Action CreateExplorerAction(IActionGenerator generator, CommandAllowedContext context)
        {
            Bentley.DesignExplorer.Action newAction = new Bentley.DesignExplorer.Action(m_actionName, m_menuString, m_actionType, m_itemType, DoAction, m_group, (uint)m_orderPriority, null, Bentley.DesignExplorer.ElementExplorer.ElementExplorer.Get(), generator);
            newAction.IsEnabled = context.IsCommandAllowed(m_keyin);

            return newAction;
        }
    }
}
