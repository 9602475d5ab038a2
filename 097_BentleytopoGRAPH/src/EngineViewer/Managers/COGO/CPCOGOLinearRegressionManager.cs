/*
 * Fits a straight line to points by ordinary least squares of Y on X and returns it as a segment
 * spanning the points' X range; the constructor does nothing, and all the work happens in the
 * static DoRegression.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SysaNix;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using TortaTix.Point;
using TortaTix.BasicObjects;
using System.Windows.Forms;
using Bentley.topoGRAPH.EngineViewer.Managers;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Schema;
using System.Runtime.Versioning;
using System.Windows.Forms.Design;
using System.Resources;

namespace Bentley.topoGRAPH.EngineViewer.Managers.COGO
{
    public class CPCOGOLinearRegressionManager
    {
        public CPCOGOLinearRegressionManager(CPGraphView currentView, Collection<CPGraphObject> selecteds)
        {

        }

        /// <summary>
        /// A single pass accumulates the sums and the X extent. For (0,1), (1,3), (2,5): slope =
        /// (13 − 9)/(5 − 3) = 2 and intercept = 3 − 2·1 = 1, giving a segment from (0,1) to (2,5).
        /// </summary>
        public static CPLine DoRegression(List<CPPoint3D> points)
        {
            double sumX = 0;
            double sumY = 0;
            double sumXY = 0;
            double sumXX = 0;
            double sumYY = 0;
            double minX = Double.PositiveInfinity;
            double maxX = Double.NegativeInfinity;
            int pointCount = points.Count;
            for (int i = 0; i < pointCount; i++)
            {
                CPPoint3D point = points[i];
                sumX += point.X;
                sumY += point.Y;
                sumXY += point.X * point.Y;
                sumXX += point.X * point.X;
                sumYY += point.Y * point.Y;
                if (point.X < minX)
                {
                    minX = point.X;
                }
                if (point.X > maxX)
                {
                    maxX = point.X;
                }
            }
            double meanX = sumX / pointCount;
            double meanY = sumY / pointCount;
            // Least-squares slope, computed as the covariance of X and Y over the variance of X,
            // both written from raw sums.
            double slope = (sumXY - sumX * sumY / pointCount) / (sumXX - sumX * sumX / pointCount);
            double intercept = meanY - slope * meanX;
            CPLine cpLine = new CPLine();
            // The endpoints are the fitted Y values at the smallest and largest X, so the segment
            // covers exactly the data's X range.
            double startY = intercept + slope * minX;
            double endY = intercept + slope * maxX;
            CPPoint3D startPoint = new CPPoint3D(minX, startY);
            CPPoint3D endPoint = new CPPoint3D(maxX, endY);
            cpLine.StartPoint = startPoint;
            cpLine.EndPoint = endPoint;
            return cpLine;
        }


    }
}
