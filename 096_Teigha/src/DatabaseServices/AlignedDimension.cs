using System;
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// The library's aligned dimension (it derives from this assembly's Dimension). A new one holds the default
  /// dimension style's values.
  /// </summary>
  [Wrapper("OdDbAlignedDimension")]
  public class AlignedDimension : Dimension
  {
    public unsafe AlignedDimension() : base(new IntPtr(NativeMethods.odDbDimension_new()), true)
    {
    }

    protected internal AlignedDimension(IntPtr unmanagedObjPtr, bool autoDelete) : base(unmanagedObjPtr, autoDelete)
    {
    }

    protected override unsafe void DeleteUnmanagedObject()
    {
      NativeMethods.odDbDimension_delete(GetImpObj());
    }
  }
}
