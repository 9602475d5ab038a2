// The C++ runtime's module state the glue's start-up and unload code reads and writes, and the runtime calls it makes
// (the add-in's jobs reach none of them: the module starts as a managed assembly).
using System;
using System.Runtime.InteropServices;
using CrtImplementationDetails;

internal unsafe partial class Module1
{
    internal static __enative_startup_state __native_startup_state;
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static bool _iscrt_exiting, _cppExiting, _atexitLockIsInitialized, isInitialized;
    internal static int retryCount, exitCallbackFired, _referenceCount, initRefCount;
    internal static Progress.State lastProgress, currentProgress, finalProgress, initialProgress;
    internal static void* appDomainHandle;
    private static GCHandle s_platformProcessHandle;
    /// <summary>The module's at-exit list (begin kept encoded, next slot, capacity) and the domain's.</summary>
    internal static delegate*<void>* _initialAtExitPageWrapper, _nextAtExitSlotWrapper, __onexitbegin_app_domain, __onexitend_app_domain;
    internal static uint _atexitAllocationSize, __exit_list_size_app_domain;

    /// <summary>Pointers are kept as they are.</summary>
    internal static void* _encode_pointer(void* pointer)
    {
        return pointer;
    }

    internal static void* _decode_pointer(void* pointer)
    {
        return pointer;
    }

    /// <summary>Runs the domain's at-exit callbacks, last registered first.</summary>
    internal static void _app_exit_callback()
    {
        if (__onexitbegin_app_domain == null)
            return;
        delegate*<void>* begin = (delegate*<void>*)_decode_pointer(__onexitbegin_app_domain);
        while (__onexitend_app_domain > begin)
        {
            __onexitend_app_domain--;
            if (*__onexitend_app_domain != null)
                (*__onexitend_app_domain)();
        }
    }

    internal static void _exit_callback()
    {
        _app_exit_callback();
    }

    internal static void _cexit()
    {
    }

    internal static bool CanUseExecuteManaged()
    {
        return true;
    }

    internal static bool CanExecuteCodeInDefaultAppDomain()
    {
        return AppDomain.CurrentDomain.IsDefaultAppDomain();
    }

    internal static void DispatchEventOnProcessUnload()
    {
    }

    internal static void InitializeModule(LanguageSupport* languageSupport)
    {
        isInitialized = true;
    }

    internal static void ReportCallbackTearDown()
    {
        RegisterModuleUninitializer(new EventHandler(OnAppDomainUnload));
    }

    /// <summary>Reports a failure of the module's start-up or of its cleanup after one.</summary>
    internal static void ThrowModuleLoadException(string message, Exception innerException)
    {
        throw new ModuleLoadException(message, innerException);
    }

    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception cleanupException)
    {
        throw new ModuleLoadException("The C++ module failed to clean up after a load failure.", cleanupException ?? innerException);
    }

    /// <summary>Registers the unload handler on the domain's unload and the process's exit.</summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
        retryCount = 1;
    }

    internal static object GetPlatformProcessHandle()
    {
        return s_platformProcessHandle.IsAllocated ? s_platformProcessHandle.Target : null;
    }

    internal static void SetAndPinPlatformProcessHandle(object target)
    {
        s_platformProcessHandle = GCHandle.Alloc(target);
    }

    internal static void FreeAndUnPinPlatformProcessHandle()
    {
        if (s_platformProcessHandle.IsAllocated)
            s_platformProcessHandle.Free();
    }
}

namespace CrtImplementationDetails
{
    /// <summary>A failure of the module's start-up.</summary>
    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
