using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Ustn.PointCloud;
using Xunit;

namespace Bentley.PointCloud.Tests
{
    /// <summary>The View Attributes dialog loads the point cloud panel from the plug-in assemblies the configuration names.</summary>
    public class ViewAttributesTests
    {
        public ViewAttributesTests ()
        {
            Host.Load ();
            HostSession.DefineConfigurationVariable ("MS_VIEWATTRIBUTES_PLUGINASSEMBLIES", typeof (PointCloudApp).Assembly.Location);
            if (!HostSession.IsAddInLoaded ("VAD"))
            {
                // The dialog's add-in as the host loads it: beside this assembly, else in the build's shared bin folder.
                string dir = Path.GetDirectoryName (typeof (PointCloudApp).Assembly.Location);
                string vad = Path.Combine (dir, "Bentley.ViewAttributesDialog.dll");
                if (!File.Exists (vad))
                    vad = Path.GetFullPath (Path.Combine (dir, "..", "..", "..", "bin", "Bentley.ViewAttributesDialog.dll"));
                HostSession.LoadAddIn (vad);
            }
        }

        [Fact]
        public void PanelShowsTheViewsClassesAndWritesADisplaySwitchBack ()
        {
            HostSession.ProcessKeyin ("VAD TOGGLEDIALOG 3");
            try
            {
                Control panel = Application.OpenForms.Cast<Form> ().SelectMany (f => ImportExportTests.All (f)).Single (c => "PointCloudViewAttributesGroupPanel" == c.GetType ().Name);
                DataGridView grid = ImportExportTests.All (panel).OfType<DataGridView> ().Single ();
                Assert.Equal (32, grid.Rows.Count);

                int view = ImportExportTests.All (panel).OfType<PointCloudViewAttributesControl> ().Single ().ActiveViewIndex;
                grid.Rows[5].Cells[1].Value = false;
                Assert.False (PointCloudViewSettings.Get (view).Classes[5].Checked);
                Assert.True (PointCloudViewSettings.Get ((view + 1) % 8).Classes[5].Checked);
            }
            finally
            {
                HostSession.ProcessKeyin ("VAD CLOSE");
            }
        }
    }
}
