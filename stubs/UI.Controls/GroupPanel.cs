// Stand-in for the UI control library: a titled group of controls; clicking the title collapses or expands the
// content panel (a fixed group has no title bar).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class GroupPanel : UserControl
    {
        private readonly Label m_header = new Label ();
        private readonly GroupContentPanel m_contentPanel = new GroupContentPanel ();
        private GroupDisplayState m_displayState = GroupDisplayState.Expanded;

        public GroupPanel ()
        {
            m_header.Dock = DockStyle.Top;
            m_header.Height = 20;
            m_header.Font = new Font (Font, FontStyle.Bold);
            m_header.Click += (s, e) => DisplayState = GroupDisplayState.Expanded == m_displayState ? GroupDisplayState.Collapsed : GroupDisplayState.Expanded;
            m_contentPanel.Dock = DockStyle.Top;
            m_contentPanel.AutoSize = true;
            m_contentPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add (m_contentPanel);
            Controls.Add (m_header);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            UpdateLook ();
        }

        public string Title
        {
            get { return m_header.Text; }
            set { m_header.Text = value; }
        }

        public GroupDisplayState DisplayState
        {
            get { return m_displayState; }
            set
            {
                if (m_displayState == value)
                    return;
                m_displayState = value;
                UpdateLook ();
                if (null != GroupDisplayStateChanged)
                    GroupDisplayStateChanged (this, new GroupDisplayStateChangedEventArgs (value));
            }
        }

        public event GroupDisplayStateChangedDelegate GroupDisplayStateChanged;

        /// <summary>The title bar.</summary>
        public Control Header
        {
            get { return m_header; }
        }

        public GroupAutoOpenOptions AutoOpenOptions { get; set; }

        public Image Icon { get; set; }

        public string PersistentSettingsKey { get; set; }

        public StandardGroupPanelRenderer Renderer { get; set; } = new StandardGroupPanelRenderer ();

        /// <summary>The panel the group's controls go in.</summary>
        public GroupContentPanel ContentPanel
        {
            get { return m_contentPanel; }
        }

        private void UpdateLook ()
        {
            m_header.Visible = GroupDisplayState.Fixed != m_displayState;
            m_contentPanel.Visible = GroupDisplayState.Collapsed != m_displayState;
        }
    }
}
