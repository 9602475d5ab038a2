/*
 * Keeps a list of CPPoint3D and works out plane-figure measures from it, using only X and Y in
 * Area, Centroid and IsClosed. Area, Perimeter and Centroid close the outline for the time of the
 * call: if the first and last points are apart, they append the first point again and remove it
 * before returning. All three read this[0], so an empty collection throws. SerializeIn and
 * SerializeOut share one binary layout: an Int32 count, then each point's own record.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace TortaTix.Point
{
    /// <summary>
    /// CPPoint3D Collection
    /// </summary>
    public class CPPoint3DCollection : List<CPPoint3D>
    {
        #region Constructors
        public CPPoint3DCollection() { }
        /// <summary>
        /// Builds a new CPPoint3D from each point of pts rather than adding pts' own instances.
        /// </summary>
        public CPPoint3DCollection(CPPoint3DCollection pts)
        {
            foreach (CPPoint3D point in pts)
                Add(new CPPoint3D(point));
        }
        #endregion//Constructors
        #region Methods
        /// <summary>
        /// Fewer than three points never count as closed; Z is not compared, so points that differ
        /// only in height still close.
        /// </summary>
        public bool IsClosed()
        {
            if (Count < 3) return false;
            if (this[0].X == this[Count - 1].X && this[0].Y == this[Count - 1].Y) return true;
            return false;
        }
        #region Surface
        /// <summary>
        /// Shoelace formula: half the sum of Xi*Yi+1 - Xi+1*Yi over the edges. For the unit square
        /// (0,0),(1,0),(1,1),(0,1), the terms are 0,1,1,0 plus 0 for the closing edge, so the sum
        /// is 2/2 = 1.
        /// </summary>
        public double Area()
        {
            double sum = 0;
            bool isClosed = false;
            if (this[0].GetDistance(this[Count - 1]) != 0)
            {
                // Adds the first point's own instance at the end so the last edge returns to the
                // start; the matching RemoveAt restores the list.
                Add(this[0]); isClosed = true;
            }
            for (int i = 0; i < Count - 1; i++)
            {
                double Xi = this[i].X;
                double Yi = this[i].Y;
                double Xip1 = this[i + 1].X;
                double Yip1 = this[i + 1].Y;
                sum += (((Xi * Yip1) - (Xip1 * Yi)) / 2);
            }
            // Math.Abs makes the result the same for clockwise and counter-clockwise order.
            if (isClosed) RemoveAt(Count - 1);
            return Math.Abs(sum);
        }
        /// <summary>
        /// Retorna o perímetro da forma.
        /// </summary>
        /// <returns>A <see cref="System.Double" /> with the distance of a shape outline</returns>
        public double Perimeter()
        {
            double sum = 0;
            bool isClosed = false;
            // Same temporary closing as Area, so the closing edge back to the first point is
            // counted once.
            if (this[0].GetDistance(this[Count - 1]) != 0)
            {
                Add(this[0]); isClosed = true;
            }
            for (int i = 0; i < Count - 1; i++)
            {
                sum += this[i].GetDistance(this[i + 1]);
            }
            if (isClosed) RemoveAt(Count - 1);
            return sum;
        }
        /// <summary>
        /// Polygon centroid: each edge adds (Xi+Xi+1)*cross and (Yi+Yi+1)*cross, divided by six
        /// times the signed area.
        /// </summary>
        public CPPoint3D Centroid()
        {
            bool isClosed = false;
            if (this[0].GetDistance(this[Count - 1]) != 0)
            {
                Add(this[0]); isClosed = true;
            }
            double areaAux = 0;
            for (int i = 0; i < Count - 1; i++)
                areaAux += (((this[i].X * this[i + 1].Y) - (this[i + 1].X * this[i].Y)) / 2);

            // The signed area keeps its sign, so the sign of the cross products cancels. For the
            // unit square, product is 6, the X terms add to 3 and the Y terms add to 3, giving
            // (0.5, 0.5, 0).
            double product = 6 * areaAux;
            CPPoint3D gravityCenter = new CPPoint3D(0, 0, 0);

            for (int i = 0; i < Count - 1; i++)
            {
                // If all points lie on one line, product is zero and these double divisions give
                // infinity or NaN.
                gravityCenter.X += (((this[i].X + this[i + 1].X) * (this[i].X * this[i + 1].Y - this[i + 1].X * this[i].Y)) / product);
                gravityCenter.Y += (((this[i].Y + this[i + 1].Y) * (this[i].X * this[i + 1].Y - this[i + 1].X * this[i].Y)) / product);
            }
            if (isClosed) RemoveAt(Count - 1);
            return gravityCenter;
        }//centroid -> centro de massa
        #endregion//Surface

        #region Save/Load
        /// <summary>
        /// Appends to the points already in the list; nothing is cleared first.
        /// </summary>
        public void SerializeIn(BinaryReader binStream)
        {
            int count = binStream.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                CPPoint3D point = new CPPoint3D();
                point.SerializeIn(binStream);
                Add(point);
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(Count);
            for (int i = 0; i < Count; i++)
                this[i].SerializeOut(binStream);
        }
        #endregion//Save/Load
        #endregion//Methods
    }
}
