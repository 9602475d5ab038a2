using System.Runtime.InteropServices;

/// <summary>
/// The module's own native helpers the wrappers call, bound to their short native entry points: the element slot of a 2D or 3D curve
/// collection (hxi, hyd), the purge of a 2D NURBS curve's fit data (nqu) and the setting of a plane from its
/// equation's coefficients (nsp). They are the native engine's code and have no stand-in.
/// </summary>
internal static unsafe class Module1
{
    [DllImport("TD_Ge", EntryPoint = "hxi", CallingConvention = CallingConvention.Cdecl)]
    internal static extern OdGeCurve2d** OdGeCurve2dCollection_at(OdGeCurve2dCollection* collection, uint index);

    [DllImport("TD_Ge", EntryPoint = "hyd", CallingConvention = CallingConvention.Cdecl)]
    internal static extern OdGeCurve3d** OdGeCurve3dCollection_at(OdGeCurve3dCollection* collection, uint index);

    [DllImport("TD_Ge", EntryPoint = "nqu", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool OdGeNurbCurve2d_purgeFitData(OdGeNurbCurve2d* curve);

    [DllImport("TD_Ge", EntryPoint = "nsp", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdGePlane_set(OdGePlane* plane, double a, double b, double c, double d);
}
