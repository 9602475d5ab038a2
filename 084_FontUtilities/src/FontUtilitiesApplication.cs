using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.MicroStation.Elements.Text;
using Bentley.Ustn.Text;

using FontUtilities;

/// <summary>
/// Application implementation class.
/// </summary>
[AddIn (MdlTaskID = "FontUtilities", KeyinTree = "fontutilitieskeyins.xml", Password="ADDIN-PASSWORD-PLACEHOLDER") ]
public sealed class FontUtilitiesApplication : AddIn
	{
	/// <summary>
	/// My Application Window Instance.
	/// </summary>
	Window m_appWindow = null;

	/// <summary>
	/// Method cleans up all managed and unmanaged objects used by the add-in.
	/// </summary>
	private void Cleanup ()
		{
		// Cleanup runs on both design-file exit and unload; the null check makes a second call do
		// nothing.
		if (null != m_appWindow)
			{
			// close the window
			m_appWindow.Close ();

			// dispose of window services instance
			var disposableVM = m_appWindow as IDisposable;
			if (null != disposableVM)
				disposableVM.Dispose ();

			// release window
			m_appWindow = null;
			}
		}

	/// <summary>
	/// Method is invoked when the application is exited.
	/// </summary>
	/// <param name="sender">MicroStation add-in.</param>
	/// <param name="eventArgs">Event args.</param>
	private void OnExit (Bentley.MicroStation.AddIn sender, EventArgs eventArgs)
		{
		// everything is cleaned up here.
		Cleanup ();
		}

	/// <summary>
	/// Static instance of this add-in.
	/// </summary>
	private static FontUtilitiesApplication m_app = null;

	/// <summary>
	/// FontUtilities MVVM Add-In constructor.
	/// </summary>
	/// <param name="mdlDesc"></param>
	private FontUtilitiesApplication (IntPtr mdlDesc)
		: base (mdlDesc)
		{
		// initialize variables
		m_appWindow = null;

		// set current instance
		m_app = this;

		// subscribe to unload event
		m_app.ExitDesignFileStateEvent += new Bentley.MicroStation.AddIn.EventHandler (OnExit);
		}

	#region AddIn Overrides

	/// <summary>
	/// The host is unloading.  Ensure all resources are cleaned up.
	/// </summary>
	/// <param name="eventArgs">Event arguments indicating the reason for unloading.</param>
	protected sealed override void OnUnloading (UnloadingEventArgs eventArgs)
		{
		// Unloading shares its cleanup with design-file exit.
		Cleanup ();
		}

	/// <summary>
	/// The Dialog window has been closed.
	/// </summary>
	protected void OnClosed (object sender, EventArgs args)
		{
		// dispose of inner IDisposable after form is closed
		IDisposable disposableObject = m_appWindow.Content as IDisposable;
		// Only the content is disposed here, because the window has already closed.
		if (disposableObject != null)
			{
			disposableObject.Dispose ();
			}

		// A closed WPF Window cannot be shown again, so clearing it makes ShowDialog build a new
		// one.
		m_appWindow = null;
		}

		#endregion

	#region Properties

	/// <summary>
	/// Get the current instance of this tool.
	/// </summary>
	public static FontUtilitiesApplication Application
		{
		get
			{
			return m_app;
			}
		}
	#endregion

	#region Methods

	/// <summary>
	/// This Add-In uses the Key-in framework.
	/// Command Handler Entry Point.
	/// </summary>
	/// <param name="commandLine"></param>
	/// <returns></returns>
	protected override int Run (string[] commandLine)
		{
		// This returns 0 without opening the window.
		return 0;
		}

	/// <summary>
	/// Show the dialog window if it's not already open.
	/// </summary>
	public void ShowDialog ()
		{
		if (null != m_appWindow)
			{
			// bring window to front
			m_appWindow.WindowState = WindowState.Normal;
			m_appWindow.Show ();
			m_appWindow.Focus ();
			}
		else
			{
			// create the window
			m_appWindow = new Window ();
			// The minimum equals the initial size, so the window cannot shrink below 540 x 440.
			m_appWindow.MinWidth = 540;
			m_appWindow.MinHeight = 440;
			m_appWindow.Width = 540;
			m_appWindow.Height = 440;

			unsafe
				{
				// get MicroStation's main window handle
				IntPtr mainWindowHandle = new IntPtr(Module1.mdlNativeWindow_getMainHandle (0));

				Assembly assembly = Assembly.GetAssembly (typeof (FontUtilitiesApplication));
				// The base name must match an embedded resource in this assembly, or GetString
				// throws MissingManifestResourceException.
				ResourceManager rm = new ResourceManager ("fontutilities", assembly);

				// create our new view and set the datacontext
				m_appWindow.Content = new FontUtilitiesDialog (rm);

				// add dialog title - look in .Resx file for string
				m_appWindow.Title = rm.GetString ("FontUtilities");

				// Set the owner
				var wih = new WindowInteropHelper(m_appWindow);
				// Owning by the host's main window keeps the dialog above it and minimizes it with
				// it.
				wih.Owner = mainWindowHandle;
				}

			// attach to the window close event 
			m_appWindow.Closed += OnClosed;

			// open the window
			m_appWindow.Show ();
			}
		}
		#endregion
	}
