using System;
using System.Linq;
using TortaTix.General;
using System.Collections.ObjectModel;
using TortaTix.Point;
using System.IO;

namespace TortaTix.BasicObjects
{
    /// <summary>
    /// Crosshatch fill region defined only by a point list; the object is always created with
    /// format version 1.
    /// </summary>
    public class CPCrosshatch : CPGeomObject
    {
        public Collection<CPPoint3D> PointsCollection { get; set; }

        #region Construtors
        /// <summary>
        /// Builds a default crosshatch object
        /// </summary>
        public CPCrosshatch(Collection<CPPoint3D> pointsCollection = null) : base(GeometricType.Crosshatch, 1)
        {
            // The collection is stored by reference, and a null default is kept as null, so
            // SerializeOut fails until a list is assigned.
            PointsCollection = pointsCollection;  
        }

        /// <summary>
        /// Builds a crosshatch sharing the points of another crosshatch
        /// </summary>
        /// <param name="crosshatch"></param>
        public CPCrosshatch(CPCrosshatch crosshatch) : base(crosshatch)
        {
            // Shares the same collection instance, so changes to one crosshatch's points show up
            // in the other.
            this.PointsCollection = crosshatch.PointsCollection; 
        }
        #endregion

        #region Overrride methods
        /// <summary>
        /// Information about crosshatch
        /// </summary>
        public override string ToString()
        {
            string br = "\r\n";

            string label = "Base ";
            label += base.ToString() + br;
            label += "Class: CPCrosshatch " + br;

            return label;
        }

        public override GeometricObjectStatus GetGeomStatus()
        {
            return base.GetGeomStatus();
        }
        #endregion

        #region Serializable methods
        /// <summary>
        /// Creates a copy of the crosshatch.
        /// </summary>
        public override CPGeomObject Copy()
        {
            // The copy built here holds its own point list, separate from this object's list.
            CPCrosshatch crosshatch = new CPCrosshatch(this);
            crosshatch.PointsCollection = this.PointsCollection == null ? null : new Collection<CPPoint3D>(this.PointsCollection.ToList());
            return crosshatch;
        }

        /// <summary>
        /// Reads a crosshatch from binary stream.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Points are read only for version 1; any other version leaves PointsCollection as it
            // was before the call.
            if (this.Version == 1)
            {
                // The layout is a point count followed by that many points, matching the order
                // SerializeOut writes.
                int count = binStream.ReadInt32();
                this.PointsCollection = new Collection<CPPoint3D>();
                for (int i = 0; i < count; i++)
                {
                    CPPoint3D pt = new CPPoint3D();
                    pt.SerializeIn(binStream);
                    this.PointsCollection.Add(pt);
                }
            }
        }

        /// <summary>
        /// Writes a crosshatch to a binary stream.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // The count must come before the points because SerializeIn reads it first to know how
            // many to read.
            binStream.Write(this.PointsCollection.Count);
            for (int i = 0; i < this.PointsCollection.Count; i++)
            {
                this.PointsCollection[i].SerializeOut(binStream);
            }
        }
        #endregion
    }
}
