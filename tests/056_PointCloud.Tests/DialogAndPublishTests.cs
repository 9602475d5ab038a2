using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.PublishDgn;
using Xunit;

namespace Bentley.PointCloud.Tests
{
    public class DialogAndPublishTests
    {
        public DialogAndPublishTests ()
        {
            Host.Load ();
        }

        [Fact]
        public void DialogKeyinsShowReloadCloseAndShowThePointCloudDialogAgain ()
        {
            Assert.True (HostSession.ProcessKeyin ("pointcloud presentation"));
            PointCloudTabForm form = PointCloudApp.AppObject.TabForm;
            Assert.True (form.Visible);
            TabControl tabs = form.Controls.OfType<TabControl> ().Single ();
            Assert.Equal ("Styles", tabs.SelectedTab.Name);
            Assert.Single (ImportExportTests.All (tabs.SelectedTab).OfType<PointCloudStylesCtrl> ());
            int styles = Bentley.Ustn.PointCloud.PointCloudDisplayStyleListManager.GetStyles (ModelReference.Active).Count;
            Create (tabs.SelectedTab);
            Assert.Equal (styles + 1, Bentley.Ustn.PointCloud.PointCloudDisplayStyleListManager.GetStyles (ModelReference.Active).Count);

            Assert.True (HostSession.ProcessKeyin ("POINTCLOUD DIALOG RELOAD"));
            TabControl reloaded = form.Controls.OfType<TabControl> ().Single ();
            Assert.NotSame (tabs, reloaded);
            Assert.Equal (new[] { "Styles" }, reloaded.TabPages.Cast<TabPage> ().Select (p => p.Name));

            Assert.True (HostSession.ProcessKeyin ("POINTCLOUD DIALOG CLOSE"));
            Assert.True (form.IsDisposed);

            // Open, close, open: the closed dialog is made again.
            Assert.True (HostSession.ProcessKeyin ("POINTCLOUD DIALOG TOGGLE"));
            PointCloudTabForm again = PointCloudApp.AppObject.TabForm;
            Assert.NotSame (form, again);
            Assert.True (again.Visible);
            HostSession.ProcessKeyin ("POINTCLOUD DIALOG TOGGLE");
            Assert.True (again.IsDisposed);
        }

        /// <summary>Opens the dialog; its style tree's Styles node, expanded.</summary>
        private static TreeNode OpenStyles ()
        {
            Assert.True (HostSession.ProcessKeyin ("pointcloud dialog open"));
            TreeNode header = ImportExportTests.All (PointCloudApp.AppObject.TabForm).OfType<TreeView> ().Single ().Nodes[0];
            header.Expand ();
            return header;
        }

        /// <summary>Clicks the Styles tab's create button.</summary>
        private static void Create (Control page)
        {
            ImportExportTests.All (page).OfType<ToolStrip> ().Select (t => t.Items["createBtn"]).Single (b => null != b).PerformClick ();
        }

        [Fact]
        public void ACreatedStyleShowsUnderItsName ()
        {
            Bentley.Ustn.PointCloud.PointCloudDisplayStyleListManager.GetStyles (ModelReference.Active).ToList ().ForEach (Bentley.Ustn.PointCloud.PointCloudDisplayStyleListManager.Delete);
            TreeNode header = OpenStyles ();
            header.TreeView.SelectedNode = header;
            Create (PointCloudApp.AppObject.TabForm);
            Assert.Equal (Bentley.Ustn.PointCloud.PointCloudDisplayStyleListManager.GetStyles (ModelReference.Active).Select (s => s.Name), header.Nodes.Cast<TreeNode> ().Select (n => n.Text));
            HostSession.ProcessKeyin ("POINTCLOUD DIALOG CLOSE");
        }

        [Fact]
        public void AStyleCreatedWhileAClassIsSelectedShows ()
        {
            Bentley.Ustn.PointCloud.PointCloudDisplayStyleListManager.Create (ModelReference.Active, null);
            TreeNode header = OpenStyles ();
            header.Nodes[0].Expand ();
            header.TreeView.SelectedNode = header.Nodes[0].Nodes[0];
            Create (PointCloudApp.AppObject.TabForm);
            Assert.Equal (Bentley.Ustn.PointCloud.PointCloudDisplayStyleListManager.GetStyles (ModelReference.Active).Count, header.Nodes.Count);
            HostSession.ProcessKeyin ("POINTCLOUD DIALOG CLOSE");
        }

        [Fact]
        public void EachClassBoxShowsItsClassChecked ()
        {
            Bentley.Ustn.PointCloud.PointCloudDisplayStyle style = Bentley.Ustn.PointCloud.PointCloudDisplayStyleListManager.Create (ModelReference.Active, null);
            style.Classes[1].Checked = false;
            TreeNode styleNode = OpenStyles ().Nodes.Cast<TreeNode> ().Single (n => n.Text == style.Name);
            styleNode.Expand ();
            Assert.Equal (style.Classes.Select (c => c.Name + " " + c.Checked), styleNode.Nodes.Cast<TreeNode> ().Select (n => n.Text + " " + n.Checked));
            HostSession.ProcessKeyin ("POINTCLOUD DIALOG CLOSE");
        }

        [Fact]
        public void RunAddsThePointCloudPanelToThePublishDialog ()
        {
            // The title is taken: the point cloud add-in's Run added its panel under it.
            Assert.Throws<ApplicationException> (() => PublishDgnAddIn.Instance.AddGroupPanelToPublishDialog ("Point Cloud Settings", new Panel ()));
        }
    }
}
