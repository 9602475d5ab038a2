using System;
using System.Collections;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;

namespace Bentley.WmsClient
{
    /// <summary>
    /// The servers panel of the servers dialog: the list of servers (favourite mark, capabilities URL, connection
    /// state) beside the description of the selected one. Selecting or adding a server reads its capabilities.
    /// </summary>
    internal class ServersControl : UserControl
    {
        private WmsECObjectModel m_ecObjectModel;
        private bool m_allowModification;
        private ServersManagerForm m_manager;
        private ServerSet m_servers;
        private SplitContainer m_splitter;
        private ListView m_serversList;
        private ListView m_detailsList;
        private Server.ServerStateChanged m_stateChanged;

        internal ServersControl(WmsECObjectModel ecObjectModel, bool allowModification, ServersFormLayout layout, ServersManagerForm manager)
        {
            m_ecObjectModel = ecObjectModel;
            m_allowModification = allowModification;
            m_manager = manager;

            m_splitter = new SplitContainer();
            m_splitter.Dock = DockStyle.Fill;
            m_serversList = new ListView();
            m_serversList.Name = "ServersList";
            m_serversList.View = View.Details;
            m_serversList.FullRowSelect = true;
            m_serversList.HideSelection = false;
            m_serversList.Dock = DockStyle.Fill;
            m_serversList.Columns.Add(string.Empty, layout.FavoriteColumnWidth);
            m_serversList.Columns.Add(WmsClientLocalization.GetLocalizedString("URL"), layout.UrlColumnWidth);
            m_serversList.Columns.Add(WmsClientLocalization.GetLocalizedString("Connection"), layout.ConnectionColumnWidth);
            m_serversList.SelectedIndexChanged += new EventHandler(SelectionChanged);
            m_serversList.DoubleClick += new EventHandler(ListDoubleClick);

            m_detailsList = new ListView();
            m_detailsList.Name = "ServerDetails";
            m_detailsList.View = View.Details;
            m_detailsList.Dock = DockStyle.Fill;
            m_detailsList.Columns.Add(WmsClientLocalization.GetLocalizedString("Property"), 140);
            m_detailsList.Columns.Add(WmsClientLocalization.GetLocalizedString("Value"), 300);

            m_splitter.Panel1.Controls.Add(m_serversList);
            m_splitter.Panel2.Controls.Add(m_detailsList);
            Controls.Add(m_splitter);

            // Servers report from the retriever's thread; the panel shows the change on its own thread.
            m_stateChanged = new Server.ServerStateChanged(ServerChanged);
            Server.StateChanged += m_stateChanged;
            Server.CapabilitiesChanged += m_stateChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Server.StateChanged -= m_stateChanged;
                Server.CapabilitiesChanged -= m_stateChanged;
            }
            base.Dispose(disposing);
        }

        private void ServerChanged(Server server)
        {
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(new MethodInvoker(delegate { ShowServerState(server); }));
        }

        private void ShowServerState(Server server)
        {
            foreach (ListViewItem item in m_serversList.Items)
                if (item.Tag == server)
                    SetItemTexts(item);
            if (server == SelectedServer)
                ShowDetails(server);
        }

        private void SetItemTexts(ListViewItem item)
        {
            Server server = item.Tag as Server;
            item.SubItems[0].Text = server.EditorFavorite ? "*" : string.Empty;
            item.SubItems[1].Text = server.GetCapabilitiesRequestURL;
            item.SubItems[2].Text = server.GeneralServerStatus;
        }

        private void ShowDetails(Server server)
        {
            m_detailsList.Items.Clear();
            if (null == server)
                return;
            IECInstance instance = m_ecObjectModel.CreateServerInstance(server);
            foreach (IECPropertyValue value in instance)
                if (!value.IsNull)
                    m_detailsList.Items.Add(new ListViewItem(new string[] { WmsClientLocalization.GetLocalizedString(value.AccessString), value.StringValue }));
        }

        /// <summary>
        /// Reads the capabilities of a server not yet asked.
        /// </summary>
        private static void Connect(Server server)
        {
            if (ConnectionState.None == server.ConnectionState)
                server.UpdateCapabilities(VersionStringValue.UseInputVersion);
        }

        private void SelectionChanged(object sender, EventArgs e)
        {
            Server server = SelectedServer;
            if (null != server)
                Connect(server);
            ShowDetails(server);
        }

        private void ListDoubleClick(object sender, EventArgs e)
        {
            Server server = SelectedServer;
            if (m_allowModification && null != server)
                m_manager.EditEntry(server);
        }

        internal void SetServers(ServerSet servers)
        {
            m_servers = servers;
            UpdatedServers(null);
        }

        /// <summary>
        /// Lists the servers again; a server given is selected and its capabilities are read.
        /// </summary>
        internal void UpdatedServers(Server server)
        {
            m_serversList.BeginUpdate();
            m_serversList.Items.Clear();
            foreach (Server s in m_servers.GetAllServersArray(true))
            {
                ListViewItem item = new ListViewItem(new string[3]);
                item.Tag = s;
                SetItemTexts(item);
                m_serversList.Items.Add(item);
            }
            m_serversList.EndUpdate();
            if (null != server)
                SelectServersListViewEntry(server);
        }

        internal void SelectServersListViewEntry(Server server)
        {
            foreach (ListViewItem item in m_serversList.Items)
            {
                item.Selected = (item.Tag == server);
                if (item.Selected)
                    item.EnsureVisible();
            }
        }

        internal Server SelectedServer
        {
            get
            {
                return (0 < m_serversList.SelectedItems.Count) ? m_serversList.SelectedItems[0].Tag as Server : null;
            }
        }

        internal void ToggleFavoriteState()
        {
            foreach (ListViewItem item in m_serversList.SelectedItems)
            {
                Server server = item.Tag as Server;
                server.EditorFavorite = !server.EditorFavorite;
                SetItemTexts(item);
            }
        }

        internal void DeleteSelectedServers()
        {
            if (!m_allowModification)
                return;
            foreach (ListViewItem item in m_serversList.SelectedItems)
                DeleteServer(item.Tag as Server, false);
            UpdatedServers(null);
        }

        /// <summary>
        /// Removes the server from the set; the list shows it until it is listed again, unless updateList.
        /// </summary>
        internal void DeleteServer(Server server, bool updateList)
        {
            m_servers.Remove(server);
            if (updateList)
                UpdatedServers(null);
        }

        internal void DoLayout(ServersFormLayout layout)
        {
            m_serversList.Columns[0].Width = layout.FavoriteColumnWidth;
            m_serversList.Columns[1].Width = layout.UrlColumnWidth;
            m_serversList.Columns[2].Width = layout.ConnectionColumnWidth;
        }

        /// <summary>
        /// The splitter goes where the layout says once the panel has its final width.
        /// </summary>
        internal void CompleteLayout(ServersFormLayout layout)
        {
            if (layout.SplitterDistance < m_splitter.Width)
                m_splitter.SplitterDistance = layout.SplitterDistance;
        }

        internal void SaveLayout(Hashtable ht)
        {
            ht["SplitterDistance"] = m_splitter.SplitterDistance.ToString();
            ht["FavoriteColumnWidth"] = m_serversList.Columns[0].Width.ToString();
            ht["UrlColumnWidth"] = m_serversList.Columns[1].Width.ToString();
            ht["ConnectionColumnWidth"] = m_serversList.Columns[2].Width.ToString();
        }
    }
}
