namespace Teigha.Runtime
{
  public partial class ImpModule
  {
    public override unsafe void Unload()
    {
      NativeMethods.OdRxModule_unload(GetImpObj());
    }

    public override unsafe void Initialize()
    {
      NativeMethods.OdRxModule_initApp(GetImpObj());
    }

    public override unsafe void Uninitialize()
    {
      NativeMethods.OdRxModule_uninitApp(GetImpObj());
    }

    public override unsafe string Name
    {
      get { return NativeMethods.OdRxModule_moduleName(GetImpObj()); }
    }

    public override unsafe System.IntPtr Handle
    {
      get { return NativeMethods.OdRxModule_sysData(GetImpObj()); }
    }
  }
}
