// Stand-in for the design-explorer framework: the property grid of navigator nodes, a group panel container holding
// a group with the property pane of the instances set on it.
using System;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.Properties;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.DesignExplorer
{
    public class NavigatorPropertyGrid : IDisposable
    {
        private readonly PropertyPane m_propertyPane;
        private readonly GroupPanelContainer m_container = new GroupPanelContainer ();

        public NavigatorPropertyGrid (PropertyPane propertyPane)
        {
            m_propertyPane = propertyPane;
        }

        public Control WinformsControl
        {
            get { return m_container; }
        }

        public ECInstanceListSet InstanceListSet { get; set; }

        /// <summary>Shows the instances of InstanceListSet: one group holding their property pane.</summary>
        public void Reload ()
        {
            foreach (Control control in m_container.Controls)
                control.Dispose ();
            m_container.Controls.Clear ();
            if (null == InstanceListSet || 0 == InstanceListSet.Count)
                return;
            GroupPanel group = new GroupPanel ();
            Bentley.ECObjects.UI.ECPropertyPane pane = m_propertyPane.CreatePane (InstanceListSet);
            // The group's content panel takes the height of what it holds: the pane is as tall as its rows.
            pane.Height = pane.NaturalHeight;
            pane.Dock = DockStyle.Top;
            group.ContentPanel.Controls.Add (pane);
            m_container.Controls.Add (group);
        }

        /// <summary>Shows no instances.</summary>
        public void Clear ()
        {
            InstanceListSet = null;
            Reload ();
        }

        public void Dispose ()
        {
            m_container.Dispose ();
        }
    }
}
