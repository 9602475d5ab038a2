/*
 * Converts the UTM points of a source document into Cartesian X, Y, Z points in a destination
 * document. Each point is first turned into latitude and longitude using the signed central
 * meridian and hemisphere that the constructor set on the datum class. The angles are then made
 * unsigned and passed to GeodeticToCartesian together with the point's Z as altitude and the
 * source's hemispheres. The destination copies the source georeference and datum. Errors are shown
 * as messages and skip the affected point.
 */
using System;
using TortaTix.Surveying.GeoDatum;
using TortaTix.Surveying.Coordinates;
using TortaTix.Point;
using TortaTix.General;
using CPGraphic.Document;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying;
using SysaNix;

/// <summary>
/// Class to convert UTM Points to Cartesian Points
/// </summary>

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public class CPUtmToCartesian
    {
        private CPGraphDocUTM DocOrigin;
        private CPGraphDocCartesian DocDest;
        private CPDatumClass datumClass;

        public CPUtmToCartesian(CPGraphDocUTM docOrigin, CPGraphDocCartesian docDest)
        {
            DocOrigin = docOrigin;
            DocDest = docDest;

            // declares datum class
            datumClass = new CPDatumClass();
            datumClass.Datum = DocOrigin.Georreference.Datum;

            // Signed meridian in radians, negative for West, set on the datum class for every
            // UTMToGeodetic call in the run.
            double lambda = DocOrigin.Georreference.EWHemisphere == EWHemisphere.East ? Math.Abs(DocOrigin.Georreference.CentralMeridian.Radian) : Math.Abs(DocOrigin.Georreference.CentralMeridian.Radian) * (-1);
            CPAngle longitudeAngle = new CPAngle();
            longitudeAngle.AcceptSign = true;
            longitudeAngle.Radian = lambda;
            datumClass.SetMeridian(longitudeAngle);
            datumClass.SetHemisphere(DocOrigin.Georreference.NSHemisphere);

            // The meridian and hemisphere stay set for the whole run and are reset only after it
            // ends, not after each point.
            ExecuteUtmToCartesianTransformation();

            datumClass.ResetMeridian();
            datumClass.ResetHemisphere();
        }


        private void ExecuteUtmToCartesianTransformation()
        {
            DocDest.Georreference = new CPGeoReferenceFrame(DocOrigin.Georreference);
            DocDest.Georreference.Datum = new CPDatum(DocOrigin.Georreference.Datum);

            DocDest.CoordinatePoints.Clear();

            // for each point
            try
            {
                foreach (CPCoordinate cP in DocOrigin.CoordinatePoints)
                {
                    // CPAngle values filled by UTMToGeodetic and read in radians below.
                    CPAngle latitudeDec = new CPAngle();
                    CPAngle longitudeDec = new CPAngle();
                    try
                    {
                        // If this fails, the point is skipped.
                        datumClass.UTMToGeodetic(ref latitudeDec, ref longitudeDec, cP.Point.X, cP.Point.Y);
                    }
                    catch (System.Exception er)
                    {
                        CPUserMessage.Show(CoordinatesStrings.String5 + er.Message);
                        // A point whose UTM values cannot be converted is skipped.
                        continue;
                    }
                    try
                    {
                        // Both angles lose their sign; GeodeticToCartesian gets its hemisphere
                        // information from the source georeference, not from each point.
                        latitudeDec.Radian = Math.Abs(latitudeDec.Radian);
                        longitudeDec.Radian = Math.Abs(longitudeDec.Radian);
                        // The point's Z becomes the geodetic altitude, and its name and
                        // description carry over to the result.
                        CPGeodeticPoint geoP = new CPGeodeticPoint(cP.Name, cP.Description, latitudeDec, longitudeDec, cP.Point.Z);
                        // Calculate cartesian
                        // declare variables
                        double dblX = Double.PositiveInfinity;
                        double dblY = Double.PositiveInfinity;
                        double dblZ = Double.PositiveInfinity;

                        double latRad = geoP.Latitude.Radian;
                        double lonRad = geoP.Longitude.Radian;

                        // Altitude was just set from Z, so the cast reads that value; X, Y and Z
                        // come back by reference.
                        datumClass.GeodeticToCartesian(latRad, lonRad, (double)geoP.Altitude, DocOrigin.Georreference.NSHemisphere, DocOrigin.Georreference.EWHemisphere, ref dblX, ref dblY, ref dblZ);
                        try
                        {
                            // Create coordinate
                            CPCoordinate newPoint = new CPCoordinate(geoP.Name, geoP.Description, new CPPoint3D(dblX, dblY, dblZ));
                            DocDest.CoordinatePoints.Add(newPoint);
                        }
                        catch (System.InsufficientMemoryException er)
                        {
                            CPUserMessage.Show(CoordinatesStrings.String4 + er.Message);
                            continue;
                        }
                        catch (System.Exception er)
                        {
                            CPUserMessage.Show(CoordinatesStrings.GeodeticPointError + er.Message);
                            continue;
                        }
                    }
                    catch (System.InsufficientMemoryException er)
                    {
                        // Errors from building the geodetic point or from GeodeticToCartesian skip
                        // only this point.
                        CPUserMessage.Show(CoordinatesStrings.String4 + er.Message);
                        continue;
                    }
                    catch (System.Exception er)
                    {
                        CPUserMessage.Show(CoordinatesStrings.GeodeticPointError + er.Message);
                        continue;
                    }
                }
            }
            catch (System.Exception er)
            {
                // An error outside the per-point handlers ends the loop; the points added before
                // it stay in the destination.
                CPUserMessage.Show(CoordinatesStrings.String6 + er.Message);
            }
        }
    }
}
