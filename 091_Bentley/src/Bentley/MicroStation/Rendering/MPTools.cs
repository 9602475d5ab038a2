/*
 * Entry point for a MicroStation add-in: Main first stores the raw native arguments, converts them
 * to managed strings and loads the add-in. Run later ignores its commandLine and hands the stored
 * raw arguments to the native tool's main routine.
 */
using System;
using System.Runtime.InteropServices;
using static Bentley.MicroStation.AddIn;
using Bentley.MicroStation.Rendering;
namespace Bentley.MicroStation.Rendering;

[AddIn(MdlTaskID = "MPTOOLS", KeyinTree = "mptools.keyins", Password = "ADDIN_PASSWORD_PLACEHOLDER")]
internal sealed class MPTools : AddIn
{
	public static int s_argc;

	public static unsafe sbyte** s_argv;

	private MPTools(nint mdlDesc) : base(mdlDesc)
	{
	}

	protected sealed override void OnUnloaded(UnloadedEventArgs eventArgs)
	{
		base.OnUnloaded(eventArgs);
	}

	protected sealed override unsafe int Run(string[] commandLine)
	{
		Module1.MPToolsMain(s_argc, s_argv);
		return 0;
	}

	public static unsafe int Main(int argc, sbyte** argv)
	{
		s_argc = argc;
		s_argv = argv;
		string[] args = new string[argc];
		int i = 0;
		if (0 < argc)
		{
			do
			{
				// Each argv entry is read as an ANSI C string; an argc of zero leaves args as an
				// empty array.
				nint argument = (nint)argv[i];
				args[i] = Marshal.PtrToStringAnsi(argument);
				i++;
			}
			while (i < argc);
		}
		nint mdlDesc = (nint)Module1.mdlSystem_getCurrMdlDesc();
		return Load(args, mdlDesc);
	}
}
