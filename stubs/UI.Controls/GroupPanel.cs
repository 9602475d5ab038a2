// Stand-in for the UI control library: a titled group of controls; clicking the title collapses or expands the
// content panel (a fixed group has no title bar). Subclasses choose their header, content panel and renderer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class GroupPanel : UserControl
    {
        private IGroupPanelRenderer m_renderer;
        private readonly GroupHeader m_header;
        private readonly GroupContentPanel m_contentPanel;
        private GroupDisplayState m_displayState = GroupDisplayState.Expanded;

        public GroupPanel ()
        {
            m_renderer = CreateRenderer ();
            m_header = CreateGroupHeader ();
            m_contentPanel = CreateGroupContentPanel ();
            m_contentPanel.Dock = DockStyle.Top;
            m_contentPanel.AutoSize = true;
            m_contentPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add (m_contentPanel);
            Controls.Add (m_header);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            UpdateLook ();
        }

        /// <summary>An AutoSize group is as wide as its content (Mono's layout counts only the height of docked controls),
        /// and in a group panel container at least as wide as the container's column.</summary>
        public override Size GetPreferredSize (Size proposedSize)
        {
            Size size = base.GetPreferredSize (proposedSize);
            int width = Math.Max (size.Width, m_contentPanel.PreferredSize.Width);
            GroupPanelContainer container = Parent as GroupPanelContainer;
            if (null != container)
                width = Math.Max (width, container.ClientSize.Width - container.Padding.Horizontal - Margin.Horizontal);
            return new Size (width, size.Height);
        }

        /// <summary>The header the group shows; override to give a header of its own.</summary>
        protected virtual GroupHeader CreateGroupHeader ()
        {
            return new GroupHeader (this, null, null);
        }

        /// <summary>The panel the group's controls go in; override to give a panel of its own.</summary>
        protected virtual GroupContentPanel CreateGroupContentPanel ()
        {
            return new GroupContentPanel (this);
        }

        /// <summary>The renderer the group is drawn with unless one is set.</summary>
        protected virtual IGroupPanelRenderer CreateRenderer ()
        {
            return new StandardGroupPanelRenderer ();
        }

        public string Title
        {
            get { return m_header.Title; }
            set { m_header.Title = value; }
        }

        public GroupDisplayState DisplayState
        {
            get { return m_displayState; }
            set { SetDisplayState (value, GroupDisplayStateChangeReason.Programmatic); }
        }

        /// <summary>Changes the display state unless a GroupDisplayStateChanging handler cancels; true if it changed.</summary>
        public bool SetDisplayState (GroupDisplayState value, GroupDisplayStateChangeReason reason)
        {
            if (m_displayState == value)
                return false;
            GroupDisplayStateChangingEventArgs changing = new GroupDisplayStateChangingEventArgs (value, reason);
            OnGroupDisplayStateChanging (changing);
            if (changing.Cancel)
                return false;
            m_displayState = value;
            UpdateLook ();
            OnGroupDisplayStateChanged (new GroupDisplayStateChangedEventArgs (value, reason));
            return true;
        }

        /// <summary>Called by the header when it is clicked: opens a collapsed group, closes an open one.</summary>
        internal void ToggleFromHeader ()
        {
            if (GroupDisplayState.Fixed == m_displayState)
                return;
            SetDisplayState (GroupDisplayState.Expanded == m_displayState ? GroupDisplayState.Collapsed : GroupDisplayState.Expanded,
                             GroupDisplayStateChangeReason.HeaderClick);
        }

        protected virtual void OnGroupDisplayStateChanging (GroupDisplayStateChangingEventArgs args)
        {
            if (null != GroupDisplayStateChanging)
                GroupDisplayStateChanging (this, args);
        }

        protected virtual void OnGroupDisplayStateChanged (GroupDisplayStateChangedEventArgs args)
        {
            // Subscribers hear of changes to a group on screen, not of the state a form sets while it is built.
            if (null != GroupDisplayStateChanged && Visible)
                GroupDisplayStateChanged (this, args);
        }

        /// <summary>Called once before the group goes away, while its controls still hold what the user set: the group
        /// stores its persistent settings here.</summary>
        protected virtual void OnLastSaveSettingsChance (EventArgs args)
        {
        }

        /// <summary>Raised when the group's minimum size changed, so containers read it again.</summary>
        public event EventHandler MinimumSizeChanged;

        protected virtual void OnMinimumSizeChanged (EventArgs args)
        {
            if (null != MinimumSizeChanged)
                MinimumSizeChanged (this, args);
        }

        public event GroupDisplayStateChangingDelegate GroupDisplayStateChanging;

        public event GroupDisplayStateChangedDelegate GroupDisplayStateChanged;

        /// <summary>The title bar.</summary>
        public GroupHeader Header
        {
            get { return m_header; }
        }

        public GroupAutoOpenOptions AutoOpenOptions { get; set; }

        public Image Icon
        {
            get { return m_header.Icon; }
            set { m_header.Icon = value as Bitmap ?? (null == value ? null : new Bitmap (value)); }
        }

        public string PersistentSettingsKey { get; set; }

        private static readonly System.Collections.Generic.Dictionary<string, string> s_customPersistentData = new System.Collections.Generic.Dictionary<string, string> ();

        /// <summary>Text the group keeps under its PersistentSettingsKey while the program runs.</summary>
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

        public IGroupPanelRenderer Renderer
        {
            get { return m_renderer; }
            set
            {
                m_renderer = value ?? CreateRenderer ();
                if (null != m_header)
                {
                    m_header.Height = m_renderer.ComputeHeaderHeight (m_header);
                    m_header.Invalidate ();
                }
            }
        }

        /// <summary>The panel the group's controls go in.</summary>
        public GroupContentPanel ContentPanel
        {
            get { return m_contentPanel; }
        }

        private void UpdateLook ()
        {
            m_header.Visible = GroupDisplayState.Fixed != m_displayState;
            m_contentPanel.Visible = GroupDisplayState.Collapsed != m_displayState;
            m_header.Invalidate ();
        }
    }
}
