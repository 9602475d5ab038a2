/*
 * Converts every UTM point of a source document into a geodetic point in a destination document.
 * The constructor configures a datum converter with the source's datum, a signed central meridian
 * and the north/south hemisphere, then runs the conversion at once. The conversion replaces the
 * destination's georeference and point list, and finally resets the converter's meridian and
 * hemisphere.
 */
using System;
using SysaNix;
using TortaTix.General;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.Coordinates;
using TortaTix.Surveying.GeoDatum;
using CPGraphic.Document;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public class CPUtmToGeodetic
    {
        /// <summary>
        /// Source whose CoordinatePoints are read; its georeference supplies datum, meridian and
        /// hemispheres.
        /// </summary>
        CPGraphDocUTM DocOrigin;
        CPGraphDocGeodetic DocDest;
        /// <summary>
        /// Converter configured in the constructor and reset at the end of each transformation.
        /// </summary>
        CPDatumClass datumClass;

        public CPUtmToGeodetic(CPGraphDocUTM docOrigin, CPGraphDocGeodetic docDest)
        {
            DocOrigin = docOrigin;
            DocDest = docDest;

            datumClass = new CPDatumClass();

            this.datumClass.Datum = DocOrigin.Georreference.Datum;
            // The meridian is passed with an explicit sign: negative for the western hemisphere,
            // positive otherwise, whatever sign the stored meridian carries.
            double ang = DocOrigin.Georreference.EWHemisphere == EWHemisphere.East ? Math.Abs(DocOrigin.Georreference.CentralMeridian.Radian) : Math.Abs(DocOrigin.Georreference.CentralMeridian.Radian) * (-1);
            CPAngle angul = new CPAngle();
            angul.AcceptSign = true;
            angul.Radian = ang;
            this.datumClass.SetMeridian(angul);
            this.datumClass.SetHemisphere(DocOrigin.Georreference.NSHemisphere);
            // Building the object fills DocDest immediately; no separate call is needed.
            this.ExecuteUtmToGeodeticTransformation();

            // These assignments must come after the transformation, which replaces
            // DocDest.Georreference with a new frame; set earlier they would land on the discarded
            // frame.
            DocDest.Georreference.CentralMeridian = DocOrigin.Georreference.CentralMeridian;
            DocDest.Georreference.NSHemisphere = DocOrigin.Georreference.NSHemisphere;
            DocDest.Georreference.EWHemisphere = DocOrigin.Georreference.EWHemisphere;
        }

        private void ExecuteUtmToGeodeticTransformation()
        {
            DocDest.Georreference = new CPGeoReferenceFrame(DocOrigin.Georreference);
            DocDest.Georreference.Datum = new CPDatum(DocOrigin.Georreference.Datum);

            // Earlier results are dropped, so DocDest ends up holding only this source's points.
            DocDest.GeodeticPoints.Clear();

            try
            {
                foreach (CPCoordinate coordinate in DocOrigin.CoordinatePoints)
                {
                    CPAngle long1 = new CPAngle();
                    CPAngle lat1 = new CPAngle();

                    // A failure here is outside the inner try, so the outer catch handles it and
                    // the remaining points are skipped.
                    datumClass.UTMToGeodetic(ref long1, ref lat1, coordinate.Point.X, coordinate.Point.Y);
                    try
                    {
                        // Signs are stripped; the hemispheres are carried by the NS and EW fields
                        // copied in the constructor.
                        long1.Radian = Math.Abs(long1.Radian);
                        lat1.Radian = Math.Abs(lat1.Radian);

                        CPGeodeticPoint geodeticPoint = new CPGeodeticPoint(coordinate.Name, coordinate.Description,
                                                                            long1, lat1, coordinate.Point.Z);
                        DocDest.GeodeticPoints.Add(geodeticPoint);
                    }
                    catch (InsufficientMemoryException ex)
                    {
                        CPUserMessage.Show(CoordinatesStrings.String4 + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        CPUserMessage.Show(CoordinatesStrings.String5 + ex.Message);
                    }
                }

            }
            catch (Exception ex)
            {
                CPUserMessage.Show(CoordinatesStrings.String6 + ex.Message);
            }

            // Reached even after an outer failure, because the catch above does not rethrow.
            this.datumClass.ResetMeridian();
            this.datumClass.ResetHemisphere();
        }


    }
}
