// Stand-in for the UI control library: a scrolling column of group panels, each as wide as the container.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class GroupPanelContainer : FlowLayoutPanel
    {
        private static readonly Dictionary<string, string> s_customPersistentData = new Dictionary<string, string> ();

        public GroupPanelContainer (string persistentSettingsKey) : this ()
        {
            PersistentSettingsKey = persistentSettingsKey;
        }

        /// <summary>The caller's own state string kept under the container's settings key for this session.</summary>
        public string GetCustomPersistentData ()
        {
            string data;
            return null != PersistentSettingsKey && s_customPersistentData.TryGetValue (PersistentSettingsKey, out data) ? data : null;
        }

        public void SetCustomPersistentData (string data)
        {
            if (null != PersistentSettingsKey)
                s_customPersistentData[PersistentSettingsKey] = data;
        }

        public GroupPanelContainer ()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }

        /// <summary>How the container scales with the font or screen; the stand-in lays its groups out as they are.</summary>
        public AutoScaleMode AutoScaleMode { get; set; }

        /// <summary>When the container validates its groups' input as focus leaves them.</summary>
        public AutoValidate AutoValidate { get; set; }

        public bool AllowGroupHeaderContextMenuManagement { get; set; }
        public bool AllowGroupPanelReordering { get; set; }
        public bool AllowGroupPanelShowHide { get; set; }
        public bool AllowMultipleOpenGroups { get; set; }
        public GroupAutoOpenOptions AutoOpenOptions { get; set; }
        public int InterGroupPadding { get; set; }
        public GroupLayoutPreset LayoutPreset { get; set; }
        public int? MinimumColumnWidthOverride { get; set; }
        public string PersistentSettingsKey { get; set; }

        /// <summary>The group panels, top to bottom.</summary>
        public IList<GroupPanel> GroupPanels
        {
            get { return Controls.OfType<GroupPanel> ().ToList (); }
        }

        /// <summary>Raised before a group in the container opens or closes; a handler may cancel.</summary>
        public event GroupDisplayStateChangingDelegate GroupPanelDisplayStateChanging;

        /// <summary>Raised after a group in the container opened or closed.</summary>
        public event GroupDisplayStateChangedDelegate GroupPanelDisplayStateChanged;

        /// <summary>Opens the group (closing the others unless several may be open).</summary>
        public void ActivateGroup (GroupPanel group)
        {
            group.SetDisplayState (GroupDisplayState.Expanded, GroupDisplayStateChangeReason.TaskGroupContainerRequest);
        }

        /// <summary>The size the groups need stacked in one column of the given width.</summary>
        public System.Drawing.Size GetIdealSingleColumnSize (int width)
        {
            int height = Padding.Vertical;
            foreach (GroupPanel group in GroupPanels)
                if (group.Visible)
                    height += group.GetPreferredSize (new System.Drawing.Size (width - Padding.Horizontal, 0)).Height + group.Margin.Vertical + InterGroupPadding;
            return new System.Drawing.Size (width, height);
        }

        /// <summary>Removes and disposes every group.</summary>
        public void RemoveAllGroups ()
        {
            foreach (GroupPanel group in GroupPanels)
            {
                Controls.Remove (group);
                group.Dispose ();
            }
        }

        /// <summary>Scrolls the container as a mouse wheel turn over it would.</summary>
        public void InvokeMouseWheelEventHandler (MouseEventArgs args)
        {
            OnMouseWheel (args);
        }

        private void Group_DisplayStateChanging (GroupPanel sender, GroupDisplayStateChangingEventArgs e)
        {
            if (null != GroupPanelDisplayStateChanging)
                GroupPanelDisplayStateChanging (sender, e);
        }

        private void Group_DisplayStateChanged (GroupPanel sender, GroupDisplayStateChangedEventArgs e)
        {
            if (GroupDisplayState.Expanded == e.NewDisplayState && !AllowMultipleOpenGroups)
            {
                foreach (GroupPanel other in GroupPanels)
                    if (other != sender && GroupDisplayState.Expanded == other.DisplayState)
                        other.SetDisplayState (GroupDisplayState.Collapsed, GroupDisplayStateChangeReason.TaskGroupContainerRequest);
            }
            if (null != GroupPanelDisplayStateChanged)
                GroupPanelDisplayStateChanged (sender, e);
        }

        protected override void OnControlAdded (ControlEventArgs e)
        {
            base.OnControlAdded (e);
            e.Control.Width = ClientSize.Width - Padding.Horizontal - e.Control.Margin.Horizontal;
            GroupPanel group = e.Control as GroupPanel;
            if (null == group)
                return;
            group.GroupDisplayStateChanging += Group_DisplayStateChanging;
            group.GroupDisplayStateChanged += Group_DisplayStateChanged;
            if (GroupAutoOpenOptions.AutoOpenFirstPanel == AutoOpenOptions && !GroupPanels.Any (g => GroupDisplayState.Expanded == g.DisplayState))
                ActivateGroup (GroupPanels[0]);
        }

        protected override void OnControlRemoved (ControlEventArgs e)
        {
            base.OnControlRemoved (e);
            GroupPanel group = e.Control as GroupPanel;
            if (null == group)
                return;
            group.GroupDisplayStateChanging -= Group_DisplayStateChanging;
            group.GroupDisplayStateChanged -= Group_DisplayStateChanged;
        }

        protected override void OnSizeChanged (System.EventArgs e)
        {
            base.OnSizeChanged (e);
            foreach (Control control in Controls)
                control.Width = ClientSize.Width - Padding.Horizontal - control.Margin.Horizontal;
        }
    }
}
