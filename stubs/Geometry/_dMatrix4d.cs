// Stand-in for the geometry library: the native 4x4 matrix as the unmanaged API passes it.
namespace Bentley.Geometry.Unmanaged
{
    public unsafe struct _dMatrix4d
    {
        public fixed double coff[16];
    }
}
