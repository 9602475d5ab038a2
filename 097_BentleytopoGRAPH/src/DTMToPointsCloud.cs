/*
 * Builds a point cloud with contour lines from one or more Civil DTMs. The static Convert creates
 * a private instance that holds the model's interop reference. For each DTM it browses the
 * vertices and then the contours. The callbacks receive the cloud as their argument and add points
 * and contour lines after dividing each coordinate by the model's UORs per master unit. The
 * contour elevation range is set only after every DTM has been browsed, from the extremes of the
 * whole cloud.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using Bentley.Civil.DTM;
using Bentley.Geometry;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Core;
using SysaNix;
using TortaTix.PointCloud;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.PointCloud.Contours;

#endregion

namespace Bentley.topoGRAPH
{
    public class DTMToPointsCloud
    {
        public static CPPointsCloud Convert(ITGModel model, List<Bentley.Civil.DTM.DTM> selectedDTMs, double contourInterval = 1.0)
        {
            DTMToPointsCloud dtmTo = new DTMToPointsCloud(model, selectedDTMs);
            return dtmTo.Convert(contourInterval);
        }

        #region Private

        private ModelReference modelReference;
        private List<Bentley.Civil.DTM.DTM> selectedDTMs;

        private DTMToPointsCloud(ITGModel model, List<Bentley.Civil.DTM.DTM> selectedDTMs)
        {
            this.modelReference = Utilities.GetInteropModelReference(model.GetModelReference());
            this.selectedDTMs = selectedDTMs;
        }

        private CPPointsCloud Convert(double contourInterval)
        {
            CPPointsCloud pc = new CPPointsCloud();

            pc.ContourLines.InterpolationMethod = ContoursInterpolationMethod.Normal;
            // The cloud keeps the interval in master units; the DTM browse below needs it in UORs.
            pc.ContourLines.Interval = contourInterval;

            foreach (Bentley.Civil.DTM.DTM dtm in selectedDTMs)
            {
                // vertices
                PointsBrowsingCriteria pForPointsBrowsing = new PointsBrowsingCriteria();
                PointsBrowsingDelegate pPointsBrowsingDelegate = new PointsBrowsingDelegate(BrowsePoints);
                dtm.BrowsePoints(pForPointsBrowsing, pPointsBrowsingDelegate, pc);

                // contour lines
                ContoursBrowsingCriteria pCriteriaSettings = new ContoursBrowsingCriteria(modelReference.UORsPerMasterUnit * contourInterval);
                pCriteriaSettings.SmoothingOption = DTMContourSmoothingMethod.None;
                ContoursBrowsingDelegate pContoursBrowsingDelegate = new ContoursBrowsingDelegate(BrowseContours);
                dtm.BrowseContours(pCriteriaSettings, pContoursBrowsingDelegate, pc);
            }

            // PtMax and PtMin are read after the loop, so the range covers the vertices of all
            // selected DTMs, not just the first.
            pc.ContourLines.MaxElevation = pc.PtMax.Z;
            pc.ContourLines.MinElevation = pc.PtMin.Z;

            return pc;
        }

        private Boolean BrowsePoints(DPoint3d[] tPoint, object oArg)
        {
            // oArg is the cloud passed to dtm.BrowsePoints; when it is anything else, the callback
            // adds nothing and returns false.
            CPPointsCloud pc = oArg as CPPointsCloud;
            if (pc == null)
                return false;

            int iCount = tPoint.Length;
            for (int i = 0; i < iCount; i++)
            {
                DPoint3d point = tPoint[i];

                double x = ConvertToMeter(point.X);
                double y = ConvertToMeter(point.Y);
                double z = ConvertToMeter(point.Z);

                pc.AddPoint(x, y, z);   
            }

            return true;
        }

        private Boolean BrowseContours(DPoint3d[] tPoint, DPoint3d contourDirection, object oArg)
        {
            CPPointsCloud pc = oArg as CPPointsCloud;

            if (pc == null)
                return false;

            // The contour elevation is read from the Z of the first contour point.
            double elevation = ConvertToMeter(tPoint[0].Z);

            // The master flag comes from testing the elevation against the cloud's interval. Each
            // contour uses Fast interpolation, while the collection itself was set to Normal.
            CPContourLine contour = new CPContourLine(elevation,
                CPContourLineCollection.IsMasterContour(elevation, pc.ContourLines.Interval),
                ContoursInterpolationMethod.Fast);

            int iCount = tPoint.Length;
            for (int i = 0; i < iCount; i++)
            {
                DPoint3d point = tPoint[i];

                double x = ConvertToMeter(point.X);
                double y = ConvertToMeter(point.Y);
                double z = ConvertToMeter(point.Z);

                contour.Points.Add(new CPPoint3D(x, y, z));
            }

            pc.ContourLines.Contours.Add(contour);

            return true;
        }

        /// <summary>
        /// Divides a UOR value by the model's UORs per master unit; for example, 2500 UORs at 1000
        /// per unit gives 2.5.
        /// </summary>
        private double ConvertToMeter(double value)
        {
            return value / modelReference.UORsPerMasterUnit;
        }

        #endregion
    }
}
