/*
 * Tests whether a point lies inside a polygon given as a point list, by casting a ray to the right
 * and counting how many edges it crosses.
 */
using System;
using TortaTix.General;
using TortaTix.Point;
using System.Collections.ObjectModel;

namespace CPGraphic.GraphObject
{
    public static class CPGraphHelper
    {
        #region [ Inside ]

        /// <summary>
        /// An odd count means inside. Only consecutive pairs are edges, so the closing edge counts
        /// only if the list repeats its first point. The ray ends at X = Int32.MaxValue.
        /// </summary>
        public static bool Inside(CPPoint3D point, Collection<CPPoint3D> pointsCollection)
        {
            CPPoint3D rayEnd = new CPPoint3D(point);
            rayEnd.X = Int32.MaxValue;

            int intersecCounter = 0;

            for (int i = 0; i < pointsCollection.Count - 1; i++)
            {
                CPPoint3D pt1 = pointsCollection[i];
                CPPoint3D pt2 = pointsCollection[i + 1];

                CPPoint3D pt = new CPPoint3D();

                if (CPGeomUtil.Intersec2D(pt1, pt2, point, rayEnd, ref pt))
                {
                    intersecCounter++;
                }
            }

            if ((intersecCounter % 2) != 0)
                return true;

            return false;
        }

        #endregion
    }
}
