namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Constrained triangulation whose members take input and return all-zero triangle indices.
    /// </summary>
    public class CClassConstrainedTri
    {
        public uint FacesCount { get; set; }

        public CClassConstrainedTri() { }
        
        public void AddVertex(double x, double y) { }

        public void AddConstraint(double xi, double yi, double xf, double yf) { }

        /// <summary>
        /// Always returns vertex indices 0, 0, 0.
        /// </summary>
        public void GetFirstTriangle(out uint v1, out uint v2, out uint v3) 
        {
            v1 = v2 = v3 = (uint)0;
        }

        public void GetNextTriangle(out uint v1, out uint v2, out uint v3) 
        {
            v1 = v2 = v3 = (uint)0;
        }
    }
}
