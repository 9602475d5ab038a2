/*
 * Exposes the program's localizable text as static string properties. Each property resolves one
 * fixed key through a single ResourceManager that is built on first use. The manager reads the
 * resources named PrintOrganizer.LocalizableStrings from the assembly that holds this class. Every
 * lookup passes the shared Culture value, so setting Culture once changes what all later reads
 * return. The properties keep no copy of the text: each access is a fresh GetString call, and the
 * manager's own per-culture resource sets are the only cache. No call order is required, because
 * whichever property is read first builds the manager.
 */
namespace PrintOrganizer {
	/// <summary>
	/// Holds no instance state, and every member apart from the empty constructor is static, so the
	/// type only groups the lookups below and never needs to be instantiated.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class LocalizableStrings {
		
		/// <summary>
		/// Null until the ResourceManager property is first read. After that it holds the one
		/// manager that every property uses, so resource sets loaded for a culture are reused
		/// across all later lookups instead of being reloaded.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
		
		/// <summary>
		/// Null by default. GetString treats a null culture as the calling thread's
		/// CurrentUICulture, so until Culture is set, two threads with different UI cultures can
		/// read different text from the same property at the same moment.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		/// <summary>
		/// The attribute suppresses the CA1811 analysis rule for this empty constructor. No member
		/// below needs an instance, because every lookup goes through the static ResourceManager
		/// property.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal LocalizableStrings() {
		}
		
		/// <summary>
		/// The EditorBrowsable attribute hides this property from ordinary completion lists, but it
		/// stays callable. Code that needs a key with no matching property can pass that key to
		/// GetString on this manager directly.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				// ReferenceEquals tests only for the null reference and bypasses any overloaded
				// equality. The manager is therefore created on the first read and then returned
				// unchanged on every later read.
				if (object.ReferenceEquals(resourceMan, null)) {
					// The base name must match the namespace-qualified name of the embedded
					// resources. If it does not, construction still succeeds and the failure
					// appears later: the first GetString throws MissingManifestResourceException
					// because no neutral resource set can be found.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrintOrganizer.LocalizableStrings", typeof(LocalizableStrings).Assembly);
					// The manager is built into a local first and then stored, so the field moves
					// straight from null to a fully constructed manager.
					resourceMan = temp;
				}
				// From the second read onward, only this return runs, so every property shares the
				// same manager instance.
				return resourceMan;
			}
		}
		
		/// <summary>
		/// Static and shared, so a value set here applies to every later lookup in the process,
		/// from any thread, until it is set again. Setting null returns each lookup to the calling
		/// thread's CurrentUICulture.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				// Returns only what was last assigned, which is null unless something has set it.
				// It does not report the culture a lookup will actually use.
				return resourceCulture;
			}
			set {
				// Nothing is validated or refreshed here. Text that callers have already read and
				// stored keeps its old language, and only later property reads see the new
				// culture.
				resourceCulture = value;
			}
		}
		
		/// <summary>
		/// From here on every property follows one pattern: the key passed to GetString is the
		/// property name, spelled exactly. Lookup is case-sensitive, so renaming a property leaves
		/// its key unchanged, and a key absent from every resource set makes the property return
		/// null.
		/// </summary>
		internal static string ELEMTYPE_Arc {
			get {
				// GetString walks the culture fallback chain. With Culture set to fr-CA it tries
				// fr-CA, then fr, then the neutral resources in this assembly, and returns the
				// first value it finds, so a missing translation shows neutral text rather than
				// null.
				return ResourceManager.GetString("ELEMTYPE_Arc", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_BSpline {
			get {
				// Each access repeats the lookup. Reading this property, setting Culture to
				// another language and reading it again can return two different strings for the
				// same key.
				return ResourceManager.GetString("ELEMTYPE_BSpline", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_BSplineSurface {
			get {
				return ResourceManager.GetString("ELEMTYPE_BSplineSurface", resourceCulture);
			}
		}
		
		/// <summary>
		/// ELEMTYPE_Cell and ELEMTYPE_SharedCell are separate keys, and nothing here links them.
		/// Each needs its own entry in every resource file that should translate it.
		/// </summary>
		internal static string ELEMTYPE_Cell {
			get {
				return ResourceManager.GetString("ELEMTYPE_Cell", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_ComplexShape {
			get {
				return ResourceManager.GetString("ELEMTYPE_ComplexShape", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_ComplexString {
			get {
				return ResourceManager.GetString("ELEMTYPE_ComplexString", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Cone {
			get {
				return ResourceManager.GetString("ELEMTYPE_Cone", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Curve {
			get {
				return ResourceManager.GetString("ELEMTYPE_Curve", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Dimension {
			get {
				return ResourceManager.GetString("ELEMTYPE_Dimension", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Ellipse {
			get {
				return ResourceManager.GetString("ELEMTYPE_Ellipse", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Line {
			get {
				// GetString throws InvalidOperationException if the entry stored under this key is
				// not a string. A resource entry of another type therefore fails at the read and
				// does not return converted text.
				return ResourceManager.GetString("ELEMTYPE_Line", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_LineString {
			get {
				return ResourceManager.GetString("ELEMTYPE_LineString", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Mesh {
			get {
				return ResourceManager.GetString("ELEMTYPE_Mesh", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Multiline {
			get {
				return ResourceManager.GetString("ELEMTYPE_Multiline", resourceCulture);
			}
		}
		
		/// <summary>
		/// Adding an element-type string needs both parts: a resource entry under the key and a
		/// property passing that same key. A property without an entry compiles but returns null
		/// when read.
		/// </summary>
		internal static string ELEMTYPE_Raster {
			get {
				return ResourceManager.GetString("ELEMTYPE_Raster", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Shape {
			get {
				return ResourceManager.GetString("ELEMTYPE_Shape", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_SharedCell {
			get {
				return ResourceManager.GetString("ELEMTYPE_SharedCell", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Solid {
			get {
				return ResourceManager.GetString("ELEMTYPE_Solid", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Surface {
			get {
				return ResourceManager.GetString("ELEMTYPE_Surface", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Tag {
			get {
				return ResourceManager.GetString("ELEMTYPE_Tag", resourceCulture);
			}
		}
		
		internal static string ELEMTYPE_Text {
			get {
				return ResourceManager.GetString("ELEMTYPE_Text", resourceCulture);
			}
		}
		
		/// <summary>
		/// Last of the ELEMTYPE_ keys. These properties stay in alphabetical order by key, which is
		/// how the rest of the list is arranged.
		/// </summary>
		internal static string ELEMTYPE_TextNode {
			get {
				return ResourceManager.GetString("ELEMTYPE_TextNode", resourceCulture);
			}
		}
		
		/// <summary>
		/// FPDEFFILTER_, FPEXT_ and FPFILTER_ are parts of the key names only. The code gives them
		/// no meaning and applies no processing, so any structure inside the returned text is
		/// exactly what the resource entry holds.
		/// </summary>
		internal static string FPDEFFILTER_CadFile {
			get {
				return ResourceManager.GetString("FPDEFFILTER_CadFile", resourceCulture);
			}
		}
		
		/// <summary>
		/// Returned unchanged. If a caller joins this value with a file name and the key is
		/// missing, string concatenation treats the null as empty and yields the file name alone,
		/// without any error.
		/// </summary>
		internal static string FPEXT_DesignScriptFile {
			get {
				return ResourceManager.GetString("FPEXT_DesignScriptFile", resourceCulture);
			}
		}
		
		internal static string FPEXT_DgnFile {
			get {
				return ResourceManager.GetString("FPEXT_DgnFile", resourceCulture);
			}
		}
		
		internal static string FPEXT_DwgFile {
			get {
				return ResourceManager.GetString("FPEXT_DwgFile", resourceCulture);
			}
		}
		
		internal static string FPEXT_PdfFile {
			get {
				return ResourceManager.GetString("FPEXT_PdfFile", resourceCulture);
			}
		}
		
		internal static string FPEXT_PenTableFile {
			get {
				return ResourceManager.GetString("FPEXT_PenTableFile", resourceCulture);
			}
		}
		
		internal static string FPEXT_PrinterConfigFile {
			get {
				return ResourceManager.GetString("FPEXT_PrinterConfigFile", resourceCulture);
			}
		}
		
		internal static string FPEXT_XmlFile {
			get {
				return ResourceManager.GetString("FPEXT_XmlFile", resourceCulture);
			}
		}
		
		/// <summary>
		/// Each FPFILTER_ property is an independent lookup. Reading several of them and joining
		/// the results does one GetString call per property read, which repeats on every later
		/// read.
		/// </summary>
		internal static string FPFILTER_AddDocuments {
			get {
				return ResourceManager.GetString("FPFILTER_AddDocuments", resourceCulture);
			}
		}
		
		internal static string FPFILTER_AllFiles {
			get {
				return ResourceManager.GetString("FPFILTER_AllFiles", resourceCulture);
			}
		}
		
		internal static string FPFILTER_AllSupportedFiles {
			get {
				return ResourceManager.GetString("FPFILTER_AllSupportedFiles", resourceCulture);
			}
		}
		
		internal static string FPFILTER_CadFile {
			get {
				return ResourceManager.GetString("FPFILTER_CadFile", resourceCulture);
			}
		}
		
		/// <summary>
		/// Names ending in WF are keys separate from their counterparts without the suffix. Both
		/// properties exist side by side, and neither value is derived from the other here.
		/// </summary>
		internal static string FPFILTER_CadFileWF {
			get {
				return ResourceManager.GetString("FPFILTER_CadFileWF", resourceCulture);
			}
		}
		
		internal static string FPFILTER_DesignScriptFile {
			get {
				return ResourceManager.GetString("FPFILTER_DesignScriptFile", resourceCulture);
			}
		}
		
		internal static string FPFILTER_DesignScriptFileWF {
			get {
				return ResourceManager.GetString("FPFILTER_DesignScriptFileWF", resourceCulture);
			}
		}
		
		/// <summary>
		/// The Open and Save variants below are four distinct keys: DocumentSetFileOpen,
		/// DocumentSetFileOpenWF, DocumentSetFileSave and DocumentSetFileSaveWF. Changing one
		/// leaves the other three as they were.
		/// </summary>
		internal static string FPFILTER_DocumentSetFileOpen {
			get {
				return ResourceManager.GetString("FPFILTER_DocumentSetFileOpen", resourceCulture);
			}
		}
		
		internal static string FPFILTER_DocumentSetFileOpenWF {
			get {
				return ResourceManager.GetString("FPFILTER_DocumentSetFileOpenWF", resourceCulture);
			}
		}
		
		internal static string FPFILTER_DocumentSetFileSave {
			get {
				return ResourceManager.GetString("FPFILTER_DocumentSetFileSave", resourceCulture);
			}
		}
		
		internal static string FPFILTER_DocumentSetFileSaveWF {
			get {
				return ResourceManager.GetString("FPFILTER_DocumentSetFileSaveWF", resourceCulture);
			}
		}
		
		internal static string FPFILTER_PdfFile {
			get {
				return ResourceManager.GetString("FPFILTER_PdfFile", resourceCulture);
			}
		}
		
		internal static string FPFILTER_PdfFileWF {
			get {
				return ResourceManager.GetString("FPFILTER_PdfFileWF", resourceCulture);
			}
		}
		
		internal static string FPFILTER_PenTableFile {
			get {
				return ResourceManager.GetString("FPFILTER_PenTableFile", resourceCulture);
			}
		}
		
		internal static string FPFILTER_PenTableFileWF {
			get {
				return ResourceManager.GetString("FPFILTER_PenTableFileWF", resourceCulture);
			}
		}
		
		internal static string FPFILTER_PrinterConfigFile {
			get {
				return ResourceManager.GetString("FPFILTER_PrinterConfigFile", resourceCulture);
			}
		}
		
		internal static string FPFILTER_PrinterConfigFileWF {
			get {
				return ResourceManager.GetString("FPFILTER_PrinterConfigFileWF", resourceCulture);
			}
		}
		
		/// <summary>
		/// PropPub is used here only as part of the key name. The resource entry under exactly
		/// FPFILTER_PropPub supplies the text.
		/// </summary>
		internal static string FPFILTER_PropPub {
			get {
				return ResourceManager.GetString("FPFILTER_PropPub", resourceCulture);
			}
		}
		
		/// <summary>
		/// FPFILTER_XmlFileWF has no FPFILTER_XmlFile partner in this list. FPEXT_XmlFile is a
		/// different key, and the code ties the two together in no way.
		/// </summary>
		internal static string FPFILTER_XmlFileWF {
			get {
				return ResourceManager.GetString("FPFILTER_XmlFileWF", resourceCulture);
			}
		}
		
		/// <summary>
		/// The LABEL_ group starts here. Values are read raw, so a caller that passes one to
		/// string.Format depends on the placeholders in the resource entry, and a missing key makes
		/// that call throw ArgumentNullException for a null format.
		/// </summary>
		internal static string LABEL_AlignmentNone {
			get {
				return ResourceManager.GetString("LABEL_AlignmentNone", resourceCulture);
			}
		}
		
		internal static string LABEL_AlignmentX {
			get {
				return ResourceManager.GetString("LABEL_AlignmentX", resourceCulture);
			}
		}
		
		internal static string LABEL_AlignmentY {
			get {
				return ResourceManager.GetString("LABEL_AlignmentY", resourceCulture);
			}
		}
		
		internal static string LABEL_AllModels {
			get {
				return ResourceManager.GetString("LABEL_AllModels", resourceCulture);
			}
		}
		
		/// <summary>
		/// LABEL_AppName, LABEL_AppNamePropPub, LABEL_AppTitle and LABEL_AppTitleReadOnly are four
		/// separate lookups. Nothing here builds one from another, so each must be kept consistent
		/// in every resource file.
		/// </summary>
		internal static string LABEL_AppName {
			get {
				return ResourceManager.GetString("LABEL_AppName", resourceCulture);
			}
		}
		
		internal static string LABEL_AppNamePropPub {
			get {
				return ResourceManager.GetString("LABEL_AppNamePropPub", resourceCulture);
			}
		}
		
		internal static string LABEL_AppTitle {
			get {
				return ResourceManager.GetString("LABEL_AppTitle", resourceCulture);
			}
		}
		
		internal static string LABEL_AppTitleReadOnly {
			get {
				return ResourceManager.GetString("LABEL_AppTitleReadOnly", resourceCulture);
			}
		}
		
		internal static string LABEL_Browse {
			get {
				return ResourceManager.GetString("LABEL_Browse", resourceCulture);
			}
		}
		
		/// <summary>
		/// The Dgn and Dwg type labels sit next to the FPEXT_DgnFile and FPEXT_DwgFile keys in name
		/// only. The code holds no mapping between a label and an extension.
		/// </summary>
		internal static string LABEL_CadFileDgnType {
			get {
				return ResourceManager.GetString("LABEL_CadFileDgnType", resourceCulture);
			}
		}
		
		internal static string LABEL_CadFileDwgType {
			get {
				return ResourceManager.GetString("LABEL_CadFileDwgType", resourceCulture);
			}
		}
		
		/// <summary>
		/// The column-header keys run from here to LABEL_ColumnHeaderViewgroup. A caller that fills
		/// headers from them makes one lookup per header on each fill, and each lookup uses the
		/// Culture current at that moment.
		/// </summary>
		internal static string LABEL_ColumnHeaderColorTable {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderColorTable", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderDesignScript {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderDesignScript", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderFilename {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderFilename", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderFileReference {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderFileReference", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderFolder {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderFolder", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderLevel {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderLevel", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderMirror {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderMirror", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderModel {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderModel", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderName {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderName", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderOnOff {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderOnOff", resourceCulture);
			}
		}
		
		/// <summary>
		/// The OriginX and OriginY headers, and SizeX and SizeY further on, are separate pairs of
		/// keys. Matching X with Y text lies only in the resource entries.
		/// </summary>
		internal static string LABEL_ColumnHeaderOriginX {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderOriginX", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderOriginY {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderOriginY", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderPaperSize {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderPaperSize", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderPenTable {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderPenTable", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderPrintArea {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderPrintArea", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderProjectWorkspace {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderProjectWorkspace", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderRasterized {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderRasterized", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderRotation {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderRotation", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderScale {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderScale", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderSizeX {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderSizeX", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderSizeY {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderSizeY", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderUnits {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderUnits", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderUserWorkspace {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderUserWorkspace", resourceCulture);
			}
		}
		
		internal static string LABEL_ColumnHeaderView {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderView", resourceCulture);
			}
		}
		
		/// <summary>
		/// The key keeps the exact casing Viewgroup. Because lookup is case-sensitive, an entry
		/// spelled ViewGroup would not be found, and this property would return null.
		/// </summary>
		internal static string LABEL_ColumnHeaderViewgroup {
			get {
				return ResourceManager.GetString("LABEL_ColumnHeaderViewgroup", resourceCulture);
			}
		}
		
		internal static string LABEL_CreatePrintDefOptionsTitle {
			get {
				return ResourceManager.GetString("LABEL_CreatePrintDefOptionsTitle", resourceCulture);
			}
		}
		
		internal static string LABEL_CreateSettingsTitle {
			get {
				return ResourceManager.GetString("LABEL_CreateSettingsTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The LABEL_Default keys below are read the same way as display labels. If a caller uses
		/// one as a file or folder name, any characters that are invalid in paths come from the
		/// resource entry unchecked.
		/// </summary>
		internal static string LABEL_DefaultDocumentName {
			get {
				return ResourceManager.GetString("LABEL_DefaultDocumentName", resourceCulture);
			}
		}
		
		internal static string LABEL_DefaultFolderName {
			get {
				return ResourceManager.GetString("LABEL_DefaultFolderName", resourceCulture);
			}
		}
		
		internal static string LABEL_DefaultPrintSetBaseName {
			get {
				return ResourceManager.GetString("LABEL_DefaultPrintSetBaseName", resourceCulture);
			}
		}
		
		/// <summary>
		/// LABEL_DefaultPrintSetExt, LABEL_DefaultPropPubExt and LABEL_DefaultSettingsFileExt are
		/// separate keys from the FPEXT_ group above. Editing one extension entry leaves the others
		/// untouched.
		/// </summary>
		internal static string LABEL_DefaultPrintSetExt {
			get {
				return ResourceManager.GetString("LABEL_DefaultPrintSetExt", resourceCulture);
			}
		}
		
		internal static string LABEL_DefaultPrintStylesFileBaseName {
			get {
				return ResourceManager.GetString("LABEL_DefaultPrintStylesFileBaseName", resourceCulture);
			}
		}
		
		internal static string LABEL_DefaultPropPubExt {
			get {
				return ResourceManager.GetString("LABEL_DefaultPropPubExt", resourceCulture);
			}
		}
		
		internal static string LABEL_DefaultSettingsFileExt {
			get {
				return ResourceManager.GetString("LABEL_DefaultSettingsFileExt", resourceCulture);
			}
		}
		
		internal static string LABEL_DefinePrintStyles {
			get {
				return ResourceManager.GetString("LABEL_DefinePrintStyles", resourceCulture);
			}
		}
		
		internal static string LABEL_DesignModels {
			get {
				return ResourceManager.GetString("LABEL_DesignModels", resourceCulture);
			}
		}
		
		/// <summary>
		/// The LABEL_DialogTitle keys from here to LABEL_DialogTitleSelectPenTableFile each resolve
		/// on their own. A translation that covers only some of them leaves the rest on neutral
		/// text through fallback.
		/// </summary>
		internal static string LABEL_DialogTitleCreatePDF {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleCreatePDF", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleDefaultPrintDefNameExpression {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleDefaultPrintDefNameExpression", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleExportPrintStyle {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleExportPrintStyle", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleImportPrintStyle {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleImportPrintStyle", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleOpen {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleOpen", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleOpenPrintSetFile {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleOpenPrintSetFile", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleOutputFileNameExpression {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleOutputFileNameExpression", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleOutputFilenamesPreview {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleOutputFilenamesPreview", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitlePrint {
			get {
				return ResourceManager.GetString("LABEL_DialogTitlePrint", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitlePrintDefNamesPreview {
			get {
				return ResourceManager.GetString("LABEL_DialogTitlePrintDefNamesPreview", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleRenamePrintDefNameExpression {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleRenamePrintDefNameExpression", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleSave {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleSave", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleSaveOutputFile {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleSaveOutputFile", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleSavePrintSetFile {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleSavePrintSetFile", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleSavePrintStyleFile {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleSavePrintStyleFile", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleSelectCadFile {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleSelectCadFile", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleSelectDesignScriptFile {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleSelectDesignScriptFile", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleSelectDriverFile {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleSelectDriverFile", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleSelectFiles {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleSelectFiles", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleSelectPdfDriverFile {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleSelectPdfDriverFile", resourceCulture);
			}
		}
		
		internal static string LABEL_DialogTitleSelectPenTableFile {
			get {
				return ResourceManager.GetString("LABEL_DialogTitleSelectPenTableFile", resourceCulture);
			}
		}
		
		/// <summary>
		/// The key is passed exactly as the property name spells it, including Dispoportionate. The
		/// resource entry must use that identical spelling, or the lookup returns null.
		/// </summary>
		internal static string LABEL_Dispoportionate_Rescale_Size {
			get {
				return ResourceManager.GetString("LABEL_Dispoportionate_Rescale_Size", resourceCulture);
			}
		}
		
		/// <summary>
		/// This key is spelled Disproportionate, unlike the property just above, so the two entries
		/// are matched under different spellings in the resource files.
		/// </summary>
		internal static string LABEL_Disproportionate_Rescale {
			get {
				return ResourceManager.GetString("LABEL_Disproportionate_Rescale", resourceCulture);
			}
		}
		
		internal static string LABEL_Edit {
			get {
				return ResourceManager.GetString("LABEL_Edit", resourceCulture);
			}
		}
		
		internal static string LABEL_EnterFencePoints {
			get {
				return ResourceManager.GetString("LABEL_EnterFencePoints", resourceCulture);
			}
		}
		
		internal static string LABEL_EnterVolumePoints {
			get {
				return ResourceManager.GetString("LABEL_EnterVolumePoints", resourceCulture);
			}
		}
		
		/// <summary>
		/// LABEL_ExpressionLabelDefault and LABEL_ExpressionLabelSpecify are separate keys. The
		/// code picks neither over the other; a caller chooses which property to read.
		/// </summary>
		internal static string LABEL_ExpressionLabelDefault {
			get {
				return ResourceManager.GetString("LABEL_ExpressionLabelDefault", resourceCulture);
			}
		}
		
		internal static string LABEL_ExpressionLabelSpecify {
			get {
				return ResourceManager.GetString("LABEL_ExpressionLabelSpecify", resourceCulture);
			}
		}
		
		internal static string LABEL_ExpressionNameCustom {
			get {
				return ResourceManager.GetString("LABEL_ExpressionNameCustom", resourceCulture);
			}
		}
		
		internal static string LABEL_Factor {
			get {
				return ResourceManager.GetString("LABEL_Factor", resourceCulture);
			}
		}
		
		/// <summary>
		/// Only display text is returned. Nothing here parses it back into a bool, and translating
		/// LABEL_True or LABEL_False changes what is shown, not any value.
		/// </summary>
		internal static string LABEL_False {
			get {
				return ResourceManager.GetString("LABEL_False", resourceCulture);
			}
		}
		
		/// <summary>
		/// The four FilenamesDlgColumnHeader keys are independent lookups, even though they share a
		/// prefix with each other and with the LABEL_ColumnHeader keys.
		/// </summary>
		internal static string LABEL_FilenamesDlgColumnHeaderNewPrintDefName {
			get {
				return ResourceManager.GetString("LABEL_FilenamesDlgColumnHeaderNewPrintDefName", resourceCulture);
			}
		}
		
		internal static string LABEL_FilenamesDlgColumnHeaderOldPrintDefName {
			get {
				return ResourceManager.GetString("LABEL_FilenamesDlgColumnHeaderOldPrintDefName", resourceCulture);
			}
		}
		
		internal static string LABEL_FilenamesDlgColumnHeaderOutputFileName {
			get {
				return ResourceManager.GetString("LABEL_FilenamesDlgColumnHeaderOutputFileName", resourceCulture);
			}
		}
		
		internal static string LABEL_FilenamesDlgColumnHeaderPrintDefName {
			get {
				return ResourceManager.GetString("LABEL_FilenamesDlgColumnHeaderPrintDefName", resourceCulture);
			}
		}
		
		internal static string LABEL_Grayscale {
			get {
				return ResourceManager.GetString("LABEL_Grayscale", resourceCulture);
			}
		}
		
		internal static string LABEL_GroupHeaderRoot {
			get {
				return ResourceManager.GetString("LABEL_GroupHeaderRoot", resourceCulture);
			}
		}
		
		internal static string LABEL_HeaderContextMenuItemMore {
			get {
				return ResourceManager.GetString("LABEL_HeaderContextMenuItemMore", resourceCulture);
			}
		}
		
		internal static string LABEL_HeaderContextMenuItemShowAll {
			get {
				return ResourceManager.GetString("LABEL_HeaderContextMenuItemShowAll", resourceCulture);
			}
		}
		
		internal static string LABEL_InvalidExpression {
			get {
				return ResourceManager.GetString("LABEL_InvalidExpression", resourceCulture);
			}
		}
		
		internal static string LABEL_LevelReferenceOverrides {
			get {
				return ResourceManager.GetString("LABEL_LevelReferenceOverrides", resourceCulture);
			}
		}
		
		internal static string LABEL_ListedModels {
			get {
				return ResourceManager.GetString("LABEL_ListedModels", resourceCulture);
			}
		}
		
		internal static string LABEL_Maximize {
			get {
				return ResourceManager.GetString("LABEL_Maximize", resourceCulture);
			}
		}
		
		/// <summary>
		/// The four mirror keys (Both, None, X and Y) are plain lookups. This class defines no
		/// enumeration or ordering that ties each string to a mirror setting.
		/// </summary>
		internal static string LABEL_MirrorBoth {
			get {
				return ResourceManager.GetString("LABEL_MirrorBoth", resourceCulture);
			}
		}
		
		internal static string LABEL_MirrorNone {
			get {
				return ResourceManager.GetString("LABEL_MirrorNone", resourceCulture);
			}
		}
		
		internal static string LABEL_MirrorX {
			get {
				return ResourceManager.GetString("LABEL_MirrorX", resourceCulture);
			}
		}
		
		internal static string LABEL_MirrorY {
			get {
				return ResourceManager.GetString("LABEL_MirrorY", resourceCulture);
			}
		}
		
		internal static string LABEL_ModifyProperties {
			get {
				return ResourceManager.GetString("LABEL_ModifyProperties", resourceCulture);
			}
		}
		
		internal static string LABEL_ModifySettingsTitle {
			get {
				return ResourceManager.GetString("LABEL_ModifySettingsTitle", resourceCulture);
			}
		}
		
		internal static string LABEL_Monochrome {
			get {
				return ResourceManager.GetString("LABEL_Monochrome", resourceCulture);
			}
		}
		
		internal static string LABEL_NewPrintStyle {
			get {
				return ResourceManager.GetString("LABEL_NewPrintStyle", resourceCulture);
			}
		}
		
		internal static string LABEL_Next {
			get {
				return ResourceManager.GetString("LABEL_Next", resourceCulture);
			}
		}
		
		internal static string LABEL_NoValue {
			get {
				return ResourceManager.GetString("LABEL_NoValue", resourceCulture);
			}
		}
		
		internal static string LABEL_NumberedView {
			get {
				return ResourceManager.GetString("LABEL_NumberedView", resourceCulture);
			}
		}
		
		/// <summary>
		/// LABEL_Off and LABEL_On are looked up separately from LABEL_ColumnHeaderOnOff. All three
		/// keys need entries for full translation.
		/// </summary>
		internal static string LABEL_Off {
			get {
				return ResourceManager.GetString("LABEL_Off", resourceCulture);
			}
		}
		
		internal static string LABEL_On {
			get {
				return ResourceManager.GetString("LABEL_On", resourceCulture);
			}
		}
		
		internal static string LABEL_OrientationLandscape {
			get {
				return ResourceManager.GetString("LABEL_OrientationLandscape", resourceCulture);
			}
		}
		
		internal static string LABEL_OrientationPortrait {
			get {
				return ResourceManager.GetString("LABEL_OrientationPortrait", resourceCulture);
			}
		}
		
		/// <summary>
		/// The fence and volume dialog-title keys pair with LABEL_EnterFencePoints and
		/// LABEL_EnterVolumePoints in name only. Each of the four resolves independently.
		/// </summary>
		internal static string LABEL_PointsDialogTitleFence {
			get {
				return ResourceManager.GetString("LABEL_PointsDialogTitleFence", resourceCulture);
			}
		}
		
		internal static string LABEL_PointsDialogTitleVolume {
			get {
				return ResourceManager.GetString("LABEL_PointsDialogTitleVolume", resourceCulture);
			}
		}
		
		internal static string LABEL_PreferSheetModels {
			get {
				return ResourceManager.GetString("LABEL_PreferSheetModels", resourceCulture);
			}
		}
		
		internal static string LABEL_PreviewMasterModelName {
			get {
				return ResourceManager.GetString("LABEL_PreviewMasterModelName", resourceCulture);
			}
		}
		
		internal static string LABEL_PreviewSheetName {
			get {
				return ResourceManager.GetString("LABEL_PreviewSheetName", resourceCulture);
			}
		}
		
		internal static string LABEL_PreviewTitle {
			get {
				return ResourceManager.GetString("LABEL_PreviewTitle", resourceCulture);
			}
		}
		
		internal static string LABEL_Previous {
			get {
				return ResourceManager.GetString("LABEL_Previous", resourceCulture);
			}
		}
		
		/// <summary>
		/// The four print-area keys (Fence, Sheet, View and Volume) return display text only. This
		/// class holds no mapping from a print area to its label.
		/// </summary>
		internal static string LABEL_PrintAreaFence {
			get {
				return ResourceManager.GetString("LABEL_PrintAreaFence", resourceCulture);
			}
		}
		
		internal static string LABEL_PrintAreaSheet {
			get {
				return ResourceManager.GetString("LABEL_PrintAreaSheet", resourceCulture);
			}
		}
		
		internal static string LABEL_PrintAreaView {
			get {
				return ResourceManager.GetString("LABEL_PrintAreaView", resourceCulture);
			}
		}
		
		internal static string LABEL_PrintAreaVolume {
			get {
				return ResourceManager.GetString("LABEL_PrintAreaVolume", resourceCulture);
			}
		}
		
		internal static string LABEL_PrintStyleActiveFile {
			get {
				return ResourceManager.GetString("LABEL_PrintStyleActiveFile", resourceCulture);
			}
		}
		
		internal static string LABEL_PrintStyleDgnLibraries {
			get {
				return ResourceManager.GetString("LABEL_PrintStyleDgnLibraries", resourceCulture);
			}
		}
		
		internal static string LABEL_PrintStyleName {
			get {
				return ResourceManager.GetString("LABEL_PrintStyleName", resourceCulture);
			}
		}
		
		internal static string LABEL_PrintToCreateFile {
			get {
				return ResourceManager.GetString("LABEL_PrintToCreateFile", resourceCulture);
			}
		}
		
		internal static string LABEL_PrintToCreateMetafile {
			get {
				return ResourceManager.GetString("LABEL_PrintToCreateMetafile", resourceCulture);
			}
		}
		
		internal static string LABEL_PrintToSendToPrinter {
			get {
				return ResourceManager.GetString("LABEL_PrintToSendToPrinter", resourceCulture);
			}
		}
		
		internal static string LABEL_PropertySheetTitle {
			get {
				return ResourceManager.GetString("LABEL_PropertySheetTitle", resourceCulture);
			}
		}
		
		internal static string LABEL_Refresh {
			get {
				return ResourceManager.GetString("LABEL_Refresh", resourceCulture);
			}
		}
		
		internal static string LABEL_Rescale {
			get {
				return ResourceManager.GetString("LABEL_Rescale", resourceCulture);
			}
		}
		
		internal static string LABEL_Rescale_Size {
			get {
				return ResourceManager.GetString("LABEL_Rescale_Size", resourceCulture);
			}
		}
		
		internal static string LABEL_Scale {
			get {
				return ResourceManager.GetString("LABEL_Scale", resourceCulture);
			}
		}
		
		internal static string LABEL_SheetModels {
			get {
				return ResourceManager.GetString("LABEL_SheetModels", resourceCulture);
			}
		}
		
		internal static string LABEL_ShowHideColumns {
			get {
				return ResourceManager.GetString("LABEL_ShowHideColumns", resourceCulture);
			}
		}
		
		internal static string LABEL_Size {
			get {
				return ResourceManager.GetString("LABEL_Size", resourceCulture);
			}
		}
		
		internal static string LABEL_SizeX {
			get {
				return ResourceManager.GetString("LABEL_SizeX", resourceCulture);
			}
		}
		
		internal static string LABEL_SizeY {
			get {
				return ResourceManager.GetString("LABEL_SizeY", resourceCulture);
			}
		}
		
		internal static string LABEL_StatusBarItemInfo {
			get {
				return ResourceManager.GetString("LABEL_StatusBarItemInfo", resourceCulture);
			}
		}
		
		/// <summary>
		/// The LABEL_StdExpression keys from here on return whatever text the resource entries
		/// hold. This class applies no parsing or substitution to them.
		/// </summary>
		internal static string LABEL_StdExpressionDate {
			get {
				return ResourceManager.GetString("LABEL_StdExpressionDate", resourceCulture);
			}
		}
		
		internal static string LABEL_StdExpressionDesign {
			get {
				return ResourceManager.GetString("LABEL_StdExpressionDesign", resourceCulture);
			}
		}
		
		internal static string LABEL_StdExpressionModel {
			get {
				return ResourceManager.GetString("LABEL_StdExpressionModel", resourceCulture);
			}
		}
		
		internal static string LABEL_StdExpressionPrintDefinitionName {
			get {
				return ResourceManager.GetString("LABEL_StdExpressionPrintDefinitionName", resourceCulture);
			}
		}
		
		internal static string LABEL_StdExpressionPrintSet {
			get {
				return ResourceManager.GetString("LABEL_StdExpressionPrintSet", resourceCulture);
			}
		}
		
		internal static string LABEL_StdExpressionSequence {
			get {
				return ResourceManager.GetString("LABEL_StdExpressionSequence", resourceCulture);
			}
		}
		
		internal static string LABEL_StdExpressionSheetName {
			get {
				return ResourceManager.GetString("LABEL_StdExpressionSheetName", resourceCulture);
			}
		}
		
		/// <summary>
		/// This key is spelled StdExpresssion with three s characters. The name must match the
		/// resource entry character for character, so it cannot be brought in line with its
		/// neighbours without changing both.
		/// </summary>
		internal static string LABEL_StdExpresssionPrintCounter {
			get {
				return ResourceManager.GetString("LABEL_StdExpresssionPrintCounter", resourceCulture);
			}
		}
		
		/// <summary>
		/// LABEL_SubmitAsSeparatePrintJobs and LABEL_SubmitAsSinglePrintJob are two separate keys,
		/// each read on its own.
		/// </summary>
		internal static string LABEL_SubmitAsSeparatePrintJobs {
			get {
				return ResourceManager.GetString("LABEL_SubmitAsSeparatePrintJobs", resourceCulture);
			}
		}
		
		internal static string LABEL_SubmitAsSinglePrintJob {
			get {
				return ResourceManager.GetString("LABEL_SubmitAsSinglePrintJob", resourceCulture);
			}
		}
		
		internal static string LABEL_True {
			get {
				return ResourceManager.GetString("LABEL_True", resourceCulture);
			}
		}
		
		internal static string LABEL_TrueColor {
			get {
				return ResourceManager.GetString("LABEL_TrueColor", resourceCulture);
			}
		}
		
		internal static string LABEL_UndefinedDriver {
			get {
				return ResourceManager.GetString("LABEL_UndefinedDriver", resourceCulture);
			}
		}
		
		internal static string LABEL_UndoRedoDeletePrintStyle {
			get {
				return ResourceManager.GetString("LABEL_UndoRedoDeletePrintStyle", resourceCulture);
			}
		}
		
		internal static string LABEL_UndoRedoSavePrintStyle {
			get {
				return ResourceManager.GetString("LABEL_UndoRedoSavePrintStyle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The six unit keys are independent. There is no table here pairing each string with a
		/// unit, so connecting the text to a unit is left to the code that reads these properties.
		/// </summary>
		internal static string LABEL_UnitsCentimeters {
			get {
				return ResourceManager.GetString("LABEL_UnitsCentimeters", resourceCulture);
			}
		}
		
		internal static string LABEL_UnitsDecimeters {
			get {
				return ResourceManager.GetString("LABEL_UnitsDecimeters", resourceCulture);
			}
		}
		
		internal static string LABEL_UnitsFeet {
			get {
				return ResourceManager.GetString("LABEL_UnitsFeet", resourceCulture);
			}
		}
		
		internal static string LABEL_UnitsInches {
			get {
				return ResourceManager.GetString("LABEL_UnitsInches", resourceCulture);
			}
		}
		
		internal static string LABEL_UnitsMeters {
			get {
				return ResourceManager.GetString("LABEL_UnitsMeters", resourceCulture);
			}
		}
		
		internal static string LABEL_UnitsMillimeters {
			get {
				return ResourceManager.GetString("LABEL_UnitsMillimeters", resourceCulture);
			}
		}
		
		/// <summary>
		/// LABEL_UnSavedPrintStyles shares its suffix with MESSAGE_UnSavedPrintStyles at the end of
		/// the list. They are distinct keys and can hold different text.
		/// </summary>
		internal static string LABEL_UnSavedPrintStyles {
			get {
				return ResourceManager.GetString("LABEL_UnSavedPrintStyles", resourceCulture);
			}
		}
		
		/// <summary>
		/// The MESSAGE_ group starts here. As with the labels, each value comes straight from
		/// GetString with no formatting, so whatever placeholders an entry contains must match the
		/// arguments a caller supplies.
		/// </summary>
		internal static string MESSAGE_AddPrintDefsOperation {
			get {
				return ResourceManager.GetString("MESSAGE_AddPrintDefsOperation", resourceCulture);
			}
		}
		
		internal static string MESSAGE_BlankLabel {
			get {
				return ResourceManager.GetString("MESSAGE_BlankLabel", resourceCulture);
			}
		}
		
		internal static string MESSAGE_ConfirmDeleteFolder {
			get {
				return ResourceManager.GetString("MESSAGE_ConfirmDeleteFolder", resourceCulture);
			}
		}
		
		internal static string MESSAGE_ConfirmDeleteFolders {
			get {
				return ResourceManager.GetString("MESSAGE_ConfirmDeleteFolders", resourceCulture);
			}
		}
		
		internal static string MESSAGE_ConvertQueryDefsToStatic {
			get {
				return ResourceManager.GetString("MESSAGE_ConvertQueryDefsToStatic", resourceCulture);
			}
		}
		
		/// <summary>
		/// The trailing 2 makes this a distinct key. GetString does not combine it with
		/// MESSAGE_ConvertQueryDefsToStatic, so a caller wanting both must read both properties.
		/// </summary>
		internal static string MESSAGE_ConvertQueryDefsToStatic2 {
			get {
				return ResourceManager.GetString("MESSAGE_ConvertQueryDefsToStatic2", resourceCulture);
			}
		}
		
		internal static string MESSAGE_DefaultPrintStyleApplied {
			get {
				return ResourceManager.GetString("MESSAGE_DefaultPrintStyleApplied", resourceCulture);
			}
		}
		
		internal static string MESSAGE_DocumentSetSaved {
			get {
				return ResourceManager.GetString("MESSAGE_DocumentSetSaved", resourceCulture);
			}
		}
		
		internal static string MESSAGE_EmptyCellName {
			get {
				return ResourceManager.GetString("MESSAGE_EmptyCellName", resourceCulture);
			}
		}
		
		internal static string MESSAGE_ExpressionNameNotFound {
			get {
				return ResourceManager.GetString("MESSAGE_ExpressionNameNotFound", resourceCulture);
			}
		}
		
		internal static string MESSAGE_ExpressionNameNotSpecified {
			get {
				return ResourceManager.GetString("MESSAGE_ExpressionNameNotSpecified", resourceCulture);
			}
		}
		
		internal static string MESSAGE_FileExistsOverwritePrompt {
			get {
				return ResourceManager.GetString("MESSAGE_FileExistsOverwritePrompt", resourceCulture);
			}
		}
		
		internal static string MESSAGE_FileNotSpecified {
			get {
				return ResourceManager.GetString("MESSAGE_FileNotSpecified", resourceCulture);
			}
		}
		
		/// <summary>
		/// The FileOpen and FileSave message keys that follow are each one lookup. A caller
		/// choosing between them decides which to read, and this class has no logic for that
		/// choice.
		/// </summary>
		internal static string MESSAGE_FileOpenErrorFileBeingUsed {
			get {
				return ResourceManager.GetString("MESSAGE_FileOpenErrorFileBeingUsed", resourceCulture);
			}
		}
		
		internal static string MESSAGE_FileOpenErrorFileNotFound {
			get {
				return ResourceManager.GetString("MESSAGE_FileOpenErrorFileNotFound", resourceCulture);
			}
		}
		
		internal static string MESSAGE_FileOpenPromptFileBeingUsed {
			get {
				return ResourceManager.GetString("MESSAGE_FileOpenPromptFileBeingUsed", resourceCulture);
			}
		}
		
		internal static string MESSAGE_FileOpenPromptFileIsReadOnly {
			get {
				return ResourceManager.GetString("MESSAGE_FileOpenPromptFileIsReadOnly", resourceCulture);
			}
		}
		
		internal static string MESSAGE_FileSaveErrorFileOpenedReadOnly {
			get {
				return ResourceManager.GetString("MESSAGE_FileSaveErrorFileOpenedReadOnly", resourceCulture);
			}
		}
		
		internal static string MESSAGE_FileSavePromptSaveChanges {
			get {
				return ResourceManager.GetString("MESSAGE_FileSavePromptSaveChanges", resourceCulture);
			}
		}
		
		/// <summary>
		/// MESSAGE_FileSavePromptSaveChanges2 is looked up separately from
		/// MESSAGE_FileSavePromptSaveChanges. Translating one of them leaves the other on its own
		/// entry or on neutral fallback.
		/// </summary>
		internal static string MESSAGE_FileSavePromptSaveChanges2 {
			get {
				return ResourceManager.GetString("MESSAGE_FileSavePromptSaveChanges2", resourceCulture);
			}
		}
		
		internal static string MESSAGE_FindAndReplaceConfirmation {
			get {
				return ResourceManager.GetString("MESSAGE_FindAndReplaceConfirmation", resourceCulture);
			}
		}
		
		internal static string MESSAGE_FolderNotFound {
			get {
				return ResourceManager.GetString("MESSAGE_FolderNotFound", resourceCulture);
			}
		}
		
		internal static string MESSAGE_FolderNotSpecified {
			get {
				return ResourceManager.GetString("MESSAGE_FolderNotSpecified", resourceCulture);
			}
		}
		
		internal static string MESSAGE_GeneratingPreviewGraphics {
			get {
				return ResourceManager.GetString("MESSAGE_GeneratingPreviewGraphics", resourceCulture);
			}
		}
		
		internal static string MESSAGE_ImportJobFileOperation {
			get {
				return ResourceManager.GetString("MESSAGE_ImportJobFileOperation", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InsufficientArgs {
			get {
				return ResourceManager.GetString("MESSAGE_InsufficientArgs", resourceCulture);
			}
		}
		
		/// <summary>
		/// The key keeps its underscore in Invalid_range. The resource entry must use the same name
		/// and casing for the value to be found.
		/// </summary>
		internal static string MESSAGE_Invalid_range {
			get {
				return ResourceManager.GetString("MESSAGE_Invalid_range", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidCharactersInLabel {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidCharactersInLabel", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidDirectory {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidDirectory", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidDirectoryReadOnly {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidDirectoryReadOnly", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidExpressionName {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidExpressionName", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidFileSpecification {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidFileSpecification", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidFileSpecificationReadOnly {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidFileSpecificationReadOnly", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidInCurrentContext {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidInCurrentContext", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidInput {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidInput", resourceCulture);
			}
		}
		
		/// <summary>
		/// Pltcfg appears only in the key names MESSAGE_InvalidPdfPltcfgFile,
		/// MESSAGE_InvalidPltcfgFile, MESSAGE_PltcfgFileNotSpecified and TOOLTIP_CreatePdfPltcfg.
		/// Each resolves separately.
		/// </summary>
		internal static string MESSAGE_InvalidPdfPltcfgFile {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidPdfPltcfgFile", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidPltcfgFile {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidPltcfgFile", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidPrinterName {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidPrinterName", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidPrintOption {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidPrintOption", resourceCulture);
			}
		}
		
		internal static string MESSAGE_InvalidPrintStyleName {
			get {
				return ResourceManager.GetString("MESSAGE_InvalidPrintStyleName", resourceCulture);
			}
		}
		
		internal static string MESSAGE_LabelInUse {
			get {
				return ResourceManager.GetString("MESSAGE_LabelInUse", resourceCulture);
			}
		}
		
		internal static string MESSAGE_ModelNotSpecified {
			get {
				return ResourceManager.GetString("MESSAGE_ModelNotSpecified", resourceCulture);
			}
		}
		
		internal static string MESSAGE_NameNotFound {
			get {
				return ResourceManager.GetString("MESSAGE_NameNotFound", resourceCulture);
			}
		}
		
		internal static string MESSAGE_NameNotSpecified {
			get {
				return ResourceManager.GetString("MESSAGE_NameNotSpecified", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PltcfgFileNotSpecified {
			get {
				return ResourceManager.GetString("MESSAGE_PltcfgFileNotSpecified", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PrinterPrintStyleApplied {
			get {
				return ResourceManager.GetString("MESSAGE_PrinterPrintStyleApplied", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PrintingOperation {
			get {
				return ResourceManager.GetString("MESSAGE_PrintingOperation", resourceCulture);
			}
		}
		
		/// <summary>
		/// MESSAGE_PrintingOperation2 is independent of MESSAGE_PrintingOperation. Reading both
		/// with Culture unchanged in between uses the same resource set for both lookups.
		/// </summary>
		internal static string MESSAGE_PrintingOperation2 {
			get {
				return ResourceManager.GetString("MESSAGE_PrintingOperation2", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PrintPreferencesSettingsEffect {
			get {
				return ResourceManager.GetString("MESSAGE_PrintPreferencesSettingsEffect", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PrintStyleApplied {
			get {
				return ResourceManager.GetString("MESSAGE_PrintStyleApplied", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PrintStyleFileSaved {
			get {
				return ResourceManager.GetString("MESSAGE_PrintStyleFileSaved", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PrintStyleNameChanged {
			get {
				return ResourceManager.GetString("MESSAGE_PrintStyleNameChanged", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PrintStyleNameNotSpecified {
			get {
				return ResourceManager.GetString("MESSAGE_PrintStyleNameNotSpecified", resourceCulture);
			}
		}
		
		/// <summary>
		/// The key is spelled PrintSyle as written in the property name. The resource entry must
		/// match that spelling exactly.
		/// </summary>
		internal static string MESSAGE_PrintSyleExportErrorUnSavedPrintStyles {
			get {
				return ResourceManager.GetString("MESSAGE_PrintSyleExportErrorUnSavedPrintStyles", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PropPubFileProcessErrorTypeMismatch {
			get {
				return ResourceManager.GetString("MESSAGE_PropPubFileProcessErrorTypeMismatch", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PropPubFileSaved {
			get {
				return ResourceManager.GetString("MESSAGE_PropPubFileSaved", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PWChangedFilesInfo {
			get {
				return ResourceManager.GetString("MESSAGE_PWChangedFilesInfo", resourceCulture);
			}
		}
		
		internal static string MESSAGE_PWReplacedFilesInfo {
			get {
				return ResourceManager.GetString("MESSAGE_PWReplacedFilesInfo", resourceCulture);
			}
		}
		
		internal static string MESSAGE_QueryRequiresValidPrintStyle {
			get {
				return ResourceManager.GetString("MESSAGE_QueryRequiresValidPrintStyle", resourceCulture);
			}
		}
		
		internal static string MESSAGE_RenameNodePrompt {
			get {
				return ResourceManager.GetString("MESSAGE_RenameNodePrompt", resourceCulture);
			}
		}
		
		internal static string MESSAGE_ReplacementStringNotSpecified {
			get {
				return ResourceManager.GetString("MESSAGE_ReplacementStringNotSpecified", resourceCulture);
			}
		}
		
		internal static string MESSAGE_SearchStringNotSpecified {
			get {
				return ResourceManager.GetString("MESSAGE_SearchStringNotSpecified", resourceCulture);
			}
		}
		
		internal static string MESSAGE_SinglePointFence {
			get {
				return ResourceManager.GetString("MESSAGE_SinglePointFence", resourceCulture);
			}
		}
		
		internal static string MESSAGE_StoppingProcessingEngine {
			get {
				return ResourceManager.GetString("MESSAGE_StoppingProcessingEngine", resourceCulture);
			}
		}
		
		internal static string MESSAGE_UnrecognizedFile {
			get {
				return ResourceManager.GetString("MESSAGE_UnrecognizedFile", resourceCulture);
			}
		}
		
		internal static string MESSAGE_UnrecognizedSourceFile {
			get {
				return ResourceManager.GetString("MESSAGE_UnrecognizedSourceFile", resourceCulture);
			}
		}
		
		internal static string MESSAGE_UnsavedModelsDrop {
			get {
				return ResourceManager.GetString("MESSAGE_UnsavedModelsDrop", resourceCulture);
			}
		}
		
		/// <summary>
		/// MESSAGE_UnsavedModelsDrop2 is read separately from MESSAGE_UnsavedModelsDrop. Nothing
		/// here joins the two values, so a caller needing both must read both properties.
		/// </summary>
		internal static string MESSAGE_UnsavedModelsDrop2 {
			get {
				return ResourceManager.GetString("MESSAGE_UnsavedModelsDrop2", resourceCulture);
			}
		}
		
		internal static string MESSAGE_UnSavedPrintStyles {
			get {
				return ResourceManager.GetString("MESSAGE_UnSavedPrintStyles", resourceCulture);
			}
		}
		
		/// <summary>
		/// The TOOLTIP_ group starts here and ends the class. Like every other property, each
		/// tooltip returns null when no resource set in the fallback chain holds its key.
		/// </summary>
		internal static string TOOLTIP_CreatePdfPltcfg {
			get {
				return ResourceManager.GetString("TOOLTIP_CreatePdfPltcfg", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_DefaultFromScalePriority {
			get {
				return ResourceManager.GetString("TOOLTIP_DefaultFromScalePriority", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_Delete {
			get {
				return ResourceManager.GetString("TOOLTIP_Delete", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_EnableAutoOrientation {
			get {
				return ResourceManager.GetString("TOOLTIP_EnableAutoOrientation", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_EnableAutoRotation {
			get {
				return ResourceManager.GetString("TOOLTIP_EnableAutoRotation", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_EnableScaleClipping {
			get {
				return ResourceManager.GetString("TOOLTIP_EnableScaleClipping", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_EnableScalePreservation {
			get {
				return ResourceManager.GetString("TOOLTIP_EnableScalePreservation", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_EnableVariableDefinitionMode {
			get {
				return ResourceManager.GetString("TOOLTIP_EnableVariableDefinitionMode", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_HonorSheetLayout {
			get {
				return ResourceManager.GetString("TOOLTIP_HonorSheetLayout", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_HonorSheetPlotStyleTable {
			get {
				return ResourceManager.GetString("TOOLTIP_HonorSheetPlotStyleTable", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_HonorSheetPrintStyle {
			get {
				return ResourceManager.GetString("TOOLTIP_HonorSheetPrintStyle", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_MaximizeOnNewPlotArea {
			get {
				return ResourceManager.GetString("TOOLTIP_MaximizeOnNewPlotArea", resourceCulture);
			}
		}
		
		/// <summary>
		/// The four move keys (MoveDown, MoveToBottom, MoveToTop and MoveUp) are independent
		/// lookups. This class ties none of them to any action or ordering.
		/// </summary>
		internal static string TOOLTIP_MoveDown {
			get {
				return ResourceManager.GetString("TOOLTIP_MoveDown", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_MoveToBottom {
			get {
				return ResourceManager.GetString("TOOLTIP_MoveToBottom", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_MoveToTop {
			get {
				return ResourceManager.GetString("TOOLTIP_MoveToTop", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_MoveUp {
			get {
				return ResourceManager.GetString("TOOLTIP_MoveUp", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_New {
			get {
				return ResourceManager.GetString("TOOLTIP_New", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_OpenPrinterSetup {
			get {
				return ResourceManager.GetString("TOOLTIP_OpenPrinterSetup", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_OpenReadOnly {
			get {
				return ResourceManager.GetString("TOOLTIP_OpenReadOnly", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_PreviewAccurateRotation {
			get {
				return ResourceManager.GetString("TOOLTIP_PreviewAccurateRotation", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_PreviewEntirePage {
			get {
				return ResourceManager.GetString("TOOLTIP_PreviewEntirePage", resourceCulture);
			}
		}
		
		internal static string TOOLTIP_PreviewThumbnailTimeOut {
			get {
				return ResourceManager.GetString("TOOLTIP_PreviewThumbnailTimeOut", resourceCulture);
			}
		}
		
		/// <summary>
		/// Last property in the list. A new string is added the same way: a resource entry plus a
		/// property whose getter passes the identical key, with Culture as the second argument so
		/// that it follows the shared culture setting.
		/// </summary>
		internal static string TOOLTIP_PrintDefCreationFromModel {
			get {
				return ResourceManager.GetString("TOOLTIP_PrintDefCreationFromModel", resourceCulture);
			}
		}
	}
}
