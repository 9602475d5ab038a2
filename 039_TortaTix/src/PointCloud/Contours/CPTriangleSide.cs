/*
 * Records one edge of the triangulation by its two vertex indices and the indices of up to two
 * triangles that share it. The constructor stores the smaller vertex first, so an edge given in
 * either direction compares and serializes the same way. T1 and T2 are -1 when no triangle is set,
 * and HasASecondTriangle tells an interior edge from a border edge. The binary stream holds the
 * base object followed by V1, V2, T1 and T2, read back only for version 1.
 */
using System;
using System.IO;

using SysaNix;

namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Class that holds information about a side belonging to a triangle on a TriangularMesh
    /// </summary>
    public class CPTriangleSide : CPObject
    {
        public uint V1 { get; set; }

        public uint V2 { get; set; }

        /// <summary>
        /// Index of the first triangle using this side, or -1 for none.
        /// </summary>
        public int T1 { get; set; }

        /// <summary>
        /// Index of the second triangle, or -1 when the side is on the mesh border.
        /// </summary>
        public int T2 { get; set; }

        public bool HasASecondTriangle { get { return T2 != -1; } }

        #region constructors

        public CPTriangleSide()
            : base(ObjectType.Geometric)
        {
            V1 = V2 = 0;
            T1 = T2 = -1;

        }

        public CPTriangleSide(uint v1, uint v2, int t1 = -1, int t2 = -1)
            : this()
        {
            // The vertices are ordered so that (7, 3) and (3, 7) both store V1 = 3 and V2 = 7.
            if (v1 < v2)
            {
                V1 = v1; V2 = v2;
            }
            else
            {
                V1 = v2; V2 = v1;
            }
            T1 = t1; T2 = t2;

        }

        public CPTriangleSide(CPTriangleSide side)
            : base(side)
        {
            V1 = side.V1;
            V2 = side.V2;
            T1 = side.T1;
            T2 = side.T2;
        }


        #endregion constructors

        #region interface functions

        /// <summary>
        /// Replaces a triangle index with t1. T1 is checked first against either t1 or t2; only
        /// when T1 does not match is T2 tested. The result is always OK.
        /// </summary>
        public CPStatus UpdateOneTriangle(int t1, int t2)
        {
            if (T1 == t1 || T1 == t2) T1 = t1;
            else
                if (HasASecondTriangle && T2 == t1 || T2 == t2) T2 = t1;

            return CPStatus.OK;
        }


        public override string ToString()
        {
            return "Side: From vertex " +
                   V1 + " to vertex " +
                   V2 +
                   " - Triangle1: " + T1 +
                   "  Triangle2: " + T2;
        }
        #endregion  interface functions

        #region serialization

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                V1 = binStream.ReadUInt32();
                V2 = binStream.ReadUInt32();
                T1 = binStream.ReadInt32();
                T2 = binStream.ReadInt32();
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(V1);
            binStream.Write(V2);
            binStream.Write(T1);
            binStream.Write(T2);
        }
        #endregion serialization
    }
}
