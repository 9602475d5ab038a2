using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Bentley.Internal.MicroStation;
using Bentley.WmsClient;
using Xunit;

namespace WmsClient.Tests
{
    /// <summary>The add-in loaded into this process by the host's core, its servers answered by a test server.</summary>
    public class WmsClientKeyinTests
    {
        private static readonly object s_lock = new object ();
        private static TestMapServer s_server;
        private static string s_folder;

        private static void Load ()
        {
            if (null != s_server)
                return;
            s_server = new TestMapServer ();
            s_folder = Path.Combine (Path.GetTempPath (), "wmsclient-tests-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (s_folder);
            File.WriteAllText (Path.Combine (s_folder, "seed.xml"), "<WmsServers><Server><GetCapabilitiesUrl>" + s_server.BaseUrl + "wms</GetCapabilitiesUrl></Server></WmsServers>");
            HostSession.DefineConfigurationVariable ("MS_WMS_SERVERS_SEED", Path.Combine (s_folder, "seed.xml"));
            HostSession.DefineConfigurationVariable ("MS_WMS_SERVERS", Path.Combine (s_folder, "servers", "WmsServers.xml"));
            HostSession.LoadAddIn (typeof (ClientApp).Assembly.Location);
        }

        /// <summary>
        /// Runs the keyin while a timer takes the steps in turn: each waits until its condition holds, then acts. A step
        /// that opens a dialog goes on while that dialog is up, so the next steps answer it.
        /// </summary>
        private static void RunKeyin (string keyin, params Tuple<Func<bool>, Action>[] steps)
        {
            int next = 0;
            Exception failure = null;
            DateTime end = DateTime.Now.AddSeconds (60);
            using (Timer timer = new Timer ())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    if (DateTime.Now > end)
                    {
                        timer.Stop ();
                        foreach (Form open in Application.OpenForms.Cast<Form> ().ToArray ())
                            open.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    if (next >= steps.Length || !steps[next].Item1 ())
                        return;
                    // The step acts from a timer of its own, so this one goes on ticking while a dialog it opens is up.
                    Action act = steps[next++].Item2;
                    Timer once = new Timer ();
                    once.Interval = 1;
                    once.Tick += delegate
                    {
                        once.Stop ();
                        try
                        {
                            act ();
                        }
                        catch (Exception e)
                        {
                            failure = e;
                            end = DateTime.MinValue;
                        }
                    };
                    once.Start ();
                };
                timer.Start ();
                Assert.True (HostSession.ProcessKeyin (keyin));
            }
            if (null != failure)
                throw failure;
            Assert.Equal (steps.Length, next);
        }

        private static Tuple<Func<bool>, Action> Step (Func<bool> ready, Action act)
        {
            return Tuple.Create (ready, act);
        }

        private static Form OpenForm (string name)
        {
            return Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f.Name == name && f.Visible);
        }

        private static T Find<T> (string formName, string controlName) where T : Control
        {
            return (T)OpenForm (formName).Controls.Find (controlName, true).Single ();
        }

        private static string Detail (string property)
        {
            ListViewItem item = Find<ListView> ("WmsServersDialog", "ServerDetails").Items.Cast<ListViewItem> ().FirstOrDefault (i => i.Text == property);
            return null == item ? null : item.SubItems[1].Text;
        }

        [Fact]
        public void ServersDialogReadsCapabilitiesOfListedAndNewServersAndSavesTheList ()
        {
            lock (s_lock)
            {
                Load ();
                string newUrl = s_server.BaseUrl + "wms13";
                RunKeyin ("wmsclient showserversdialog 127.0.0.1",
                    Step (() => null != OpenForm ("WmsServersDialog") && "Test Map Server" == Detail ("Title"), () =>
                    {
                        Assert.Equal ("EPSG:4326,EPSG:3857", Detail ("CoordinateSystems"));
                        Assert.Equal ("image/png,image/jpeg", Detail ("Formats"));
                        Assert.Equal ("roads,rivers", Detail ("Layers"));
                        OpenForm ("WmsServersDialog").Controls.OfType<ToolStrip> ().Single ().Items[0].PerformClick ();
                    }),
                    Step (() => null != OpenForm ("EditServerURL"), () =>
                    {
                        OpenForm ("EditServerURL").Controls.OfType<TextBox> ().Single ().Text = newUrl;
                        OpenForm ("EditServerURL").DialogResult = DialogResult.OK;
                    }),
                    Step (() => null == OpenForm ("EditServerURL") && "Second Map Server" == Detail ("Title"), () =>
                    {
                        Assert.Equal ("1.3.0", Detail ("Version"));
                        Assert.Equal ("roads,rivers", Detail ("Layers"));
                        Assert.Equal (2, Find<ListView> ("WmsServersDialog", "ServersList").Items.Count);
                        OpenForm ("WmsServersDialog").DialogResult = DialogResult.OK;
                    }));

                XmlDocument saved = new XmlDocument ();
                saved.Load (Path.Combine (s_folder, "servers", "WmsServers.xml"));
                string[] urls = saved.SelectNodes ("/WmsServers/Server").Cast<XmlElement> ().Select (s => s.InnerText).ToArray ();
                Assert.Equal (new[] { s_server.BaseUrl + "wms", newUrl }, urls);
                Assert.Equal ("true", ((XmlElement)saved.SelectSingleNode ("/WmsServers/Server[2]")).GetAttribute ("Favorite"));
            }
        }
        [Fact]
        public void AMapFileThatCannotBeLoadedIsReportedInAMessageBox ()
        {
            lock (s_lock)
            {
                Load ();
                string text = null;
                Func<Form> box = () => Application.OpenForms.Cast<Form> ().FirstOrDefault (f => "MessageBoxForm" == f.GetType ().Name && f.Visible);
                RunKeyin ("wmsclient editmap " + Path.Combine (s_folder, "nosuch.xwms"), Step (() => null != box (), () =>
                {
                    // Mono's message box keeps its text in a field of its own.
                    text = (string)box ().GetType ().GetField ("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (box ());
                    box ().DialogResult = DialogResult.OK;
                }));
                Assert.StartsWith ("UnableToLoadMap: ", text);
                Assert.Null (OpenForm ("WmsMapDialog"));
            }
        }

        // A server picked before its capabilities come in: the map takes its GetMap URL when they do.
        [Fact]
        public void ANewMapIsSavedWithTheServersGetMapUrlAndOpensAgain ()
        {
            lock (s_lock)
            {
                Load ();
                string file = Path.Combine (s_folder, "new.xwms");
                Func<Form> save = () => Application.OpenForms.Cast<Form> ().FirstOrDefault (f => "DialogForm" == f.GetType ().Name && f.Visible);
                RunKeyin ("wmsclient editmap",
                    Step (() => null != OpenForm ("WmsServersDialog"), () =>
                    {
                        Find<ListView> ("WmsServersDialog", "ServersList").Items[0].Selected = true;
                        OpenForm ("WmsServersDialog").DialogResult = DialogResult.OK;
                    }),
                    Step (() => null != OpenForm ("WmsMapDialog") && 0 != Find<TreeView> ("WmsMapDialog", "LayerTree").Nodes.Count, () =>
                    {
                        Bentley.UI.Controls.WinForms.MultiSelectTreeView tree = Find<Bentley.UI.Controls.WinForms.MultiSelectTreeView> ("WmsMapDialog", "LayerTree");
                        tree.SelectNode (tree.Nodes[0].Nodes[0], false);
                        Find<Button> ("WmsMapDialog", "AddLayers").PerformClick ();
                    }),
                    Step (() => null != Find<PictureBox> ("WmsMapDialog", "Preview").Image, () => OpenForm ("WmsMapDialog").DialogResult = DialogResult.OK),
                    Step (() => null != save (), () =>
                    {
                        // Mono's save dialog: its file name box and its Save button.
                        object dialog = save ().GetType ().GetField ("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (save ());
                        ((ComboBox)typeof (FileDialog).GetField ("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (dialog)).Text = file;
                        ((Button)typeof (FileDialog).GetField ("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (dialog)).PerformClick ();
                    }));
                XmlDocument saved = new XmlDocument ();
                saved.Load (file);
                Assert.Equal (s_server.BaseUrl + "wms?", saved.SelectSingleNode ("/BentleyWMSFile/URL").InnerText);
                RunKeyin ("wmsclient editmap " + file, Step (() => null != OpenForm ("WmsMapDialog") && 1 == Find<ListView> ("WmsMapDialog", "MapLayers").Items.Count,
                    () => OpenForm ("WmsMapDialog").DialogResult = DialogResult.Cancel));
            }
        }

        [Fact]
        public void MapEditorAddsALayerWithItsStyleChangesTheSystemPreviewsAndSavesTheMap ()
        {
            lock (s_lock)
            {
                Load ();
                string file = Path.Combine (s_folder, "map.xwms");
                File.WriteAllText (file, "<BentleyWMSFile><Version>1.3</Version><URL>" + s_server.BaseUrl + "wms?</URL>" +
                    "<Request><Version>1.1.1</Version><Layers>roads</Layers><Styles></Styles><Format>image/png</Format><SRS>EPSG:4326</SRS><Transparent>TRUE</Transparent></Request>" +
                    "<CapabilitiesRequest><URL>" + s_server.BaseUrl + "wms</URL></CapabilitiesRequest><MapExtent><BBox>-10,40,10,60</BBox></MapExtent><EditorData><LayerRange>Union</LayerRange></EditorData></BentleyWMSFile>");
                Func<PictureBox> preview = () => Find<PictureBox> ("WmsMapDialog", "Preview");
                RunKeyin ("wmsclient editmap " + file,
                    Step (() => null != OpenForm ("WmsMapDialog") && 0 != Find<TreeView> ("WmsMapDialog", "LayerTree").Nodes.Count && null != preview ().Image, () =>
                    {
                        Assert.Contains (s_server.Requests, r => r.Contains ("REQUEST=GetMap") && r.Contains ("LAYERS=roads") && r.Contains ("SRS=EPSG:4326") && r.Contains ("BBOX=-10,40,10,60"));
                        Bentley.UI.Controls.WinForms.MultiSelectTreeView tree = Find<Bentley.UI.Controls.WinForms.MultiSelectTreeView> ("WmsMapDialog", "LayerTree");
                        tree.SelectNode (tree.Nodes[0].Nodes.Cast<TreeNode> ().Single (n => n.Text == "Rivers"), false);
                        Find<Button> ("WmsMapDialog", "AddLayers").PerformClick ();
                        ListView layers = Find<ListView> ("WmsMapDialog", "MapLayers");
                        Assert.Equal (new[] { "Roads", "Rivers" }, layers.Items.Cast<ListViewItem> ().Select (i => i.Text));
                        layers.Items[1].Selected = true;
                        ComboBox styles = Find<ComboBox> ("WmsMapDialog", "StyleCombo");
                        styles.SelectedIndex = 1;
                        typeof (ComboBox).GetMethod ("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (styles, new object[] { EventArgs.Empty });
                        Assert.Equal ("Blue water", layers.Items[1].SubItems[2].Text);
                        Find<Button> ("WmsMapDialog", "SelectSRS").PerformClick ();
                    }),
                    Step (() => Application.OpenForms.OfType<SrsSelectorForm> ().Any (f => f.Visible), () =>
                    {
                        SrsSelectorForm srs = Application.OpenForms.OfType<SrsSelectorForm> ().Single ();
                        ListView list = srs.Controls.OfType<ListView> ().Single ();
                        Assert.Equal (new[] { "EPSG:4326", "EPSG:3857" }, list.Items.Cast<ListViewItem> ().Select (i => i.Text));
                        list.Items[1].Selected = true;
                        srs.DialogResult = DialogResult.OK;
                    }),
                    Step (() => s_server.Requests.Any (r => r.Contains ("SRS=EPSG:3857")) && null != preview ().Image, () =>
                    {
                        Assert.Equal ("EPSG:3857", Find<Label> ("WmsMapDialog", "SrsLabel").Text);
                        OpenForm ("WmsMapDialog").DialogResult = DialogResult.OK;
                    }));

                XmlDocument saved = new XmlDocument ();
                saved.Load (file);
                Assert.Equal ("roads,rivers", saved.SelectSingleNode ("/BentleyWMSFile/Request/Layers").InnerText);
                Assert.Equal (",blue", saved.SelectSingleNode ("/BentleyWMSFile/Request/Styles").InnerText);
                Assert.Equal ("EPSG:3857", saved.SelectSingleNode ("/BentleyWMSFile/Request/SRS").InnerText);
                double[] box = saved.SelectSingleNode ("/BentleyWMSFile/MapExtent/BBox").InnerText.Split (',').Select (v => double.Parse (v, System.Globalization.CultureInfo.InvariantCulture)).ToArray ();
                // The union of the layers' ranges, 10 W to 10 E, 40 N to 60 N, in metres of the pseudo Mercator.
                Assert.Equal (-1113194.9, box[0], 1);
                Assert.Equal (1113194.9, box[2], 1);
                Assert.Equal (4865942.3, box[1], 1);
                Assert.Equal (8399737.9, box[3], 1);
            }
        }
    }
}
