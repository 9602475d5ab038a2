namespace Teigha.Runtime
{
  public delegate void ModuleLoadAbortedEventHandler(object sender, DynamicLinkerEventArgs e);
  public delegate void ModuleLoadedEventHandler(object sender, DynamicLinkerEventArgs e);
  public delegate void ModuleLoadingEventHandler(object sender, DynamicLinkerEventArgs e);
  public delegate void ModuleUnloadAbortedEventHandler(object sender, DynamicLinkerEventArgs e);
  public delegate void ModuleUnloadedEventHandler(object sender, DynamicLinkerEventArgs e);
  public delegate void ModuleUnloadingEventHandler(object sender, DynamicLinkerEventArgs e);
}
