using System;
using System.Runtime.InteropServices;
using Bentley.DTM;
using Bentley.Geometry;

/// <summary>
/// What the extension's decompiled glue (Module1) calls but does not hold: the C++ runtime's module start-up and
/// exit state for this assembly, its vector and string helpers, and the dynamic-feature browse forwarder (user
/// object at +4, delegate at +8; the delegate's true goes back as 1, as the other forwarders here do).
/// </summary>
internal partial class Module1
{
    internal enum __enative_startup_state
    {
        __uninitialized = 0,
        __initializing = 1,
        __initialized = 2,
    }

    internal static __enative_startup_state __native_startup_state;
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    /// <summary>Native start-up ran; the module is set up for the process and for this domain (exit callbacks are owed for each).</summary>
    internal static bool NativeStarted, InitializedPerProcess, InitializedForDomain;
    /// <summary>Module references held by the domains that loaded it.</summary>
    internal static int ModuleReferenceCount;
    /// <summary>The module's own at-exit table: begin, end and capacity.</summary>
    internal static unsafe delegate*<void>* AtExitBegin;
    internal static unsafe delegate*<void>* AtExitEnd;
    internal static uint AtExitCapacity;
    static System.Collections.Generic.List<Action> s_atExit;

    /// <summary>Whether the module's native start-up ran.</summary>
    internal static bool HasNativeStarted () { return NativeStarted; }
    /// <summary>Whether this is the process's default domain.</summary>
    internal static bool IsDefaultDomain () { return AppDomain.CurrentDomain.IsDefaultAppDomain (); }

    /// <summary>The default domain could not be set up.</summary>
    internal static void ThrowDefaultDomainLoadFailure ()
    {
        throw new InvalidOperationException ("The C++ module failed to load while attempting to initialize the default appdomain.");
    }

    /// <summary>Runs and clears this domain's at-exit callbacks, last registered first.</summary>
    internal static void _app_exit_callback ()
    {
        if (s_atExit == null)
            return;
        for (int i = s_atExit.Count - 1; i >= 0; i--)
            s_atExit[i] ();
        s_atExit.Clear ();
        InitializedForDomain = false;
    }

    internal static void _exit_callback ()
    {
        _app_exit_callback ();
    }

    /// <summary>The last reference is gone: the module's state goes back to unloaded.</summary>
    internal static void MarkModuleUnloaded ()
    {
        IsUnloading = true;
        __native_startup_state = __enative_startup_state.__uninitialized;
    }

    /// <summary>Initializes the module for the domain: its at-exit table and its start-up state.</summary>
    internal static unsafe void InitializeModuleForDomain (LanguageSupport* s)
    {
        _initatexit_app_domain ();
        __native_startup_state = __enative_startup_state.__initialized;
        InitializedForDomain = true;
        RegisterUnloadEvents (s);
    }

    internal static unsafe int _atexit_m_appdomain (delegate*<void> function)
    {
        if (s_atExit == null)
            s_atExit = new System.Collections.Generic.List<Action> ();
        s_atExit.Add (() => function ());
        return 0;
    }

    /// <summary>The at-exit function the module registers for itself.</summary>
    internal static void ResetUnloadEventCountAtExit ()
    {
        UnloadEventCount = 0;
    }

    internal static bool HasAtExitTable () { return s_atExit != null; }
    internal static void CreateAtExitTable () { s_atExit = new System.Collections.Generic.List<Action> (); }

    internal static unsafe int InvokeDynamicFeatureDelegate (DTMBrowseDynamicFeatureCallbackForwarder* forwarder, int featureType, long userTag, long id, _dPoint3d* featurePtsP, int numFeaturePts, void* userP)
    {
        DPoint3d[] points = new DPoint3d[Math.Max (numFeaturePts, 0)];
        for (int i = 0; i < points.Length; i++)
            points[i] = new DPoint3d (featurePtsP[i].x, featurePtsP[i].y, featurePtsP[i].z);
        return GetDynamicBrowseCallback ((BrowseCallbackHandleSlot*)((byte*)forwarder + 8)) ((Bentley.Civil.DTM.DTMDynamicFeatureType)featureType, points, GetHandleTarget ((HandleSlot*)((byte*)forwarder + 4))) ? 1 : 0;
    }

    internal static void ThrowPointVectorTooLong () { throw new OutOfMemoryException ("vector<_dPoint3d> too long"); }
    internal static void ThrowStringVectorTooLong () { throw new OutOfMemoryException ("vector<DtmString> too long"); }

    internal static unsafe _dPoint3d* AllocatePoints (uint count, int hint)
    {
        return (_dPoint3d*)Marshal.AllocHGlobal ((IntPtr)(count * (uint)sizeof (_dPoint3d)));
    }

    internal static unsafe DtmString* AllocateStrings (uint count, int hint)
    {
        return (DtmString*)Marshal.AllocHGlobal ((IntPtr)(count * (uint)sizeof (DtmString)));
    }

    internal static unsafe void UninitializedFillPoints (_dPoint3d* ptr, uint count, _dPoint3d* val, NativeValue* allocator)
    {
        for (uint i = 0; i < count; i++)
            ptr[i] = *val;
    }

    internal static unsafe void UninitializedFillStrings (DtmString* ptr, uint count, DtmString* val, NativeRecord* allocator)
    {
        for (uint i = 0; i < count; i++)
            CopyConstructDtmString (ptr + i, val);
    }

    internal static unsafe _dPoint3d* UninitializedCopyPoints (_dPoint3d* first, _dPoint3d* last, _dPoint3d* ptr, NativeValue* allocator)
    {
        for (; first != last; first++, ptr++)
            *ptr = *first;
        return ptr;
    }

    internal static unsafe DtmString* UninitializedCopyStrings (DtmString* first, DtmString* last, DtmString* ptr, NativeRecord* allocator)
    {
        for (; first != last; first++, ptr++)
            CopyConstructDtmString (ptr, first);
        return ptr;
    }

    /// <summary>Assigns a string: the target's buffer is replaced by a copy of the source's.</summary>
    internal static unsafe void AssignDtmString (DtmString* target, DtmString* source)
    {
        if (target == source)
            return;
        if (target->buffer != null)
            Marshal.FreeHGlobal ((IntPtr)target->buffer);
        CopyConstructDtmString (target, source);
    }

    /// <summary>Constructs a string as a copy: a buffer of its own with the same characters.</summary>
    internal static unsafe void CopyConstructDtmString (DtmString* target, DtmString* source)
    {
        target->length = source->length;
        target->buffer = null;
        if (source->buffer != null)
        {
            target->buffer = (sbyte*)Marshal.AllocHGlobal (source->length + 1);
            for (int i = 0; i <= source->length; i++)
                target->buffer[i] = source->buffer[i];
        }
    }
}
