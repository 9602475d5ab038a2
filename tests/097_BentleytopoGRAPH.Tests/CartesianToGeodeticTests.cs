using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.Coordinates;
using CPGraphic.Document;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.Coordinates;
using TortaTix.Surveying.GeoDatum;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>The conversion of a cartesian document into a geodetic or a UTM one, and of a UTM one into a cartesian or a geodetic one, as
    /// the project tree starts it (the tree stays hidden behind the refused licence, so the conversion is called as the tree
    /// calls it).</summary>
    public class CartesianToGeodeticTests
    {
        [Fact]
        public void ConvertedPointsKeepLatitudeAsLatitude ()
        {
            TopoGraphSession.Load ();
            // 10° N, 120° W on GRS80.
            CPGraphDocCartesian cartesian = new CPGraphDocCartesian (null, "cartesian", "", null);
            cartesian.Georreference.Datum = new CPDatum ("GRS80", "", 6378137.0, 298.257222101, 0, 0, 0);
            cartesian.CoordinatePoints.Add (new CPCoordinate ("P1", "", -3140936.4148, -5440261.4538, 1100248.5477));
            CPGraphDocGeodetic geodetic = new CPGraphDocGeodetic (null, "geodetic", "", null);

            new CPCartesianToGeodetic (cartesian, geodetic);

            CPGeodeticPoint point = geodetic.GeodeticPoints.Cast<CPGeodeticPoint> ().Single ();
            Assert.Equal (10, point.Latitude.Radian * 180 / Math.PI, 6);
            Assert.Equal (120, point.Longitude.Radian * 180 / Math.PI, 6);
            Assert.Equal (Hemisphere.Northern, geodetic.Georreference.NSHemisphere);
            Assert.Equal (EWHemisphere.West, geodetic.Georreference.EWHemisphere);
        }

        [Fact]
        public void PointsNorthOfTheEquatorAreConvertedToUtm ()
        {
            TopoGraphSession.Load ();
            // 10° N, 123° W on GRS80: on the central meridian of zone 10.
            CPGraphDocCartesian cartesian = new CPGraphDocCartesian (null, "cartesian", "", null);
            cartesian.Georreference.Datum = new CPDatum ("GRS80", "", 6378137.0, 298.257222101, 0, 0, 0);
            cartesian.CoordinatePoints.Add (new CPCoordinate ("P1", "", -3421353.1560, -5268421.8538, 1100248.5477));
            CPGraphDocUTM utm = new CPGraphDocUTM (null, "utm", "", null);

            // A warning the conversion shows is answered as a user does.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form> ().Where (f => f.Visible && f.GetType ().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None).ToList ())
                        box.DialogResult = DialogResult.OK;
                };
                timer.Start ();
                new CPCartesianToUTM (cartesian, utm);
            }

            CPCoordinate point = utm.CoordinatePoints.Cast<CPCoordinate> ().Single ();
            Assert.Equal (500000, point.Point.X, 2);
            Assert.Equal (Hemisphere.Northern, utm.Georreference.NSHemisphere);
            Assert.Equal (EWHemisphere.West, utm.Georreference.EWHemisphere);
        }

        /// <summary>A UTM document on GRS80 whose zone's meridian is 45° in the hemisphere given, holding P1 at (easting, 7400000).</summary>
        private static CPGraphDocUTM SouthernUtm (EWHemisphere hemisphere, double easting)
        {
            CPGraphDocUTM utm = new CPGraphDocUTM (null, "utm", "", null);
            utm.Georreference.Datum = new CPDatum ("GRS80", "", 6378137.0, 298.257222101, 0, 0, 0);
            utm.Georreference.CentralMeridian = new TortaTix.General.CPAngle (45 * Math.PI / 180);
            utm.Georreference.EWHemisphere = hemisphere;
            utm.Georreference.NSHemisphere = Hemisphere.Southern;
            utm.CoordinatePoints.Add (new CPCoordinate ("P1", "", easting, 7400000, 0));
            return utm;
        }

        [Fact]
        public void UtmPointsOfTheEasternHemisphereAreConvertedAboutAnEasternMeridian ()
        {
            TopoGraphSession.Load ();
            // Zone 38 south (45° E): 100 km east of the central meridian.
            CPGraphDocUTM utm = SouthernUtm (EWHemisphere.East, 600000);
            CPGraphDocGeodetic geodetic = new CPGraphDocGeodetic (null, "geodetic", "", null);

            new CPUtmToGeodetic (utm, geodetic);

            CPGeodeticPoint point = geodetic.GeodeticPoints.Cast<CPGeodeticPoint> ().Single ();
            Assert.Equal (23.5071, point.Latitude.Radian * 180 / Math.PI, 4);
            Assert.Equal (45.97945, point.Longitude.Radian * 180 / Math.PI, 5);
        }

        [Fact]
        public void AnOpenCartesianDocumentShowsTheGeoreferenceAUtmDocumentGaveIt ()
        {
            TGApplication app = TopoGraphSession.Load ();
            TopoGraphSession.OpenNewDesignFile ("utm.dgn");
            // Zone 23 south (45° W).
            CPGraphDocUTM utm = SouthernUtm (EWHemisphere.West, 500000);
            // The project's cartesian document, its editor open as the project tree opens it.
            CPGraphDocCartesian cartesian = new CPGraphDocCartesian (AppCfg.Instance.CurrentProjectDoc, "cartesian", "", null);
            EngineViewer.CPDocView view = new EngineViewer.CPDocView (CPEngineControl.CPEngineType.OpenGL, cartesian,
                new SysaNix.CPObjectFilter (SysaNix.ObjectTypeFilter.All, cartesian, true), CPEngineControl.CPPointOfView.Top, cartesian.Name, false);
            app.ProjectControl.ControlToOpen = view;
            TopoGraphSession.Keyins ("tg window docview");
            view.CreateCartesianControls ();
            try
            {
                // The UTM document dropped on it in the project tree.
                typeof (CPProjectControl).GetMethod ("treeViewProject_CoordinateTransformation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke (app.ProjectControl, new object[] { utm, cartesian });
                Assert.Equal ((int)Hemisphere.Southern, TopoGraphSession.Find<Janus.Windows.EditControls.UIComboBox> (view, "comboHemisphere").SelectedIndex);
            }
            finally
            {
                app.WindowManager.CloseWindow (cartesian.Guid.ToString ());
            }
        }
    }
}
