namespace Bentley.ViewAttributesDialog.Core
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;

    /// <summary>
    /// The view attributes dialog: a window of group panels that edit the settings of one view, the view of its
    /// editing context.
    /// </summary>
    public sealed unsafe class ViewAttributesDialog : Form
    {
        /// <summary>How the dialog was opened.</summary>
        public enum DialogOpenMode
        {
            Unknown,
            Normal,
            Popup,
            PopupAtCursor
        }

        // Held in native memory: the groups and the add-in keep the pointer GetEditingContext returns.
        private readonly VADEditingContext* m_editingContext = (VADEditingContext*)Marshal.AllocHGlobal(sizeof(VADEditingContext));
        private readonly Panel m_groupContainer = new Panel();
        private readonly List<ViewAttributesGroupPanel> m_groups = new List<ViewAttributesGroupPanel>();
        private bool m_coreGroupsAdded;

        public ViewAttributesDialog(VADEditingContext* editingContext)
        {
            *m_editingContext = *editingContext;
            OpenMode = DialogOpenMode.Normal;
            m_groupContainer.Dock = DockStyle.Fill;
            m_groupContainer.AutoScroll = true;
            Controls.Add(m_groupContainer);
        }

        public DialogOpenMode OpenMode { get; set; }

        /// <summary>The dialog opens as large as its groups need, within the screen, and moves up or left to stay on it.</summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Size needed = Size.Empty;
            foreach (ViewAttributesGroupPanel group in m_groups)
                needed = new Size(Math.Max(needed.Width, group.PreferredSize.Width), needed.Height + group.Height);
            Rectangle screen = Screen.FromControl(this).WorkingArea;
            Size frame = Size - ClientSize;
            ClientSize = new Size(Math.Min(needed.Width + SystemInformation.VerticalScrollBarWidth, screen.Width - frame.Width), Math.Min(needed.Height, screen.Height - frame.Height));
            Location = new Point(Math.Max(screen.Left, Math.Min(Left, screen.Right - Width)), Math.Max(screen.Top, Math.Min(Top, screen.Bottom - Height)));
        }

        /// <summary>True when the groups were populated for the selected model rather than a given context.</summary>
        public bool InitializedUsingSelectedModel { get; set; }

        public VADEditingContext* GetEditingContext()
        {
            return m_editingContext;
        }

        /// <summary>The groups the dialog shows, in the order they were added.</summary>
        public IList<ViewAttributesGroupPanel> Groups
        {
            get { return m_groups.AsReadOnly(); }
        }

        public void AddGroup(ViewAttributesGroupPanel group)
        {
            group.SetEditingContext(m_editingContext);
            m_groups.Add(group);
            // Each group spans the dialog's width, below the groups added before it.
            group.Dock = DockStyle.Top;
            m_groupContainer.Controls.Add(group);
            group.BringToFront();
        }

        /// <summary>
        /// Points the groups at the context's view when the dialog already has its own groups; false when they have
        /// to be populated (plug-in groups may already be there).
        /// </summary>
        public bool RefreshForEditingContext(VADEditingContext editingContext)
        {
            if (!m_coreGroupsAdded)
                return false;
            *m_editingContext = editingContext;
            SynchronizeGroups();
            return true;
        }

        /// <summary>
        /// Adds the dialog's own groups the first time, after any plug-in groups, and has every group follow the context.
        /// </summary>
        public void RepopulateAndForceSyncGroups(VADEditingContext editingContext)
        {
            *m_editingContext = editingContext;
            if (!m_coreGroupsAdded)
            {
                AddGroup(new PresentationGroupPanel());
                AddGroup(new DynamicViewSettings.DynamicViewSettingsGroupPanel());
                AddGroup(new ViewSeedOptionsGroupPanel());
                m_coreGroupsAdded = true;
            }
            SynchronizeGroups();
        }

        /// <summary>The apply-to-view tool was removed: the groups show the settings as they now stand.</summary>
        public void OnApplyToViewToolRemoved()
        {
            SynchronizeGroups();
        }

        /// <summary>The selected view changed: a dialog editing the old view follows to the new one.</summary>
        public void OnSelectedViewChanged(int oldViewIndex, int newViewIndex)
        {
            if (m_editingContext->ViewIndex == oldViewIndex)
                RepopulateAndForceSyncGroups(newViewIndex);
        }

        public void RepopulateAndForceSyncGroups(int viewIndex)
        {
            m_editingContext->ViewIndex = viewIndex;
            SynchronizeGroups();
        }

        /// <summary>Has every group follow the current settings of the context's view.</summary>
        public void SynchronizeGroups()
        {
            foreach (ViewAttributesGroupPanel group in m_groups)
                group.SetEditingContext(m_editingContext);
        }
    }
}
