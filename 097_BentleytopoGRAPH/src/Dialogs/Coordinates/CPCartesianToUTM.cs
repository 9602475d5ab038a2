/*
 * Converts each Cartesian point of a source document into UTM easting and northing in a
 * destination document, going through latitude, longitude and height on the source datum. The
 * constructor sets the datum on a CPDatumClass, runs the conversion, marks the destination changed
 * and then resets the datum class's meridian and hemisphere. The first converted point fixes the
 * reference north/south and east/west hemispheres and the 6-degree zone meridian. Later points in
 * another hemisphere or zone are left out, and each kind of warning is shown once per run. The
 * destination's georeference is then built from the source frame with those reference values.
 */
using System;
using TortaTix.Surveying.GeoDatum;
using TortaTix.Surveying.Configurations;
using TortaTix.General;
using TortaTix.Surveying.Coordinates;
using TortaTix.Point;
using CPGraphic.Document;
using TortaTix.Surveying;
using SysaNix;

/// <summary>
/// Class to convert Cartesian Points to UTM Points
/// </summary>

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public class CPCartesianToUTM
    {
        private CPGraphDocCartesian DocOrigin;
        private CPGraphDocUTM DocDest;
        /// <summary>
        /// Datum calculator used by every step; the loop sets its meridian and hemisphere for each
        /// accepted point, and the constructor clears them after the run.
        /// </summary>
        private CPDatumClass datumClass;

        public CPCartesianToUTM(CPGraphDocCartesian docOrigin, CPGraphDocUTM docDest)
        {
            DocOrigin = docOrigin;
            DocDest = docDest;

            // declares datum class
            datumClass = new CPDatumClass();
            datumClass.Datum = DocOrigin.Georreference.Datum;

            // Changed is set after the run whether or not any point converted, because the method
            // reports its errors as messages rather than throwing them.
            ExecuteCartesianToUtmTransformation();
            DocDest.Changed = true;

            // Clears the meridian and hemisphere that the last accepted point left on the datum
            // class.
            datumClass.ResetMeridian();
            datumClass.ResetHemisphere();
        }

        // Transform the coordinates
        public void ExecuteCartesianToUtmTransformation()
        {
            Hemisphere correctNSHemisphere = Hemisphere.Southern;
            EWHemisphere correctEWHemisphere = EWHemisphere.West;
            // PositiveInfinity means no point has been converted yet; the first point replaces it
            // with its zone meridian, and both hemisphere checks also test this sentinel.
            double MeridianOrigin = Double.PositiveInfinity;
            // Each message stays empty until its warning is first shown, so each kind of warning
            // appears at most once per run.
            string strMsgDifNsHemisphere = "";
            string strMsgDifEwHemisphere = "";
            string strMsgMeridian = "";
            bool todosOk = true;

            // Initialize colection
            DocDest.CoordinatePoints.Clear();

            try
            {
                // for each point
                foreach (CPCoordinate cP in DocOrigin.CoordinatePoints)
                {
                    // declare variables
                    double dblLatitude = Double.PositiveInfinity;
                    double dblLongitude = Double.PositiveInfinity;
                    double dblAltitude = Double.PositiveInfinity;
                    double dblNorthing = Double.PositiveInfinity;
                    double dblEasting = Double.PositiveInfinity;
                    // Reset for each point; any hemisphere or zone mismatch below clears it and
                    // keeps the point out of the destination.
                    todosOk = true;

                    // transform cartesianities
                    try
                    {
                        // Produces latitude and longitude in degrees (their signs drive the checks
                        // below) and the height, all by reference.
                        datumClass.CartesianToGeodetic(cP.Point.X, cP.Point.Y, cP.Point.Z, ref dblLatitude, ref dblLongitude, ref dblAltitude);

                        // The first converted point sets the reference hemispheres.
                        if (MeridianOrigin == Double.PositiveInfinity)
                        {
                            // A negative latitude means Southern and a negative longitude means
                            // West; exactly zero counts as Northern or East.
                            correctNSHemisphere = dblLatitude < 0 ? Hemisphere.Southern : Hemisphere.Northern;
                            correctEWHemisphere = dblLongitude < 0 ? EWHemisphere.West : EWHemisphere.East;
                        }

                        Hemisphere currentNSHemisphere = dblLatitude < 0 ? Hemisphere.Southern : Hemisphere.Northern;
                        if (currentNSHemisphere != correctNSHemisphere)
                        {
                            todosOk = false;
                            if (strMsgDifNsHemisphere == "")
                            {
                                strMsgDifNsHemisphere = string.Format(CoordinatesStrings.String1,
                                    correctNSHemisphere == Hemisphere.Northern ? Bentley.topoGRAPH.Resources.Strings.GlobalStrings.Northern : Bentley.topoGRAPH.Resources.Strings.GlobalStrings.Southern);
                                CPUserMessage.Show(strMsgDifNsHemisphere, MessageType.Warning);
                            }
                        }

                        EWHemisphere currentEWHemisphere = dblLongitude < 0 ? EWHemisphere.West : EWHemisphere.East;
                        if (currentEWHemisphere != correctEWHemisphere)
                        {
                            todosOk = false;
                            if (strMsgDifEwHemisphere == "")
                            {
                                strMsgDifEwHemisphere = string.Format(CoordinatesStrings.String2,
                                    correctNSHemisphere == Hemisphere.Northern ? Bentley.topoGRAPH.Resources.Strings.GlobalStrings.Western : Bentley.topoGRAPH.Resources.Strings.GlobalStrings.Eastern);
                                CPUserMessage.Show(strMsgDifEwHemisphere, MessageType.Warning);
                            }
                        }
                        // Zone central meridian from the absolute longitude: for -46.6, 46.6/6 =
                        // 7.77, truncated to 7, then (7+1)*6-3 = 45, so 45 with no sign yet.
                        double currentMeridian = ((int)(Math.Abs(dblLongitude) / 6) + 1) * 6 - 3;

                        // Meridians are compared by absolute value; the east/west check above
                        // handles a difference in sign.
                        if (MeridianOrigin == Double.PositiveInfinity)
                            MeridianOrigin = currentMeridian;
                        else if (Math.Abs(MeridianOrigin) != Math.Abs(currentMeridian))
                        {
                            todosOk = false;
                            if (strMsgMeridian == "")
                            {
                                int noMeridian = (int)currentMeridian;
                                strMsgMeridian = string.Format(CoordinatesStrings.String3, noMeridian.ToString());
                                CPUserMessage.Show(strMsgMeridian, MessageType.Warning);
                            }
                        }
                    }
                    catch (System.InsufficientMemoryException er)
                    {
                        CPUserMessage.Show(CoordinatesStrings.String4 + er.Message);
                    }
                    catch (System.Exception er)
                    {
                        CPUserMessage.Show(CoordinatesStrings.CartesianPointError + er.Message);
                    }

                    // Only points that matched the reference hemispheres and zone reach the UTM
                    // step.
                    if (todosOk)
                    {
                        // The stored meridian takes the sign of the current longitude, negative
                        // for west, before it is turned into radians for the datum class.
                        if (dblLongitude < 0)
                            MeridianOrigin = Math.Abs(MeridianOrigin) * (-1);
                        CPAngle meridian = new CPAngle();
                        meridian.AcceptSign = true;
                        meridian.Radian = MeridianOrigin * (Math.PI / 180.0);
                        // The meridian and hemisphere are set on the datum class before
                        // GeodeticToUtm, which also receives the meridian in degrees.
                        datumClass.SetMeridian(meridian);
                        datumClass.SetHemisphere(correctNSHemisphere);
                        try
                        {
                            datumClass.GeodeticToUtm(ref dblNorthing, ref dblEasting, dblLatitude, dblLongitude, MeridianOrigin);
                            // Create coordinate
                            CPCoordinate newPoint = new CPCoordinate(cP.Name, cP.Description, new CPPoint3D(dblEasting, dblNorthing, dblAltitude));
                            // The new point stores easting as X, northing as Y and the computed
                            // height as Z, and keeps the source name and description.
                            DocDest.CoordinatePoints.Add(newPoint);
                        }
                        catch (System.InsufficientMemoryException er)
                        {
                            CPUserMessage.Show(CoordinatesStrings.String4 + er.Message);
                            // A failed UTM conversion or add skips only this point; the loop
                            // continues with the next one.
                            continue;
                        }
                        catch (System.Exception er)
                        {
                            CPUserMessage.Show(CoordinatesStrings.String5 + er.Message);
                            continue;
                        }
                    }
                }

                // The destination frame starts from the source frame and then takes the unsigned
                // central meridian in radians and the hemispheres fixed by the first point.
                DocDest.Georreference = new CPGeoReferenceFrame(DocOrigin.Georreference);

                DocDest.Georreference.CentralMeridian = new CPAngle(Math.Abs(MeridianOrigin) * (Math.PI / 180.0));
                DocDest.Georreference.NSHemisphere = correctNSHemisphere;
                DocDest.Georreference.EWHemisphere = correctEWHemisphere;
                // The datum is given as a new CPDatum built from the source datum.
                DocDest.Georreference.Datum = new CPDatum(DocOrigin.Georreference.Datum);
            }
            catch (System.Exception er)
            {
                // An error outside the per-point handlers stops the loop and leaves the
                // destination with the points added so far.
                CPUserMessage.Show(CoordinatesStrings.CartesianPointsError + er.Message);
            }
        }
    }
}
