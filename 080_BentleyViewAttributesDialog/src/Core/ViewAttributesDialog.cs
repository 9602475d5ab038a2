namespace Bentley.ViewAttributesDialog.Core
{
    using System;
    using System.Collections.Generic;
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
        private readonly FlowLayoutPanel m_groupContainer = new FlowLayoutPanel();
        private readonly List<ViewAttributesGroupPanel> m_groups = new List<ViewAttributesGroupPanel>();
        private bool m_coreGroupsAdded;

        public ViewAttributesDialog(VADEditingContext* editingContext)
        {
            *m_editingContext = *editingContext;
            OpenMode = DialogOpenMode.Normal;
            m_groupContainer.Dock = DockStyle.Fill;
            m_groupContainer.FlowDirection = FlowDirection.TopDown;
            m_groupContainer.WrapContents = false;
            m_groupContainer.AutoScroll = true;
            Controls.Add(m_groupContainer);
        }

        public DialogOpenMode OpenMode { get; set; }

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
            m_groupContainer.Controls.Add(group);
        }

        /// <summary>
        /// Points the groups at the context's view when the dialog already has groups; false when there is nothing
        /// to refresh and the groups have to be populated.
        /// </summary>
        public bool RefreshForEditingContext(VADEditingContext editingContext)
        {
            if (0 == m_groups.Count)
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
