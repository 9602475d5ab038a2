/*
 * Entry point of the MicroStation add-in that hosts task navigation. Run stores the one instance,
 * creates the TaskNavigationInterface and hooks design-file events. Leaving a design file saves
 * the toolbox state and sets flags that suppress further layout requests and preference saving.
 * Opening a new file clears the preference flag again and re-reads the help environment variable.
 * Static helpers load symbol icons as bitmaps and look up localized strings.
 */
using System;
using System.Resources;
using Bentley.Internal.MicroStation;
using Bentley.ECObjects.Expressions;
using Bentley.MicroStation.WinForms;
using Bentley.TaskNavigation.Properties;

namespace Bentley.TaskNavigation
{
	/// <summary>
	/// This class controls the lifespan of MicroStation's addin.
	/// </summary>
	[Bentley.MicroStation.AddInAttribute (MdlTaskID = "TaskToolBox",
	KeyinTree = "Bentley.TaskNavigation.commands.xml",
	Password = "<ADDIN_PASSWORD>")]
	public class TaskToolBoxApp : Bentley.MicroStation.AddIn
	{
		#region Fields

		/// <summary>
		/// Null until Run executes, so Instance returns null before the host starts the add-in.
		/// </summary>
		private static TaskToolBoxApp  s_TaskToolBoxApp = null;
		private static ResourceManager s_resourceManager = null;
		private TaskNavigationInterface m_interface;
		private bool m_InitializingUI;

		#endregion //Fields

		#region Constructors

		/// <summary>
		/// Only initializes fields; the event hookup and interface creation wait for Run.
		/// </summary>
		private TaskToolBoxApp (IntPtr unmanagedAddInDescriptorHandle)
			: base (unmanagedAddInDescriptorHandle)
		{
			s_IgnoreSavingTaskDialogPreferences = false;
			m_InitializingUI = false;
			m_interface = null;
			s_TaskToolBoxApp = null;
		}

		#endregion //Constructors

		#region Methods

		internal static System.Drawing.Bitmap GetIconBitmapByName (System.String name,
																   System.Drawing.Size iconSize)
		{
			System.Drawing.Bitmap bitmap = null;
			// The icon is requested at iconSize with a transparent background.
			using (Bentley.MicroStation.WinForms.Icon icon = new Bentley.MicroStation.WinForms.Icon (name, Bentley.MicroStation.IconType.Symbol, Bentley.MicroStation.IconStyle.Color, Bentley.MicroStation.ColorIndex.TransparentOrNone, ref iconSize))
			{
				if (null != icon)
				{
					// An icon handle is converted to a bitmap first; the symbol's own bitmap is
					// the fallback. The result stays null when neither exists.
					System.Drawing.Icon icn = icon.GetIcon ();
					if (null != icn)
					{
						bitmap = icn.ToBitmap ();
					}
					else
					{
						bitmap = icon.GetBitmap ();
					}
				}
			}
			return bitmap;
		}
		
		public static string GetLocalizedString (string key)
		{
			if (key == null)
			return null;
			// The resource manager is created lazily on first lookup and then reused.
			if (s_resourceManager == null)
			s_resourceManager = new ResourceManager ("Bentley.TaskNavigation.Properties.Resources", typeof (Bentley.TaskNavigation.Properties.Resources).Assembly);
			string @string = null;
			if (s_resourceManager != null)
			@string = s_resourceManager.GetString(key);
			// A missing key yields a visible marker, e.g. key "Title" gives "XX-<Title>-XX", so
			// untranslated text stands out instead of showing as blank.
			if (@string == null)
			return string.Format ("XX-<{0}>-XX", key);
			else
			return @string;
		}

		#endregion //Methods

		#region Properties

		internal TaskNavigationInterface TaskNavigationInterface { get { return m_interface; } }

		internal static bool IgnoreSavingTaskDialogPreferences
		{
			set { s_IgnoreSavingTaskDialogPreferences = value; }
			get { return s_IgnoreSavingTaskDialogPreferences; }
		}
		private static bool s_IgnoreSavingTaskDialogPreferences = false;

		protected override int Run (string[] commandLine)
		{
			s_TaskToolBoxApp = this;
			// Help loading follows whether the MS_HELP_TOOLBOXES environment variable is defined;
			// the value is read again after each design-file open.
			s_LoadHelpForToolBoxes = Bentley.Internal.MicroStation.Environment.IsVariableDefined
				("MS_HELP_TOOLBOXES");
			base.ExitDesignFileStateEvent += new Bentley.MicroStation.AddIn.EventHandler
				(AppExitDesignFileStateEvent);
			base.UnloadedEvent += new Bentley.MicroStation.AddIn.UnloadedEventHandler (
				AppUnloadedEvent);
			base.NewDesignFileEvent += new Bentley.MicroStation.AddIn.NewDesignFileEventHandler
				(AppNewDesignFileEvent);
			
			m_interface = new TaskNavigationInterface (this);
			// The interface is created before the add-in type is set and before the symbol
			// provider is registered.
			ApplicationType = Bentley.MicroStation.MdlApplicationType.Auxiliary;

			// Add our symbol provider for expression evaluation
			if (NamedExpressionManager.ExpressionEvaluator != null &&
			    NamedExpressionManager.ExpressionEvaluator.SymbolManager != null)
			{
				// Registered only when both the evaluator and its symbol manager exist; otherwise
				// expressions run without this provider.
				NamedExpressionManager.ExpressionEvaluator.SymbolManager.AddSymbolsProvider (new Bentley.TaskNavigation.SymbolProvider ());
			}

			// Zero is the return value Run hands back to the host.
			return 0;
		}

		public static bool LoadHelpForToolBoxes
		{
			get
			{
				return s_LoadHelpForToolBoxes;
			}
		}
		private static bool s_LoadHelpForToolBoxes = false;

		/// <summary>
		/// Getter returns true if user interface initialization is still underway.
		/// </summary>
		public bool InitializingUserInterface
		{
			set { m_InitializingUI = value; }
			get { return m_InitializingUI; }
		}

		public static TaskToolBoxApp Instance { get { return s_TaskToolBoxApp; } }

		private void AppUnloadedEvent (Bentley.MicroStation.AddIn sender,
		Bentley.MicroStation.AddIn.UnloadedEventArgs eventArgs)
		{}

		private void AppExitDesignFileStateEvent (Bentley.MicroStation.AddIn sender,
		System.EventArgs e)
		{
			// State is saved first; then layout requests and preference saving are turned off
			// while the design file is being left.
			Bentley.TaskNavigation.TaskToolBox.StateData.Save ();
			Bentley.TaskNavigation.TaskToolBox.IgnoreLayoutRequest = true;
			s_IgnoreSavingTaskDialogPreferences = true;
		}

		private void AppNewDesignFileEvent (Bentley.MicroStation.AddIn sender,
		Bentley.MicroStation.AddIn.NewDesignFileEventArgs eventArgs)
		{
			// Only the after-open phase re-enables preference saving, undoing the flag set on
			// exit.
			if (eventArgs.WhenCode == Bentley.MicroStation.AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen)
			{
				s_IgnoreSavingTaskDialogPreferences = false;
				s_LoadHelpForToolBoxes = Bentley.Internal.MicroStation.Environment.IsVariableDefined ("MS_HELP_TOOLBOXES");
			}
		}

		#endregion //Properties
	}
}
