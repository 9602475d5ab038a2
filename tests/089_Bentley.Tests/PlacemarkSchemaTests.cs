using Bentley;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.GeoCoordinates;
using Bentley.Internal.MicroStation;
using Xunit;

namespace PlacemarkProperties.Tests
{
    public class PlacemarkSchemaTests
    {
        static PlacemarkSchemaTests ()
        {
            // The host creates the part's [InstanceOnLoad] PlacemarkFactory when it loads the assembly.
            HostSession.LoadAddIn (typeof (PlacemarkFactory).Assembly.Location);
        }

        [Fact]
        public unsafe void LoadedPartServesKmlPlacemarkAndFillsBaseValues ()
        {
            IECSchema schema = Bentley.ECObjects.ECObjects.LocateSchema ("KmlPlacemark", SchemaMatchType.Latest, null, null);
            Assert.NotNull (schema);
            IECClass gpsClass = schema.GetClass ("GPSPlacemark");
            Assert.Equal ("WGS84 Latitude", gpsClass["WGS84Latitude"].DisplayLabel);
            Assert.Equal ("Number of Readings", gpsClass["NumReadings"].DisplayLabel);

            IECInstance placemark = gpsClass.CreateInstance ();
            GeoPoint point = new GeoPoint ();
            point.Init (-75.5, 40.1, 120.0);
            fixed (char* name = "Survey mark\0")
                PlacemarkECXAttributes.Instance.SetBaseValues (placemark, PlacementMode.GPS, name, &point);

            Assert.Equal ("Survey mark", placemark["Name"].StringValue);
            Assert.Equal (3, placemark["Source"].IntValue);
            Assert.Equal (40.1, placemark["WGS84Latitude"].DoubleValue);
            Assert.Equal (-75.5, placemark["WGS84Longitude"].DoubleValue);
        }

        [Fact]
        public void LocaterAnswersOnlyTheExactSchemaName ()
        {
            PlacemarkECXAttributes locater = PlacemarkECXAttributes.Instance;
            Assert.Null (locater.LocateSchema ("kmlplacemark", 1, 0, SchemaMatchType.Exact, null, null));
            Assert.Same (locater.Schema, locater.LocateSchema ("KmlPlacemark", 9, 9, SchemaMatchType.Exact, null, null));
            Assert.Equal (100, locater.GetPriority (null));
        }
    }
}
