/*
 * The add-in entry point. When MicroStation runs DialogManagerApp, Run creates the
 * DialogManagerInterface (which registers itself as the dialog-manager provider), sets the
 * application type and subscribes an unloading handler. On unload, the handler passes the add-in's
 * MDL descriptor to mdlDialog_dialogManagerUnloading. KeyinCommands supplies static Dock and
 * UnDock methods that take the unparsed keyin text and do nothing with it.
 */
using System;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.DgnOleServices;
using Bentley.MicroStation.InteropServices.DialogManagerApiTypes;
using Bentley.MicroStation.InteropServices.WindowingApis;
using Bentley.Windowing.Docking;
using Bentley.MicroStation.WinForms.Docking;

#pragma warning disable 618		// obsolete fuctions

namespace DialogManager
{
	[AddInAttribute(
		MdlTaskID="DialogManager",
		KeyinTree="DialogManager.keyins",
		Password="<ADDIN_PASSWORD>"
	)]
	public sealed partial class DialogManagerApp : AddIn
	{
		/// <summary>
		/// Keeps the provider object referenced by the add-in for as long as the add-in exists.
		/// </summary>
		private DialogManagerInterface m_pInterface;

		private DialogManagerApp(System.IntPtr mdlDesc) : base (mdlDesc) {}

		protected override sealed int	Run(string[] commandLine)
		{
			// Set up the interface mechanism to communicate with the MDL task
			m_pInterface = new DialogManagerInterface();
			ApplicationType = MdlApplicationType.Addin;

			// Install the function to uninstall this program
			UnloadingEvent +=new UnloadingEventHandler (unloadingHandler);
			return 0;
		}

		private unsafe void unloadingHandler (AddIn sender, UnloadingEventArgs eventArgs)
		{
			IntPtr mdlDesc = this.GetMdlDescriptor();
			IntPtr mip = mdlDesc;
			// The native unloading call is skipped when no MDL descriptor is available.
			if (IntPtr.Zero != mdlDesc)
				mdlDialog_dialogManagerUnloading(mip.ToPointer());
		}
	}

	public class KeyinCommands
	{
		public KeyinCommands()
		{
		}

		public static void Dock(string unparsed)
		{
		}

		public static void UnDock(string unparsed)
		{
		}
	}
}
