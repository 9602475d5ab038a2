/*
 * Holds a 3D point with its distance from a start and an integer type tag. CompareTo orders points
 * by that distance, so a list of them can be sorted. The static helpers scan such a list by
 * position to find cursor entries, D3E entries, and the nearest entries of a given type around a
 * reference index, so their results follow the list's current order.
 */
using TortaTix.Point;
using System;
using System.Collections.Generic;

namespace TortaTix.General
{
    public class TrimmingPoint : IComparable
    {
        public CPPoint3D pi;
        public double distFromBegin;
        public int pointType;

        public TrimmingPoint(CPPoint3D pt, double dist, int type)
        {
            pi = pt;
            distFromBegin = dist;
            pointType = type;
        }

        /// <summary>
        /// Orders by distFromBegin alone. Any other object, including null, fails the type check
        /// and throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is TrimmingPoint)
            {
                TrimmingPoint otherTimingPoint = (TrimmingPoint)obj;
                return (this.distFromBegin.CompareTo
                     (otherTimingPoint.distFromBegin));
            }
            throw new ArgumentException(
            "Both objects being compared must be of type TrimmingPoint");
        }

        /// <summary>
        /// Gives the last Cursor index and the first and last D3E indices. All three stay -1 when
        /// nothing matches. For types [D3E, Cursor, D3E, D3E] the result is first 0, cursor 1, last
        /// 3. With a single D3E, idxLastPi stays -1.
        /// </summary>
        public static void GetTheIndices(List<TrimmingPoint> trimPoints, ref int idxFirstPi, ref int idxLastPi, ref int idxCursor)
        {
            idxCursor = -1;
            idxFirstPi = -1;
            idxLastPi = -1;
            for (int i = 0; i < trimPoints.Count; i++)
            {
                if (trimPoints[i].pointType == (int)TrimmingPointType.Cursor)
                {
                    idxCursor = i;
                }

                if (idxFirstPi == -1 && trimPoints[i].pointType == (int)TrimmingPointType.D3E)
                {
                    idxFirstPi = i;
                }
                if (i > idxFirstPi && trimPoints[i].pointType == (int)TrimmingPointType.D3E)
                {
                    idxLastPi = i;
                }
            }
        }

        /// <summary>
        /// Both searches include idxReference itself, so a matching reference sets both outputs to
        /// it. An output that finds no match keeps its incoming value.
        /// </summary>
        public static void GetTrimIndexes(List<TrimmingPoint> trimPoints, int idxReference, ref int idxBefore, ref int idxAfter, int type)
        {
            //try find the point before
            for (int i = idxReference; i >= 0; i--)
            {
                TrimmingPoint cpTrimPt1 = trimPoints[i];
                if (cpTrimPt1.pointType == type)
                {
                    idxBefore = i;
                    break;
                }
            }

            //try find the point after
            for (int i = idxReference; i < trimPoints.Count; i++)
            {
                TrimmingPoint cpTrimPt1 = trimPoints[i];
                if (cpTrimPt1.pointType == type)
                {
                    idxAfter = i;
                    break;
                }
            }
        }
    }
}
