using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.WmsClient
{
    /// <summary>
    /// The map editor: the server's layers beside the map's layers with their styles, the map's image format and
    /// coordinate system, and a preview of the map as the server draws it. OK saves the map to its file.
    /// </summary>
    public class MapDefinitionForm : Bentley.MicroStation.WinForms.Adapter
    {
        private WmsECObjectModel m_ecObjectModel;
        private MapSpecification m_map;
        private Hashtable m_layerStyleSet;
        private WmsMapTreeView m_layerTree;
        private ListView m_mapLayers;
        private WmsMapComboBox m_styleCombo;
        private ComboBox m_formatCombo;
        private Label m_srsLabel;
        private Label m_previewStatus;
        private PictureBox m_preview;
        private PreviewProvider m_previewProvider;
        private Server.ServerStateChanged m_capabilitiesChanged;

        internal MapDefinitionForm(WmsECObjectModel ecObjectModel)
        {
            m_ecObjectModel = ecObjectModel;
            m_layerStyleSet = new Hashtable();
            InitializeComponent();
            m_previewProvider = new PreviewProvider(this);
            m_previewProvider.RequestFinishedEvent = new EventHandler(PreviewFinished);
            m_capabilitiesChanged = new Server.ServerStateChanged(ServerChanged);
        }

        private Button AddButton(string key, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.Name = key;
            button.Text = WmsClientLocalization.GetLocalizedString(key);
            button.SetBounds(x, y, 110, 24);
            if (null != click)
                button.Click += click;
            Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            Name = "WmsMapDialog";
            Text = WmsClientLocalization.GetLocalizedString("WMSMapDef");
            ClientSize = new Size(900, 560);

            m_layerTree = new WmsMapTreeView();
            m_layerTree.Name = "LayerTree";
            m_layerTree.ShowNodeToolTips = true;
            m_layerTree.SetBounds(8, 8, 260, 500);
            Controls.Add(m_layerTree);
            AddButton("AddLayers", 8, 516, new EventHandler(AddLayersClicked));

            m_mapLayers = new ListView();
            m_mapLayers.Name = "MapLayers";
            m_mapLayers.View = View.Details;
            m_mapLayers.FullRowSelect = true;
            m_mapLayers.HideSelection = false;
            m_mapLayers.MultiSelect = false;
            m_mapLayers.Columns.Add(WmsClientLocalization.GetLocalizedString("Title"), 120);
            m_mapLayers.Columns.Add(WmsClientLocalization.GetLocalizedString("Name"), 90);
            m_mapLayers.Columns.Add(WmsClientLocalization.GetLocalizedString("Style"), 90);
            m_mapLayers.SetBounds(276, 8, 310, 460);
            m_mapLayers.SelectedIndexChanged += new EventHandler(MapLayerSelected);
            Controls.Add(m_mapLayers);
            m_styleCombo = new WmsMapComboBox();
            m_styleCombo.Name = "StyleCombo";
            m_styleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_styleCombo.SetBounds(276, 480, 190, 24);
            m_styleCombo.SelectionChangeCommitted += new EventHandler(StyleChosen);
            Controls.Add(m_styleCombo);
            AddButton("RemoveLayer", 476, 480, new EventHandler(RemoveLayerClicked));

            m_srsLabel = new Label();
            m_srsLabel.Name = "SrsLabel";
            m_srsLabel.SetBounds(594, 8, 180, 24);
            Controls.Add(m_srsLabel);
            AddButton("SelectSRS", 782, 8, new EventHandler(SelectSrsClicked));
            m_formatCombo = new ComboBox();
            m_formatCombo.Name = "FormatCombo";
            m_formatCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_formatCombo.SetBounds(594, 40, 180, 24);
            m_formatCombo.SelectionChangeCommitted += new EventHandler(FormatChosen);
            Controls.Add(m_formatCombo);
            m_preview = new PictureBox();
            m_preview.Name = "Preview";
            m_preview.BorderStyle = BorderStyle.FixedSingle;
            m_preview.SetBounds(594, 72, 298, 298);
            Controls.Add(m_preview);
            m_previewStatus = new Label();
            m_previewStatus.Name = "PreviewStatus";
            m_previewStatus.SetBounds(594, 376, 298, 90);
            Controls.Add(m_previewStatus);

            Button ok = AddButton("Ok", 664, 528, null);
            ok.DialogResult = DialogResult.OK;
            AcceptButton = ok;
            Button cancel = AddButton("Cancel", 782, 528, null);
            cancel.DialogResult = DialogResult.Cancel;
            CancelButton = cancel;
        }

        internal MapSpecification Map
        {
            get { return m_map; }
        }

        internal LayerStyleGroup FindByLayerAndStyleNames(string layerName, string styleName)
        {
            return LayerStyleGroup.FindByLayerAndStyleNames(m_layerStyleSet, layerName, styleName);
        }

        /// <summary>
        /// Edits the map of the input file, or a new map of a server the user picks, and saves it to the output
        /// file (the input file when none is given). The arguments tell how it ended.
        /// </summary>
        internal void OpenMapEditor(MapEditorArguments args)
        {
            // The map and the server share their coordinate system objects while the editor is open.
            BaseGCSWrapper.LockTable();
            Server.CapabilitiesChanged += m_capabilitiesChanged;
            Server.StateChanged += m_capabilitiesChanged;
            try
            {
                if (null != args.InputFileName)
                    m_map = XwmsHandler.LoadXwmsSpecification(args.InputFileName);
                else
                    m_map = NewMap();
                if (null == m_map)
                {
                    args.Cancelled = true;
                    return;
                }
                if (null != m_map.Server.Capabilities)
                    ShowServer();
                else
                    m_map.Server.UpdateCapabilities(VersionStringValue.UseInputVersion);
                ShowMap();

                Modal = true;
                AttachAsTopLevelForm(ClientApp.AppObject, true, Name);
                DialogResult result = ShowDialog();
                DetachFromMicroStation();

                string path = (null != args.OutputFileName) ? args.OutputFileName : m_map.Path;
                if (DialogResult.OK == result && null == path)
                {
                    using (SaveFileDialog dlg = new SaveFileDialog())
                    {
                        dlg.Filter = WmsClientLocalization.GetLocalizedString("XwmsFileFilter");
                        if (DialogResult.OK == dlg.ShowDialog())
                            path = dlg.FileName;
                    }
                }
                args.Cancelled = (DialogResult.OK != result || null == path);
                if (!args.Cancelled)
                {
                    m_map.Save(path);
                    args.OutputFileName = path;
                }
            }
            catch (Exception e)
            {
                args.EditorException = e;
                Utilities.WriteErrorToMessageCenter(WmsClientLocalization.GetLocalizedString("WMSMapDef"), e.Message);
            }
            finally
            {
                Server.CapabilitiesChanged -= m_capabilitiesChanged;
                Server.StateChanged -= m_capabilitiesChanged;
                m_previewProvider.CancelCurrentRequest();
                BaseGCSWrapper.UnlockTable();
            }
        }

        /// <summary>
        /// A new map of the server the user picks from the servers list; null when none is picked.
        /// </summary>
        private MapSpecification NewMap()
        {
            using (ServersManagerForm servers = new ServersManagerForm(WmsClientLocalization.GetLocalizedString("SelectServer"), m_ecObjectModel, false))
            {
                if (DialogResult.OK != servers.ShowDialog(ClientApp.AppObject, ServerSet.AllServers, null) || null == servers.SelectedServer)
                    return null;
                return new MapSpecification(servers.SelectedServer, null);
            }
        }

        private void ServerChanged(Server server)
        {
            if (null != m_map && server == m_map.Server && IsHandleCreated && !IsDisposed)
                BeginInvoke(new MethodInvoker(delegate { ShowServer(); ShowMap(); }));
        }

        /// <summary>
        /// Shows the server's layers and formats once its capabilities are read, and gives the map the server's
        /// GetMap URL and version, first coordinate system and format when it has none.
        /// </summary>
        private void ShowServer()
        {
            Server server = m_map.Server;
            m_previewStatus.Text = server.ServerStatus + " " + server.ExceptionMessage;
            Layer[] layers = server.Layers;
            if (null == layers || 0 != m_layerTree.Nodes.Count)
                return;
            foreach (Layer layer in layers)
            {
                LayerChooserTreeNode node = new LayerChooserTreeNode(layer);
                node.InsertNode(m_layerTree.Nodes, node);
                node.Populate();
            }
            m_layerTree.ExpandAll();
            if (null == m_map.GetMapRequestURL)
            {
                m_map.GetMapRequestURL = server.GetMapRequestURL;
                m_map.Version = server.Capabilities.Version;
            }
            m_formatCombo.Items.Clear();
            foreach (string format in server.GetFormatsArray())
                m_formatCombo.Items.Add(format);
            if (null == m_map.Format && 0 != m_formatCombo.Items.Count)
                m_map.Format = m_formatCombo.Items[0] as string;
            if ((null == m_map.SRS || !m_map.SRS.IsValid) && 0 <= server.GetSrsIndex("EPSG:4326"))
                m_map.SetSRS(server.GetSRS("EPSG:4326"), false, false);
            else if (null == m_map.SRS || !m_map.SRS.IsValid)
                m_map.SetSRS(server.GetSRS(server.GetSrsString(0)), false, false);
            if (null == m_map.MaxPixelsWidth)
            {
                m_map.MaxPixelsWidth = server.MaxWidth;
                m_map.MaxPixelsHeight = server.MaxHeight;
            }
        }

        /// <summary>
        /// The server's named layer of that name; null when the server does not offer it (or is not read yet).
        /// </summary>
        private Layer FindLayer(string name)
        {
            Layer[] layers = m_map.Server.GetAllNamedLayers();
            if (null != layers)
                foreach (Layer layer in layers)
                    if (layer.Name.Equals(name))
                        return layer;
            return null;
        }

        private ArrayList MapLayers()
        {
            ArrayList layers = new ArrayList();
            foreach (string name in Utilities.ParseCommaSeparatedString(m_map.LayersString))
            {
                Layer layer = FindLayer(name);
                if (null != layer)
                    layers.Add(layer);
            }
            return layers;
        }

        /// <summary>
        /// Lists the map's layers with their styles, shows its system and format, and asks for a new preview.
        /// </summary>
        private void ShowMap()
        {
            m_mapLayers.Items.Clear();
            m_layerStyleSet.Clear();
            string[] names = Utilities.ParseCommaSeparatedString(m_map.LayersString);
            for (int i = 0; i < names.Length; ++i)
            {
                Layer layer = FindLayer(names[i]);
                ListViewItem item = new ListViewItem(new string[] { names[i], names[i], string.Empty });
                if (null != layer)
                {
                    LayerUIHandler handler = new LayerUIHandler(layer, m_map, i);
                    item.SubItems[0].Text = handler.Title;
                    item.SubItems[2].Text = handler.StyleTitle;
                    item.Tag = handler;
                    new LayerStyleGroup(layer, handler.GetStyle()).AddToSet(m_layerStyleSet);
                }
                m_mapLayers.Items.Add(item);
            }
            m_srsLabel.Text = (null != m_map.SRS) ? m_map.SRS.Name : string.Empty;
            m_formatCombo.SelectedItem = m_map.Format;
            if (IsHandleCreated)
                RefreshPreview();
        }

        /// <summary>
        /// Shows what came in before the window was up: the server's capabilities and the first preview.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowServer();
            ShowMap();
        }

        private void RefreshPreview()
        {
            if (0 == m_map.LayersString.Length || null == m_map.SRS || 0 == m_map.EnglishBoundingBox.Length || null == m_map.Format || null == m_map.GetMapRequestURL)
                return;
            m_previewStatus.Text = WmsClientLocalization.GetLocalizedString("WaitingForServer");
            m_previewProvider.StartRefresh(m_map.GetMapURL(m_preview.Width, m_preview.Height), m_map.Server.GetLoginInfo(), false);
        }

        private void PreviewFinished(object sender, EventArgs e)
        {
            m_preview.Image = m_previewProvider.CurrentImage;
            if (null != m_previewProvider.CurrentImage)
                m_previewStatus.Text = string.Empty;
            else if (m_previewProvider.HaveServerError)
                m_previewStatus.Text = m_previewProvider.CurrentSE.DocumentElement.InnerText.Trim();
            else
                m_previewStatus.Text = WmsClientLocalization.GetLocalizedString("ServerOrConnError");
        }

        private void AddLayersClicked(object sender, EventArgs e)
        {
            foreach (TreeNode node in m_layerTree.SelectedNodes)
            {
                LayerChooserTreeNode layerNode = node as LayerChooserTreeNode;
                if (null != layerNode && null != layerNode.Layer.Name)
                    m_map.AddLayer(layerNode.Layer);
            }
            m_map.CalculateRange(MapLayers().ToArray(typeof(Layer)) as Layer[]);
            ShowMap();
        }

        private void RemoveLayerClicked(object sender, EventArgs e)
        {
            if (0 == m_mapLayers.SelectedIndices.Count)
                return;
            m_map.RemoveLayer(m_mapLayers.SelectedIndices[0]);
            m_map.CalculateRange(MapLayers().ToArray(typeof(Layer)) as Layer[]);
            ShowMap();
        }

        /// <summary>
        /// Offers the server's default and the layer's own styles for the selected layer.
        /// </summary>
        private void MapLayerSelected(object sender, EventArgs e)
        {
            m_styleCombo.Items.Clear();
            LayerUIHandler handler = (0 != m_mapLayers.SelectedItems.Count) ? m_mapLayers.SelectedItems[0].Tag as LayerUIHandler : null;
            if (null == handler)
                return;
            m_styleCombo.Items.Add(WmsClientLocalization.GetLocalizedString("ServerDefault"));
            foreach (Layer.StyleType style in handler.GetLayer().Styles)
                m_styleCombo.Items.Add(style.Title);
            Layer.StyleType current = handler.GetStyle();
            m_styleCombo.SelectedIndex = (null == current) ? 0 : 1 + Array.IndexOf(handler.GetLayer().Styles, current);
        }

        private void StyleChosen(object sender, EventArgs e)
        {
            LayerUIHandler handler = (0 != m_mapLayers.SelectedItems.Count) ? m_mapLayers.SelectedItems[0].Tag as LayerUIHandler : null;
            if (null == handler || 0 > m_styleCombo.SelectedIndex)
                return;
            handler.SetStyle((0 == m_styleCombo.SelectedIndex) ? null : handler.GetLayer().Styles[m_styleCombo.SelectedIndex - 1]);
            int index = handler.Index;
            ShowMap();
            m_mapLayers.Items[index].Selected = true;
        }

        private void FormatChosen(object sender, EventArgs e)
        {
            m_map.Format = m_formatCombo.SelectedItem as string;
            RefreshPreview();
        }

        /// <summary>
        /// Lets the user pick one of the server's coordinate systems the library knows; the map's range is carried
        /// into it, or worked out again when it is calculated.
        /// </summary>
        private void SelectSrsClicked(object sender, EventArgs e)
        {
            BaseGCSWrapper[] srsArray = m_map.Server.GetSrsArray();
            foreach (BaseGCSWrapper srs in srsArray)
                srs.Allowed = srs.IsValid;
            using (SrsSelectorForm dlg = new SrsSelectorForm(srsArray, m_map.SRS))
            {
                if (DialogResult.OK != dlg.ShowDialog() || null == dlg.SelectedSRS)
                    return;
                m_map.SetSRS(dlg.SelectedSRS, true, true);
            }
            m_map.CalculateRange(MapLayers().ToArray(typeof(Layer)) as Layer[]);
            ShowMap();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_previewProvider.Dispose();
            base.Dispose(disposing);
        }
    }
}
