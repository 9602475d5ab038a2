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

        public void RepopulateAndForceSyncGroups(VADEditingContext editingContext)
        {
            *m_editingContext = editingContext;
            SynchronizeGroups();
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
