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
        /// Least-squares fit of y on x. The returned segment runs from the smallest to the largest
        /// picked x, so its length matches the spread of the points.
        /// </summary>
        public static CPLine DoRegression(List<CPPoint3D> points)
        {
            double num = 0;
            double num2 = 0;
            double num3 = 0;
            double num4 = 0;
            double num5 = 0;
            double num6 = Double.PositiveInfinity;
            double num7 = Double.NegativeInfinity;
            int num8 = points.Count;
            for (int i = 0; i < num8; i++)
            {
                CPPoint3D cpPoint3D = points[i];
                num += cpPoint3D.X;
                num2 += cpPoint3D.Y;
                num3 += cpPoint3D.X * cpPoint3D.Y;
                num4 += cpPoint3D.X * cpPoint3D.X;
                num5 += cpPoint3D.Y * cpPoint3D.Y;
                if (cpPoint3D.X < num6)
                {
                    num6 = cpPoint3D.X;
                }
                if (cpPoint3D.X > num7)
                {
                    num7 = cpPoint3D.X;
                }
            }
            // Mean x and mean y; the fitted line passes through this point.
            double num9 = num / num8;
            double num10 = num2 / num8;
            // Slope = (Sxy - Sx*Sy/n) / (Sxx - Sx^2/n). Example: (0,1), (1,3), (2,5) give slope 2.
            // If every point has the same x the denominator is zero.
            double num11 = (double)((num3 - num * num2 / num8) / (num4 - num * num / num8));
            // Intercept chosen so the line passes through the mean point.
            double num12 = (double)(num10 - num11 * num9);
            CPLine cpLine = new CPLine();
            // Line evaluated at the x extremes gives the segment ends.
            double num17 = (double)(num12 + num11 * num6);
            double num18 = (double)(num12 + num11 * num7);
            CPPoint3D startPoint = new CPPoint3D(num6, (double)num17);
            CPPoint3D endPoint = new CPPoint3D(num7, (double)num18);
            cpLine.StartPoint = startPoint;
            cpLine.EndPoint = endPoint;
            return cpLine;
        }


    }
}
