/*
 * Shows a collapsible group panel that holds a tab control of view seed option pages. The tabs are
 * built only when first needed: when the panel is visible in a display state other than Default,
 * or when settings must be copied. The pages are a built-in general page plus pages loaded from
 * assemblies named in a semicolon-separated configuration variable. They are sorted by name, with
 * the general page kept first. Each page gets the current editing context when it is added and
 * again on every synchronize. After tabs are built, reloaded or switched, the tab control height
 * follows the selected page and the content panel minimum width follows the widest page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;
using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;
using Bentley.Internal.MicroStation.WinForms;

namespace Bentley.ViewAttributesDialog.Core
{
    internal sealed class ViewSeedOptionsGroupPanel : CoreViewAttributesGroupPanel
        {
        /// <summary>
        /// Set once CreateControls has built the tab control, and it guards every path that touches
        /// the pages. ClearTabs leaves it true.
        /// </summary>
        private bool m_wereControlsCreated;
        /// <summary>
        /// Stays null until CreateControls runs.
        /// </summary>
        private TabControl m_tabControl;

        public ViewSeedOptionsGroupPanel()
            {
            m_wereControlsCreated   = false;
            m_tabControl            = null;

            // If header setup throws, the half-built panel is disposed before the exception is
            // rethrown to the caller.
            try
                {
                ContentPanel.AutoSize                               = true;
                AutoSize                                            = true;
                // Because the panel starts in Default state, OnVisibleChanged alone will not build
                // the tabs. A later state change or a CopySettings call must trigger it.
                DisplayState                                        = GroupDisplayState.Default;
                Icon                                                = Utils.GetHeaderIcon("FitChanges", this);
                Title                                               = Utils.GetLocalizedString("GROUPNAME_ViewSeedOptions");
                }
            catch
                {
                Dispose(true);
                throw;
                }

            return;
            }

        public override unsafe void SynchronizeWithSettings()
            {
            // Before the tabs exist there is nothing to update. FullCreateControls calls this
            // again right after creating them.
            if (m_wereControlsCreated)
                {
                foreach (TabPage t in m_tabControl.TabPages)
                    ((ViewSeedOptionsTabPage)(object)t).SetEditingContext(GetEditingContext());
                }
            }

        public override void CopySettings(Int32 sourceViewIndex, Int32 destinationViewIndex)
            {
            // Copying needs the tab pages, so they are built on demand even if the panel has never
            // been shown.
            if (!m_wereControlsCreated)
                FullCreateControls();

            foreach (TabPage t in m_tabControl.TabPages)
                ((ViewSeedOptionsTabPage)(object)t).CopySettings(sourceViewIndex, destinationViewIndex);
            }

        protected override void OnVisibleChanged(System.EventArgs e)
            {
            base.OnVisibleChanged(e);

            if (!m_wereControlsCreated && Visible && (GroupDisplayState.Default != DisplayState))
                FullCreateControls();
            }

        protected override void OnGroupDisplayStateChanging(GroupDisplayStateChangingEventArgs e)
            {
            base.OnGroupDisplayStateChanging(e);

            // Checks e.NewDisplayState because DisplayState still holds the old value while the
            // change is pending.
            if (!m_wereControlsCreated && Visible && (GroupDisplayState.Default != e.NewDisplayState))
                FullCreateControls();
            }

        private unsafe void AddTabPages()
            {
            List<ViewSeedOptionsTabPage>    tabPages;
            String                          rawVariable;
            String[]                        rawDLLNames;
            Char[]                          splitters;

            tabPages            = new List<ViewSeedOptionsTabPage>();

            // The expanded value lists tab page assemblies separated by ';'. Empty entries, such
            // as the gap in "a;;b", are dropped by the split.
            rawVariable         = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_VIEWATTRIBUTES_VIEWSEEDOPTIONSTABPAGEASSEMBLIES");

            if (!String.IsNullOrEmpty(rawVariable))
                {
                splitters           = new Char[1];
                splitters[0]        = ';';

                rawDLLNames         = rawVariable.Split(splitters, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < rawDLLNames.Length; ++i)
                    {
                    IEnumerable<ViewSeedOptionsTabPage> runner;

                    // A null result from the loader for one name is skipped, so the other
                    // assemblies still contribute their pages.
                    runner          = ViewSeedOptionsTabPageCommon.LoadViewSeedOptionsTabPages(rawDLLNames[i], GetEditingContext());

                    if (null != runner)
                        {
                        foreach (ViewSeedOptionsTabPage tab in runner)
                            tabPages.Add(tab);
                        }
                    }
                }

            // Pages are ordered by TabPageName using String.CompareTo.
            tabPages.Sort(delegate(ViewSeedOptionsTabPage a, ViewSeedOptionsTabPage b)
                          {
                          return  a.TabPageName.CompareTo(b.TabPageName);
                          });

            // The general page is inserted after sorting, so it is always the first tab whatever
            // its name.
            tabPages.Insert(0, new GeneralViewSeedOptionsTabPage());

            foreach (ViewSeedOptionsTabPage tab in tabPages)
                {
                // Each page gets the editing context before it is added, so pages rebuilt by
                // ReloadTabs also start with the current context.
                tab.SetEditingContext(GetEditingContext());
                m_tabControl.TabPages.Add(tab);
                }
            }

        private void CreateControls()
            {
            if (m_wereControlsCreated)
                return;

            m_tabControl = new CustomTabControl();
            m_tabControl.AutoSize = true;
            m_tabControl.Dock = DockStyle.Fill;
            m_tabControl.HotTrack = true;
            // Selecting another tab recomputes height and minimum width, because each page can
            // have a different preferred size.
            m_tabControl.Selected += new TabControlEventHandler(OnTabControlTabSelected);
            AddTabPages();
            ContentPanel.Controls.Add(m_tabControl);

            m_wereControlsCreated = true;
            }

        private void FullCreateControls()
            {
            // Layout is suspended across creation and synchronization so the pages are laid out
            // once. Height and width are measured only after PerformLayout.
            SuspendLayout();
            ContentPanel.SuspendLayout();

            CreateControls();
            SynchronizeWithSettings();

            ContentPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

            UpdateTabControlHeight();
            UpdateMinimumWidth();
            }

        public void ReloadTabs()
            {
            if (m_wereControlsCreated && null != m_tabControl)
                {
                SuspendLayout();
                ContentPanel.SuspendLayout();
                m_tabControl.SuspendLayout();
                
                // Removes the old pages and rebuilds them by re-reading the configuration
                // variable, so assemblies added to it since creation are picked up.
                m_tabControl.TabPages.Clear();
                AddTabPages();

                m_tabControl.ResumeLayout(false);
                ContentPanel.ResumeLayout(false);
                ResumeLayout(false);
                PerformLayout();

                UpdateTabControlHeight();
                UpdateMinimumWidth();
                }
            }

        public void ClearTabs()
            {
            // Only the pages are removed and the flag stays set. SynchronizeWithSettings then
            // loops over nothing until ReloadTabs refills the control.
            if (m_wereControlsCreated)
                {
                TabControl tabControl = m_tabControl;

                if (null != tabControl)
                    m_tabControl.TabPages.Clear();
                }
            }

        private void OnTabControlTabSelected(Object sender, TabControlEventArgs e)
            {
            UpdateTabControlHeight();
            UpdateMinimumWidth();
            }

        private void UpdateMinimumWidth()
            {
            // Takes the largest MinimumSize.Width across all pages and adds 8 pixels per side. For
            // example, pages of 150 and 300 give 300 + 2 * 8 = 316.
            if (null != m_tabControl && 0 != m_tabControl.TabPages.Count)
                {
                Int32 maxMinimumWidth;

                maxMinimumWidth = 0;

                foreach (TabPage tabPage in m_tabControl.TabPages)
                    {
                    Int32 minimumWidth;

                    minimumWidth = tabPage.MinimumSize.Width;

                    if (minimumWidth > maxMinimumWidth)
                        maxMinimumWidth = minimumWidth;
                    }

                // Only the width is given a computed value; the height argument comes from
                // Utils.CreateBlankInt().
                ContentPanel.MinimumSize = ControlUtilities.MutateSize(ContentPanel.MinimumSize, maxMinimumWidth + 2 * 8, Utils.CreateBlankInt());

                // Raised explicitly so listeners see the new content minimum.
                OnMinimumSizeChanged(System.EventArgs.Empty);
                }
            }

        private void UpdateTabControlHeight()
            {
            if (0 != m_tabControl.TabPages.Count)
                {
                Int32               newHeight;
                Size                preferredSize;

                // The height starts from the selected page's preferred height. With a single tab,
                // no header space is added.
                preferredSize       = m_tabControl.SelectedTab.PreferredSize;
                newHeight           = preferredSize.Height;

                if (m_tabControl.TabCount > 1)
                    {
                    Rectangle   tabBeginRectangle;
                    Int32       tabBiasHeight;
                    Padding     padding;

                    // With more than one tab, adds the header height, twice its top offset and the
                    // page's vertical margin. For example, preferred height 200, tab rect Y 2 and
                    // height 20, and margins of 3 top and 3 bottom give 200 + 20 + 4 + 6 = 230.
                    tabBeginRectangle   = m_tabControl.GetTabRect(0);
                    tabBiasHeight       = tabBeginRectangle.Y * 2;
                    newHeight           += (tabBeginRectangle.Height + tabBiasHeight);
                    padding             = m_tabControl.SelectedTab.Margin;
                    newHeight           += padding.Vertical;
                    }

                m_tabControl.Height = newHeight;
                }
            }
        }
    }
