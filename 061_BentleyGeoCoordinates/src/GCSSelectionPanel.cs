using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Bentley.GeoCoordinates
    {
    /// <summary>
    /// Lets the user pick a coordinate system: the library's groups and the favorites in a tree, a search box whose
    /// hits are listed with their EPSG codes, and a row of buttons: the chosen system's properties, and OK and Cancel
    /// that close the host form with their result.
    /// </summary>
    public class GCSSelectionPanel : UserControl
        {
        public static readonly string LibraryImageKey = "Library";
        public static readonly string FavoritesImageKey = "Favorites";
        public static readonly string GroupImageKey = "Group";
        public static readonly string GCSImageKey = "GCS";

        private readonly TreeView m_tree;
        private readonly TextBox m_search;
        private readonly ListView m_results;
        private readonly Button m_properties;
        private readonly Button m_ok;
        private readonly Panel m_buttons;
        private readonly Label m_details;
        private readonly TreeNode m_favoritesNode;
        private readonly string m_favoritesFile;
        private readonly bool m_allowOrganizationFileModification;
        private readonly IHostFormProvider2 m_formProvider;
        private readonly GCSFilterDelegate m_filter;
        private readonly ISearchSettingsSaver m_searchSettings;
        private BaseGeoCoordinateSystem m_selected;

        unsafe public GCSSelectionPanel (BaseGeoCoordinateSystem initialCoordSys, string favoritesFileList, Form hostForm, ImageList imageList, bool showButtons,
                                    bool allowOrganizationFileModification, bool allowUserLibraryModification, IHostFormProvider2 formProvider,
                                    GCSFilterDelegate gcsFilter, ISearchSettingsSaver searchSettings)
            {
            m_selected = initialCoordSys;
            m_favoritesFile = null == favoritesFileList ? null : favoritesFileList.Split (';')[0].Trim ();
            m_allowOrganizationFileModification = allowOrganizationFileModification;
            m_formProvider = formProvider;
            m_filter = gcsFilter;
            m_searchSettings = searchSettings;

            m_tree = new TreeView ();
            m_tree.Dock = DockStyle.Fill;
            m_tree.ImageList = imageList;
            m_tree.HideSelection = false;
            m_tree.AfterSelect += delegate (object sender, TreeViewEventArgs e) { SelectName (e.Node.Tag as string); };

            TreeNode library = AddNode (m_tree.Nodes, GeoCoordinateLocalization.GetLocalizedString ("Library"), LibraryImageKey, null);
            foreach (GCSGroup group in GCSGroup.GetGroups (GeoCoordinateManager.SystemLibrary))
                {
                TreeNode groupNode = AddNode (library.Nodes, group.Name + " - " + group.Description, GroupImageKey, null);
                using (GCSNameEnumerator names = new GCSNameEnumerator (group))
                    while (names.MoveNext ())
                        if (Accepts (names.Current))
                            AddNode (groupNode.Nodes, names.Current, GCSImageKey, names.Current);
                }
            library.Expand ();
            m_favoritesNode = AddNode (m_tree.Nodes, GeoCoordinateLocalization.GetLocalizedString ("Favorites"), FavoritesImageKey, null);
            if (null != m_favoritesFile && File.Exists (m_favoritesFile))
                foreach (string line in File.ReadAllLines (m_favoritesFile))
                    if (line.Trim ().Length > 0 && Accepts (line.Trim ()))
                        AddNode (m_favoritesNode.Nodes, line.Trim (), GCSImageKey, line.Trim ());

            m_search = new TextBox ();
            m_search.Dock = DockStyle.Top;
            m_search.TextChanged += delegate { Search (m_search.Text); };

            m_results = new ListView ();
            m_results.View = View.Details;
            m_results.FullRowSelect = true;
            m_results.Dock = DockStyle.Bottom;
            m_results.Height = 160;
            m_results.Columns.Add ("Name", 140);
            m_results.Columns.Add ("Description", 320);
            m_results.Columns.Add ("EPSG", 60);
            m_results.SelectedIndexChanged += delegate
                {
                if (1 == m_results.SelectedItems.Count)
                    SelectName (m_results.SelectedItems[0].Text);
                };
            if (null != m_searchSettings)
                {
                m_searchSettings.ReadState ();
                int[] widths = m_searchSettings.GetColumnWidths ();
                if (null != widths && widths.Length == m_results.Columns.Count)
                    for (int i = 0; i < widths.Length; i++)
                        m_results.Columns[i].Width = widths[i];
                }

            m_details = new Label ();
            m_details.Dock = DockStyle.Bottom;
            m_details.Height = 40;

            m_buttons = PropertiesFormContents.CreateButtonRow (hostForm, out m_ok);
            m_buttons.Visible = showButtons;
            m_properties = new Button ();
            m_properties.Text = GeoCoordinateLocalization.GetLocalizedString ("Properties");
            m_properties.Location = new Point (6, 6);
            m_properties.Click += delegate { ShowProperties (); };
            m_buttons.Controls.Add (m_properties);

            Controls.Add (m_tree);
            Controls.Add (m_search);
            Controls.Add (m_results);
            Controls.Add (m_details);
            Controls.Add (m_buttons);
            ShowDetails ();
            }

        public BaseGeoCoordinateSystem SelectedGCS { get { return m_selected; } }

        public string UserOrganizationName { get; set; }

        private static TreeNode AddNode (TreeNodeCollection nodes, string text, string imageKey, string gcsName)
            {
            TreeNode node = nodes.Add (text);
            node.ImageKey = imageKey;
            node.SelectedImageKey = imageKey;
            node.Tag = gcsName;
            return node;
            }

        private bool Accepts (string name)
            {
            if (null == m_filter)
                return true;
            try
                {
                using (BaseGeoCoordinateSystem gcs = new BaseGeoCoordinateSystem (name))
                    return m_filter (gcs);
                }
            catch (ArgumentException)
                {
                return false;
                }
            }

        /// <summary>Lists the library systems whose key, description or EPSG code contains the text.</summary>
        unsafe private void Search (string text)
            {
            m_results.BeginUpdate ();
            m_results.Items.Clear ();
            if (text.Trim ().Length > 0)
                {
                using (GCSMemberEnumerator members = new GCSMemberEnumerator (GeoCoordinateManager.SystemLibrary))
                    while (members.MoveNext ())
                        {
                        BaseGeoCoordinateSystem gcs = members.Current;
                        string epsg = gcs.GetEPSGCode (true).ToString ();
                        if ((gcs.Name.IndexOf (text, StringComparison.OrdinalIgnoreCase) >= 0 || gcs.Description.IndexOf (text, StringComparison.OrdinalIgnoreCase) >= 0 || epsg == text.Trim ())
                            && (null == m_filter || m_filter (gcs)))
                            m_results.Items.Add (new ListViewItem (new string[] { gcs.Name, gcs.Description, epsg }));
                        gcs.Dispose ();
                        }
                }
            m_results.EndUpdate ();
            }

        private void SelectName (string name)
            {
            if (null == name)
                return;
            m_selected = new BaseGeoCoordinateSystem (name);
            ShowDetails ();
            }

        private void ShowDetails ()
            {
            m_details.Text = null == m_selected ? "" : m_selected.Name + ": " + m_selected.Description + " (" + m_selected.Projection + ", " + m_selected.DatumName + ", " + m_selected.Units + ")";
            m_properties.Enabled = null != m_selected;
            m_ok.Enabled = null != m_selected;
            }

        private void ShowProperties ()
            {
            if (null == m_selected || null == m_formProvider)
                return;
            using (Form form = m_formProvider.GetShowPropertiesForm ())
                {
                new PropertiesFormContents (form, m_selected, false, true, false);
                m_formProvider.ShowModal (form);
                }
            }

        /// <summary>Writes the favorites back to the organization's favorites file, when that may be changed.</summary>
        public void WriteOrganizationFiles ()
            {
            if (!m_allowOrganizationFileModification || string.IsNullOrEmpty (m_favoritesFile))
                return;
            List<string> names = new List<string> ();
            foreach (TreeNode node in m_favoritesNode.Nodes)
                names.Add ((string) node.Tag);
            File.WriteAllLines (m_favoritesFile, names.ToArray ());
            }

        protected override void Dispose (bool disposing)
            {
            if (disposing && null != m_searchSettings)
                {
                int[] widths = new int[m_results.Columns.Count];
                int[] order = new int[m_results.Columns.Count];
                for (int i = 0; i < widths.Length; i++)
                    {
                    widths[i] = m_results.Columns[i].Width;
                    order[i] = m_results.Columns[i].DisplayIndex;
                    }
                m_searchSettings.SaveColumnWidths (widths);
                m_searchSettings.SaveColumnOrder (order);
                m_searchSettings.SaveState ();
                }
            base.Dispose (disposing);
            }
        }
    }
