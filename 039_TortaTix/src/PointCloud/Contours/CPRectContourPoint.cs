/*
 * Holds one contour crossing on a side of a rectangular grid cell, starting unset (side -1,
 * coordinates at positive infinity), and a list of such points tagged with an elevation fixed at
 * construction.
 */
using System;
using System.Collections.Generic;



namespace TortaTix.PointCloud.Contours
{
    class CPRectContourPoint
    {
        public int SideNumber { get; set; } //number of side in cell
        public bool Used { get; set; }   // tipically the first point of segment
        public double X { get; set; }
        public double Y { get; set; }

        public CPRectContourPoint()
        {
            SideNumber = -1;
            Used = false;
            X = Y = Double.PositiveInfinity;

        }
    }

    class CPRectContourPointCollection : List<CPRectContourPoint>
    {
        public double Elevation { get; private set; }

        public CPRectContourPointCollection(double elevation)
        {
            Elevation = elevation;
        }
    }
}
