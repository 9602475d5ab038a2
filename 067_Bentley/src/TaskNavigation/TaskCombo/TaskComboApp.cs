/*
 * Sets up the TaskCombo add-in: a static instance that is published when Run is called, a lazily
 * built resource lookup, and a helper that turns a named MicroStation icon into a Bitmap. Run
 * hooks the model-changed and exit-design-file-state events. Those handlers share the
 * RestoreTaskPresentation flag: a model change sets it to true, and leaving the design-file state
 * sets it to false. When XData changes and the command window is open, the handler tells the open
 * TaskComboDialog to refresh for the path of the currently selected task node.
 */
using Bentley.MicroStation.Templates.Support;
using System;
using System.Resources;
using Bentley.UI.Controls.WinForms;
using Bentley.MicroStation;
using static Bentley.MicroStation.AddIn;
using Bentley.MicroStation.WinForms;
using System.Drawing;

namespace Bentley.TaskNavigation.TaskCombo
    {
    /// <summary>Implements the Task Navigation TaskCombo AddIn. </summary>
    [AddIn(MdlTaskID = "TaskCombo", KeyinTree = "Bentley.TaskNavigation.TaskCombo.commands.xml", Password = "YOUR_ADDIN_PASSWORD")]
    public class TaskComboApp : AddIn
        {
        /// <summary>
        /// Asks for the active-style BMP icon. It prefers the System.Drawing icon converted with
        /// ToBitmap and falls back to the wrapper's own GetBitmap when GetIcon returns null. The
        /// wrapper is disposed once one of the two bitmaps has been taken from it.
        /// </summary>
        internal static Bitmap GetIconBitmapByName(string name, System.Drawing.Size iconSize)
            {
            Bentley.MicroStation.WinForms.Icon microiconPtr;
            Bitmap bitmap = null;
            microiconPtr = new Bentley.MicroStation.WinForms.Icon(name, IconType.BMP, IconStyle.Active, ColorIndex.Blk, ref iconSize);

            if (null != microiconPtr)
                {
                // must use system drawing for clipboard...
                System.Drawing.Icon icon = microiconPtr.GetIcon();
                if ((null != icon))
                   bitmap = icon.ToBitmap();
                else
                    bitmap = microiconPtr.GetBitmap();

                microiconPtr.Dispose();
                }

            return bitmap;
            }

        /// <summary>
        /// A null key returns null. The ResourceManager is created on the first call and cached in
        /// s_resourceManager. A key with no resource entry comes back marked rather than null, so
        /// "Title" yields "XX-&lt;Title&gt;-XX" and the missing text shows up in the UI.
        /// </summary>
        public static string GetLocalizedString (string key)
            {
            if (key == null)
                return null;

            if (s_resourceManager == null)
                s_resourceManager = new ResourceManager("Bentley.TaskNavigation.TaskCombo.Properties.Resources", typeof(Bentley.TaskNavigation.TaskCombo.Properties.Resources).Assembly);

            string localized = null;
            if (s_resourceManager != null)
                localized = s_resourceManager.GetString(key);
            if (localized == null)
                return string.Format("XX-<{0}>-XX", key);

            return localized;
            }

        #region Constructors
        // AddIns now must have a public constructor with a single parameter of type intptr_t (nint in C++CLI) to receive the handle of the loaded
        // MDL application. AddIns that do not declare such a constructor will not be loaded. Note that you can define other constructors
        // with different signatures for your own purposes
        TaskComboApp (IntPtr mdlDesc) : base (mdlDesc)
            {
            // Presentation restore starts enabled. The static instance is cleared here, so
            // Instance and TaskComboAddIn return null until Run assigns them.
            m_RestoreTaskPresentation = true;
            s_TaskComboApp = null;
            }
        #endregion Constructors

        #region Overrides
        /// <summary>
        /// Publishes this object as the shared instance before it subscribes to the events, so code
        /// reached from a handler can rely on Instance. It always returns 0.
        /// </summary>
        protected override int Run (string[] commandLine)
            {
            s_TaskComboApp = this;
            ExitDesignFileStateEvent += AppExitDesignFileStateEvent;
            UnloadedEvent += new UnloadedEventHandler(AppUnloadedEvent);
            ModelChangedEvent += new ModelChangedEventHandler(AppModelChangedEvent);
            this.ApplicationType = MdlApplicationType.KeyinEntry;

            return 0;
            }

        #endregion Overrides

        #region Properties
        public static TaskComboApp Instance
            {
            get { return s_TaskComboApp; }
            }

        public static AddIn TaskComboAddIn
            {
            get { return s_TaskComboApp; }
            }

        internal ITaskComboSettingsProvider SettingsProvider 
            { 
            get { return m_TaskComboSettingsProvider; } 
            set { m_TaskComboSettingsProvider = value; } 
            }

        internal bool RestoreTaskPresentation
            {
            get { return m_RestoreTaskPresentation; }
            set { m_RestoreTaskPresentation = value; }
            }
        #endregion Properties

        #region Event Handling
        /// <summary>
        /// Any model change, of any type, first sets RestoreTaskPresentation back to true. A
        /// refresh only happens when the command window is open, the change is XDataChanged, and a
        /// dialog exists.
        /// </summary>
        private void AppModelChangedEvent (AddIn sender, ModelChangedEventArgs eventArgs)
            {
            RestoreTaskPresentation = true;

            if (!TemplateExtensionManager.IsCommandWindowOpen())
                return;

            switch (eventArgs.Change)
                {
                case ModelChangedEventArgs.ChangeType.XDataChanged:
                    {
                    if (TaskComboDialog.Dialog == null)
                        return;

                    string fullPath = string.Empty;
                    // When the picker has no selected node, the empty path is passed as well.
                    ECXDataTreeNode node = TaskComboDialog.Dialog.TaskSelectorCombo.SelectedNode != null ? TaskComboDialog.Dialog.TaskSelectorCombo.SelectedNode.Tag as ECXDataTreeNode : null;
                    if (node != null)
                        fullPath = node.FullPath;

                    // The dialog gets the node's FullPath, which uses the tree's own path
                    // separator, or an empty string when the selection has no ECXDataTreeNode tag.
                    TaskComboDialog.Dialog.RefreshContents(fullPath);
                    break;
                    }

                default:
                    break;
                }
            }

        private void AppUnloadedEvent (AddIn sender, UnloadedEventArgs eventArgs)
            {
            }

        private void AppExitDesignFileStateEvent (AddIn sender, EventArgs e)
            {
            // prevents Task Selector from restoring the task page on exiting the current task.
            this.RestoreTaskPresentation = false;
            }
        #endregion Event Handling

        #region Fields
        private static TaskComboApp s_TaskComboApp;
        private static ResourceManager s_resourceManager;
        /// <summary>
        /// This flag is true after construction and after each model change, and false after the
        /// design-file state is exited.
        /// </summary>
        private bool m_RestoreTaskPresentation;
        private ITaskComboSettingsProvider m_TaskComboSettingsProvider;
        #endregion Fields
        }
    }
