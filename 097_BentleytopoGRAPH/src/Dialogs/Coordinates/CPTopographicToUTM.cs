/*
 * Turns local topographic X, Y points into UTM coordinates using the source's topographic-to-UTM
 * parameters: a UTM reference point, the matching topographic reference point, an elevation
 * reference and a rotation. The UTM reference point is first converted to latitude and longitude
 * using the source's signed central meridian and hemisphere. Each topographic point is then mapped
 * to latitude and longitude relative to that reference through TopograficaAbntToUTM and projected
 * to UTM in the 6-degree zone of its own longitude. Each point keeps its name, description and Z.
 * The constructor resets the datum class's meridian and hemisphere once the run ends.
 */
using System;
using System.Linq;
using TortaTix.Surveying.GeoDatum;
using TortaTix.Surveying.Configurations;
using TortaTix.General;
using TortaTix.Surveying.Coordinates;
using TortaTix.Point;
using CPGraphic.Document;
using TortaTix.Surveying;
using SysaNix;

/// <summary>
/// Class to convert Topographic Points to UTM Points
/// </summary>

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public class CPTopographicToUTM
    {
        private CPGraphDocTopographic DocOrigin;
        private CPGraphDocUTM DocDest;
        private CPDatumClass datumClass;

        public CPTopographicToUTM(CPGraphDocTopographic docOrigin, CPGraphDocUTM docDest)
        {
            DocOrigin = docOrigin;
            DocDest = docDest;

            // declares datum class
            datumClass = new CPDatumClass();
            datumClass.Datum = DocOrigin.Georreference.Datum;
            // Signed meridian in radians, negative for West. UTMToGeodetic needs it to turn the
            // UTM reference point into latitude and longitude.
            double lambda = DocOrigin.Georreference.EWHemisphere == EWHemisphere.East ? Math.Abs(DocOrigin.Georreference.CentralMeridian.Radian) : Math.Abs(DocOrigin.Georreference.CentralMeridian.Radian) * (-1);
            CPAngle longitudeAngle = new CPAngle();
            longitudeAngle.AcceptSign = true;
            longitudeAngle.Radian = lambda;
            datumClass.SetMeridian(longitudeAngle);
            datumClass.SetHemisphere(DocOrigin.Georreference.NSHemisphere);

            ExecuteTopographicToUTMTransformation();

            datumClass.ResetMeridian();
            datumClass.ResetHemisphere();
        }
        private void ExecuteTopographicToUTMTransformation()
        {
            // The destination takes the source frame, datum, central meridian and hemispheres
            // before any point is processed.
            DocDest.Georreference = new CPGeoReferenceFrame(DocOrigin.Georreference);
            DocDest.Georreference.Datum = new CPDatum(DocOrigin.Georreference.Datum);
            DocDest.Georreference.CentralMeridian = DocOrigin.Georreference.CentralMeridian;
            DocDest.Georreference.NSHemisphere = DocOrigin.Georreference.NSHemisphere;
            DocDest.Georreference.EWHemisphere = DocOrigin.Georreference.EWHemisphere;


            DocDest.CoordinatePoints.Clear();

            // UTM reference point to Geodetic
            CPAngle latUtmRef = new CPAngle();
            CPAngle longUtmRef = new CPAngle();
            // X_0 and Y_0 are the topographic reference point, N_0 the elevation reference and
            // angle2 the rotation in radians; every point uses the same values.
            double X_0 = (double)DocOrigin.UtmxTopogTransfParameter.TopographicReferencePoint.X;
            double Y_0 = (double)DocOrigin.UtmxTopogTransfParameter.TopographicReferencePoint.Y;
            double N_0 = DocOrigin.UtmxTopogTransfParameter.ElevationReference;
            double angle2 = (double)DocOrigin.UtmxTopogTransfParameter.Rotation.Radian;
            // The reference latitude and longitude come back as CPAngle values whose radians feed
            // each point's transformation.
            try
            {
                // If this fails, no point is converted.
                datumClass.UTMToGeodetic(ref latUtmRef, ref longUtmRef, (double)DocOrigin.UtmxTopogTransfParameter.UtmReferencePoint.X, (double)DocOrigin.UtmxTopogTransfParameter.UtmReferencePoint.Y);
            }
            catch (System.Exception er)
            {
                CPUserMessage.Show(CoordinatesStrings.String5 + er.Message);
                // Returning here leaves the destination with its new georeference and no points.
                return;
            }

            // Extern points from topographics to UTM
            try
            {
                foreach (CPCoordinate cP in DocOrigin.CoordinatePoints)
                {
                    try
                    {
                        // Variables
                        double dblLong = Double.PositiveInfinity;
                        double dblLat = Double.PositiveInfinity;

                        // The reference angles go in as radians, and latitude and longitude come
                        // back in radians by reference; the point's Z is not used in this step.
                        datumClass.TopograficaAbntToUTM(latUtmRef.Radian, longUtmRef.Radian, X_0, Y_0, N_0, angle2, cP.Point.X, cP.Point.Y, ref dblLat, ref dblLong);

                        // Convert to declination angle
                        CPAngle latitude = new CPAngle();
                        CPAngle longitude = new CPAngle();
                        latitude.AcceptSign = true;
                        longitude.AcceptSign = true;
                        latitude.Radian = dblLat;
                        longitude.Radian = dblLong;
                        double latitudeDec = latitude.DecimalDegree;
                        double longitudeDec = longitude.DecimalDegree;

                        // convert to UTM and write
                        double meridian = (int)(Math.Abs(longitudeDec) / 6d + 1) * 6 - 3;
                        if (longitudeDec < 0)
                            meridian *= -1d;
                        double northing = Double.PositiveInfinity;
                        double easting = Double.PositiveInfinity;

                        try
                        {
                            datumClass.GeodeticToUtm(ref northing, ref easting, latitudeDec, longitudeDec, meridian);
                        }
                        catch (System.Exception er)
                        {
                            CPUserMessage.Show(CoordinatesStrings.GeodeticPointError + er.Message);
                        }
                        try
                        {
                            CPCoordinate newPoint = new CPCoordinate(cP.Name, cP.Description, new CPPoint3D(easting, northing, cP.Point.Z));
                            // Z is taken from the topographic point without change; X and Y hold
                            // easting and northing.
                            DocDest.CoordinatePoints.Add(newPoint);
                        }
                        catch (System.InsufficientMemoryException er)
                        {
                            CPUserMessage.Show(CoordinatesStrings.String4 + er.Message);
                            // An add failure caused by memory skips only this point.
                            continue;
                        }
                    }
                    catch (System.InsufficientMemoryException er)
                    {
                        CPUserMessage.Show(CoordinatesStrings.String4 + er.Message);
                        continue;
                    }
                    catch (System.Exception er)
                    {
                        CPUserMessage.Show(CoordinatesStrings.TopographicPointError + er.Message);
                        continue;
                    }
                }
            }
            catch (System.Exception er)
            {
                // Points added before the error stay in the destination.
                CPUserMessage.Show(CoordinatesStrings.TopographicArrayError + er.Message);
            }
        }
    }
}
