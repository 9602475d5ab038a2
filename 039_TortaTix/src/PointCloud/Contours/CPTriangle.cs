using SysaNix;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Class that holds information about a triangle on a TriangularMesh
    /// alwas plane coordinates are ment
    /// </summary>
    public class CPTriangle : CPObject
    {
        public int V1 { get; set; }

        public int V2 { get; set; }

        public int V3 { get; set; }

        /// <summary>
        /// The unsigned indices are cast to int, so values above int.MaxValue become negative.
        /// </summary>
        public CPTriangle(uint v1, uint v2, uint v3)
            : base(ObjectType.Undefined)
        {
            V1 = (int)v1;
            V2 = (int)v2;
            V3 = (int)v3;
        }

    }
}
