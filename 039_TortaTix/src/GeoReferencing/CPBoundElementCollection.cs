/*
 * A list of boundary segments that can look an element up by its end coordinates, report the
 * bounding box of a chain of segments, and read or write itself as an Int32 count followed by each
 * element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TortaTix.Point;
using System.IO;
using SysaNix;

namespace TortaTix.GeoReferencing
{
    public class CPBoundElementCollection : List<CPBoundElement>
    {
        #region Constructors
        public CPBoundElementCollection() : base()
        {
        }

        /// <summary>
        /// Adds the same element objects, not copies, so a change to an element made through either
        /// collection shows in both.
        /// </summary>
        public CPBoundElementCollection(CPBoundElementCollection bels)
        {
            foreach (CPBoundElement bEle in bels)
            {
                this.Add(bEle);
            }
        }
        #endregion
        /// <summary>
        /// Hides List.Add instead of overriding it; a call through a List&lt;CPBoundElement&gt;
        /// reference goes straight to the base, which here does the same.
        /// </summary>
        public new void Add(CPBoundElement boundary)
        {
            base.Add(boundary);
        }

        #region Methods
        /// <summary>
        /// Finds the element id of a bound element by its start and end coordinates.
        /// </summary>
        /// <param name="xStart"></param>
        /// <param name="yStart"></param>
        /// <param name="xEnd"></param>
        /// <param name="yEnd"></param>
        /// <param name="tolerance"></param>
        public Int64 FindBoundEleByXYCoordinates(Double xStart, Double yStart, Double xEnd, Double yEnd, Double tolerance = 0.00001)
        {
            CPPoint3D pStart = new CPPoint3D(xStart, yStart);
            CPPoint3D pEnd = new CPPoint3D(xEnd, yEnd);

            // Find returns the first match in list order; direction matters, so a segment stored
            // from B to A is not found when searching from A to B, and each distance must be
            // strictly below tolerance.
            CPBoundElement res = this.Find(delegate(CPBoundElement bound)
            {
                if ((pStart.GetDistance(bound.StartCP3DPoint) < tolerance)
                    && (pEnd.GetDistance(bound.EndCP3DPoint) < tolerance))
                {
                    return true;
                }
                return false;
            });

            if (res != null)
            {
                // An ID above Int64.MaxValue comes back negative in an unchecked context.
                return (Int64)res.ElementID;
            }

            // No match gives 0, the ID an element made by the default constructor has.
            return 0;
        }

        /// <summary>
        /// Gets max min coordinates (GetDimensions).
        /// </summary>
        /// <param name="xMin"></param>
        /// <param name="yMin"></param>
        /// <param name="xMax"></param>
        /// <param name="yMax"></param>
        public void GetMaxMin(ref Double xMin, ref Double yMin, ref Double xMax, ref Double yMax)
        {
            xMin = Double.PositiveInfinity;
            yMin = Double.PositiveInfinity;
            xMax = Double.NegativeInfinity;
            yMax = Double.NegativeInfinity;

            // Takes the start of every element and the end of the last only, which covers every
            // vertex when each end equals the next start. Example: (0,0)→(5,0) then (5,0)→(5,3)
            // give xMin 0, yMin 0, xMax 5, yMax 3; an empty list leaves the infinities.
            for (int i = 0; i < this.Count; ++i)
            {
                CPBoundElement bound = this[i];
                xMin = Math.Min(bound.StartCP3DPoint.X, xMin);
                yMin = Math.Min(bound.StartCP3DPoint.Y, yMin);
                xMax = Math.Max(bound.StartCP3DPoint.X, xMax);
                yMax = Math.Max(bound.StartCP3DPoint.Y, yMax);

                if (i == (this.Count - 1))
                {
                    xMin = Math.Min(bound.EndCP3DPoint.X, xMin);
                    yMin = Math.Min(bound.EndCP3DPoint.Y, yMin);
                    xMax = Math.Max(bound.EndCP3DPoint.X, xMax);
                    yMax = Math.Max(bound.EndCP3DPoint.Y, yMax);
                }
            }
        }

        #endregion

        #region Serializable methods

        /// <summary>
        /// Reads a boundary element collection from a binary reader.
        /// </summary>
        /// <param name="binaryStream"></param>
        public void SerializeIn(BinaryReader binaryStream) {
            // Appends after any elements already held rather than replacing them.
            Int32 qtd = binaryStream.ReadInt32();
            for (int i = 0; i < qtd; ++i)
            {
                CPBoundElement bEle = new CPBoundElement();
                bEle.SerializeIn(binaryStream);
                this.Add(bEle);
            }
        }

        /// <summary>
        /// Writes a boundary element collection to a binary writer.
        /// </summary>
        /// <param name="binaryStream"></param>
        public void SerializeOut(BinaryWriter binaryStream) {
            binaryStream.Write(this.Count);

            foreach (CPBoundElement bEle in this)
            {
                bEle.SerializeOut(binaryStream);
            }
        }

        #endregion

    }
}
