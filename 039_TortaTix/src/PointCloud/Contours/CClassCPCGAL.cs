namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Triangulation wrapper with no stored state beyond its properties.
    /// </summary>
    public class CClassCPCGAL
    {
        public CPCGALTriMethod TriangulationMethod { get; set; }
        public uint TrianglesCount { get; set; }
        
        public CClassCPCGAL() { }

        public void ClearPoints3D() { }

        public void SetParam(CPTriangParam paramType, float value) 
        {
        }

        /// <summary>
        /// Always returns Invalid_parameter, so callers get a failure from any run.
        /// </summary>
        public CPGDSt RunTriangulation()
        {
            return CPGDSt.Invalid_parameter;
        }

        /// <summary>
        /// The point is discarded but OK is returned.
        /// </summary>
        public CPGDSt AddPoint3D(uint i, double x, double y, double z)
        {
            return CPGDSt.OK;
        }

        // Triang struct functions
        public CPGDSt GetFirstTriangleFromIterator(out uint iVa, out uint iVb, out uint iVc)
        {
            iVc = 0;
            iVa = iVb = 0;
            return CPGDSt.OK;
        }

        public CPGDSt GetNextTriangleFromIterator(out uint iVa, out uint iVb, out uint iVc)
        {
            iVc = 0;
            iVa = iVb = 0;
            return CPGDSt.OK;
        }
    }
}
