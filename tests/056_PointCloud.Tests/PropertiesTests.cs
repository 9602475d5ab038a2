using System.IO;
using System.Linq;
using Bentley.DesignExplorer;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Properties;
using Bentley.Ustn.PointCloud;
using Xunit;

namespace Bentley.PointCloud.Tests
{
    /// <summary>The point cloud and display style enablers the host's property manager created at load.</summary>
    public class PropertiesTests
    {
        public PropertiesTests ()
        {
            Host.Load ();
        }

        private static IECInstance PropertiesOf (Element element, string className)
        {
            ECInstanceList list = PropertyManager.Instance.GetElementProperties (element, (ECPropertyPane.PropertyCategory)(-1), false);
            return Assert.Single (list, i => className == i.ClassDefinition.Name);
        }

        [Fact]
        public void PointCloudPropertiesShowTheAttachmentAndKeepDensityInRange ()
        {
            string file = Path.Combine (Path.GetTempPath (), "j5_props.xyz");
            File.WriteAllText (file, "0 0 0\n2 4 6\n");
            HostSession.ProcessKeyin ("POINTCLOUD ATTACH " + file);
            PointCloudElement cloud = ModelReference.Active.Elements.OfType<PointCloudElement> ().Last ();
            IECInstance props = PropertiesOf (cloud, "PointCloud");
            Assert.Equal (2L, props["NumPoints"].NativeValue);
            Assert.Equal (4.0, (double)props["Width"].NativeValue, 6);
            Assert.Equal ("1,2,3,4,5,6,7,8", props["Views"].StringValue);

            props["Density"].NativeValue = 150;
            props["Views"].StringValue = "2,5";
            Assert.Equal (100, cloud.Density);
            Assert.Equal (new[] { false, true, false, false, true, false, false, false }, cloud.Views);
        }

        // The density drop-down of the attach properties: digits past the integer range read as no value, as
        // other text does, rather than throwing out of the editor.
        [Fact]
        public void DensityTypedPastTheIntegerRangeReadsAsNoValue ()
        {
            using (GenericSliderDropDownPanel panel = new GenericSliderDropDownPanel (null, null, null, "Density"))
            {
                panel.DesiredActiveControl.Text = "99999999999";
                Assert.Equal (0, panel.SelectedValue);
            }
        }

        [Fact]
        public void IntensitySettingsOfAStyleAreReadOnlyUntilIntensityIsOn ()
        {
            DisplayStyleActions.CreateDisplayStyleAction (new System.Collections.Generic.List<NavigatorNode> ());
            PointCloudDisplayStyle style = PointCloudDisplayStyleListManager.GetStyles (ModelReference.Active).Last ();
            IECInstance props = PropertiesOf (style.Element, "DisplayStyleElement");
            Assert.Equal (style.Name, props["StyleName"].StringValue);
            Assert.True (props["Range"].IsReadOnly);

            props["IntensityActivation"].NativeValue = true;
            Assert.False (props["Range"].IsReadOnly);
            props["Range"].NativeValue = 40;
            Assert.Equal (40, style.IntensityRange);
        }
    }
}
