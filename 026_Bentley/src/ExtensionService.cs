using System;
using System.Text;
using System.Collections;
using Microsoft.Win32;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Logging;


namespace Bentley
{
    /// <summary>
	/// ExtensionInfo class store info of one extension.
	/// </summary>
	public class ExtensionInfo
	{
		public string AssemblyPath;
		public string ClassName;
		public string Priority;

		public ExtensionInfo(string assemblypath, string classname, string priority)
		{
			this.AssemblyPath = assemblypath;
			this.ClassName = classname;
			this.Priority = priority;
		}
	}


	/// <summary>
	/// This class represents the service class that the OpenDocuments GUI can call to 
	/// access the extension. It will return all extensions enabled for OpenDocuments. 
    /// <para> These extensions can be invoked in some national events such as dialog displayed</para> 
	/// </summary>
	public class ExtensionService
	{
		private bool suppressCancel;
		private bool suppressOK;
		private ILogger logger;				
		private SettingFileService sfsvr;

		/// <summary>
		/// Constructor
		/// </summary>
		public  ExtensionService()
		{
			//init logger
			logger = LoggerFactory.createLogger("Bentley.OpenDocuments");	
			sfsvr = new SettingFileService();
		}   
		
	
		/// <summary>
		/// This function will be invoked at the same time as the OpenDocuments GUI just created, but the dialog is still not shown.
		/// the suppressDialog output variable can control if suppress the display of OpenDocuments GUI.
		/// All extensions enabled for OpenDocuments will be invoked. Their sequence is according to the priority value.
		/// (If there are 2 extensions, one is priority = 0, another is priority = 1. The former will be called first.
		/// Later extensions are not invoked once suppressDialog is true.)
		/// </summary>
		/// <param name="location"> location is file path </param>
		/// <param name="seedLocation"> seedLocation is file path</param>
		/// <param name="action"> Action is enum type </param>
		/// <param name="suppressDialog"> bool value, control if suppress the display of OpenDocuments dialog </param>
		public void OnBeforeDialogDisplay(string location, string seedLocation, Action action, out bool suppressDialog)
		{	
			suppressDialog = false;
			try
			{
				// CreateInstances returns null when the registry key cannot be read, and the
				// foreach then throws; the catch below turns that into a debug log, so no
				// extension runs.
				foreach (IOpenDocumentsExtension instance in this.CreateInstances())
				{
					instance.OnBeforeDialogDisplay(location, seedLocation, action, out suppressDialog);
					if (suppressDialog)
					{
						break;
					}					
				}
			}
			catch (Exception)
			{
				logger.debug("One or more extensions did not implement or implement improperly in OnBeforeDialogDisplay."); 										
			}
		}
		
		/// <summary>
		/// This function will be invoked after the OpenDocuments interface has been displayed. 
		/// Form control references are passed.
		/// All extensions enabled for OpenDocuments will be invoked. Their sequence is according to the priority value ( Range:0-n ) .<br/>
		/// (If there are 2 extensions, one is priority = 0 , another is priority = 1. The former will be called first and
		/// the latter next and so on.)
		/// </summary>
		/// <param name="applSelectForm"> OpenDocuments GUI interface.</param>
		/// <param name="location"> location is file path </param>
		/// <param name="seedLocation"> seedLocation is file path</param>
		/// <param name="action"> Action is enum type</param>
		public void OnDialogDisplay(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action)
		{
			try
			{
				foreach (IOpenDocumentsExtension instance in this.CreateInstances())
				{
					instance.OnDialogDisplay(applSelectForm, location, seedLocation, action);	
				}
			}
			catch (Exception)
			{
				logger.debug("One or more extensions did not implement or implement improperly in OnDialogDisplay."); 										
			}
		}

		/// <summary>
		/// This function will be invoked when the OpenDocuments interface has been cancelled. 
		/// Form control references and a Cancel output Boolean variable control
		/// if suppress the cancel event are passed.
		/// All extensions enabled for OpenDocuments will be invoked. Their sequence is according to the priority value ( Range:0-n ) .  <br/>
		/// (If there are 2 extensions, one is priority = 0 , another is priority = 1. The former will be called first and
		/// the latter next and so on.) .
		/// </summary>
		/// <param name="applSelectForm"> OpenDocuments GUI.</param>
		/// <param name="location"> location is file path.</param>
		/// <param name="seedLocation"> seedLocation is file path.</param>
		/// <param name="action"> Action is enum type.</param>
		/// <param name="suppressCancel"> Bool value, decide if suppress the OpenDocuments GUI cancel event.</param>
		public void OnDialogCancel(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, out bool suppressCancel)
		{
			suppressCancel  = false;
			try
			{
				foreach (IOpenDocumentsExtension instance in this.CreateInstances())
				{
					instance.OnDialogCancel(applSelectForm, location, seedLocation, action, out suppressCancel);					
					if (suppressCancel)
					{
						break;
					}
				}
			}
			catch (Exception)
			{
				logger.debug("One or more extensions did not implement or implement improperly in OnDialogCancel."); 										
			}
			// close OpenDocuments GUI
			if ( !suppressCancel )
			{
				applSelectForm.Close();
			}
		}

		/// <summary>
		/// This function will be invoked after the OpenDocuments interface has been "OKed". 
		/// Form control references and an OK output Boolean variable control
		/// if suppress the OK event are passed.
		/// All extensions enabled for OpenDocuments will be invoked. Their sequence is according to the priority value. 
		/// But second and later onward extensions will not be invoked if the former extension's suppressOK is true.
		/// </summary>
		/// <param name="applSelectForm"> OpenDocuments GUI.</param>
		/// <param name="location"> location is file path.</param>
		/// <param name="seedLocation">  seedLocation is file path.</param>
		/// <param name="action"> Action is enum type.</param>
		/// <param name="suppressOK">Bool value ,control if suppress the OpenDocuments GUI "OK" event.</param>
		public void OnDialogOK(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, out bool suppressOK)
		{	
			suppressOK = false;
			try
			{
				foreach (IOpenDocumentsExtension instance in this.CreateInstances())
				{
					instance.OnDialogOK(applSelectForm, location, seedLocation , action, out suppressOK);					
					if (suppressOK)
					{
						break;
					}										
				}
			}
			catch (Exception)
			{
				logger.debug("One or more extensions did not implement or implement improperly in OnDialogOK."); 										
			}
			// As with cancel, the dialog closes only when no extension asked to keep it open.
			if (!suppressOK)
			{
				applSelectForm.Close();	
			}
		}

		
		/// <summary>
		/// This function will be invoked after the Application path is built.
		/// All extensions enabled for OpenDocuments will be invoked.<br/>
		/// Their sequence is according to the priority value ( Range:0-n ) .  (If there are 2 extensions, one is priority = 0 , 
		/// another is priority = 1. The former will be called first and the latter next and so on.) 
		/// The cmdLine input parameter must be put (or include the) familiar command line parameters. 
		/// </summary>
		/// <param name="applSelectForm"> OpenDocuments GUI.</param>
		/// <param name="location"> location is file path.</param>
		/// <param name="seedLocation">  seedLocation is file path.</param>
		/// <param name="action"> Action is enum type</param>
		/// <param name="cmdline">
		///		CommandLine string, composed of ApplicationKey info and
		///		CommandLine argument parameters to the application to spawn.
		///		e.g., -g
		/// </param>
		public StringBuilder OnBuildCommandLine(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, StringBuilder cmdline,Hashtable extVarList)
		{
			if((applSelectForm != null) && (applSelectForm.ApplStartInfo != null))
			{				
				// Arguments come first from the registry entry for the application key; only when
				// that adds nothing, and the builder was passed in empty, does the form's own
				// argument string get used.
				cmdline.Append(RegistryService.BuildCommandLineArguments(applSelectForm.ApplStartInfo.ApplicationKey, action));					

				if (cmdline.Length == 0)
				{
					cmdline.Append(RegistryService.ExpandString(applSelectForm.ApplStartInfo.CommandLineArguments));
				}
			
				// The location is quoted (its own quotes escaped) so a path with spaces stays one argument, e.g. C:\My
				// Files\a.dgn becomes "C:\My Files\a.dgn" after the arguments.
				cmdline.Append(" ");
				cmdline.Append("\"");
				cmdline.Append(RegistryService.EscapeArgument(location));
				cmdline.Append("\"");
			}			

			// build command line in extensions
			try
			{
				foreach (IOpenDocumentsExtension instance in this.CreateInstances())
				{
					// Each extension receives the builder returned by the one before it, so an
					// extension may replace the command line and not just append to it. If one
					// throws, the builder from the last successful call is returned.
					cmdline = instance.OnBuildCommandLine(applSelectForm, location, seedLocation, action, cmdline , extVarList);
				}
			}
			catch (Exception)
			{
				logger.debug("One or more extensions did not implement or implement improperly in OnBuildCommandLine."); 										
			}
			return cmdline;
		}
		#region private methods

		/// <summary>
		/// Create a collection / list of extension instances.
		/// </summary>
		/// <returns>
		/// An ArrayList of extension instances.
		/// </returns>
		private ArrayList CreateInstances()
		{
			ArrayList extInstances = new ArrayList();

			IOpenDocumentsExtension extInstance = null;
			// GetTypeList is called twice, so assemblies are loaded and the registry is read twice
			// for each call.
			if (this.GetTypeList() == null)
			{
				return null;
			}
			foreach(Type instance in this.GetTypeList())
			{
				try
				{
					// add type list to extensions' instance list
					extInstance = (IOpenDocumentsExtension)Activator.CreateInstance(instance);
					extInstances.Add(extInstance);
				}
				catch (Exception)
				{
					//  extention service nothing to do , just for loading next extension info
				}				
			}
			//free resources
			if (extInstance != null)
			{extInstance = null;}
			return extInstances;
		}

		private ArrayList GetTypeList()
		{
			ArrayList types = new ArrayList();
			Assembly assemblyInstance = null;
			Type typeInstance = null;
			if (this.GetExtensionInfos() == null)
			{
				return null;
			}
			foreach(ExtensionInfo extension in this.GetExtensionInfos())
			{
				try
				{
					assemblyInstance =  System.Reflection.Assembly.LoadFrom(extension.AssemblyPath);
					// Assembly.GetType returns null for an unknown class name rather than
					// throwing, so a null can be added to the list.
					typeInstance = assemblyInstance.GetType(extension.ClassName);
					types.Add(typeInstance);
				}
				catch (Exception)
				{
					//extention service nothing to do , just for loading next extension info
					logger.debug("Cannot load assembly of one or more extensions."); 
				}
			}
			if (typeInstance != null) 
			{typeInstance = null;}
			if (assemblyInstance != null) 
			{assemblyInstance = null;}
			return types;
		}

		private ArrayList GetExtensionInfos()
		{	
			string strAssemblyPath;
			string strClassName;
			string strPriority;
			ArrayList extInfos = new ArrayList();
			try
			{
				//'open registry,get the name list of  key (folder name) who placed the extensions info 	
				RegistryKey rkExtensionInfo = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Bentley\\OpenDocuments\\Extensions\\", false);
				foreach (string strpath in rkExtensionInfo.GetSubKeyNames())
				{
					strAssemblyPath = rkExtensionInfo.OpenSubKey(strpath).GetValue("AssemblyPath").ToString();
					strClassName = rkExtensionInfo.OpenSubKey(strpath).GetValue("ClassName").ToString();
					strPriority = rkExtensionInfo.OpenSubKey(strpath).GetValue("Priority").ToString();	
					extInfos.Add(new ExtensionInfo(strAssemblyPath,strClassName, strPriority));
				}
				// Order of every hook is set here by PriorityComparer over the Priority string
				// read from the registry.
				extInfos.Sort(new PriorityComparer());
			}
			catch (Exception)
			{
				// read registry error
				logger.debug("No extension found in registry."); 
				return null;
			}
			return extInfos;
		}

		#endregion

		/// <summary>
		/// Connects the form's load, OK and cancel events to the hooks; these calls always pass
		/// empty locations and Action.Edit.
		/// </summary>
		public void Subscribe(ApplicationSelectForm form)
		{
			form.ApplSelectionFormLoad += new ApplicationSelectForm.ApplSelectionFormLoadHandler(this.ApplSelectionFormLoaded);
			form.OKButtonClick += new ApplicationSelectForm.OKButtonClickHandler(this.OKButtonClicked);
			form.CancelButtonClick += new ApplicationSelectForm.CancelButtonClickHandler(this.CancelButtonClicked);
		}

		private void ApplSelectionFormLoaded(object sender, EventArgs e)
		{

			this.OnDialogDisplay((ApplicationSelectForm)sender, "", "", Action.Edit);
		}


		private void CancelButtonClicked(object sender, EventArgs e)
		{	
			// The sender is expected to be the button on the form, so FindForm gives the dialog
			// that will be closed.
			ApplicationSelectForm frmApplSelect = (ApplicationSelectForm)((Button)sender).FindForm();

			// The suppress flag is stored in a field so the outcome outlives the handler.
			this.OnDialogCancel(frmApplSelect, "", "", Action.Edit, out suppressCancel);
		}


		private void OKButtonClicked(object sender, EventArgs e)
		{        
			// Get the ApplicationSelect window handle.
			ApplicationSelectForm frmApplSelect = (ApplicationSelectForm)((Button)sender).FindForm();		
			this.OnDialogOK(frmApplSelect, "", "", Action.Edit, out suppressOK);		
		}


	}
}
