/*
 * Managed counterparts for native runtime objects. RxVariant reads a native variant by raw
 * offsets: a 32-bit type code at byte 8, and values through native getter functions given the
 * address at byte 4. Module declares what a module wrapper must provide, and ImpModule is its
 * concrete wrapper. DynamicLinker keeps one delegate list per module load or unload event. It
 * calls addEvent(2) when an event gets its first handler and removeEvent(2) when its list empties,
 * and its Fire methods pass notices on to subscribers.
 */
namespace Teigha.Runtime {

  public class RxVariant : RXObject {

    /// <summary>
    /// Gives the wrapped native pointer without a null check; the getters read at fixed offsets
    /// from it.
    /// </summary>
    internal unsafe OdRxVariant * GetImpObj() {
      return (OdRxVariant *)(this.UnmanagedObject.ToPointer());
    }

    public unsafe RxVariantType Type {
      get {
        // Reads the type as a 32-bit int at byte offset 8; none of the getters below compares it,
        // so picking the getter that matches Type is left to the caller.
        return (RxVariantType)(*(int*)((byte*)this.GetImpObj() + 8));
      }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool GetBool() {
      // Every getter passes the address 4 bytes into the native object as the OdVariant to read
      // from.
      return NativeMethods.OdVariantGetBool((OdVariant*)((byte*)this.GetImpObj() + 4));
    }

    public unsafe byte GetUInt8() {
      // The signed result is reinterpreted by the default unchecked cast, so a stored -1 reads as
      // 255.
      return (byte)NativeMethods.OdVariantGetInt8((OdVariant*)((byte*)this.GetImpObj() + 4));
    }

    public unsafe ushort GetUInt16() {
      // As with GetUInt8, a stored -1 reads as 65535.
      return (ushort)NativeMethods.OdVariantGetInt16((OdVariant*)((byte*)this.GetImpObj() + 4));
    }

    public unsafe uint GetUInt32() {
      // A stored -1 reads as 4294967295.
      return (uint)NativeMethods.OdVariantGetInt32((OdVariant*)((byte*)this.GetImpObj() + 4));
    }

    public unsafe sbyte GetInt8() {
      return NativeMethods.OdVariantGetInt8((OdVariant*)((byte*)this.GetImpObj() + 4));
    }

    public unsafe short GetInt16() {
      return NativeMethods.OdVariantGetInt16((OdVariant*)((byte*)this.GetImpObj() + 4));
    }

    public unsafe int GetInt32() {
      return NativeMethods.OdVariantGetInt32((OdVariant*)((byte*)this.GetImpObj() + 4));
    }

    public unsafe long GetInt64() {
      return NativeMethods.OdVariantGetInt64((OdVariant*)((byte*)this.GetImpObj() + 4));
    }

    public unsafe System.IntPtr GetIntPtr() {
      return (System.IntPtr)NativeMethods.OdVariantGetIntPtr((OdVariant*)((byte*)this.GetImpObj() + 4));
    }

    public unsafe double GetDouble() {
      return NativeMethods.OdVariantGetDouble((OdVariant*)((byte*)this.GetImpObj() + 4));
    }
  }

  /// <summary>
  /// Every member callers use is abstract except the native pointer accessor, so each concrete
  /// module defines unloading, initialization and its name and handle.
  /// </summary>
  public abstract class Module : RXObject {

    protected Module(
            System.IntPtr unmanagedPointer,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
    }

    internal unsafe OdRxModule * GetImpObj() {
      return (OdRxModule *)(this.UnmanagedObject.ToPointer());
    }

    public abstract void Unload();

    public abstract void Initialize();

    public abstract void Uninitialize();

    public abstract string Name {
      get;
    }
    
    public abstract System.IntPtr Handle
    {
      get;
    }
  }
  
  public partial class ImpModule : Module {

    internal ImpModule(
            System.IntPtr unmanagedPointer,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
    }
  }

  public class DynamicLinkerEventArgs : System.EventArgs {
  
    /// <summary>
    /// Holds the file name given at construction unchanged; nothing stops it being null.
    /// </summary>
    private string m_fileName;

    public DynamicLinkerEventArgs(string fileName) {
     m_fileName = fileName;
    }
  
    public string FileName {
      get {
        return this.m_fileName;
      }
    }
  }
  
  [Wrapper("AcRxDynamicLinker")]
  public sealed partial class DynamicLinker : RXObject {

    /// <summary>
    /// One multicast delegate per event; null means no handlers, which the event accessors use to
    /// decide when to call addEvent and removeEvent.
    /// </summary>
    private ModuleLoadAbortedEventHandler m_pModuleLoadAborted;

    private ModuleLoadedEventHandler m_pModuleLoaded;

    private ModuleLoadingEventHandler m_pModuleLoading;

    private ModuleUnloadAbortedEventHandler m_pModuleUnloadAborted;

    private ModuleUnloadedEventHandler m_pModuleUnloaded;

    private ModuleUnloadingEventHandler m_pModuleUnloading;

    private unsafe OdMgDynamicLinkerReactor * m_reactor;

    /// <summary>
    /// Built only inside the assembly around an existing native linker; all event fields start
    /// null.
    /// </summary>
    internal DynamicLinker(
            System.IntPtr unmanagedPointer,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
    }

    internal void FireModuleLoadAborted(DynamicLinkerEventArgs e) {
      // The handler list is copied to a local before the null check, so a handler removed in
      // between cannot null the field under the call.
      ModuleLoadAbortedEventHandler handler = this.m_pModuleLoadAborted;
      if ((handler != null)) {
        handler(this, e);
      }
    }

    internal void FireModuleLoaded(DynamicLinkerEventArgs e) {
      ModuleLoadedEventHandler handler = this.m_pModuleLoaded;
      if ((handler != null)) {
        handler(this, e);
      }
    }

    internal void FireModuleLoading(DynamicLinkerEventArgs e) {
      ModuleLoadingEventHandler handler = this.m_pModuleLoading;
      if ((handler != null)) {
        handler(this, e);
      }
    }

    internal void FireModuleUnloadAborted(DynamicLinkerEventArgs e) {
      ModuleUnloadAbortedEventHandler handler = this.m_pModuleUnloadAborted;
      if ((handler != null)) {
        handler(this, e);
      }
    }

    internal void FireModuleUnloaded(DynamicLinkerEventArgs e) {
      ModuleUnloadedEventHandler handler = this.m_pModuleUnloaded;
      if ((handler != null)) {
        handler(this, e);
      }
    }

    internal void FireModuleUnloading(DynamicLinkerEventArgs e) {
      ModuleUnloadingEventHandler handler = this.m_pModuleUnloading;
      if ((handler != null)) {
        handler(this, e);
      }
    }

    internal unsafe OdRxDynamicLinker * GetImpObj() {
      return (OdRxDynamicLinker *)(this.UnmanagedObject.ToPointer());
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool IsAppBusy(string moduleName) {
        return false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool IsApplicationLocked(string moduleName) { 
        return false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool IsAppMdiAware(string moduleName) { 
        return false;
    }

    public void SetAppBusy(string moduleName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool busyFlag) { 
    }

    public string ProductKey {
      get {
        return "Teigha";
      }
    }

    public int ProductLcid {
      get {
        return 0;
      }
    }

    public event ModuleLoadAbortedEventHandler ModuleLoadAborted {
        add {
          // The first handler for this event triggers addEvent(2); each event checks only its own
          // field, so subscribing to two events calls addEvent(2) twice. Adding null to an empty
          // list leaves the field null, so the next add calls it again.
          if ((this.m_pModuleLoadAborted == null)) {
            this.addEvent(2);
          }
          this.m_pModuleLoadAborted = (ModuleLoadAbortedEventHandler)(System.Delegate.Combine(this.m_pModuleLoadAborted, value));
        }
        remove {
            ModuleLoadAbortedEventHandler eventHandlerLocal0 = (ModuleLoadAbortedEventHandler)(System.Delegate.Remove(this.m_pModuleLoadAborted, value));
            this.m_pModuleLoadAborted = eventHandlerLocal0;
            // removeEvent(2) runs whenever the list is null after removal, even when the removed
            // handler was never subscribed and the list was already empty.
            if ((eventHandlerLocal0 == null)) {
                this.removeEvent(2);
            }
        }
    }
    
    public event ModuleLoadedEventHandler ModuleLoaded {
        add {
            // Same pattern as ModuleLoadAborted: addEvent(2) on the first handler, removeEvent(2)
            // once the list empties.
            if ((this.m_pModuleLoaded == null)) {
                this.addEvent(2);
            }
            this.m_pModuleLoaded = (ModuleLoadedEventHandler)(System.Delegate.Combine(this.m_pModuleLoaded, value));
        }
        remove {
            ModuleLoadedEventHandler eventHandlerLocal0 = (ModuleLoadedEventHandler)(System.Delegate.Remove(this.m_pModuleLoaded, value));
            this.m_pModuleLoaded = eventHandlerLocal0;
            if ((eventHandlerLocal0 == null)) {
                this.removeEvent(2);
            }
        }
    }
    
    /// <summary>
    /// The remaining events repeat this pattern with their own fields, so each makes its own
    /// first-add and last-remove calls.
    /// </summary>
    public event ModuleLoadingEventHandler ModuleLoading {
        add {
            if ((this.m_pModuleLoading == null)) {
                this.addEvent(2);
            }
            this.m_pModuleLoading = (ModuleLoadingEventHandler)(System.Delegate.Combine(this.m_pModuleLoading, value));
        }
        remove {
            ModuleLoadingEventHandler eventHandlerLocal0 = (ModuleLoadingEventHandler)(System.Delegate.Remove(this.m_pModuleLoading, value));
            this.m_pModuleLoading = eventHandlerLocal0;
            if ((eventHandlerLocal0 == null)) {
                this.removeEvent(2);
            }
        }
    }
      
    public event ModuleUnloadAbortedEventHandler ModuleUnloadAborted {
        add {
            if ((this.m_pModuleUnloadAborted == null)) {
                this.addEvent(2);
            }
            this.m_pModuleUnloadAborted = (ModuleUnloadAbortedEventHandler)(System.Delegate.Combine(this.m_pModuleUnloadAborted, value));
        }
        remove {
            ModuleUnloadAbortedEventHandler eventHandlerLocal0 = (ModuleUnloadAbortedEventHandler)(System.Delegate.Remove(this.m_pModuleUnloadAborted, value));
            this.m_pModuleUnloadAborted = eventHandlerLocal0;
            if ((eventHandlerLocal0 == null)) {
                this.removeEvent(2);
            }
        }
    }
    
    public event ModuleUnloadedEventHandler ModuleUnloaded {
        add {
            if ((this.m_pModuleUnloaded == null)) {
                this.addEvent(2);
            }
            this.m_pModuleUnloaded = (ModuleUnloadedEventHandler)(System.Delegate.Combine(this.m_pModuleUnloaded, value));
        }
        remove {
            ModuleUnloadedEventHandler eventHandlerLocal0 = (ModuleUnloadedEventHandler)(System.Delegate.Remove(this.m_pModuleUnloaded, value));
            this.m_pModuleUnloaded = eventHandlerLocal0;
            if ((eventHandlerLocal0 == null)) {
                this.removeEvent(2);
            }
        }
    }
    
    public event ModuleUnloadingEventHandler ModuleUnloading {
        add {
            if ((this.m_pModuleUnloading == null)) {
                this.addEvent(2);
            }
            this.m_pModuleUnloading = (ModuleUnloadingEventHandler)(System.Delegate.Combine(this.m_pModuleUnloading, value));
        }
        remove {
            ModuleUnloadingEventHandler eventHandlerLocal0 = (ModuleUnloadingEventHandler)(System.Delegate.Remove(this.m_pModuleUnloading, value));
            this.m_pModuleUnloading = eventHandlerLocal0;
            if ((eventHandlerLocal0 == null)) {
                this.removeEvent(2);
            }
        }
    }
  }
}
