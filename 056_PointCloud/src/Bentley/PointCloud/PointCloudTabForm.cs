/*
 * A dockable MicroStation window that holds a tab control of point cloud pages. It always has a
 * styles page, plus pages loaded from each assembly listed in MS_POINTCLOUD_ASSEMBLIES, all
 * ordered by sort priority. Construction creates the tab control, attaches the form, adds the
 * pages, selects the tab named in the "SelectedTab" preference and docks the window on the left.
 * Closing saves the current tab name. The form is also the resizable parent of its pages: when
 * floating, it takes their requested height. It stops resizing itself once the user resizes it
 * with a mouse button held.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Bentley.Windowing;
using Bentley.UI.Controls.WinForms.GroupPanel;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.WinForms.Controls;

using DesignExplorer = Bentley.DesignExplorer;
using DEEx = Bentley.DesignExplorer.ElementExplorer;

namespace Bentley.PointCloud
{
    public class PointCloudTabForm : MicroStation.WinForms.Adapter, UI.Controls.WinForms.GroupPanel.IResizableParent
    { 
        #region Constructor, destructor and initializer
        /// <summary>
        /// InitializeComponent must run first because it creates m_tabControl, which Initialize
        /// fills and adds.
        /// </summary>
        public PointCloudTabForm () : base ()
            {
            bool initialized = false;
            try
                {
                m_allowAutoResize = true;
                m_autoSizeCount = 0;
                InitializeComponent ();

                Initialize();

                initialized = true;
                }
            finally
                {
                // Clean up if we failed during our initialization
                if (!initialized)
                    Dispose (true);
                }
            }

        /// <summary>
        /// Clearing the field after Close makes a second call do nothing.
        /// </summary>
        public void DoClose()
            {
            WindowContent wc = m_windowContent;
            if (wc != null)
                {
                wc.Close();
                m_windowContent = null;
                }
            }

        /// <summary>
        /// Replaces the tab control with a fresh one and adds pages again, so newly listed
        /// assemblies appear. The restored tab is the one saved at the last close, not the one
        /// selected now.
        /// </summary>
        public void ReloadTabPages()
            {
            SuspendLayout();
            Controls.Remove (m_tabControl);
            m_tabControl.Dispose ();
            m_tabControl = new CustomTabControl ();
            m_tabControl.Dock = DockStyle.Fill;
            string selectedTab = PointCloudApp.AppObject.GetPreference (m_selectedTabPreference);
            m_tabControl.SuspendLayout();
            AddTabPages();
            SetSelectedTab (selectedTab);
            Controls.Add (m_tabControl);
            m_tabControl.ResumeLayout();
            ResumeLayout();
            }

        /// <summary>
        /// Selects the first page whose Name equals tabName ignoring case; with no match the
        /// selection stays where it is.
        /// </summary>
        public void SetSelectedTab (string tabName)
            {
            foreach (PointCloudTabPage tabPage in m_tabControl.TabPages)
                {
                if (String.Compare (tabPage.Name, tabName, /*ignoreCase*/ true) == 0)
                    {
                    m_tabControl.SelectedTab = tabPage;
                    break;
                    }
                }
            }

        /// <summary>
        /// Passes the item name to the selected page when that page is a PointCloudTabPage.
        /// </summary>
        public void SetSelectedItem(string itemName)
            {
            var selectedTabPage = m_tabControl.SelectedTab as PointCloudTabPage;
            if (selectedTabPage != null)
                selectedTabPage.SetSelectedItem(itemName);
            }
        #endregion

        #region IResizableParent

        /// <summary>
        /// Stays true until OnClientSizeChanged sees a user resize; nothing sets it back
        /// afterwards.
        /// </summary>
        public virtual bool    AllowParentResize 
            { 
            get 
                { 
                return m_allowAutoResize; 
                } 
            }


        /// <summary>
        /// Space from the form's location to the right and bottom of its screen's working area,
        /// minus padding. For example, a working area ending at (1920, 1040), location (100, 40)
        /// and no padding give 1820 by 1000. The result is empty while the form is hidden or has no
        /// handle.
        /// </summary>
        public virtual System.Drawing.Size MaximumPossibleSize
            {
            get 
                {
                if (!IsHandleCreated || !Visible)
                    return System.Drawing.Size.Empty;

                Screen currentScreen = Screen.FromControl (this);
                System.Drawing.Rectangle workingArea = currentScreen.WorkingArea;
                System.Drawing.Point currentLocation = Location;
                return (new System.Drawing.Size (workingArea.Right - currentLocation.X, workingArea.Bottom - currentLocation.Y)) - Padding.Size ;
                }
            }
        
        /// <summary>
        /// Acts only while visible and floating in a host form. The width stays as it is and the
        /// height becomes the requested height, plus 25 per tab row when there is more than one
        /// tab. For example, a request of 400 with 2 rows gives 450.
        /// </summary>
        public virtual void    OnParentResizeRequested (System.Drawing.Size requestedClientSize)
            {
            if (!Visible)
                return;

            // Don't try to resize if we're customized.
            WindowContent wc = m_windowContent;
            if (null == wc || Bentley.Windowing.Docking.ZoneState.Floating != wc.State || null == m_windowContent.FloatingHostForm)
                return;

            SuspendLayout ();

            // The count marks this resize as programmatic so OnClientSizeChanged doesn't treat it
            // as a user drag. It also defers layout until the outermost call ends.
            m_autoSizeCount++;
             
            Size desiredClientSize = requestedClientSize;

            // Make sure We use the same width
            desiredClientSize.Width = ClientSize.Width;
            // If there is more than 1 tabpage we need to add space for the tabs
            if (m_tabControl.TabCount > 1)
                {
                // Only set height based on requested height
                desiredClientSize.Height += (this.m_tabControl.RowCount * 25);
                }

            ClientSize = desiredClientSize;

            m_autoSizeCount --;
            bool doResume = (0 == m_autoSizeCount);
            ResumeLayout (doResume);
            }
        #endregion // IResizableParent

        #region Private implementation

        /// <summary>
        /// Preference key for the selected tab's name.
        /// </summary>
        private const string m_selectedTabPreference = "SelectedTab";
        private System.ComponentModel.Container components = null;
        private WindowContent m_windowContent = null;
        private CustomTabControl m_tabControl;
        /// <summary>
        /// Number of resizes from OnParentResizeRequested in progress; zero outside them.
        /// </summary>
        private int m_autoSizeCount;
        private bool m_allowAutoResize;
        private void Cleanup () 
            {
            if (null != components)
                components.Dispose();
            if (null != m_windowContent)
                m_windowContent = null;
            if (null != m_tabControl)
                m_tabControl.Dispose();
            }

        /// <summary>
        /// Keeps a floating host form's client size equal to this form's. A visible size change
        /// made with a mouse button down and outside a programmatic resize counts as a user resize
        /// and turns auto-resize off.
        /// </summary>
        protected override void OnClientSizeChanged(EventArgs args)
            {
            base.OnClientSizeChanged(args);
            WindowContent wc = m_windowContent;
            if (null != wc && null != wc.FloatingHostForm)
                m_windowContent.FloatingHostForm.ClientSize = ClientSize;
            if (Visible && 0 == m_autoSizeCount)
                {
                if (MouseButtons.None != MouseButtons)
                    m_allowAutoResize = false;
                }
            }

        protected override void OnClosing (System.ComponentModel.CancelEventArgs args)
            {
            // Saves the selected page's Name, which SetSelectedTab matches when the window is
            // built again.
            PointCloudApp.AppObject.SetPreference ("Revision", "1.0");
            // Set selected tabpage
            PointCloudApp.AppObject.SetPreference (m_selectedTabPreference, m_tabControl.SelectedTab.Name);
            base.OnClosing(args);
            }

        /// <summary>
        /// Sets the form's name, localized title and 266 by 700 size, and creates the tab control
        /// without adding it to Controls yet.
        /// </summary>
        private void InitializeComponent()
            {
            SuspendLayout();

            // 
            // PointCloudTabForm
            // 
            Name = "PointCloudTabForm";
            Text = Utilities.GetLocalizedString("Point Cloud Presentation");
            Size = new System.Drawing.Size(266, 700);
            m_tabControl = new CustomTabControl ();
            m_tabControl.Dock = DockStyle.Fill;

            ResumeLayout(false);
            }

        /// <summary>
        /// The preference is read before the pages exist, and the tab is selected only after they
        /// are added. The form is attached as a top-level form before WindowManager docks it on the
        /// left.
        /// </summary>
        private void Initialize ()
            {
            SuspendLayout();
            string selectedTab = PointCloudApp.AppObject.GetPreference (m_selectedTabPreference);

            AllowTransparency = false;
            MaximizeBox = false;

            AttachAsTopLevelForm (PointCloudApp.AppObject, /*allowFocus*/ true, Name);
            NETDockable = true;
            IconName = "PointCloudPresentation";
            AutoOpen = true;
            AutoOpenKeyin = "mdl silentload pointcloud;pointcloud presentation";

            AddTabPages ();
            Controls.Add (m_tabControl);
            SetSelectedTab (selectedTab);

            WindowManager wm = WindowManager.GetForMicroStation ();
            m_windowContent = wm.DockPanel(this, Text, Text, DockLocation.Left);
            m_windowContent.Icon = Icon;
            m_windowContent.IconName = IconName;
            m_windowContent.CanDockHorizontally = false;
            if (null != m_windowContent)
                m_windowContent.Focus ();
            ResumeLayout();
            }

        /// <summary>
        /// The styles page goes in first. The variable is split on ';' with empty entries dropped,
        /// so "a.dll;;b.dll" yields two paths. Assemblies that return null add nothing.
        /// </summary>
        private void AddTabPages()
            {
            List<PointCloudTabPage> pointCloudTabPages = new List<PointCloudTabPage> ();
            // Add Style tabpage by default
            pointCloudTabPages.Add (new PointCloudStylesTabPage ());

            string pointCloudAssemblies = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_POINTCLOUD_ASSEMBLIES");
            if (!String.IsNullOrEmpty (pointCloudAssemblies))
                {
                char[] separator = { ';' };
                string[] assemblyPaths = pointCloudAssemblies.Split (separator, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < assemblyPaths.Length; i++)
                    {
                    List<PointCloudTabPage> tabPages = PointCloudTabPage.CreateFromAssembly (assemblyPaths[i]);
                    if (null != tabPages)
                        foreach (PointCloudTabPage tabPage in tabPages)
                            pointCloudTabPages.Add (tabPage);
                    }
                }
            // Sorts ascending by priority, so lower values come first. List.Sort is not stable, so
            // pages with equal priority may change order.
            pointCloudTabPages.Sort (delegate(PointCloudTabPage tab1, PointCloudTabPage tab2){return tab1.GetSortPriority() - tab2.GetSortPriority ();});
            // Passes the form as each page's resizable parent.
            foreach (PointCloudTabPage tabPage in pointCloudTabPages)
                tabPage.AddToTabControl (this, m_tabControl);
            }

        /// <summary>
        /// Base disposal runs in finally, so it still happens if Cleanup throws.
        /// </summary>
        protected override void Dispose (bool isDisposing)
            {
            if (isDisposing)
                {
                try
                    {
                    Cleanup ();
                    }
                finally
                    {
                    base.Dispose (true);
                    }
                }
            else
                base.Dispose (false);
            }
        #endregion
        }
    }
