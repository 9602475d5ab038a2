using System.Runtime.InteropServices;

/// <summary>
/// The module's own native helpers the wrappers call under their short names: the element slot of a 2D or 3D curve
/// collection (hxi, hyd), the purge of a 2D NURBS curve's fit data (nqu) and the setting of a plane from its
/// equation's coefficients (nsp). They are the native engine's code and have no stand-in.
/// </summary>
internal static unsafe class Module1
{
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern OdGeCurve2d** hxi(OdGeCurve2dCollection* collection, uint index);

    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern OdGeCurve3d** hyd(OdGeCurve3dCollection* collection, uint index);

    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool nqu(OdGeNurbCurve2d* curve);

    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void nsp(OdGePlane* plane, double a, double b, double c, double d);
}
