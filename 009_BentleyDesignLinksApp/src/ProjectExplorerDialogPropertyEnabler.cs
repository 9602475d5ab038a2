/*
 * Exposes settings of the project explorer dialog as one editable property class and hooks a modal
 * editor that starts the indexing options program. The enabler lazily builds a schema holding that
 * class, whose properties are filled once from the dialog's providers, fixed dialog settings and
 * the DGN file provider's attributed interface properties. Each property is bound to one of four
 * typed accessors, and the property data given at creation (an enum tag, a provider or a reflected
 * property) tells the shared get and set delegates what to read or write. The indexing editor
 * finds the service, reads its executable path through WMI and caches that folder.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.Management;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation;
using Bentley.MicroStation.Interfaces;
using Bentley.Properties;
using Bentley.DesignExplorer;
using ECO = Bentley.ECObjects;

/// <summary>
/// Editor for the indexing service entry: it opens modally, paints nothing, and on edit starts an
/// options program found in the service executable's folder.
/// </summary>
class DgnIndexingServiceEditor : ECPropertyUITypeEditor
	{
	//	------------------------------------------------------------------------------
	
	#region ECPropertyUITypeEditor overrides
	
	public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
		{
		return UITypeEditorEditStyle.Modal;
		}

	/// <summary>
	/// Scans installed services for an exact, case-sensitive match on the key name; any failure
	/// while listing gives null. The caller owns the returned controller and must dispose it, as
	/// both callers here do.
	/// </summary>
	public static ServiceController GetIndexingServiceController ()
		{
		ServiceController		serviceController = null;
		
		try
			{
			ServiceController[]	services = ServiceController.GetServices ();
			
			for (int ii = 0; ii < services.Length; ++ii)
				{
				ServiceController	currController = services[ii];
				
				if (currController.ServiceName != c_INDEXING_SERVICE_NAME)
					continue;
				
				serviceController = currController;
				break;
				}
			}
		catch { serviceController = null; }
		
		return serviceController;
		}

	private string GetProcessLocation ()
		{
		// The folder is cached after the first success, so WMI is queried at most once per editor
		// instance; failures are not cached and are retried next time.
		if (!String.IsNullOrEmpty (m_processLocation))
			return m_processLocation;

		ServiceController	serviceController = null;
		
		// Any exception from the service lookup or WMI returns null, while the finally block still
		// disposes the controller.
		try
			{
			serviceController = GetIndexingServiceController ();
			
			string			pathName		= null;
		
			if (null != serviceController)
				{
				using (ManagementObject wmiService = new ManagementObject (string.Format ("Win32_service.Name='{0}'", serviceController.ServiceName)))
					pathName = (string) wmiService.GetPropertyValue ("PathName");
				}
				
			if (String.IsNullOrEmpty (pathName))
				return null;
			
			// Surrounding quotes are stripped before taking the folder: a quoted "C:\Dir\svc.exe"
			// caches C:\Dir.
			m_processLocation = Path.GetDirectoryName (pathName.Trim (new char[] { '\"' }));
			}
		catch { return null; }
		finally
			{
			if (null != serviceController)
				serviceController.Dispose ();
			}
		
		return m_processLocation;
		}

	[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="Process is an external App...")]
	public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
		string		processPath = GetProcessLocation () + "\\DgnIndexOptions.exe";

		// When the program is missing nothing starts and no message is shown; the started Process
		// is not kept.
		if (File.Exists (processPath))
			System.Diagnostics.Process.Start (processPath);

		return null;
		}

	public override bool GetPaintValueSupported (ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
		return false;
		}

	public override void PaintValue (System.Drawing.Design.PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
		}

	#endregion

	const string c_INDEXING_SERVICE_NAME = "DgnIndexingService";

	string m_processLocation;
	}

namespace Bentley.DesignLinksApp
    {
	/// <summary>
	/// GetProperties turns a dialog into one instance of the lazily built class, and the delegates
	/// bound in the constructor read and write the dialog, its providers and the DGN file provider.
	/// </summary>
	public class ProjectExplorerDialogPropertyEnabler : BaseObjectPropertyEnabler
		{
		//			--------------------------------------------------------------------------

		public static string BROWSELAYOUT	= "BrowseLayout";
		/// <summary>
		/// Tags passed as property data so the int and string delegates know which setting they
		/// serve; Invalid is 0, so a default tag is rejected.
		/// </summary>
		private enum Properties
			{
			Invalid, BrowseLayout, MaximumNodeCount, IndexingStatus, 
			};

		#region Properties
		
		//			--------------------------------------------------------------------------
		
		public override IECSchema Schema
			{
			get 
				{
			    // Built on first read; the class getter then fills the properties, so only
			    // providers present at that moment get properties.
			    if (null == m_schema)
					{
					m_schema = new ECSchema ("ProjectExplorerDialogSchema", 1, 0, "projectexplorerdialog");
				    m_schema.AddClass (ProjectExplorerDialogPropertiesClass);
					}
				
				return m_schema;
				}
			}

        #endregion Properties

		//			--------------------------------------------------------------------------
		
		#region Constructors

		public ProjectExplorerDialogPropertyEnabler ()
            : base ("ProjectExplorerDialogPropertyEnabler", DesignLinksApp.Get ().GetLocalizedString ("Project Explorer Dialog Properties"))
			{
			m_int			= new LightweightInt32Type (GetIntDelegate, SetIntDelegate);
			m_boolean		= new LightweightBooleanType (GetBooleanDelegate, SetBooleanDelegate);
			m_string		= new LightweightStringType (GetStringDelegate, SetStringDelegate);
			// A second Boolean type, kept apart from m_boolean because its property data is a
			// PropertyInfo rather than a provider.
			m_ifaceBoolType	= new LightweightBooleanType (GetInterFaceTypeDelegate, SetInterFaceTypeDelegate);
			}
		
		#endregion Constructors
		
		//			--------------------------------------------------------------------------
		
		#region Delegates

		private int GetIntDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
			{
			Properties		whichProp = (Properties) propertyDataIn;
			
			if (Properties.Invalid == whichProp)
				return 0;
			
			ProjectExplorerDialog	dialog = instanceDataIn as ProjectExplorerDialog;
			
			if (null == dialog)
				return 0;
			
			// BrowseLayout is read from the dialog, MaximumNodeCount is a constant whatever the
			// dialog, and any other tag, such as IndexingStatus, yields -1.
			switch (whichProp)
				{
				case Properties.BrowseLayout:
					return (int) dialog.DialogBrowseLayout;

				case Properties.MaximumNodeCount:
					return 20000;

				default:
					break;
				}
			
			return -1;
			}

		private void SetIntDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, int valueIn)
			{
			Properties		whichProp = (Properties) propertyDataIn;
			
			if (Properties.Invalid == whichProp)
				return;
			
			ProjectExplorerDialog	dialog = instanceDataIn as ProjectExplorerDialog;
			
			if (null == dialog)
				return;
			
			switch (whichProp)
				{
				case Properties.BrowseLayout:
					// The int is cast straight to the layout enum; the choice list offers 1 and 2.
					// MaximumNodeCount writes are ignored.
					dialog.DialogBrowseLayout = (DesignExplorerDialog.BrowseLayout)valueIn;
					break;

				default:
					break;
				}
			}

		//	----------------------------------------------------------------------------

		private bool GetBooleanDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
			{
			// Property data here is the provider object itself, attached when the browser
			// properties are created.
			Bentley.MicroStation.General.IProvider		provider = propertyDataIn as Bentley.MicroStation.General.IProvider;
			
			if (null == provider)
				return false;
			
			return provider.IsEnabled;
			}

		private void SetBooleanDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, bool valueIn)
			{
			Bentley.MicroStation.General.IProvider		provider = propertyDataIn as Bentley.MicroStation.General.IProvider;
			
			if (null == provider)
				return;

			if (valueIn)
				provider.Enable ();
			else
				provider.Disable ();
			}

		private bool GetInterFaceTypeDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
			{
			// The dialog is only a guard; the value comes from the file provider.
			if (null == instanceDataIn as ProjectExplorerDialog)
				return false;
			
			PropertyInfo	fieldInterface = propertyDataIn as PropertyInfo;
			
			if (null == fieldInterface)
				return false;

			DgnFileProvider	fileProvider = GetFileProvider ();
			
			if (null == fileProvider)
				return false;

			// The reflected interface property is read on the first DGN file provider, and the
			// cast requires it to hold a bool.
			return (bool) fieldInterface.GetValue (fileProvider, null);
			}

		private void SetInterFaceTypeDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, bool valueIn)
			{
			if (null == instanceDataIn as ProjectExplorerDialog)
				{
				return;
				}
			
			PropertyInfo	fieldInterface = propertyDataIn as PropertyInfo;
			
			if (null == fieldInterface)
				{
				return;
				}

			DgnFileProvider	fileProvider = GetFileProvider ();
			
			if (null == fileProvider)
				{
				return;
				}

			// Writes through reflection to the same provider the getter reads, so the change shows
			// on the next read.
			fieldInterface.SetValue (fileProvider, valueIn, null);
			}

		private string GetStringDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
			{
			Properties	whichProp = (Properties)propertyDataIn;

			if (Properties.Invalid == whichProp)
				return string.Empty;

			if (null == (instanceDataIn as ProjectExplorerDialog))
				return string.Empty;
			
			// The result reflects service state, not the tag: Started only when the service is
			// found and running, otherwise Stopped, including when it is missing or listing fails.
			DesignLinksApp		dlApp = DesignLinksApp.Get ();
			ServiceController	serviceController = DgnIndexingServiceEditor.GetIndexingServiceController ();

			if (serviceController != null)
				{
				bool	isRunning = serviceController.Status == ServiceControllerStatus.Running;
				
				serviceController.Dispose ();
				
				if (isRunning)
					return dlApp.GetLocalizedString ("Started");
				}
			
			return dlApp.GetLocalizedString ("Stopped");
			}
		
		private void SetStringDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, string valueIn)
			{
			}
		//			--------------------------------------------------------------------------

		#endregion // Delegates

		//			--------------------------------------------------------------------------
		
		#region Privats Functions

		private void FillDialogProperties (LightweightClass propertiesClassIn)
			{
			DesignLinksApp	dlApp = DesignLinksApp.Get ();
			
			#region Display Properties 
			
			//	DialogProperties ................................................................
			
			IECInstance	dialogPropertiesCategory	= ECPropertyPane.CreateCategory ("DialogProperties",		dlApp.GetLocalizedString ("DialogProperties"),	null, 200000, true);

			//	Browsers ........................................................................
			IECInstance	browsersCategory			= ECPropertyPane.CreateCategory ("Browsers",				dlApp.GetLocalizedString ("Browsers"),			null, 300000, true);
			// One true/false property per registered provider, with the provider as property data
			// and priority 2000 plus its index: provider 0 gets 2000, provider 3 gets 2003.
			// Without a dialog, no browser properties are added.
			ProjectExplorerDialog		pex = ProjectExplorerDialog.Get ();
			
			if (null != pex)
				{
				int		providerCount = pex.ProviderManager.GetProviderCount ();
				
				for (int ii = 0; ii < providerCount; ++ii)
					{
					Bentley.MicroStation.General.IProvider		provider = pex.ProviderManager.GetProvider (ii);
					
					propertiesClassIn.Add (LightweightPropertyHelper.CreateTrueFalseProperty (provider.Name, provider.LocalizedName, m_boolean, provider, ii + 2000, browsersCategory, false));
					}
				}

            // Tab and GroupPanel map to stored values 1 and 2, which the setter casts to the
            // layout enum.
            propertiesClassIn.Add (LightweightPropertyHelper.CreateIntProperty (ProjectExplorerDialogPropertyEnabler.BROWSELAYOUT, dlApp.GetLocalizedString (ProjectExplorerDialogPropertyEnabler.BROWSELAYOUT), m_int, Properties.BrowseLayout, 996, dialogPropertiesCategory, default (ECPropertyPane.PropertyExtendedType), false, new string[] 
				{
				dlApp.GetLocalizedString ("Tab"),
				dlApp.GetLocalizedString ("GroupPanel")
				}, new int[] { 1, 2 }));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateIntProperty ("MaximumNodeCount", dlApp.GetLocalizedString ("MaximumNodeCount"), m_int, Properties.MaximumNodeCount, 995, dialogPropertiesCategory, default (ECPropertyPane.PropertyExtendedType), false, null, null));

			//	DGN Indexing Properties .........................................................
			IECInstance	dgnIndexingPropertiesCategory		= ECPropertyPane.CreateCategory ("DGNIndexingProperties",		dlApp.GetLocalizedString ("DGNIndexingProperties"),	null, 100000, true);
			
			//	Indexing Service Status .........................................................
			LightweightProperty indexingServicePropertyValue = LightweightPropertyHelper.CreateStringProperty ("IndexingService", dlApp.GetLocalizedString ("IndexingService"), m_string, Properties.IndexingStatus, 995, dgnIndexingPropertiesCategory, true);

			IECInstance	displayCategory				= ECPropertyPane.CreateCategory ("Display",				dlApp.GetLocalizedString ("Display"),			null, 200000, true);

			// The extended type carries the editor class, so editing IndexingService opens
			// DgnIndexingServiceEditor.
			IECInstance indexingServicePropertyEditorType = ECPropertyPane.CreateExtendedType ("IndexingProperties");

			ECPropertyPane.SetExtendedTypeWinFormUIEditor (indexingServicePropertyEditorType, typeof (DgnIndexingServiceEditor));
			ECPropertyPane.SetExtendedType (indexingServicePropertyValue, indexingServicePropertyEditorType);

			propertiesClassIn.Add (indexingServicePropertyValue);

			//	File provider interfaces ........................................................
			DgnFileProvider				fileProvider = GetFileProvider ();
			
			if (null != fileProvider)
				{
				// Every interface the file provider implements is searched for properties marked
				// with ECPanePropertyAttribute; each one found becomes a Boolean property whose
				// data is its PropertyInfo.
				Type[]					fileProviderInterfaces = fileProvider.GetType ().GetInterfaces ();
				
				if (null != fileProviderInterfaces)
					{
					int					subPropCount = 994;
					
					for (int ii = 0; ii < fileProviderInterfaces.Length; ++ii)
						{
						PropertyInfo[]		providerInterfaceProperties = fileProviderInterfaces[ii].GetProperties ();
							
						if (null == providerInterfaceProperties)
							break;
					
						for (int jj = 0; jj < providerInterfaceProperties.Length; ++jj)
							{
							PropertyInfo	currProperty = providerInterfaceProperties[jj];
							object[]		attribs = currProperty.GetCustomAttributes (typeof (ECPanePropertyAttribute), false);
							
							if (null == attribs)
								break;
							
							ECPanePropertyAttribute		panePropAttr = null;
							
							// The attributes are already filtered by type, so the loop ends
							// holding the last one; an empty array leaves null and the property is
							// skipped.
							for (int kk = 0, length = attribs.Length; kk < length; ++kk)
								{
								panePropAttr = attribs[kk] as ECPanePropertyAttribute;
							
								if (null == panePropAttr)
									break;
								}
							
							if (null == panePropAttr)
								continue;
							
							int propertyPriority = panePropAttr.SortPriority;
						
							// A zero priority takes the counter and lowers it, so two such
							// properties get 994 and 993. A nonzero priority, say 500, resets the
							// counter, so the next zero-priority property gets 500 and the one
							// after it 499.
							if (0 == propertyPriority)
								{
								propertyPriority = subPropCount;
								--subPropCount;
								}
							else
								{
								subPropCount = propertyPriority;
								}
							
							propertiesClassIn.Add (LightweightPropertyHelper.CreateTrueFalseProperty (panePropAttr.DisplayLabel, dlApp.GetLocalizedString (panePropAttr.DisplayLabel), m_ifaceBoolType, currProperty, propertyPriority, displayCategory, false));
							}
						}
					}
				}
			#endregion
			}

		private DgnFileProvider GetFileProvider ()
			{
			// First provider that is a DgnFileProvider, or null when the dialog or such a provider
			// is absent; it is looked up anew on each call.
			ProjectExplorerDialog		pex = ProjectExplorerDialog.Get ();
			
			if (null == pex)
				return null;
			
			DgnFileProvider				fileProvider = null;
			int		providerCount = pex.ProviderManager.GetProviderCount ();
			
			for (int ii = 0; ii < providerCount; ++ii)
				{
				fileProvider = pex.ProviderManager.GetProvider (ii) as DgnFileProvider;
				
				if (null != fileProvider)
					break;
				}
			
			return fileProvider;
			}

		#endregion
		
		//			--------------------------------------------------------------------------
		
		#region Overrides

		public override PropertyStatus GetProperties (ECInstanceList propertyListOut, object sourceObjectIn)
			{
			ProjectExplorerDialog	dialog = sourceObjectIn as ProjectExplorerDialog;

			if (null == dialog)
				{
				return PropertyStatus.SourceObjectNotSupported;
				}

            // The delegates check that their instance data is a ProjectExplorerDialog, the object
            // passed here.
            propertyListOut.Add(ProjectExplorerDialogPropertiesClass.CreateInstance(dialog));
			
			return PropertyStatus.Success;
			}

		//			--------------------------------------------------------------------------
		
		public override object EvaluateProperty (string classNameIn, string accessStringIn, object sourceObjIn)
			{
			return null;
			}

		#endregion // Overrides

		//			--------------------------------------------------------------------------
		
		#region Class

		public ECO.Lightweight.LightweightClass ProjectExplorerDialogPropertiesClass
			{
			get 
				{
            if (null == m_projectExplorerDialogPropertiesClass)
					{
                    LightweightClass propertiesClass = new LightweightClass("ProjectExplorerDialogProperties", true);

                    // Stored before filling, so if filling throws, later reads return the class as
                    // far as it got instead of rebuilding it.
                    m_projectExplorerDialogPropertiesClass = propertiesClass;

                    FillDialogProperties (propertiesClass);
					}
				
                return m_projectExplorerDialogPropertiesClass;
				}
			}

        #endregion Class
		
		//			--------------------------------------------------------------------------
		
		#region Class Members
		
		LightweightInt32Type			m_int;
		LightweightBooleanType			m_boolean;
		LightweightBooleanType			m_ifaceBoolType;
		LightweightStringType			m_string;
		
        ECO.Lightweight.LightweightClass
					m_projectExplorerDialogPropertiesClass;

		IECSchema m_schema;
		#endregion
		
		}	// class ProjectExplorerDialogPropertyEnabler
	}	// namespace
