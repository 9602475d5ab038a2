using System;
using Teigha.Runtime;

namespace Teigha.Export_Import
{
  /// <summary>
  /// Class representing the OdDwfImport structure.
  /// This class cannot be directly instantiated.
  /// </summary>
	[Wrapper("OdDwfImport")]
  public class DWFImport : RXObject
  {
    protected internal new unsafe OdDwfImport* GetImpObj()
    {
      return (OdDwfImport*)UnmanagedObject.ToPointer();
    }
    
    protected internal DWFImport(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }
  }
  
}
