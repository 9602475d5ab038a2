using System;
using System.Collections.Generic;
using Bentley.Geometry;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
	/// <summary>
	/// The print settings of a CAD definition that the print organizer edits: each is kept as a value of the
	/// print description; the fence, the overrides and the design state lists are kept with the definition.
	/// </summary>
	public unsafe sealed partial class CadPrintDefinition
	{
		public bool ApplyColorModeToRaster {
			get { return GetDescriptionBool("ApplyColorModeToRaster"); }
			set { SetDescriptionValue("ApplyColorModeToRaster", value); }
		}

		public bool DgnStateStoreColorTable {
			get { return GetDescriptionBool("DgnStateStoreColorTable"); }
			set { SetDescriptionValue("DgnStateStoreColorTable", value); }
		}

		public bool DgnStateStoreFullLevels {
			get { return GetDescriptionBool("DgnStateStoreFullLevels"); }
			set { SetDescriptionValue("DgnStateStoreFullLevels", value); }
		}

		public bool DgnStateStoreLevels {
			get { return GetDescriptionBool("DgnStateStoreLevels"); }
			set { SetDescriptionValue("DgnStateStoreLevels", value); }
		}

		public bool DgnStateStoreNamedViews {
			get { return GetDescriptionBool("DgnStateStoreNamedViews"); }
			set { SetDescriptionValue("DgnStateStoreNamedViews", value); }
		}

		public bool DgnStateStoreRasterReferences {
			get { return GetDescriptionBool("DgnStateStoreRasterReferences"); }
			set { SetDescriptionValue("DgnStateStoreRasterReferences", value); }
		}

		public bool DgnStateStoreReferences {
			get { return GetDescriptionBool("DgnStateStoreReferences"); }
			set { SetDescriptionValue("DgnStateStoreReferences", value); }
		}

		public bool IsAutoCenter {
			get { return GetDescriptionBool("IsAutoCenter"); }
			set { SetDescriptionValue("IsAutoCenter", value); }
		}

		public bool IsFullSheet {
			get { return GetDescriptionBool("IsFullSheet"); }
			set { SetDescriptionValue("IsFullSheet", value); }
		}

		public bool IsMirrorAboutX {
			get { return GetDescriptionBool("IsMirrorAboutX"); }
			set { SetDescriptionValue("IsMirrorAboutX", value); }
		}

		public bool IsMirrorAboutY {
			get { return GetDescriptionBool("IsMirrorAboutY"); }
			set { SetDescriptionValue("IsMirrorAboutY", value); }
		}

		public bool IsPrintTo3D {
			get { return GetDescriptionBool("IsPrintTo3D"); }
			set { SetDescriptionValue("IsPrintTo3D", value); }
		}

		public bool IsRasterized {
			get { return GetDescriptionBool("IsRasterized"); }
			set { SetDescriptionValue("IsRasterized", value); }
		}

		public bool PrintBinaryRasterAsIs {
			get { return GetDescriptionBool("PrintBinaryRasterAsIs"); }
			set { SetDescriptionValue("PrintBinaryRasterAsIs", value); }
		}

		public bool PrintBorder {
			get { return GetDescriptionBool("PrintBorder"); }
			set { SetDescriptionValue("PrintBorder", value); }
		}

		public bool PrintBrokenAssociationSymbology {
			get { return GetDescriptionBool("PrintBrokenAssociationSymbology"); }
			set { SetDescriptionValue("PrintBrokenAssociationSymbology", value); }
		}

		public bool PrintClipBack {
			get { return GetDescriptionBool("PrintClipBack"); }
			set { SetDescriptionValue("PrintClipBack", value); }
		}

		public bool PrintClipFront {
			get { return GetDescriptionBool("PrintClipFront"); }
			set { SetDescriptionValue("PrintClipFront", value); }
		}

		public bool PrintClipVolume {
			get { return GetDescriptionBool("PrintClipVolume"); }
			set { SetDescriptionValue("PrintClipVolume", value); }
		}

		public bool PrintConstructions {
			get { return GetDescriptionBool("PrintConstructions"); }
			set { SetDescriptionValue("PrintConstructions", value); }
		}

		public bool PrintCustomLineStyles {
			get { return GetDescriptionBool("PrintCustomLineStyles"); }
			set { SetDescriptionValue("PrintCustomLineStyles", value); }
		}

		public bool PrintDimensions {
			get { return GetDescriptionBool("PrintDimensions"); }
			set { SetDescriptionValue("PrintDimensions", value); }
		}

		public bool PrintDisplaySet {
			get { return GetDescriptionBool("PrintDisplaySet"); }
			set { SetDescriptionValue("PrintDisplaySet", value); }
		}

		public bool PrintEnterDataFields {
			get { return GetDescriptionBool("PrintEnterDataFields"); }
			set { SetDescriptionValue("PrintEnterDataFields", value); }
		}

		public bool PrintFastCells {
			get { return GetDescriptionBool("PrintFastCells"); }
			set { SetDescriptionValue("PrintFastCells", value); }
		}

		public bool PrintFastCurves {
			get { return GetDescriptionBool("PrintFastCurves"); }
			set { SetDescriptionValue("PrintFastCurves", value); }
		}

		public bool PrintFenceBoundary {
			get { return GetDescriptionBool("PrintFenceBoundary"); }
			set { SetDescriptionValue("PrintFenceBoundary", value); }
		}

		public bool PrintFill {
			get { return GetDescriptionBool("PrintFill"); }
			set { SetDescriptionValue("PrintFill", value); }
		}

		public bool PrintLevelSymbology {
			get { return GetDescriptionBool("PrintLevelSymbology"); }
			set { SetDescriptionValue("PrintLevelSymbology", value); }
		}

		public bool PrintLineWeights {
			get { return GetDescriptionBool("PrintLineWeights"); }
			set { SetDescriptionValue("PrintLineWeights", value); }
		}

		public bool PrintPatterns {
			get { return GetDescriptionBool("PrintPatterns"); }
			set { SetDescriptionValue("PrintPatterns", value); }
		}

		public bool PrintPoints {
			get { return GetDescriptionBool("PrintPoints"); }
			set { SetDescriptionValue("PrintPoints", value); }
		}

		public bool PrintRaster {
			get { return GetDescriptionBool("PrintRaster"); }
			set { SetDescriptionValue("PrintRaster", value); }
		}

		public bool PrintRasterAsGrayscale {
			get { return GetDescriptionBool("PrintRasterAsGrayscale"); }
			set { SetDescriptionValue("PrintRasterAsGrayscale", value); }
		}

		public bool PrintTags {
			get { return GetDescriptionBool("PrintTags"); }
			set { SetDescriptionValue("PrintTags", value); }
		}

		public bool PrintText {
			get { return GetDescriptionBool("PrintText"); }
			set { SetDescriptionValue("PrintText", value); }
		}

		public bool PrintTextNodes {
			get { return GetDescriptionBool("PrintTextNodes"); }
			set { SetDescriptionValue("PrintTextNodes", value); }
		}

		public bool PrintTransparency {
			get { return GetDescriptionBool("PrintTransparency"); }
			set { SetDescriptionValue("PrintTransparency", value); }
		}

		public bool UseViewBackgroundColorForRender {
			get { return GetDescriptionBool("UseViewBackgroundColorForRender"); }
			set { SetDescriptionValue("UseViewBackgroundColorForRender", value); }
		}

		public string BorderComment {
			get { return GetDescriptionValue("BorderComment"); }
			set { SetDescriptionValue("BorderComment", value); }
		}

		public string PaperSource {
			get { return GetDescriptionValue("PaperSource"); }
			set { SetDescriptionValue("PaperSource", value); }
		}

		public string ProjectWorkspace {
			get { return GetDescriptionValue("ProjectWorkspace"); }
			set { SetDescriptionValue("ProjectWorkspace", value); }
		}

		public string UserWorkspace {
			get { return GetDescriptionValue("UserWorkspace"); }
			set { SetDescriptionValue("UserWorkspace", value); }
		}

		public double OriginX {
			get { return GetDescriptionDouble("OriginX", 0.0); }
			set { SetDescriptionValue("OriginX", value); }
		}

		public double OriginY {
			get { return GetDescriptionDouble("OriginY", 0.0); }
			set { SetDescriptionValue("OriginY", value); }
		}

		public double SizeX {
			get { return GetDescriptionDouble("SizeX", 0.0); }
			set { SetDescriptionValue("SizeX", value); }
		}

		public double SizeY {
			get { return GetDescriptionDouble("SizeY", 0.0); }
			set { SetDescriptionValue("SizeY", value); }
		}

		public double Rotation {
			get { return GetDescriptionDouble("Rotation", 0.0); }
			set { SetDescriptionValue("Rotation", value); }
		}

		/// <summary>Brightness and contrast run from 0 to 100; unset, they are the neutral 50.</summary>
		public double RasterBrightness {
			get { return GetDescriptionDouble("RasterBrightness", 50.0); }
			set { SetDescriptionValue("RasterBrightness", value); }
		}

		public double RasterContrast {
			get { return GetDescriptionDouble("RasterContrast", 50.0); }
			set { SetDescriptionValue("RasterContrast", value); }
		}

		/// <summary>Unset, the quality factor's share of the printer configuration's default resolution, 300 dots per inch.</summary>
		public double RasterDPI {
			get { return GetDescriptionDouble("RasterDPI", 300.0 * RasterQuality / 100.0); }
			set { SetDescriptionValue("RasterDPI", value); }
		}

		/// <summary>The quality factor, a percentage of the printer's resolution: unset, all of it.</summary>
		public double RasterQuality {
			get { return GetDescriptionDouble("RasterQuality", 100.0); }
			set { SetDescriptionValue("RasterQuality", value); }
		}

		public AutoAlignMode AutoFenceAlignMode {
			get { return GetDescriptionEnum("AutoFenceAlignMode", AutoAlignMode.None); }
			set { SetDescriptionValue("AutoFenceAlignMode", value.ToString()); }
		}

		public ColorMode ColorMode {
			get { return GetDescriptionEnum("ColorMode", ColorMode.Color); }
			set { SetDescriptionValue("ColorMode", value.ToString()); }
		}

		public DesignAreaMode DesignAreaMode {
			get { return GetDescriptionEnum("DesignAreaMode", DesignAreaMode.View); }
			set { SetDescriptionValue("DesignAreaMode", value.ToString()); }
		}

		public Orientation Orientation {
			get { return GetDescriptionEnum("Orientation", Orientation.Portrait); }
			set { SetDescriptionValue("Orientation", value.ToString()); }
		}

		public int ViewIndex {
			get {
				string value = GetDescriptionValue("ViewIndex");
				return null == value ? -1 : Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
			}
			set { SetDescriptionValue("ViewIndex", value); }
		}

		/// <summary>Color mode is fixed when the printer prints no color.</summary>
		public bool IsColorModeDisabled {
			get { return null != PrintSet && null != PrintSet.Printer && !PrintSet.Printer.SupportsColor; }
		}

		/// <summary>A fence boundary is printed only when the fence is the design area.</summary>
		public bool IsPrintFenceBoundaryDisabled {
			get { return DesignAreaMode.Fence != DesignAreaMode; }
		}

		/// <summary>Printing to 3D needs a 3D master model.</summary>
		public bool IsPrintTo3DDisabled {
			get { return !IsMasterModel3d; }
		}

		/// <summary>A rendered print is always rasterized.</summary>
		public bool IsRasterizedDisabled {
			get { return IsRendered; }
		}

		public bool IsFenceDefined {
			get { return GetFencePoints().Length > 2; }
		}

		/// <summary>True when the master model is a sheet model of the design state.</summary>
		public bool IsSheetDefined {
			get { return Array.IndexOf(GetDgnStateMasterModelTypes(), DgnModelType.Sheet) >= 0; }
		}

		public bool IsMasterModel3d {
			get { return GetDescriptionBool("IsMasterModel3d"); }
		}

		public bool IsRendered {
			get { return GetDescriptionBool("IsRendered"); }
		}

		/// <summary>The rotation (radians) is a multiple of a quarter turn.</summary>
		public bool IsPrintRotationOrthogonal {
			get { return Math.Abs(Math.IEEERemainder(Rotation, Math.PI / 2)) < 1.0e-9; }
		}

		/// <summary>The rotation is a quarter or three quarter turn.</summary>
		public bool IsPrintRotation90or270 {
			get { return IsPrintRotationOrthogonal && 1 == Math.Abs((int)Math.Round(Rotation / (Math.PI / 2))) % 2; }
		}

		public DPoint2d FormPrintableOffset {
			get { return null == PrinterForm ? new DPoint2d(0, 0) : PrinterForm.GetPrintableOffset(Units); }
		}

		public DPoint2d FormPrintableSize {
			get { return null == PrinterForm ? new DPoint2d(0, 0) : PrinterForm.GetPrintableSize(Units); }
		}

		public DPoint3d MasterModelGlobalOrigin {
			get { return new DPoint3d(GetDescriptionDouble("GlobalOriginX", 0.0), GetDescriptionDouble("GlobalOriginY", 0.0), GetDescriptionDouble("GlobalOriginZ", 0.0)); }
		}

		public double MasterModelSubUnitsPerMasterUnit {
			get { return GetDescriptionDouble("SubUnitsPerMasterUnit", 1.0); }
		}

		public double MasterModelUorsPerSubUnit {
			get { return GetDescriptionDouble("UorsPerSubUnit", 1.0); }
		}

		public DPoint2d Rescale {
			get { return new DPoint2d(GetDescriptionDouble("RescaleX", 1.0), GetDescriptionDouble("RescaleY", 1.0)); }
			set {
				SetDescriptionValue("RescaleX", value.X);
				SetDescriptionValue("RescaleY", value.Y);
			}
		}

		/// <summary>
		/// The print fills the printable area of the form, keeping the proportions of the print area, at the scale
		/// that maps the print area onto the print's size (one master unit to that many paper units).
		/// </summary>
		public void Maximize() {
			DPoint2d offset = FormPrintableOffset;
			DPoint2d size = FormPrintableSize;
			DPoint2d area = GetPrintAreaSize();
			if (area.X > 0 && area.Y > 0 && size.X > 0 && size.Y > 0) {
				double paperPerMaster = Math.Min(size.X / area.X, size.Y / area.Y);
				size = new DPoint2d(area.X * paperPerMaster, area.Y * paperPerMaster);
				SetScale(1.0, paperPerMaster);
			}
			SetDescriptionValue("OriginX", offset.X);
			SetDescriptionValue("OriginY", offset.Y);
			SetDescriptionValue("SizeX", size.X);
			SetDescriptionValue("SizeY", size.Y);
			IsModified = true;
		}

		public IList<LevelOverrideInfo> LevelOverrides {
			get { return GetKept<IList<LevelOverrideInfo>>("LevelOverrides") ?? new List<LevelOverrideInfo>(); }
			set { m_properties["LevelOverrides"] = null == value ? null : new List<LevelOverrideInfo>(value); IsModified = true; }
		}

		public IList<ReferenceOverrideInfo> ReferenceOverrides {
			get { return GetKept<IList<ReferenceOverrideInfo>>("ReferenceOverrides") ?? new List<ReferenceOverrideInfo>(); }
			set { m_properties["ReferenceOverrides"] = null == value ? null : new List<ReferenceOverrideInfo>(value); IsModified = true; }
		}

		/// <summary>The models of the design state that can be printed (all its models).</summary>
		public string[] GetDgnStateMasterModelNames() {
			return null == m_dgnState ? new string[0] : m_dgnState.ModelNames.ToArray();
		}

		/// <summary>Which of the eight numbered views can be printed: all of them once the design state is known.</summary>
		public bool[] GetDgnStateValidViewIndices() {
			bool[] valid = new bool[8];
			for (int i = 0; i < valid.Length; i++) {
				valid[i] = null != m_dgnState;
			}
			return valid;
		}

		/// <summary>The design state keeps no view groups.</summary>
		public string[] GetDgnStateViewGroupNames() {
			return new string[0];
		}

		public DPoint3d[] GetFencePoints() {
			return GetKept<DPoint3d[]>("FencePoints") ?? new DPoint3d[0];
		}

		/// <summary>Takes the points as the fence (at least three) and makes the fence the design area.</summary>
		public bool SetFencePoints(DPoint3d[] points) {
			if (null == points || points.Length < 3) {
				return false;
			}
			m_properties["FencePoints"] = (DPoint3d[])points.Clone();
			DesignAreaMode = DesignAreaMode.Fence;
			IsModified = true;
			return true;
		}

		/// <summary>The fence from the first area an auto-area scan of the active design finds.</summary>
		public bool SetFenceFromAutoArea(SettingsAutoArea settings) {
			if (null == settings) {
				return false;
			}
			AutoAreaParams autoAreaParams = new AutoAreaParams();
			autoAreaParams.Mode = settings.Mode;
			autoAreaParams.ScanMasterModel = settings.SearchMasterModel;
			autoAreaParams.ScanReferences = settings.SearchReferences;
			autoAreaParams.MaxResults = 1;
			AutoAreaResult[] results = AutoAreaScan(autoAreaParams);
			if (null == results) {
				return false;
			}
			foreach (AutoAreaResult result in results) {
				if (null != result.Points && SetFencePoints(result.Points)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>The fence from the fit range of the definition's model in its source file.</summary>
		public bool SetFenceFromFitRange(bool fitAll) {
			return SetFencePoints(GetFenceFromFitRange(GetPrintAreaModel()));
		}

		/// <summary>The print area on the form: the corners of the origin and size.</summary>
		public ICollection<DPoint2d> GetPrintPolygon() {
			DPoint2d origin = Origin;
			DPoint2d size = Size;
			return new DPoint2d[] {
				new DPoint2d(origin.X, origin.Y), new DPoint2d(origin.X + size.X, origin.Y),
				new DPoint2d(origin.X + size.X, origin.Y + size.Y), new DPoint2d(origin.X, origin.Y + size.Y) };
		}

		private T GetKept<T>(string name) where T : class {
			object value;
			return m_properties.TryGetValue(name, out value) ? value as T : null;
		}
	}
}
