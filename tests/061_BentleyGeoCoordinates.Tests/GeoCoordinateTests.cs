using System;
using System.Collections.Generic;
using Bentley.Geometry;
using Bentley.GeoCoordinates;
using Xunit;

namespace GeoCoordinates.Tests
{
    public class GeoCoordinateTests
    {
        [Fact]
        public void OpensBySystemKeyOrEpsgAndRefusesUnknownNames ()
        {
            using (BaseGeoCoordinateSystem gcs = new BaseGeoCoordinateSystem ("EPSG:27700"))
            {
                Assert.Equal ("OSGB", gcs.Name);
                Assert.Equal (BaseGeoCoordinateSystem.ProjectionCodeValue.pcvTransverseMercator, gcs.ProjectionCode);
                Assert.Equal ("OSGB", gcs.DatumName);
                Assert.Equal ("AIRY30", gcs.EllipsoidName);
                Assert.Equal ("Meter", gcs.Units);
                Assert.Equal (27700, gcs.GetEPSGCode (true));
                Assert.Equal (6377563.396, gcs.EllipsoidEquatorialRadius, 3);
                Assert.Equal (0, gcs.DefinitionComplete ());
            }
            using (BaseGeoCoordinateSystem utm = new BaseGeoCoordinateSystem ("utm84-32n"))
                Assert.Equal (BaseGeoCoordinateSystem.ProjectionCodeValue.pcvUniversalTransverseMercator, utm.ProjectionCode);
            Assert.Throws<ArgumentException> (() => new BaseGeoCoordinateSystem ("EPSG:999999"));
            Assert.Throws<ArgumentException> (() => new BaseGeoCoordinateSystem ("NO-SUCH-SYSTEM"));
        }

        [Fact]
        public void ConvertsProjectedToGeographicAndBack ()
        {
            // On the central meridian the easting is the false easting and the northing 0.9996 of the meridian arc.
            using (BaseGeoCoordinateSystem utm = new BaseGeoCoordinateSystem ("EPSG:32632"))
            {
                GeoPoint ll = new GeoPoint ();
                ll.Init (9.0, 48.0, 12.0);
                DPoint3d xy = new DPoint3d ();
                Assert.Equal (0, utm.CartesianFromLatLong (ref xy, ref ll));
                Assert.Equal (500000.0, xy.x, 3);
                Assert.Equal (5316300.22, xy.y, 1);
                Assert.Equal (12.0, xy.z);

                GeoPoint back = new GeoPoint ();
                Assert.Equal (0, utm.LatLongFromCartesian (ref back, ref xy));
                Assert.Equal (9.0, back.longitude, 7);
                Assert.Equal (48.0, back.latitude, 7);

                // Outside the zone's useful range the point still converts, with status 1.
                ll.Init (30.0, 48.0, 0.0);
                Assert.Equal (1, utm.CartesianFromLatLong (ref xy, ref ll));
            }
            // A projection in US survey feet: the false easting comes back in feet.
            using (BaseGeoCoordinateSystem ny = new BaseGeoCoordinateSystem ("EPSG:2263"))
            {
                GeoPoint origin = new GeoPoint ();
                origin.Init (-74.0, 40.1666666666667, 0.0);
                DPoint3d xy = new DPoint3d ();
                ny.CartesianFromLatLong (ref xy, ref origin);
                Assert.Equal (984250.0, xy.x, 1);
                Assert.Equal (0.0, xy.y, 1);
            }
        }

        [Fact]
        public void ShiftsDatumToDatumThroughWgs84 ()
        {
            using (BaseGeoCoordinateSystem osgb = new BaseGeoCoordinateSystem ("LL-OSGB"))
            using (BaseGeoCoordinateSystem wgs84 = new BaseGeoCoordinateSystem ("EPSG:4326"))
            using (BaseGeoCoordinateSystem wgs84Again = new BaseGeoCoordinateSystem ("LL84"))
            {
                GeoPoint input = new GeoPoint ();
                input.Init (-0.12, 51.5, 0.0);
                GeoPoint output = new GeoPoint ();
                Assert.Equal (0, osgb.LatLongFromLatLong (ref output, ref input, wgs84));
                // OSGB36 to WGS84 in London moves about 100 m west and 50 m north.
                Assert.InRange ((output.longitude - input.longitude) * 111320 * Math.Cos (51.5 * Math.PI / 180), -120.0, -90.0);
                Assert.InRange ((output.latitude - input.latitude) * 111200, 40.0, 60.0);

                // Same datum: the point is unchanged.
                wgs84.LatLongFromLatLong (ref output, ref input, wgs84Again);
                Assert.Equal (input.longitude, output.longitude);
                Assert.True (wgs84.IsEquivalent (wgs84Again));
                Assert.False (wgs84.HasEquivalentDatum (osgb));
            }
        }

        [Fact]
        public unsafe void ListsTheShippedSystemsDatumsAndEllipsoids ()
        {
            List<string> names = new List<string> ();
            using (GCSNameEnumerator e = new GCSNameEnumerator (GeoCoordinateManager.SystemLibrary))
                while (e.MoveNext ())
                    names.Add (e.Current);
            Assert.Contains ("LL84", names);
            Assert.Contains ("UTM84-32N", names);
            Assert.True (names.Count > 30);

            GCSGroup ll = Array.Find (GCSGroup.GetGroups (GeoCoordinateManager.SystemLibrary), g => g.Name == "LL");
            List<int> codes = new List<int> ();
            using (GCSMemberEnumerator e = new GCSMemberEnumerator (ll))
            {
                while (e.MoveNext ())
                    codes.Add (e.Current.GetEPSGCode (true));
                Assert.False (e.MoveNext ());
                e.Reset ();
                Assert.True (e.MoveNext ());
                Assert.Equal ("LL84", e.Current.Name);
            }
            Assert.Contains (4326, codes);
            Assert.DoesNotContain (27700, codes);

            using (BaseGeoCoordinateSystem nad27 = new BaseGeoCoordinateSystem ("EPSG:4267"))
            using (GeoDatum datum = nad27.Datum)
            using (GeoEllipsoid ellipsoid = datum.Ellipsoid)
            {
                Assert.Equal (6267, datum.EPSGCode);
                Assert.Equal (GeoDatumToWGS84Method.Molodensky, datum.ConvertToWGS84Method);
                Assert.True (nad27.IsNAD27);
                Assert.Equal ("CLRK66", ellipsoid.Name);
                Assert.Equal (6356583.8, ellipsoid.PolarRadius, 1);
            }
            Assert.False (new GeoEllipsoid ("NOT-AN-ELLIPSOID").Valid);
        }

        [Fact]
        public void EditsOnlyAnEditableSystem ()
        {
            using (BaseGeoCoordinateSystem gcs = new BaseGeoCoordinateSystem ("OSGB"))
            {
                gcs.FalseEasting = 0.0;
                Assert.Equal (400000.0, gcs.FalseEasting);
                gcs.CanEdit = true;
                gcs.FalseEasting = 0.0;
                gcs.Point2Latitude = 52.0;
                Assert.Equal (52.0, gcs.Point2Latitude);
                Assert.Equal (0.0, gcs.Point2Longitude);
                GeoPoint ll = new GeoPoint ();
                ll.Init (-2.0, 49.0, 0.0);
                DPoint3d xy = new DPoint3d ();
                gcs.CartesianFromLatLong (ref xy, ref ll);
                Assert.Equal (0.0, xy.x, 3);
            }
            // Each object holds its own copy of the definition.
            using (BaseGeoCoordinateSystem fresh = new BaseGeoCoordinateSystem ("OSGB"))
                Assert.Equal (400000.0, fresh.FalseEasting);
        }
    }
}
