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
        public void DialogKeyinsShowReloadAndCloseThePointCloudDialog ()
        {
            Assert.True (HostSession.ProcessKeyin ("pointcloud presentation"));
            PointCloudTabForm form = PointCloudApp.AppObject.TabForm;
            Assert.NotNull (form);
            Assert.True (form.Visible);
            TabControl tabs = form.Controls.OfType<TabControl> ().Single ();
            Assert.Equal ("Styles", tabs.SelectedTab.Name);

            Assert.True (HostSession.ProcessKeyin ("POINTCLOUD DIALOG RELOAD"));
            TabControl reloaded = form.Controls.OfType<TabControl> ().Single ();
            Assert.NotSame (tabs, reloaded);
            Assert.Equal (new[] { "Styles" }, reloaded.TabPages.Cast<TabPage> ().Select (p => p.Name));

            Assert.True (HostSession.ProcessKeyin ("POINTCLOUD DIALOG CLOSE"));
            Assert.False (form.Visible);
        }

        [Fact]
        public void RunAddsThePointCloudPanelToThePublishDialog ()
        {
            // The title is taken: the point cloud add-in's Run added its panel under it.
            Assert.Throws<ApplicationException> (() => PublishDgnAddIn.Instance.AddGroupPanelToPublishDialog ("Point Cloud Settings", new Panel ()));
        }
    }
}
