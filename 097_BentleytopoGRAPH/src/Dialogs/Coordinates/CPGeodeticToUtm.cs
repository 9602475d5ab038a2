/*
 * Converts a source document's geodetic points into UTM easting and northing in a destination
 * document, using one central meridian and one hemisphere from the source georeference for all
 * points. The constructor sets the datum, the signed meridian and the hemisphere on a CPDatumClass
 * and then runs the conversion. Each point's latitude and longitude are signed from the source
 * hemispheres, not from the stored angles, before GeodeticToUtm is called. The datum class's
 * meridian and hemisphere are reset after each point and again when the loop ends.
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
/// Class to convert Geodetic Points to UTM Points
/// </summary>

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public class CPGeodeticToUtm
    {
        private CPGraphDocGeodetic DocOrigin;
        private CPGraphDocUTM DocDest;
        private CPDatumClass datumClass;

        public CPGeodeticToUtm(CPGraphDocGeodetic docOrigin, CPGraphDocUTM docDest)
        {
            DocOrigin = docOrigin;
            DocDest = docDest;

            // declares datum class
            datumClass = new CPDatumClass();
            datumClass.Datum = DocOrigin.Georreference.Datum;
            // Signed meridian in radians: the stored magnitude, negative when the source is West.
            // For example, 45 degrees West gives -0.785.
            double lambda = DocOrigin.Georreference.EWHemisphere == EWHemisphere.East ? Math.Abs(DocOrigin.Georreference.CentralMeridian.Radian) : Math.Abs(DocOrigin.Georreference.CentralMeridian.Radian) * (-1);
            CPAngle longitudeAngle = new CPAngle();
            longitudeAngle.AcceptSign = true;
            longitudeAngle.Radian = lambda;
            datumClass.SetMeridian(longitudeAngle);
            datumClass.SetHemisphere(DocOrigin.Georreference.NSHemisphere);

            ExecuteUtmToGeodeticTransformation();
        }


        private void ExecuteUtmToGeodeticTransformation()
        {
            // The frame and datum are copied before the loop, so the destination has them even if
            // no point converts.
            DocDest.Georreference = new CPGeoReferenceFrame(DocOrigin.Georreference);
            DocDest.Georreference.Datum = new CPDatum(DocOrigin.Georreference.Datum);

            DocDest.CoordinatePoints.Clear();

            // for each point
            try
            {
                foreach (CPGeodeticPoint geodPoint in DocOrigin.GeodeticPoints)
                {
                    // declare variables
                    double dblNorthing = Double.PositiveInfinity;
                    double dblEasting = Double.PositiveInfinity;

                    double latitude = geodPoint.Latitude.DecimalDegree;
                    double longitude = geodPoint.Longitude.DecimalDegree;
                    // All three values are used in decimal degrees, which is the unit
                    // GeodeticToUtm receives here.
                    double meridian = DocOrigin.Georreference.CentralMeridian.DecimalDegree;

                    // Southern forces a negative latitude, so 23.5 and -23.5 both become -23.5.
                    if (DocOrigin.Georreference.NSHemisphere == Hemisphere.Southern)
                        latitude = Math.Abs(latitude) * (-1);

                    // West makes the longitude and the meridian negative together, so both share
                    // the same sign.
                    if (DocOrigin.Georreference.EWHemisphere == EWHemisphere.West)
                    {
                        longitude = Math.Abs(longitude) * (-1);
                        meridian = Math.Abs(meridian) * (-1);
                    }

                    // This call sits outside the inner try, so an exception here reaches the outer
                    // handler and stops the loop; the outer finally still resets the datum class.
                    datumClass.GeodeticToUtm(ref dblNorthing, ref dblEasting, latitude, longitude, meridian);

                    // A missing altitude is stored as PositiveInfinity in Z; easting goes to X and
                    // northing to Y.
                    try
                    {
                        // Create coordinate
                        CPCoordinate newPoint = new CPCoordinate(geodPoint.Name, geodPoint.Description, new CPPoint3D(dblEasting, dblNorthing, geodPoint.Altitude.HasValue ? geodPoint.Altitude.Value : Double.PositiveInfinity));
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
                    finally
                    {
                        // Runs after each point, whether it was added or not.
                        datumClass.ResetMeridian();
                        datumClass.ResetHemisphere();
                    }
                }
            }
            catch (System.Exception er)
            {
                CPUserMessage.Show(CoordinatesStrings.GeodeticPointsError + er.Message);
            }
            finally
            {
                // Runs once more when the loop ends or is cut short by an error.
                datumClass.ResetMeridian();
                datumClass.ResetHemisphere();
            }
        }
    }
}
