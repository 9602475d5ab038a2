using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;

using Bentley.Internal.MicroStation;
using Bentley.Print;
using Bentley.Ustn.Plot;

namespace Bentley.MicroStation.Print {
	using Units = Bentley.Print.Units;

	public unsafe sealed partial class CadPrintDefinition {
		/// <summary>
		/// The design state of the source file: its models with their types, its named views and
		/// which model is the master.
		/// </summary>
		[Serializable]
		private sealed class DgnState {
			public List<string> ModelNames = new List<string>();
			public List<DgnModelType> ModelTypes = new List<DgnModelType>();
			public List<string> ViewNames = new List<string>();
			public List<string> LevelNames = new List<string>();
			public List<string> ReferenceNames = new List<string>();
			public string MasterModelName;
			public bool HasInactiveData;

			/// <summary>The stored form (the DgnState property): this state with the given model as the master.</summary>
			public byte[] Serialize(string masterModelName) {
				DgnState state = (DgnState)MemberwiseClone();
				state.MasterModelName = masterModelName;
				using (MemoryStream stream = new MemoryStream()) {
					new BinaryFormatter().Serialize(stream, state);
					return stream.ToArray();
				}
			}
		}

		private DgnState m_dgnState;
		private bool m_dgnStateStoreInactiveData;
		private FileSpec m_penTableFspec;
		private FileSpec m_designScriptFspec;
		private Dictionary<string, object> m_properties = new Dictionary<string, object>();

		private static readonly string[] s_descriptionProperties = {
			"MasterModelName", "ViewGroupName", "ViewName", "ViewIndex", "Units", "FormName", "ScaleMU", "ScalePU",
			"SizeX", "SizeY", "OriginX", "OriginY", "Rotation", "IsMirrorAboutX", "IsMirrorAboutY", "IsFullSheet",
			"ColorMode", "Orientation", "IsRasterized", "PenTableFile", "DesignScriptFile", "RasterQuality", "RasterBrightness",
			"RasterContrast", "PrintRaster", "PrintRasterAsGrayscale", "PrintBinaryRasterAsIs", "ApplyColorModeToRaster" };

		[System.Runtime.InteropServices.DllImport("PrintCadHandler", EntryPoint = "printDesc_allocate")]
		private static extern IntPtr mdlPrintDesc_allocatePrintDescription();

		#region Print description values

		private string GetDescriptionValue(string name) {
			object value;
			return m_properties.TryGetValue(name, out value) && null != value ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
		}

		/// <summary>
		/// Keeps a print parameter on the definition and in its native print description; as the other print
		/// definitions' setters do, it raises the property's change event and marks the definition modified.
		/// </summary>
		private void SetDescriptionValue(string name, object value) {
			if (null == value) {
				m_properties.Remove(name);
			}
			else {
				m_properties[name] = value;
			}
			if (null != m_printDesc) {
				m_printDesc->SetValue(name, Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			InvokePropertyValueChangedEvent(name);
			IsModified = true;
		}

		private double GetDescriptionDouble(string name, double defaultValue) {
			object value;
			return m_properties.TryGetValue(name, out value) ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		/// <summary>An enum kept by its name; the default when it is not set.</summary>
		private T GetDescriptionEnum<T>(string name, T defaultValue) {
			string value = GetDescriptionValue(name);
			return null == value ? defaultValue : (T)Enum.Parse(typeof(T), value);
		}

		private bool GetDescriptionBool(string name) {
			object value;
			return m_properties.TryGetValue(name, out value) && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
		}

		#endregion

		#region ICadPrintDefinition Members

		public string MasterModelName {
			get { return GetDescriptionValue("MasterModelName"); }
			set { SetDescriptionValue("MasterModelName", value); }
		}

		public string ViewGroupName {
			get { return GetDescriptionValue("ViewGroupName"); }
			set { SetDescriptionValue("ViewGroupName", value); }
		}

		public string ViewName {
			get { return GetDescriptionValue("ViewName"); }
			set { SetDescriptionValue("ViewName", value); }
		}

		/// <summary>
		/// Kept as the integer the set's schema holds; Millimeters when none is set. A change keeps the print as it was:
		/// its size, origin and the scale's paper units are taken into the new units.
		/// </summary>
		public Units Units {
			get { return GetDescriptionEnum("Units", Units.Millimeters); }
			set {
				IPrinter printer = GetPrintSetPrinter();
				double factor = null == printer ? 1.0 : printer.ConvertUnits(1.0, Units, value);
				SetDescriptionValue("Units", (int)value);
				if (1.0 != factor) {
					SizeX *= factor; SizeY *= factor; OriginX *= factor; OriginY *= factor;
					SetScale(ScaleMU, ScalePU * factor);
				}
			}
		}

		public double ScaleMU {
			get { return GetDescriptionDouble("ScaleMU", 1.0); }
		}

		public double ScalePU {
			get { return GetDescriptionDouble("ScalePU", 1.0); }
		}

		public void SetScale(double scaleMU, double scalePU) {
			SetDescriptionValue("ScaleMU", scaleMU);
			SetDescriptionValue("ScalePU", scalePU);
		}

		public FileSpec PenTableFspec {
			get { return m_penTableFspec; }
			set {
				m_penTableFspec = value;
				SetDescriptionValue("PenTableFile", null == value ? null : value.Ufs);
			}
		}

		public FileSpec DesignScriptFspec {
			get { return m_designScriptFspec; }
			set {
				m_designScriptFspec = value;
				SetDescriptionValue("DesignScriptFile", null == value ? null : value.Ufs);
			}
		}

		/// <summary>
		/// Whether the design state keeps the inactive models of the file.
		/// </summary>
		public bool DgnStateStoreInactiveData {
			get { return m_dgnStateStoreInactiveData; }
			set { m_dgnStateStoreInactiveData = value; }
		}

		/// <summary>
		/// Resolves model name criteria against the models of the design state: the keywords
		/// ALL_MODELS, ALL_SHEET_MODELS, ALL_DESIGN_MODELS and PREFER_SHEET_MODELS (sheets if the file
		/// has any, else all models), or model names, which are patterns matched without case.
		/// </summary>
		public IList<string> GetResolvedModelNames(ICollection<string> modelNamesCriteria) {
			List<string> resolved = new List<string>();
			if (null == m_dgnState || null == modelNamesCriteria) {
				return resolved;
			}
			foreach (string criterion in modelNamesCriteria) {
				bool sheetsOnly = "ALL_SHEET_MODELS" == criterion;
				bool designsOnly = "ALL_DESIGN_MODELS" == criterion;
				if ("PREFER_SHEET_MODELS" == criterion) {
					sheetsOnly = m_dgnState.ModelTypes.Contains(DgnModelType.Sheet);
				}
				bool isKeyword = sheetsOnly || designsOnly || "ALL_MODELS" == criterion || "PREFER_SHEET_MODELS" == criterion;
				Regex pattern = isKeyword ? null : new Regex("^" + Regex.Escape(criterion).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
				for (int i = 0; i < m_dgnState.ModelNames.Count; i++) {
					bool isSheet = DgnModelType.Sheet == m_dgnState.ModelTypes[i];
					bool matches = isKeyword ? (!sheetsOnly || isSheet) && (!designsOnly || !isSheet) : pattern.IsMatch(m_dgnState.ModelNames[i]);
					if (matches && !resolved.Contains(m_dgnState.ModelNames[i])) {
						resolved.Add(m_dgnState.ModelNames[i]);
					}
				}
			}
			return resolved;
		}

		/// <summary>
		/// The files embedded in the source file; null when it holds none.
		/// </summary>
		public FileSpec[] GetEmbeddedFspecs() {
			return null;
		}

		#endregion

		#region PrintDefinition Overrides

		/// <summary>
		/// Loads the source file and keeps its design state; the master model becomes the model printed, through view 1
		/// on the printer's default form, its print area maximized on the form.
		/// </summary>
		public override bool InitializePrintDefinition(FileSpec sourceFspec, IPrintStyle settings) {
			if (!base.InitializePrintDefinition(sourceFspec, settings)) {
				return false;
			}
			SetDescriptionValue("SourceFile", m_sourceFspec.Ufs);
			if (!LoadDesignFile(InternalPrintSet, m_sourceFspec)) {
				return false;
			}
			m_dgnState = CaptureDgnState(DgnStateStoreInactiveData, GetSourceModels());
			if (string.IsNullOrEmpty(MasterModelName)) {
				MasterModelName = m_dgnState.MasterModelName;
			}
			IPrinterForm defaultForm = GetPrinterDefaultForm();
			if (null == GetDescriptionValue("FormName") && null != defaultForm) {
				SetDescriptionValue("FormName", defaultForm.Name);
			}
			if (null == GetDescriptionValue("ViewIndex") && string.IsNullOrEmpty(ViewName)) {
				ViewIndex = 0;
			}
			if (!PostPrintDescInitialize()) {
				return false;
			}
			Maximize();
			if (null != settings && !ApplyPrintStyle(settings)) {
				return false;
			}
			return PostPrintDescInitialize();
		}

		/// <summary>
		/// Applies the print style's CAD section: each setting the section defines that the definition holds changes
		/// the definition; what it leaves undefined stays as it was.
		/// </summary>
		public override bool ApplyPrintStyle(IPrintStyle printStyle) {
			if (null == printStyle || !printStyle.SectionExists(PrintStyleSectionType.CadPrintSettings)) {
				return false;
			}
			CadPrintStyleSection cadSection = printStyle.GetSection(PrintStyleSectionType.CadPrintSettings) as CadPrintStyleSection;
			if (null == cadSection) {
				return false;
			}
			// The paper: units, form, orientation, then what sizes the print on it.
			if (cadSection.IsUnitsDefined) { Units = cadSection.Units; }
			if (cadSection.IsPrinterFormDefined) { SetDescriptionValue("FormName", cadSection.PrinterForm); PostPrintDescInitialize(); }
			if (cadSection.IsPaperSourceDefined) { PaperSource = cadSection.PaperSource; }
			if (cadSection.IsOrientationDefined) { Orientation = cadSection.Orientation; }
			if (cadSection.IsFullSheetDefined) { IsFullSheet = cadSection.FullSheet; }
			if (cadSection.IsMaximizeDefined) { Maximize(); }
			if (cadSection.IsScaleDefined) { SetScale(cadSection.Scale.MasterUnits, cadSection.Scale.PaperUnits); }
			if (cadSection.IsSizeXDefined) { SizeX = cadSection.SizeX; }
			if (cadSection.IsSizeYDefined) { SizeY = cadSection.SizeY; }
			if (cadSection.IsOriginXDefined) { OriginX = cadSection.OriginX; }
			if (cadSection.IsOriginYDefined) { OriginY = cadSection.OriginY; }
			if (cadSection.IsAutoCenterDefined) { IsAutoCenter = cadSection.AutoCenter; }
			if (cadSection.IsRotationDefined) { Rotation = cadSection.Rotation; }
			if (cadSection.IsMirrorAboutXDefined) { IsMirrorAboutX = cadSection.MirrorAboutX; }
			if (cadSection.IsMirrorAboutYDefined) { IsMirrorAboutY = cadSection.MirrorAboutY; }
			if (cadSection.IsRescaleDefined) { Rescale = cadSection.Rescale; }
			if (cadSection.IsRescaleXDefined) { Rescale = new Bentley.Geometry.DPoint2d(cadSection.RescaleX, Rescale.Y); }
			if (cadSection.IsRescaleYDefined) { Rescale = new Bentley.Geometry.DPoint2d(Rescale.X, cadSection.RescaleY); }
			// The view and the design area.
			if (cadSection.IsViewNumberDefined) { ViewIndex = cadSection.ViewNumber - 1; }
			if (cadSection.IsViewNameDefined && !string.IsNullOrEmpty(cadSection.ViewName)) { ViewName = cadSection.ViewName; }
			if (cadSection.IsViewGroupNameDefined) { ViewGroupName = cadSection.ViewGroupName; }
			if (cadSection.IsDesignAreaModeDefined) { DesignAreaMode = cadSection.DesignAreaMode; }
			if (cadSection.IsAutoFenceAlignModeDefined) { AutoFenceAlignMode = cadSection.AutoFenceAlignMode; }
			// Colour, border, raster and pen table.
			if (cadSection.IsColorModeDefined) { ColorMode = cadSection.ColorMode; }
			if (cadSection.IsApplyColorModeToRasterDefined) { ApplyColorModeToRaster = cadSection.ApplyColorModeToRaster; }
			if (cadSection.IsBorderCommentDefined) { BorderComment = cadSection.BorderComment; }
			if (cadSection.IsRasterizedDefined) { IsRasterized = cadSection.Rasterized; }
			if (cadSection.IsRasterQualityDefined) { RasterQuality = cadSection.RasterQuality; }
			if (cadSection.IsRasterDPIDefined) { RasterDPI = cadSection.RasterDPI; }
			if (cadSection.IsRasterBrightnessDefined) { RasterBrightness = cadSection.RasterBrightness; }
			if (cadSection.IsRasterContrastDefined) { RasterContrast = cadSection.RasterContrast; }
			if (cadSection.IsUseViewBackgroundColorForRenderDefined) { UseViewBackgroundColorForRender = cadSection.UseViewBackgroundColorForRender; }
			if (cadSection.IsNoPenTableDefined && cadSection.NoPenTable) { PenTableFspec = null; }
			if (cadSection.IsPenTableFilePathDefined) { PenTableFspec = new FileSpec(cadSection.PenTableFilePath); }
			if (cadSection.IsNoDesignScriptDefined && cadSection.NoDesignScript) { DesignScriptFspec = null; }
			if (cadSection.IsDesignScriptFilePathDefined) { DesignScriptFspec = new FileSpec(cadSection.DesignScriptFilePath); }
			if (cadSection.IsNoLevelOverridesDefined && cadSection.NoLevelOverrides) { LevelOverrides = null; }
			if (cadSection.IsLevelOverridesDefined) { LevelOverrides = cadSection.LevelOverrides; }
			if (cadSection.IsNoReferenceOverridesDefined && cadSection.NoReferenceOverrides) { ReferenceOverrides = null; }
			if (cadSection.IsReferenceOverridesDefined) { ReferenceOverrides = cadSection.ReferenceOverrides; }
			if (cadSection.IsNoUserWorkspaceDefined && cadSection.NoUserWorkspace) { UserWorkspace = null; }
			if (cadSection.IsUserWorkspaceDefined) { UserWorkspace = cadSection.UserWorkspace; }
			if (cadSection.IsNoProjectWorkspaceDefined && cadSection.NoProjectWorkspace) { ProjectWorkspace = null; }
			if (cadSection.IsProjectWorkspaceDefined) { ProjectWorkspace = cadSection.ProjectWorkspace; }
			// The print flags.
			if (cadSection.IsPrintTo3DDefined) { IsPrintTo3D = cadSection.PrintTo3D; }
			if (cadSection.IsPrintBorderDefined) { PrintBorder = cadSection.PrintBorder; }
			if (cadSection.IsPrintBrokenAssociationSymbologyDefined) { PrintBrokenAssociationSymbology = cadSection.PrintBrokenAssociationSymbology; }
			if (cadSection.IsPrintConstructionsDefined) { PrintConstructions = cadSection.PrintConstructions; }
			if (cadSection.IsPrintCustomLineStylesDefined) { PrintCustomLineStyles = cadSection.PrintCustomLineStyles; }
			if (cadSection.IsPrintDimensionsDefined) { PrintDimensions = cadSection.PrintDimensions; }
			if (cadSection.IsPrintDisplaySetDefined) { PrintDisplaySet = cadSection.PrintDisplaySet; }
			if (cadSection.IsPrintEnterDataFieldsDefined) { PrintEnterDataFields = cadSection.PrintEnterDataFields; }
			if (cadSection.IsPrintFastCellsDefined) { PrintFastCells = cadSection.PrintFastCells; }
			if (cadSection.IsPrintFastCurvesDefined) { PrintFastCurves = cadSection.PrintFastCurves; }
			if (cadSection.IsPrintFenceBoundaryDefined) { PrintFenceBoundary = cadSection.PrintFenceBoundary; }
			if (cadSection.IsPrintFillDefined) { PrintFill = cadSection.PrintFill; }
			if (cadSection.IsPrintClipBackDefined) { PrintClipBack = cadSection.PrintClipBack; }
			if (cadSection.IsPrintClipFrontDefined) { PrintClipFront = cadSection.PrintClipFront; }
			if (cadSection.IsPrintClipVolumeDefined) { PrintClipVolume = cadSection.PrintClipVolume; }
			if (cadSection.IsPrintLevelSymbologyDefined) { PrintLevelSymbology = cadSection.PrintLevelSymbology; }
			if (cadSection.IsPrintLineWeightsDefined) { PrintLineWeights = cadSection.PrintLineWeights; }
			if (cadSection.IsPrintPatternsDefined) { PrintPatterns = cadSection.PrintPatterns; }
			if (cadSection.IsPrintPointsDefined) { PrintPoints = cadSection.PrintPoints; }
			if (cadSection.IsPrintRasterDefined) { PrintRaster = cadSection.PrintRaster; }
			if (cadSection.IsPrintRasterAsGrayscaleDefined) { PrintRasterAsGrayscale = cadSection.PrintRasterAsGrayscale; }
			if (cadSection.IsPrintBinaryRasterAsIsDefined) { PrintBinaryRasterAsIs = cadSection.PrintBinaryRasterAsIs; }
			if (cadSection.IsPrintTextDefined) { PrintText = cadSection.PrintText; }
			if (cadSection.IsPrintTextNodesDefined) { PrintTextNodes = cadSection.PrintTextNodes; }
			if (cadSection.IsPrintTagsDefined) { PrintTags = cadSection.PrintTags; }
			if (cadSection.IsPrintTransparencyDefined) { PrintTransparency = cadSection.PrintTransparency; }
			IsModified = true;
			return true;
		}

		/// <summary>
		/// Reloads the source file's design state; the model printed is kept when the file still has it.
		/// </summary>
		public override void UpdateFromSource(UpdateFromSourceParams updateParams) {
			if (null == m_sourceFspec || !LoadDesignFile(InternalPrintSet, m_sourceFspec)) {
				return;
			}
			m_dgnState = CaptureDgnState(DgnStateStoreInactiveData, GetSourceModels());
			if (!m_dgnState.ModelNames.Contains(MasterModelName ?? string.Empty)) {
				MasterModelName = m_dgnState.MasterModelName;
			}
		}

		public override void UpdatePostPrinterChange(string propertyName, bool preserveLayout) {
			PostPrintDescInitialize();
		}

		public override bool ReassignPrintSet(IPrintSet printSet) {
			m_printSet = (IInternalPrintSet)printSet;
			return ResolveHostFileSpecs();
		}

		public override bool ResolveHostFileSpecs() {
			return FindSourceHfs(m_sourceFspec);
		}

		public override void Close() {
			if (null != m_form) {
				m_form.Close();
				m_form = null;
			}
			if (m_ownsNativePrintDesc && null != m_printDesc) {
				PrintDescription.Free(m_printDesc);
			}
			m_printDesc = null;
		}

		public override IPrintSetItem Copy(bool generateUniqueKey) {
			CadPrintDefinition copy = (CadPrintDefinition)base.Copy(generateUniqueKey);
			if (null == copy) {
				return null;
			}
			copy.m_printDesc = (PrintDescription*)mdlPrintDesc_allocatePrintDescription();
			copy.m_ownsNativePrintDesc = true;
			if (null != m_printDesc) {
				PrintDescription.Copy(copy.m_printDesc, m_printDesc);
			}
			copy.m_form = copy.CreateCurrentFormFromPrintDescription();
			copy.m_dgnState = m_dgnState;
			copy.m_properties = new Dictionary<string, object>(m_properties);
			return copy;
		}

		public override object GetPropertyValue(string accessString) {
			object propertyValue = base.GetPropertyValue(accessString);
			if (null != propertyValue) {
				return propertyValue;
			}
			if ("PenTableFspec" == accessString) {
				return m_penTableFspec;
			}
			if ("DesignScriptFspec" == accessString) {
				return m_designScriptFspec;
			}
			if ("DgnStateInactiveData" == accessString) {
				return m_dgnStateStoreInactiveData;
			}
			if ("DgnState" == accessString) {
				return null == m_dgnState ? null : m_dgnState.Serialize(MasterModelName);
			}
			// These are written as the definition reads them: an enum as its number, a value not set as its default.
			switch (accessString) {
				case "Units": return (int)Units;
				case "ColorMode": return (int)ColorMode;
				case "Orientation": return (int)Orientation;
				case "ViewIndex": return ViewIndex;
				case "ScaleMU": return ScaleMU;
				case "ScalePU": return ScalePU;
				case "RasterQuality": return RasterQuality;
				case "RasterBrightness": return RasterBrightness;
				case "RasterContrast": return RasterContrast;
			}
			m_properties.TryGetValue(accessString, out propertyValue);
			return propertyValue;
		}

		public override bool SetPropertyValue(string accessString, object propertyValue) {
			if (base.SetPropertyValue(accessString, propertyValue)) {
				return true;
			}
			if ("PenTableFspec" == accessString) {
				PenTableFspec = propertyValue as FileSpec;
			}
			else if ("DesignScriptFspec" == accessString) {
				DesignScriptFspec = propertyValue as FileSpec;
			}
			else if ("DgnStateInactiveData" == accessString) {
				m_dgnStateStoreInactiveData = Convert.ToBoolean(propertyValue, CultureInfo.InvariantCulture);
			}
			else if ("DgnState" == accessString) {
				byte[] stored = propertyValue as byte[];
				m_dgnState = null == stored ? null : (DgnState)new BinaryFormatter().Deserialize(new MemoryStream(stored));
				if (null != m_dgnState) {
					MasterModelName = m_dgnState.MasterModelName;
				}
			}
			else if (Array.IndexOf(s_descriptionProperties, accessString) >= 0) {
				// Raises the change event itself.
				SetDescriptionValue(accessString, propertyValue);
				return true;
			}
			else {
				return false;
			}
			InvokePropertyValueChangedEvent(accessString);
			return true;
		}

		#endregion

		/// <summary>
		/// The design state of the active design file, serialized for a caller in another process.
		/// </summary>
		public static byte[] GetSerializedDgnStateFromActiveDgn(DesignStateOptions dgnStateOptions) {
			DgnState state = CaptureDgnState(dgnStateOptions.InactiveData, ModelReference.Models);
			if (!dgnStateOptions.Levels && !dgnStateOptions.FullLevels) {
				state.LevelNames.Clear();
			}
			if (!dgnStateOptions.References) {
				state.ReferenceNames.Clear();
			}
			if (!dgnStateOptions.NamedViews) {
				state.ViewNames.Clear();
			}
			return state.Serialize(state.MasterModelName);
		}

		/// <summary>
		/// Reads the design state of a design file from its models: the master is the model it opens on; the
		/// other models count only when inactive data is kept. A file without models (one the host has not
		/// opened) is an empty design on its default model.
		/// </summary>
		private static DgnState CaptureDgnState(bool storeInactiveData, IList<ModelReference> models) {
			DgnState state = new DgnState();
			ModelReference active = GetMasterModel(models);
			state.MasterModelName = null == active ? "Default" : active.Name;
			state.HasInactiveData = storeInactiveData;
			foreach (ModelReference model in models) {
				if (model.Parent != null || (!storeInactiveData && model != active)) {
					continue;
				}
				state.ModelNames.Add(model.Name);
				state.ModelTypes.Add(model.ModelType);
			}
			if (null == active) {
				return state;
			}
			foreach (Level level in active.Levels) {
				state.LevelNames.Add(level.DisplayName);
			}
			foreach (ModelReference reference in active.References) {
				state.ReferenceNames.Add(reference.Name);
			}
			return state;
		}

		/// <summary>The model a design file's models open on: the session's active model when it is one of them, else their first.</summary>
		private static ModelReference GetMasterModel(IList<ModelReference> models) {
			return models.Contains(ModelReference.Active) ? ModelReference.Active : models.Count > 0 ? models[0] : null;
		}

		/// <summary>The models of the definition's source file, as the host session holds them.</summary>
		private IList<ModelReference> GetSourceModels() {
			return null == m_sourceFspec || string.IsNullOrEmpty(m_sourceFspec.Hfs) ? new ModelReference[0] : HostSession.GetModels(m_sourceFspec.Hfs);
		}

		/// <summary>The source file's model the definition prints, else the model the file opens on; null for none.</summary>
		private ModelReference GetPrintAreaModel() {
			IList<ModelReference> models = GetSourceModels();
			foreach (ModelReference candidate in models) {
				if (candidate.Name == MasterModelName) {
					return candidate;
				}
			}
			return GetMasterModel(models);
		}

		private DgnModelType[] GetDgnStateMasterModelTypes() {
			if (null == m_dgnState) {
				return new DgnModelType[0];
			}
			List<DgnModelType> types = new List<DgnModelType>();
			for (int i = 0; i < m_dgnState.ModelNames.Count; i++) {
				if (m_dgnState.ModelNames[i] == MasterModelName) {
					types.Add(m_dgnState.ModelTypes[i]);
				}
			}
			return types.ToArray();
		}

		public string[] GetDgnStateViewNames() {
			return null == m_dgnState ? null : m_dgnState.ViewNames.ToArray();
		}

		/// <summary>The points of all the model's elements.</summary>
		private static Bentley.Geometry.DPoint3d[] GetElementPoints(ModelReference model) {
			List<Bentley.Geometry.DPoint3d> points = new List<Bentley.Geometry.DPoint3d>();
			foreach (Bentley.Internal.MicroStation.Elements.Element element in model.Elements) {
				points.AddRange(element.Points);
			}
			return points.ToArray();
		}

		/// <summary>
		/// Scans the master model of the active design for the area modes that need element ranges:
		/// the range of all its elements.
		/// </summary>
		private AutoAreaResult[] AutoAreaScanActiveDgn(AutoAreaParams autoAreaParams) {
			ModelReference active = ModelReference.Active;
			if (!autoAreaParams.ScanMasterModel || active.Elements.Count == 0) {
				return new AutoAreaResult[0];
			}
			Bentley.Geometry.DPoint3d[] points = GetElementPoints(active);
			if (points.Length == 0) {
				return new AutoAreaResult[0];
			}
			Bentley.Geometry.DRange3d range = Bentley.Geometry.DRange3d.FromPoints(points);
			AutoAreaResult result = new AutoAreaResult();
			result.Type = AutoAreaResultType.Range;
			result.Points = new Bentley.Geometry.DPoint3d[] { range.Low, range.High };
			return new AutoAreaResult[] { result };
		}

		/// <summary>
		/// A copy of the print set printer's form the description names, with its sizes; a form the printer does not
		/// have is known by its name only.
		/// </summary>
		private PrinterForm CreateCurrentFormFromPrintDescription() {
			string formName = GetDescriptionValue("FormName");
			IPrinter printer = GetPrintSetPrinter();
			if (null != printer) {
				foreach (IPrinterForm form in printer.Forms) {
					if (form.Name == formName && form is PrinterForm) {
						return new PrinterForm((PrinterForm)form);
					}
				}
			}
			return new PrinterForm(string.IsNullOrEmpty(formName) ? "Default" : formName);
		}

		/// <summary>The print set's printer once set and printer are initialized; else null.</summary>
		private IPrinter GetPrintSetPrinter() {
			try {
				IPrinter printer = null == PrintSet ? null : PrintSet.Printer;
				return null != printer && printer.IsInitialized ? printer : null;
			} catch (Bentley.Exceptions.ObjectNotInitializedException) {
				return null;
			}
		}

		/// <summary>The print set printer's form marked default, else its first; null without a printer.</summary>
		private IPrinterForm GetPrinterDefaultForm() {
			IPrinter printer = GetPrintSetPrinter();
			if (null == printer) {
				return null;
			}
			IPrinterForm first = null;
			foreach (IPrinterForm form in printer.Forms) {
				if (form is PrinterForm && ((PrinterForm)form).IsDefault) {
					return form;
				}
				first = first ?? form;
			}
			return first;
		}

		/// <summary>
		/// The size of the print area in master units: the fit range of the printed model's elements in the source
		/// file (zero without elements).
		/// </summary>
		private Bentley.Geometry.DPoint2d GetPrintAreaSize() {
			ModelReference model = GetPrintAreaModel();
			Bentley.Geometry.DPoint3d[] points = null == model ? new Bentley.Geometry.DPoint3d[0] : GetElementPoints(model);
			if (points.Length == 0) {
				return new Bentley.Geometry.DPoint2d(0, 0);
			}
			Bentley.Geometry.DRange3d range = Bentley.Geometry.DRange3d.FromPoints(points);
			double uors = model.UORsPerMasterUnit > 0 ? model.UORsPerMasterUnit : 1.0;
			return new Bentley.Geometry.DPoint2d((range.High.X - range.Low.X) / uors, (range.High.Y - range.Low.Y) / uors);
		}

		private void SetSchemaVersion() {
			m_currentSchemaMajorVersion = s_schemaMajorVersion081109;
			m_currentSchemaMinorVersion = s_schemaMinorVersion081109;
		}

		private static IntPtr GetActiveFileRefList() {
			return ModelReference.CreateModelRefList(new List<ModelReference>(ModelReference.Models));
		}

		/// <summary>
		/// The document of the first model of a model list: the design file the host has open.
		/// </summary>
		private static void* GetDocumentFromFileRefList(IntPtr fileRefList) {
			return ModelReference.Active.MSDgnFileIntPtr.ToPointer();
		}
	}
}
