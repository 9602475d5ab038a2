namespace c
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// What the module's decompiled glue (Module1) calls but does not hold: the C++ runtime's start-up and exit state
    /// for this assembly, its domain object, its module-level exit list, and the tails of the native holders' teardown.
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

        // The per-process and native flags, the pending native shutdown, and the count of domains holding the module.
        internal static bool InitializedPerProcess;
        internal static bool InitializedNative;
        internal static bool NativeStarted;
        internal static int ModuleReferenceCount;

        // The module-level exit list: begin, end and capacity.
        internal static unsafe delegate*<void>* AtExitBegin;
        internal static unsafe delegate*<void>* AtExitEnd;
        internal static uint AtExitCapacity;

        private static object s_domainObject;
        private static System.Collections.Generic.List<Action> s_appDomainExitCallbacks;

        /// <summary>The module has no per-process state of its own.</summary>
        internal static bool HasPerProcess() { return false; }

        /// <summary>The module has no native start-up code of its own.</summary>
        internal static bool HasNative() { return false; }

        /// <summary>Default-domain set-up: records which start-up steps the module has.</summary>
        internal static void InitializeDefaultDomainState()
        {
            InitializedPerProcess = HasPerProcess();
            InitializedNative = HasNative();
        }

        /// <summary>Sets the module up for the domain: its exit list, then its unload events.</summary>
        internal static unsafe void InitializeModuleForDomain(LanguageSupport* b)
        {
            _initatexit_app_domain();
            s_appDomainExitCallbacks = new System.Collections.Generic.List<Action>();
            isModuleInitialized = 1;
            RegisterUnloadEvents(b);
        }

        /// <summary>The last domain is gone: the default domain's reference is given back.</summary>
        internal static void ReleaseDefaultDomainIfHeld()
        {
            if (HasDefaultDomain())
                ReleaseDefaultDomainReference();
        }

        internal static object GetDomainObject() { return s_domainObject; }

        internal static void SetDomainObject(object domainObject) { s_domainObject = domainObject; }

        internal static void ClearDomainObject() { s_domainObject = null; }

        /// <summary>Runs and clears this domain's exit callbacks, last registered first.</summary>
        internal static void _app_exit_callback()
        {
            if (null == s_appDomainExitCallbacks)
                return;
            for (int i = s_appDomainExitCallbacks.Count - 1; i >= 0; i--)
                s_appDomainExitCallbacks[i]();
            s_appDomainExitCallbacks.Clear();
        }

        internal static void _exit_callback()
        {
            _app_exit_callback();
        }

        /// <summary>Frees the form root a holder keeps.</summary>
        internal static unsafe void FreeFormRoot(Bentley.Managed.FormRootHolder* b)
        {
            if (0 != *(int*) b)
                GCHandle.FromIntPtr(new IntPtr(*(int*) b)).Free();
            *(int*) b = 0;
        }

        /// <summary>Frees the link-list root a holder keeps.</summary>
        internal static unsafe void FreeListRoot(Bentley.Managed.ListRootHolder* b)
        {
            if (0 != *(int*) b)
                GCHandle.FromIntPtr(new IntPtr(*(int*) b)).Free();
            *(int*) b = 0;
        }

        /// <summary>The rest of an element handle's teardown: its element and model refs and its flags are cleared.</summary>
        internal static unsafe void ElemHandleClearRefs(Bentley.Ustn.Element.ElemHandle* b)
        {
            *((int*) b) = 0;
            *(((int*) b) + 2) = 0;
            *(((sbyte*) b) + 20) = 0;
            *(((int*) b) + 4) = 0;
        }

        /// <summary>
        /// Reads a configuration variable link's text: "$(NAME)filter" or "NAME". A text that names no variable
        /// leaves the variable null; the filter is null when there is none.
        /// </summary>
        internal static void ParseCfgVarLinkText(ref string cfgVar, ref string filterString, string text)
        {
            cfgVar = null;
            filterString = null;
            string trimmed = null == text ? "" : text.Trim();
            string name = trimmed;
            if (trimmed.StartsWith("$("))
            {
                int close = trimmed.IndexOf(')');
                if (close < 0)
                    return;
                name = trimmed.Substring(2, close - 2);
                string rest = trimmed.Substring(close + 1).TrimStart('/', '\\');
                filterString = 0 == rest.Length ? null : rest;
            }
            if (0 == name.Length)
                return;
            foreach (char c in name)
                if (!char.IsLetterOrDigit(c) && '_' != c)
                    return;
            cfgVar = name;
        }

        /// <summary>Constructs the view drop handler in the block allocated for it (its fields cleared).</summary>
        internal static unsafe Bentley.DesignLinksApp.DgnLinksViewDropHandler* DgnLinksViewDropHandlerConstruct(Bentley.DesignLinksApp.DgnLinksViewDropHandler* handler)
        {
            byte* bytes = (byte*) handler;
            for (int i = 0; i < sizeof(Bentley.DesignLinksApp.DgnLinksViewDropHandler); i++)
                bytes[i] = 0;
            return handler;
        }

        /// <summary>Destructs the view drop handler; the block is freed by the caller.</summary>
        internal static unsafe void DgnLinksViewDropHandlerDestruct(Bentley.DesignLinksApp.DgnLinksViewDropHandler* handler)
        {
        }

        /// <summary>Sets a wide string's size (offset 20) and writes its terminator.</summary>
        internal static unsafe void StdWStringSetSize(std.StdWString* b, uint newSize)
        {
            *(uint*) ((byte*) b + 20) = newSize;
            char* buffer = (8 <= *(int*) ((byte*) b + 24)) ? (char*) *(int*) ((byte*) b + 4) : (char*) ((byte*) b + 4);
            buffer[newSize] = '\0';
        }
    }
}

namespace c
{
    /// <summary>The host's status codes.</summary>
    internal enum BentleyStatus
    {
        BSISUCCESS = 0,
        BSIERROR = 32768,
    }
}

/// <summary>Names this module for GetThisModuleHandle.</summary>
internal sealed class ThisModule
{
}
