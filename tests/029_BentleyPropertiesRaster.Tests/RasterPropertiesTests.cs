using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Properties;
using Bentley.Properties.Raster;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace RasterProperties.Tests
{
    public class RasterPropertiesTests
    {
        static RasterPropertiesTests ()
        {
            // The host creates the part's [InstanceOnLoad] enabler, which registers with the property manager.
            HostSession.LoadAddIn (typeof (RasterPropertyEnabler).Assembly.Location);
        }

        static IECInstance PropertiesOf (Element element)
        {
            ECInstanceList list = PropertyManager.Instance.GetElementProperties (element, (ECPropertyPane.PropertyCategory)(-1), false);
            return Assert.Single (list, i => "RasterProperties" == i.ClassDefinition.Name);
        }

        [Fact]
        public void RasterSchemaShowsTheAttachmentsValuesAndWritesEditsBack ()
        {
            RasterElement raster = new RasterElement (ModelReference.Active, "/data/site.tif", 2000, 1000) { Format = "TIFF", ColorMode = "RGB", Description = "site" };
            IECInstance props = PropertiesOf (raster);
            RasterPropertyEnabler enabler = (RasterPropertyEnabler)PropertyManager.Instance.ElementPropertyEnablers.Find (e => e is RasterPropertyEnabler);
            Assert.Equal ("RasterSchema", enabler.Schema.Name);
            Assert.Equal ("TIFF", props["RasterFormat"].StringValue);
            Assert.Equal ("site", props["RasterLogicalname"].StringValue);
            Assert.Equal (2000, props["RasterNumberPixels.RasterPixelsX"].NativeValue);
            Assert.Equal ("1,2,3,4,5,6,7,8", props["Views"].StringValue);

            props["RasterDescription"].StringValue = "survey 2026";
            props["RasterBrightness"].NativeValue = 140;
            props["RasterRotation"].NativeValue = 90.0;
            Assert.Equal ("survey 2026", raster.Description);
            Assert.Equal (100, raster.Brightness);            // kept within -100..100
            Assert.Equal (0.0, raster.UVector.X, 6);
            Assert.Equal (2000.0, raster.UVector.Y, 6);
            Assert.Equal (-1000.0, raster.VVector.X, 6);
        }

        [Fact]
        public void WidthFollowsHeightOnlyWhileTheAspectRatioIsLocked ()
        {
            RasterElement raster = new RasterElement (ModelReference.Active, "/data/a.png", 400, 200);
            IECInstance props = PropertiesOf (raster);
            props["RasterAspectRatio"].NativeValue = true;
            props["RasterDimension.RasterWidth"].NativeValue = 800.0;
            Assert.Equal (400.0, raster.VVector.Y, 6);
            props["RasterAspectRatio"].NativeValue = false;
            props["RasterDimension.RasterWidth"].NativeValue = 100.0;
            Assert.Equal (400.0, raster.VVector.Y, 6);
            Assert.Equal (100.0, raster.UVector.X, 6);
            // A corner moves the whole image.
            props["RasterCorners.RasterUpperRight"].NativeValue = new DPoint3d (1100, 1400, 0);
            Assert.Equal (1000.0, raster.Origin.X, 6);
            Assert.Equal (1000.0, raster.Origin.Y, 6);
        }

        [Fact]
        public void ReadOnlyAttachmentAndBinaryImagesHideOrLockTheirRows ()
        {
            RasterElement raster = new RasterElement (ModelReference.Active, "/data/scan.cit", 100, 100) { ColorMode = "Monochrome", ReadOnly = true };
            IECInstance props = PropertiesOf (raster);
            Assert.True (props["RasterDescription"].IsReadOnly);
            Assert.False (props["RasterReadOnly"].IsReadOnly);
            Assert.True (props["RasterBrightness"].IsNull);   // binary: tint and index colours instead
            Assert.False (props["RasterTint"].IsNull);
            Assert.True (props["RasterOrigin"].IsReadOnly);   // placement locked with the attachment
            Assert.Null (RasterFromOtherElement ());
        }

        static IECInstance RasterFromOtherElement ()
        {
            // Other elements are left to other enablers.
            ECInstanceList list = PropertyManager.Instance.GetElementProperties (new Element (ModelReference.Active, Element.ElementType.LINE), (ECPropertyPane.PropertyCategory)(-1), false);
            return list.Find (i => "RasterProperties" == i.ClassDefinition.Name);
        }
    }
}
