/*
 * Lets native code drive a managed ProbePathInjector and an AppDomain that it reaches only through
 * GCHandles stored as 32-bit ints inside native structs. Each wrapper finds the handle slot at a
 * fixed byte offset, turns it back into the managed object, and forwards the call, converting
 * null-terminated native strings to managed strings first. A slot must be filled by
 * InitInjectorRoot or InitDomainRoot before any Get or Set call on it, and the matching Free call
 * releases the handle and writes 0 back into the slot.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.Remoting
{
    internal unsafe class Module
    {
        /// <summary>
        /// The injector's handle is the int at byte offset 4 of the native struct.
        /// </summary>
        private static int* InjectorSlot(ProbePathInjectorNative* native)
        {
            return (int*)((byte*)native + 4);
        }

        /// <summary>
        /// The AppDomain's handle is the int at byte offset 8 of the remote struct.
        /// </summary>
        private static int* DomainSlot(RemoteProbePathInjector* remote)
        {
            return (int*)((byte*)remote + 8);
        }

        public static void Activate(ProbePathInjectorNative* native)
        {
            GetInjector(InjectorSlot(native)).Activate();
        }

        public static void Deactivate(ProbePathInjectorNative* native)
        {
            GetInjector(InjectorSlot(native)).Deactivate();
        }

        /// <summary>
        /// The char* and ushort* overloads read null-terminated UTF-16 text; the sbyte* overloads
        /// read null-terminated 8-bit text in the system's default code page.
        /// </summary>
        public static void AddPathToProbePathList(ProbePathInjectorNative* native, char* singlePath)
        {
            GetInjector(InjectorSlot(native)).AddPathToProbePathList(new string(singlePath));
        }

        public static void AddPathToProbePathList(ProbePathInjectorNative* native, ushort* singlePath)
        {
            GetInjector(InjectorSlot(native)).AddPathToProbePathList(new string((char*)singlePath));
        }

        public static void AddPathToProbePathList(ProbePathInjectorNative* native, sbyte* singlePath)
        {
            GetInjector(InjectorSlot(native)).AddPathToProbePathList(new string(singlePath));
        }

        public static void RemovePathFromProbePathList(ProbePathInjectorNative* native, char* singlePath)
        {
            GetInjector(InjectorSlot(native)).RemovePathFromProbePathList(new string(singlePath));
        }

        public static void RemovePathFromProbePathList(ProbePathInjectorNative* native, ushort* singlePath)
        {
            GetInjector(InjectorSlot(native)).RemovePathFromProbePathList(new string((char*)singlePath));
        }

        public static void RemovePathFromProbePathList(ProbePathInjectorNative* native, sbyte* singlePath)
        {
            GetInjector(InjectorSlot(native)).RemovePathFromProbePathList(new string(singlePath));
        }

        public static void AddMacroToProbePathList(ProbePathInjectorNative* native, char* macroName)
        {
            GetInjector(InjectorSlot(native)).AddMacroToProbePathList(new string(macroName));
        }

        public static void AddMacroToProbePathList(ProbePathInjectorNative* native, ushort* macroName)
        {
            GetInjector(InjectorSlot(native)).AddMacroToProbePathList(new string((char*)macroName));
        }

        public static void AddMacroToProbePathList(ProbePathInjectorNative* native, sbyte* macroName)
        {
            GetInjector(InjectorSlot(native)).AddMacroToProbePathList(new string(macroName));
        }

        public static void RemoveMacroFromProbePathList(ProbePathInjectorNative* native, char* macroName)
        {
            GetInjector(InjectorSlot(native)).RemoveMacroFromProbePathList(new string(macroName));
        }

        public static void RemoveMacroFromProbePathList(ProbePathInjectorNative* native, ushort* macroName)
        {
            GetInjector(InjectorSlot(native)).RemoveMacroFromProbePathList(new string((char*)macroName));
        }

        public static void RemoveMacroFromProbePathList(ProbePathInjectorNative* native, sbyte* macroName)
        {
            GetInjector(InjectorSlot(native)).RemoveMacroFromProbePathList(new string(macroName));
        }

        public static void Unload(RemoteProbePathInjector* remote)
        {
            // The cast means the remote struct also keeps its injector slot at offset 4, so the
            // injector stops resolving assemblies before its domain is unloaded.
            Deactivate((ProbePathInjectorNative*)remote);
            int* domainSlot = DomainSlot(remote);
            AppDomain domain = GetDomain(domainSlot);
            if (null != domain)
            {
                AppDomain.Unload(domain);
                // The slot is cleared but its handle stays allocated, so a second Unload finds
                // null and skips the unload; FreeDomainRoot still has to release the handle.
                SetDomain(domainSlot, null);
            }
        }

        /// <summary>
        /// Each call allocates a new handle that keeps the domain alive until it is passed to
        /// FreeAppDomainHandle; 0 means no domain is set.
        /// </summary>
        public static int GetAppDomainHandle(RemoteProbePathInjector* remote)
        {
            AppDomain domain = GetDomain(DomainSlot(remote));
            if (null == domain)
            {
                return 0;
            }
            GCHandle handle = GCHandle.Alloc(domain);
            return (int)GCHandle.ToIntPtr(handle);
        }

        /// <summary>
        /// Only the handle value is used; the remote struct is not read.
        /// </summary>
        public static void FreeAppDomainHandle(RemoteProbePathInjector* remote, int gchandle)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(gchandle));
            handle.Free();
        }

        /// <summary>
        /// Allocates a normal handle that keeps the injector from being collected while native code
        /// holds the slot, and stores it as a 32-bit int.
        /// </summary>
        public static int* InitInjectorRoot(int* slot, ProbePathInjector injector)
        {
            GCHandle handle = GCHandle.Alloc(injector);
            *slot = GCHandle.ToIntPtr(handle).ToInt32();
            return slot;
        }

        /// <summary>
        /// After this the slot holds 0, and any Get or Set on it fails until it is initialized
        /// again.
        /// </summary>
        public static void FreeInjectorRoot(int* slot)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
            handle.Free();
            *slot = 0;
        }

        /// <summary>
        /// Reuses the existing handle and only swaps its target, so no new handle is allocated and
        /// none is freed.
        /// </summary>
        public static int* SetInjector(int* slot, ProbePathInjector injector)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
            handle.Target = injector;
            return slot;
        }

        public static ProbePathInjector GetInjector(int* slot)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
            return (ProbePathInjector)handle.Target;
        }

        /// <summary>
        /// The handle starts with a null target, so GetDomain returns null and Unload does nothing
        /// until SetDomain stores a domain.
        /// </summary>
        public static int* InitDomainRoot(int* slot)
        {
            GCHandle handle = GCHandle.Alloc(null);
            *slot = GCHandle.ToIntPtr(handle).ToInt32();
            return slot;
        }

        public static void FreeDomainRoot(int* slot)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
            handle.Free();
            *slot = 0;
        }

        public static int* SetDomain(int* slot, AppDomain domain)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
            handle.Target = domain;
            return slot;
        }

        public static AppDomain GetDomain(int* slot)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
            return (AppDomain)handle.Target;
        }

        /// <summary>
        /// Reads the slot the same way as GetDomain and never changes the handle.
        /// </summary>
        public static AppDomain GetConstDomain(int* slot)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*slot));
            return (AppDomain)handle.Target;
        }
    }
}
