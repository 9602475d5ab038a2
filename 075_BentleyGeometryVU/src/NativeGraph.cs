/*
 * Holds a pointer to a native graph; a zero pointer means null.
 */
using System;
namespace Bentley.Geometry.VU
{
internal struct NativeGraph
{
internal IntPtr pGraph;
internal bool IsNull () { return pGraph == IntPtr.Zero; }
internal void MakeNull () { pGraph = IntPtr.Zero; }
}
}
