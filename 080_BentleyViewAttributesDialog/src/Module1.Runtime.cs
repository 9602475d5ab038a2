using System;
using System.Collections.Generic;

/// <summary>
/// What the module's decompiled glue (Module1) calls but does not hold: the C++ runtime's start-up and exit state for
/// this assembly, its domain object and its module-level exit list.
/// </summary>
internal static unsafe partial class Module1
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
	internal static bool hasNative;
	internal static bool hasPerProcess;
	internal static bool hasNativeShutdownPending;
	internal static int allDomainsCount;
	internal static delegate*<void>* __onexitbegin_m;
	internal static delegate*<void>* __onexitend_m;
	internal static uint __exit_list_size_m;
	private static object s_domainObject;
	private static List<Action> s_appDomainExitCallbacks;

	/// <summary>The module has no native start-up code of its own.</summary>
	internal static bool HasNative() { return false; }

	/// <summary>The module has no per-process state of its own.</summary>
	internal static bool HasPerProcess() { return false; }

	internal static void InitializeDefaultAppDomainCore()
	{
		hasPerProcess = HasPerProcess();
		hasNative = HasNative();
	}

	/// <summary>Sets the module up for the domain: its exit list, then its unload events.</summary>
	internal static void InitializeCore(LanguageSupport* languageSupport)
	{
		_initatexit_app_domain();
		s_appDomainExitCallbacks = new List<Action>();
		initialized = 1;
		RegisterUnloadEvents(languageSupport);
	}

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

	internal static void UninitializeDefaultDomainCallback()
	{
		UninitializeDefaultDomain(null);
	}

	internal static object GetDomainObject() { return s_domainObject; }

	internal static void SetDomainObject(object domainObject) { s_domainObject = domainObject; }

	internal static void ReleaseDomainObject() { s_domainObject = null; }
}

/// <summary>Names this module for GetThisModuleHandle.</summary>
internal sealed class ThisModule
{
}
