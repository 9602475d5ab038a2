using System;
using TortaTix.Surveying.GeoDatum;
using TortaTix.Surveying.Coordinates;
using TortaTix.General;
using CPGraphic.Document;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using SysaNix;

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    /// <summary>
    /// Converts every Cartesian point of the origin document into a geodetic point of the destination document, on
    /// the origin's datum; all work runs from the constructor. Latitude and longitude are stored without sign: the
    /// destination's hemispheres, taken from the first point, carry the direction.
    /// </summary>
    public class CPCartesianToGeodetic
    {
        private CPGraphDocCartesian DocOrigin;
        private CPGraphDocGeodetic DocDest;
        private CPDatumClass datumClass;

        public CPCartesianToGeodetic(CPGraphDocCartesian docOrigin, CPGraphDocGeodetic docDest)
        {
            DocOrigin = docOrigin;
            DocDest = docDest;

            datumClass = new CPDatumClass();
            datumClass.Datum = DocOrigin.Georreference.Datum;

            ExecuteCartesianToGeodeticTransformation();
            DocDest.Changed = true;

            datumClass.ResetMeridian();
            datumClass.ResetHemisphere();
        }

        private void ExecuteCartesianToGeodeticTransformation()
        {
            DocDest.Georreference = new CPGeoReferenceFrame(DocOrigin.Georreference);
            DocDest.Georreference.Datum = new CPDatum(DocOrigin.Georreference.Datum);

            DocDest.GeodeticPoints.Clear();

            bool first = true;
            try
            {
                foreach (CPCoordinate cP in DocOrigin.CoordinatePoints)
                {
                    double dblLatitude = Double.PositiveInfinity;
                    double dblLongitude = Double.PositiveInfinity;
                    double dblAltitude = Double.PositiveInfinity;
                    try
                    {
                        datumClass.CartesianToGeodetic(cP.Point.X, cP.Point.Y, cP.Point.Z, ref dblLatitude, ref dblLongitude, ref dblAltitude);
                        if (first)
                        {
                            DocDest.Georreference.NSHemisphere = dblLatitude < 0 ? Hemisphere.Southern : Hemisphere.Northern;
                            DocDest.Georreference.EWHemisphere = dblLongitude < 0 ? EWHemisphere.West : EWHemisphere.East;
                            first = false;
                        }
                        CPAngle latitude = new CPAngle(Math.Abs(dblLatitude) * Math.PI / 180.0);
                        CPAngle longitude = new CPAngle(Math.Abs(dblLongitude) * Math.PI / 180.0);
                        DocDest.GeodeticPoints.Add(new CPGeodeticPoint(cP.Name, cP.Description, latitude, longitude, dblAltitude));
                    }
                    catch (InsufficientMemoryException ex)
                    {
                        CPUserMessage.Show(CoordinatesStrings.String4 + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        CPUserMessage.Show(CoordinatesStrings.CartesianPointError + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                CPUserMessage.Show(CoordinatesStrings.CartesianPointsError + ex.Message);
            }
        }
    }
}
