/*
 * Builds Cartesian X, Y, Z points in a destination document from the geodetic points of a source
 * document, on the source datum. The constructor sets the datum on a CPDatumClass, runs the
 * conversion, marks the destination changed and resets the datum class's meridian and hemisphere.
 * Each usable point is passed to GeodeticToCartesian in radians together with the source's
 * north/south and east/west hemispheres. The destination keeps the source georeference, datum,
 * central meridian and hemispheres.
 */
using System;
using TortaTix.Surveying.GeoDatum;
using TortaTix.Surveying.Coordinates;
using TortaTix.Point;
using TortaTix.General;
using TortaTix.Surveying.Configurations;
using CPGraphic.Document;
using TortaTix.Surveying;
using SysaNix;

/// <summary>
/// Class to convert Geodetic Points to Cartesian Points
/// </summary>

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public class CPGeodeticToCartesian
    {
        private CPGraphDocGeodetic DocOrigin;
        private CPGraphDocCartesian DocDest;
        private CPDatumClass datumClass;

        public CPGeodeticToCartesian(CPGraphDocGeodetic docOrigin, CPGraphDocCartesian docDest)
        {
            DocOrigin = docOrigin;
            DocDest = docDest;

            // declares datum class
            datumClass = new CPDatumClass();
            datumClass.Datum = DocOrigin.Georreference.Datum;

            ExecuteGeodeticToCartesianTransformation();
            DocDest.Changed = true;

            datumClass.ResetMeridian();
            datumClass.ResetHemisphere();
        }

        private void ExecuteGeodeticToCartesianTransformation()
        {
            // The frame and datum are set before the loop, so the destination keeps them even if
            // the loop fails.
            DocDest.Georreference = new CPGeoReferenceFrame(DocOrigin.Georreference);
            DocDest.Georreference.Datum = new CPDatum(DocOrigin.Georreference.Datum);

            DocDest.CoordinatePoints.Clear();

            // for each point
            try
            {
                foreach (CPGeodeticPoint geodPoint in DocOrigin.GeodeticPoints)
                {
                    // declare variables
                    double dblX = Double.PositiveInfinity;
                    double dblY = Double.PositiveInfinity;
                    double dblZ = Double.PositiveInfinity;

                    // transform cartesianities
                    if (geodPoint.Latitude.IsValid() && geodPoint.Longitude.IsValid())
                    {
                        // A point is converted only if it has a valid latitude, a valid longitude
                        // and an altitude; other points are skipped without a message.
                        if (geodPoint.Altitude.HasValue)
                        {
                            double latRad = geodPoint.Latitude.Radian;
                            double lonRad = geodPoint.Longitude.Radian;

                            // This call sits outside the inner try, so an exception here reaches
                            // the outer handler and ends the whole loop.
                            datumClass.GeodeticToCartesian(latRad, lonRad, (double)geodPoint.Altitude, DocOrigin.Georreference.NSHemisphere, DocOrigin.Georreference.EWHemisphere, ref dblX, ref dblY, ref dblZ);


                            try
                            {
                                // Create coordinate
                                CPCoordinate newPoint = new CPCoordinate(geodPoint.Name, geodPoint.Description, new CPPoint3D(dblX, dblY, dblZ));
                                DocDest.CoordinatePoints.Add(newPoint);
                            }
                            catch (System.InsufficientMemoryException er)
                            {
                                CPUserMessage.Show(CoordinatesStrings.String4 + er.Message);
                                // A failed add skips only this point; finally still runs before
                                // the loop moves on.
                                continue;
                            }
                            catch (System.Exception er)
                            {
                                CPUserMessage.Show(CoordinatesStrings.GeodeticPointError + er.Message);
                                continue;
                            }
                            finally
                            {
                                // Runs after every converted point, whether or not it was added.
                                datumClass.ResetMeridian();
                                datumClass.ResetHemisphere();
                            }
                        }
                    }
                }

                // Reached only if the loop finishes; the destination then takes the source's
                // central meridian and both hemispheres.
                DocDest.Georreference.CentralMeridian = DocOrigin.Georreference.CentralMeridian;
                DocDest.Georreference.NSHemisphere = DocOrigin.Georreference.NSHemisphere;
                DocDest.Georreference.EWHemisphere = DocOrigin.Georreference.EWHemisphere;
            }
            catch (System.Exception er)
            {
                // Points added before the error stay in the destination.
                CPUserMessage.Show(CoordinatesStrings.GeodeticPointsError + er.Message);
            }
        }
    }
}
