/*
 * Handles loading and unloading of a C++ module. A shared activeCount tracks active loads, a
 * GCHandle kept in a native slot carries the load-failure message, and a reference-counted lock
 * object guards the setup of the unmanaged exit lists. Slot helpers store the handle as a 32-bit
 * int in the first four bytes of the slot, so AllocHandle must run before any Set, Get or Free on
 * that slot.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;
using RuntimeSupport;

internal unsafe partial class Module1
{
    /// <summary>
    /// Drops one load from activeCount. OnAppExit runs on every release, but CleanupLastModule runs
    /// only when the count reaches zero: with two loads, the first release leaves 1, and the second
    /// reaches 0 and cleans up. Failures go to ThrowNestedModuleLoadException along with
    /// innerException.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void ReleaseModule(LanguageSupport* p, Exception innerException)
    {
        try
        {
            bool flag = Interlocked.Decrement(ref Module1.activeCount) == 0;
            Module1.OnAppExit();
            if (flag)
            {
                Module1.CleanupLastModule();
            }
        }
        catch (Exception ex)
        {
            Module1.ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            Module1.ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void InitializeModule(LanguageSupport* p)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The failure message is stored first so that it is already available if a later step
            // throws.
            Module1.SetHandleTarget((ModuleHandleSlot*)p, "The C++ module failed to load.\n");
            // The increment and the flag sit in the finally of an empty constrained try, so both
            // complete together even under a thread abort; the flag then tells the catch blocks
            // whether a ReleaseModule is owed.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref Module1.activeCount);
                flag = true;
            }
            Module1.RunModuleInitialization(p);
            return;
        }
        catch (Exception ex)
        {
            // Undoes the count only if it was taken, then passes the stored message and the cause
            // to ThrowModuleLoadException.
            if (flag)
            {
                Module1.ReleaseModule(p, ex);
            }
            Module1.ThrowModuleLoadException(Module1.GetHandleTarget((ModuleHandleSlot*)p), ex);
            return;
        }
        catch
        {
            if (flag)
            {
                Module1.ReleaseModule(p, null);
            }
            Module1.ThrowModuleLoadException(Module1.GetHandleTarget((ModuleHandleSlot*)p), null);
            return;
        }
    }

    internal static unsafe LanguageSupport* AllocateContext(LanguageSupport* p)
    {
        Module1.AllocHandle((ModuleHandleSlot*)p);
        return p;
    }

    internal static unsafe void FreeContext(LanguageSupport* p)
    {
        Module1.FreeHandle((ModuleHandleSlot*)p);
    }

    [DebuggerStepThrough]
    internal static unsafe ModuleHandleSlot* AllocHandle(ModuleHandleSlot* p)
    {
        // Creates a normal handle with no target yet and writes its value as an int into the slot,
        // the form the other slot helpers read back.
        IntPtr intPtr = (nint)GCHandle.Alloc(null);
        *(int*)p = intPtr.ToInt32();
        return p;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(ModuleHandleSlot* p)
    {
        IntPtr intPtr = new IntPtr((void*)(*(int*)p));
        GCHandle gchandle = (GCHandle)intPtr;
        // After the Free, the slot is set to 0, so a new AllocHandle is needed before any later
        // Set, Get or Free.
        gchandle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe ModuleHandleSlot* SetHandleTarget(ModuleHandleSlot* p, string s)
    {
        IntPtr intPtr = new IntPtr((void*)(*(int*)p));
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Target = s;
        return p;
    }

    internal static unsafe string GetHandleTarget(ModuleHandleSlot* p)
    {
        IntPtr intPtr = new IntPtr((void*)(*(int*)p));
        GCHandle gchandle = (GCHandle)intPtr;
        return (string)gchandle.Target;
    }

    [DebuggerStepThrough]
    internal static unsafe ValueType GetLockObject()
    {
        // Returns the GCHandle behind ContextPointer, boxed, or null while no pointer is set.
        if (Module1.ContextPointer != null)
        {
            IntPtr value = new IntPtr(Module1.ContextPointer);
            return GCHandle.FromIntPtr(value);
        }
        return null;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLockObject()
    {
        return Module1.GetLockTarget() != null;
    }

    [DebuggerStepThrough]
    internal static unsafe void InitLockObject()
    {
        // Only the first caller creates the object and resets ContextFlags to 0. Every call then
        // adds one, so two calls leave ContextFlags at 2.
        if (!Module1.HasLockObject())
        {
            object value = new object();
            Module1.ContextPointer = null;
            Module1.StoreLockObject(value);
            Module1.ContextFlags = 0;
        }
        Module1.ContextFlags++;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        // A false result means no monitor was entered, so TryExitLock should follow only a
        // TryEnterLock that returned true.
        if (Module1.HasLockObject())
        {
            Monitor.Enter(Module1.GetLockTarget());
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (Module1.HasLockObject())
        {
            Monitor.Exit(Module1.GetLockTarget());
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitAndCheckLock()
    {
        Module1.InitLockObject();
        return Module1.HasLockObject();
    }

    [DebuggerStepThrough]
    internal static void LeaveInit()
    {
        // Balances InitLockObject: from 2, one call leaves 1 and keeps the lock, and the next
        // reaches 0 and frees it.
        Module1.ContextFlags--;
        if (Module1.ContextFlags == 0)
        {
            Module1.FreeLockObject();
        }
    }

    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        if (Module1.InitAndCheckLock() == flag)
        {
            // The 128 bytes hold 32 four-byte entries, matching the size of 32. Begin and end get
            // the same encoded pointer, so the list starts empty.
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            Module1.exitListBegin = _encode_pointer(intPtr.ToPointer());
            Module1.exitListEnd = Module1.exitListBegin;
            Module1.exitListSize = 32U;
            // Returns 1 only when the lock was available and the list was set up, and 0 otherwise.
            result = 1;
        }
        return result;
    }

    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        bool flag = true;
        // Unlike _initatexit_m, this returns 1 even when the lock check fails and no list is
        // allocated.
        if (Module1.InitAndCheckLock() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            Module1.__onexitbegin_app_domain = _encode_pointer(intPtr.ToPointer());
            Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32U;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
        // The pointer value is treated as a metadata token and resolved against the module holding
        // ThisModule, and the method's native entry point is returned.
        RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
