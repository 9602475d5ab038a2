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
        public IEnumerable<GroupPanel> GroupPanels
        {
            get { return Controls.OfType<GroupPanel> ().ToList (); }
        }

        protected override void OnControlAdded (ControlEventArgs e)
        {
            base.OnControlAdded (e);
            e.Control.Width = ClientSize.Width - Padding.Horizontal;
        }

        protected override void OnSizeChanged (System.EventArgs e)
        {
            base.OnSizeChanged (e);
            foreach (Control control in Controls)
                control.Width = ClientSize.Width - Padding.Horizontal;
        }
    }
}
