/*
 * Holds the settings that choose which cloud vertices are used when triangulating: a filter type,
 * a point step (ByPoint), a distance (ByDistance) and a limit box. A new filter uses no filtering,
 * a step of 1 and an infinite distance. The copy constructor copies the type, step and distance
 * but gives the copy a new CPLimitBox. Serialization stores only the type, step and distance, in
 * the same order for reading and writing, so the limit box is not saved.
 */
using System;
using System.IO;
using SysaNix;

namespace TortaTix.PointCloud.Contours
{
    public class CPTriangularMeshVertexFilter : CPObject
    {
        public VertexFilterType FilterType { get; set; }
        public int ByPoint { get; set; }
        public double ByDistance { get; set; }
        public CPLimitBox LimitBox { get; set; }

        public CPTriangularMeshVertexFilter()
            : base(ObjectType.Undefined)
        {
            FilterType = VertexFilterType.None;
            ByPoint = 1;
            ByDistance = Double.PositiveInfinity;
            LimitBox = new CPLimitBox();
        }

        public CPTriangularMeshVertexFilter(CPTriangularMeshVertexFilter filter)
           : base(ObjectType.Undefined)
        {
            FilterType = filter.FilterType;
            ByPoint = filter.ByPoint;
            ByDistance = filter.ByDistance;
            LimitBox = new CPLimitBox();
        }


        #region serialization

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            FilterType = (VertexFilterType)binStream.ReadInt32();
            ByPoint = binStream.ReadInt32();
            ByDistance = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)FilterType);
            binStream.Write(ByPoint);
            binStream.Write(ByDistance);
        }
        #endregion serialization
    }
}
