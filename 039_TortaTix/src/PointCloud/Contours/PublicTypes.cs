/*
 * Options for contour generation: triangulation method, triangulation parameter, base mesh,
 * interpolation methods and vertex filter, plus a status code.
 */
namespace TortaTix.PointCloud.Contours
{
    public enum CPCGALTriMethod
    {
        UNDEFINED,
        CPCGALTRI_2D,
        CPCGALTRI_3D
    }

    /// <summary>
    /// Status values are explicit and run from 0 to 3. OK is 0, so it is also the value of an unset
    /// status.
    /// </summary>
    public enum CPGDSt
    {
        OK = 0,
        Generic_warning = 1,
        Invalid_parameter = 2,
        Missing_implementation = 3
    }

    public enum CPTriangParam
    {
        CPTRIANGPARAM_ALPHA,
        CPTRIANGPARAM_NEIGHBORS
    }

    public enum ContoursBaseMesh
    {
        Triangular,
        Rectangular,
        Source
    }

    public enum ContoursInterpolationMethod
    {
        Normal,
        Fast,
        Own
    }

    public enum RectangularMeshInterpolationMethod
    {
        Linear,
        Bivariate
    }

    public enum VertexFilterType
    {
        None,
        ByPoint,
        ByDistance,
        ByLimitBox
    }
}
