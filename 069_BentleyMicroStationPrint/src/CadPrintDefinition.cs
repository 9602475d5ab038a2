/*
 * Builds and manages a CAD print definition around a native print description pointer, together
 * with the printer form that is derived from that description. Every path that fills the
 * description goes through PostPrintDescInitialize, which rebuilds the form and sets the schema
 * version: the IntPtr constructor does so after initializing from the active document, and so does
 * EndDeserialize once the source file is written back. Loading the source design and its view
 * group, named view or master model goes either to the worker proxy or, when there is none, to the
 * local process. AutoAreaScan matches named and saved views locally and sends other modes to the
 * worker with the serialized set.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Bentley.ECObjects.Lightweight;
using Bentley.Print;
using Bentley.Ustn.Plot;

namespace Bentley.MicroStation.Print {
	/// <summary>
	/// Represents a print definition for CAD printing.
	/// </summary>
	public unsafe sealed partial class CadPrintDefinition : PrintDefinition, ICadPrintDefinition {
		/// <summary>
		/// Native print description read and written by the partial class; m_ownsNativePrintDesc
		/// records whether this definition must free it.
		/// </summary>
		private PrintDescription* m_printDesc;
		private bool m_ownsNativePrintDesc;
		private bool m_handleDeviceInfoUpdate = false;
		private PrinterForm m_form;
		/// <summary>
		/// Reset by BeginDeserialize together with m_deserializedViewName, so nothing from an
		/// earlier read carries over.
		/// </summary>
		private PrinterForm m_deserializedForm = null;
		private string m_deserializedViewName = null;
		private static int s_schemaMajorVersion081107 = 1;
		private static int s_schemaMinorVersion081107 = 1;
		private static int s_schemaMajorVersion081109 = 2;
		private static int s_schemaMinorVersion081109 = 0;

		/// <summary>
		/// Both inputs stay as they are: the result is a clone of printStyle1 with printStyle2
		/// merged into it, a clone of whichever one is non-null, or null when both are null.
		/// </summary>
		private IPrintStyle MergePrintStyles(IPrintStyle printStyle1, IPrintStyle printStyle2) {
			IPrintStyle mergedPrintStyle;
			if (null != printStyle1) {
				mergedPrintStyle = (IPrintStyle)printStyle1.Clone();
				if (null != printStyle2) {
					mergedPrintStyle.Merge(printStyle2);
				}
			}
			else if (null != printStyle2) {
				mergedPrintStyle = (IPrintStyle)printStyle2.Clone();
			}
			else {
				mergedPrintStyle = null;
			}
			return mergedPrintStyle;
		}

		/// <summary>
		/// A null or empty name returns null without opening a manager; otherwise a manager is
		/// opened for this one lookup and closed before returning.
		/// </summary>
		private IPrintStyle GetPrintStyleByName(string name) {
			if (string.IsNullOrEmpty(name)) {
				return null;
			}
			IPrintStyleManager mgr = new PrintStyleManager();
			PrintStyleName psName = new PrintStyleName(null, name);
			IPrintStyle printStyle = mgr.GetPrintStyleByName(psName);
			mgr.Close();
			return printStyle;
		}

		/// <summary>
		/// Closes the current form before replacing it. Returns false, and skips SetSchemaVersion,
		/// when no form can be built from the description.
		/// </summary>
		private bool PostPrintDescInitialize() {
			if (null != m_form) {
				m_form.Close();
			}
			m_form = CreateCurrentFormFromPrintDescription();
			if (null == m_form) {
				return false;
			}
			SetSchemaVersion();
			return true;
		}

		/// <summary>
		/// Loads the source design file on the worker, followed by the view group, named view or
		/// master model of this definition.
		/// </summary>
		/// <returns>Returns true if everything could be loaded.</returns>
		private bool LoadWorkerDesignAndViewGroupFromDefinition() {
			// Resolves the host path of m_sourceFspec; on failure, the user message carries both
			// the unresolved name and the search path.
			if (!FindSourceHfs(m_sourceFspec)) {
				string messageKey = "CantFindFileInPath";
				object[] parms = new object[]{ m_sourceFspec.Ufs, GetCadFileSearchPath() };
				IUserMessage message = Bentley.Print.PrintTools.BuildErrorMessage(messageKey, parms);
				InvokeUserMessageEvent(message);
				return false;
			}

			IInternalPrintWorkerContract workerProxy = InternalPrintSet.WorkerMicroStationProxy;
			if (!workerProxy.LoadDesignFile(m_sourceFspec)) {
				return false;
			}
			// Precedence: a view group, optionally followed by a named view inside it; else a
			// named view alone; else the master model. If none of the three is set, only the
			// design is loaded and true is returned.
			if (!string.IsNullOrEmpty(ViewGroupName)) {
				if (!workerProxy.LoadViewGroup(ViewGroupName)) {
					return false;
				}
				if (!string.IsNullOrEmpty(ViewName)) {
					if (!workerProxy.LoadNamedView(ViewName, 0)) {
						return false;
					}
				}
			}
			else if (!string.IsNullOrEmpty(ViewName)) {
				if (!workerProxy.LoadNamedView(ViewName, 0)) {
					return false;
				}
			}
			else if (!string.IsNullOrEmpty(MasterModelName)) {
				if (!workerProxy.LoadMasterModel(MasterModelName)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Constructs a CadPrintDefinition given a printSet and a native PrintDescription handle.
		/// </summary>
		/// <param name="printSet">Parent container of this print definition.</param>
		/// <param name="printDesc">Native PrintDescription that stores all the print parameters.</param>
		/// <param name="takeOwnershipOfPrintDesc">Take ownership of the PrintDescription (will free it later).</param>
		public CadPrintDefinition(IPrintSet printSet, IntPtr printDesc, bool takeOwnershipOfPrintDesc)
			: base(printSet) {
			// The caller decides ownership; with false, the native description remains the
			// caller's to free.
			m_printDesc = (PrintDescription*)printDesc.ToPointer();
			m_ownsNativePrintDesc = takeOwnershipOfPrintDesc;
			// The source file is taken from the document of the active file reference list, and
			// the form is then built from the description.
			FileSpec s_fileSpec = new FileSpec();
			PrintFoundation.FileSpecFromNativeMSDocument(new IntPtr(GetDocumentFromFileRefList(
				GetActiveFileRefList())), s_fileSpec);
			InitializePrintDefinition(s_fileSpec, null);
			PostPrintDescInitialize();
		}

		/// <summary>
		/// Constructs a CadPrintDefinition given a printSet.
		/// </summary>
		/// <param name="printSet">Parent container of this PrintDefinition.</param>
		public CadPrintDefinition(IPrintSet printSet)
			: base(printSet) {
			// No source file or form is set here; the factory copies this definition and calls
			// InitializePrintDefinition on each copy.
			m_printDesc = (PrintDescription*)mdlPrintDesc_allocatePrintDescription();
			m_ownsNativePrintDesc = true;
		}

		// *************************************
		#region ICadPrintDefinition Abstract Members

		public sealed override string GetSourceFileSearchPath() {
			return GetCadFileSearchPath();
		}

		/// <summary>
		/// Returns true if the source file can be loaded by CAD.
		/// </summary>
		/// <param name="sourceFspec">the source file name</param>
		/// <returns>true if the file name passed in is a valid source file for this definition type.</returns>
		public sealed override bool IsValidSourceFile(FileSpec sourceFspec) {
			return CadPrintDefinitionFactory.IsValidSourceFile(m_printSet, sourceFspec);
		}

		public IntPtr NativePrintDescription {
			get { return new IntPtr(m_printDesc); }
		}

		#endregion ICadPrintDefinition Abstract Members

		// ***********************************************
		#region IPrintDefinition Overrides
		/// <summary>
		/// Gets the file specs that are associated with settings in the print style or print
		/// definition, such as the pen table and the design script.
		/// </summary>
		public override IDictionary<string, FileSpec> AssociatedFileSpecs {
			get {
				// Add is used rather than the indexer, so a base result that already held either
				// key would throw instead of being overwritten.
				IDictionary<string, FileSpec> fileSpecs = base.AssociatedFileSpecs;
				FileSpec penTableFspec = PenTableFspec;
				if (null != penTableFspec) {
					fileSpecs.Add("PenTableFspec", penTableFspec);
				}
				FileSpec designScriptFspec = DesignScriptFspec;
				if (null != designScriptFspec) {
					fileSpecs.Add("DesignScriptFspec", designScriptFspec);
				}
				return fileSpecs;
			}
		}
		public override PrintDefinitionType PrintDefinitionType {
			get { return PrintDefinitionType.CadD; }
		}
		#endregion IPrintDefinition Overrides

		// ***********************************************
		#region IPlotterInfoChangingNotify Members

		public bool HandleDeviceInfoUpdate {
			set {
				m_handleDeviceInfoUpdate = value;
			}
		}
		
		#endregion IPlotterInfoChangingNotify Members

		/// <summary>
		/// The setter stores only a copy, and only of a concrete PrinterForm; any other
		/// IPrinterForm leaves m_form null while FormName still takes its Name. A null value clears
		/// both.
		/// </summary>
		public IPrinterForm PrinterForm {
			get { return m_form; }
			set {
				// The definition keeps a copy: it closes its form, never the printer's.
				if (null != m_form) {
					m_form.Close();
				}
				m_form = value is PrinterForm ? new PrinterForm((PrinterForm)value) : null;
				SetDescriptionValue("FormName", null == value ? null : value.Name);
				IsModified = true;
			}
		}

		// ***********************************************
		#region IDeserializationClient Overrides

		public sealed override void BeginDeserialize() {
			base.BeginDeserialize();
			m_deserializedForm = new PrinterForm();
			m_deserializedViewName = null;
		}

		/// <summary>
		/// A definition read from a file or sent to a worker prints from the source file it names, on the form it names.
		/// </summary>
		public override bool EndDeserialize() {
			if (null != m_sourceFspec) {
				SetDescriptionValue("SourceFile", m_sourceFspec.Ufs);
			}
			// The && short-circuits, so base.EndDeserialize runs only after a form was built from
			// the description.
			return PostPrintDescInitialize() && base.EndDeserialize();
		}

		/// <summary>
		/// A non-negative base answer wins. Level and reference overrides report 0, and ~0 (-1) is
		/// the same negative answer the base gives for a name it does not handle.
		/// </summary>
		public sealed override int ArrayPropertyIsFixedSize(string propertyName) {
			int isFixedSize = base.ArrayPropertyIsFixedSize(propertyName);
			if (isFixedSize >= 0) {
				return isFixedSize;
			}
			if ("LevelOverrides" == propertyName) {
				return 0;
			}
			if ("ReferenceOverrides" == propertyName) {
				return 0;
			}
			return ~0;
		}

		#endregion IDeserializationClient Overrides


		/// <summary>
		/// Returns true at the first master model type that is Sheet; false when the list is empty.
		/// </summary>
		public bool AreSheetModelsPresentInDgnState() {
			foreach (DgnModelType modelType in GetDgnStateMasterModelTypes()) {
				if (modelType == DgnModelType.Sheet) {
					return true;
				}
			}
			return false;
		}


		public AutoAreaResult[] AutoAreaScan(AutoAreaParams autoAreaParams) {
			AutoAreaMode autoAreaMode = autoAreaParams.Mode;
			if (AutoAreaMode.NamedView == autoAreaMode || AutoAreaMode.SavedView == autoAreaMode) {
				// *********************************************************************************
				// Since we're scanning only the active DGN for the request in the NamedView and
				// SavedView use cases, we don't have to check whether the request is local or on the
				// worker.
				List<string> viewNames = new List<string>();
				// Each NamedViews entry is used as an unanchored regular expression, so "A1" also
				// matches "A10". A view matched by two patterns is listed twice. No views in the
				// DGN state gives an empty array.
				string[] allViewNames = GetDgnStateViewNames();
				if (null != allViewNames) {
					foreach (string foundViewName in autoAreaParams.NamedViews) {
						Regex rgx = new Regex(foundViewName);
						foreach (string viewName in allViewNames) {
							if (rgx.IsMatch(viewName)) {
								viewNames.Add(viewName);
							}
						}
					}
				}
				AutoAreaResult[] autoAreaResults = new AutoAreaResult[viewNames.Count];
				int index = 0;
				foreach (string viewName in viewNames) {
					// Each result gets type NamedView even when the mode is SavedView.
					autoAreaResults[index].Type = AutoAreaResultType.NamedView;
					autoAreaResults[index].NamedView = viewName;
					++index;
				}
				return autoAreaResults;
			}
			IInternalPrintWorkerContract workerProxy = InternalPrintSet.WorkerMicroStationProxy;
			if (null == workerProxy) {
				// ***************************************************************************
				// Without a worker, the other AutoAreaMode modes are scanned directly in the
				// active DGN of this process.
				return AutoAreaScanActiveDgn(autoAreaParams);
			}

			// The worker needs the set schema and the printer before it can read the serialized
			// item; any failed step returns null rather than an empty array.
			if (!InternalPrintSet.SendPrintSetSchemaToWorker()) {
				return null;
			}
			if (!InternalPrintSet.SendPrinterToWorker(InternalPrintSet.Printer)) {
				return null;
			}
			byte[] serializedPrintSetItem = InternalPrintSet.SerializePrintSetItemToByteAray(this, true);
			if (null == serializedPrintSetItem) {
				return null;
			}
			return workerProxy.AutoAreaScan(serializedPrintSetItem, autoAreaParams);
		}

		/// <summary>
		/// A null spec or empty Ufs returns false. Any embedded suffix is removed from Ufs for the
		/// search and then put back, and on success it is also appended to the found Hfs. fileSpec
		/// is changed in place.
		/// </summary>
		public static bool FindSourceHfs(FileSpec fileSpec, IPrintSet printSet) {
			if (null != fileSpec && !string.IsNullOrEmpty(fileSpec.Ufs)) {
				string originalUfs = fileSpec.Ufs;
				string suffix = FUTools.GetEmbeddedSuffix(originalUfs);
				if (null != suffix) {
					fileSpec.SetUfs(FUTools.RemoveEmbeddedSuffix(originalUfs), false);
				}
				bool foundFile = printSet.FileManager.SearchForHfs(fileSpec, GetCadFileSearchPath());
				if (foundFile) {
					fileSpec.Hfs = FUTools.RemoveEmbeddedSuffix(fileSpec.Hfs);
				}
				if (null != suffix) {
					fileSpec.SetUfs(originalUfs, false);
					if (foundFile) {
						fileSpec.Hfs = fileSpec.Hfs + suffix;
					}
				}
				return foundFile;
			}
			return false;
		}

		public sealed override bool FindSourceHfs(FileSpec fileSpec) {
			return FindSourceHfs(fileSpec, InternalPrintSet);
		}


		public sealed override bool SourceFileExists(string ufs) {
			return FindSourceHfs(new FileSpec(ufs), InternalPrintSet);
		}


		public static string GetCadFileSearchPath() {
			return PrintFoundation.ExpandCfgVarNoFmt("$(MS_DEF)");
		}


		public static string GetPenTableSearchPath() {
			return PrintFoundation.ExpandCfgVarNoFmt("$(MS_PENTABLE)");
		}


		public static string GetDesignScriptSearchPath() {
			// Falls back to the pen table path when the design script variable expands to nothing.
			string designScriptSearchPath = PrintFoundation.ExpandCfgVarNoFmt("$(MS_DESIGNSCRIPT_PATH)");
			if (string.IsNullOrEmpty(designScriptSearchPath)) {
				designScriptSearchPath = PrintFoundation.ExpandCfgVarNoFmt("$(MS_PENTABLE)");
			}
			return designScriptSearchPath;
		}


		/// <summary>
		/// The file is resolved before either branch, and an unresolved file raises a user message.
		/// The worker loads it when there is one, otherwise this process does.
		/// </summary>
		public static bool LoadDesignFile(IInternalPrintSet printSet, FileSpec dgnFspec) {
			IInternalPrintWorkerContract workerProxy = printSet.WorkerMicroStationProxy;
			if (!FindSourceHfs(dgnFspec, printSet)) {
				string messageKey = "CantFindFileInPath";
				object[] parms = new object[]{ dgnFspec.Ufs, GetCadFileSearchPath() };
				IUserMessage message = Bentley.Print.PrintTools.BuildErrorMessage(messageKey, parms);
				printSet.InvokeUserMessageEvent(message);
				return false;
			}
			if (null != workerProxy) {
				if (!workerProxy.LoadDesignFile(dgnFspec)) {
					return false;
				}
			}
			else {
				if (false == PrintFoundation.LoadDesignFile(dgnFspec)) {
					return false;
				}
			}
			return true;
		}


		/// <summary>
		/// Uses the same precedence as LoadWorkerDesignAndViewGroupFromDefinition (view group then
		/// optional view, else view, else master model), on the worker or locally.
		/// </summary>
		public static bool LoadViewGroupModel(IInternalPrintSet printSet, string viewGroupName, string viewName, string masterModelName) {
			IInternalPrintWorkerContract workerProxy = printSet.WorkerMicroStationProxy;
			if (null != workerProxy) {
				if (!string.IsNullOrEmpty(viewGroupName)) {
					if (!workerProxy.LoadViewGroup(viewGroupName)) {
						return false;
					}
					if (!string.IsNullOrEmpty(viewName)) {
						if (!workerProxy.LoadNamedView(viewName, 0)) {
							return false;
						}
					}
				}
				else if (!string.IsNullOrEmpty(viewName)) {
					if (!workerProxy.LoadNamedView(viewName, 0)) {
						return false;
					}
				}
				else if (!string.IsNullOrEmpty(masterModelName)) {
					if (!workerProxy.LoadMasterModel(masterModelName)) {
						return false;
					}
				}
			}
			else {
				if (!string.IsNullOrEmpty(viewGroupName)) {
					if (false == PrintFoundation.LoadViewGroup(viewGroupName)) {
						return false;
					}
					if (!string.IsNullOrEmpty(viewName)) {
						if (false == PrintFoundation.LoadNamedView(viewName, 0)) {
							return false;
						}
					}
				}
				else if (!string.IsNullOrEmpty(viewName)) {
					if (false == PrintFoundation.LoadNamedView(viewName, 0)) {
						return false;
					}
				}
				else if (!string.IsNullOrEmpty(masterModelName)) {
					if (false == PrintFoundation.LoadMasterModel(masterModelName, 0)) {
						return false;
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Magnitudes are summed and the sign applied once, so any negative part negates the total.
		/// Example: 2, 3, 4 with 10 sub per master and 100 pos per sub gives 2000 + 300 + 4 = 2304;
		/// with master -2 it gives -2304.
		/// </summary>
		public static double ConvertWorkingUnitsToUors(double masterUnits, double subUnits, double posUnits,
			double subPerMas, double posPerSub) {
			double totalUors = (Math.Abs(masterUnits) * subPerMas * posPerSub) +
				(Math.Abs(subUnits) * posPerSub) + Math.Abs(posUnits);
			if (masterUnits < 0.0 || subUnits < 0.0 || posUnits < 0.0) {
				totalUors = -totalUors;
			}
			return totalUors;
		}
	}
}
