using System;
using System.Collections.Generic;

namespace PrintOrganizer
{
  //
  // Enum type of the various drag-drop data types
  // used in this app.
  //
  internal enum DragDropType
  {
    Unknown,
    FileDrop,
    TreeNodeDrop,
    ListViewItemsDrop,
    PrintDefinitionDrop,
    PrintSetDrop,
    ProjectLinksDrop,
    MicroStationModelsDialogDrop
  };

  //
  // Enum type for the edit-properties dialog contexts.
  //
  internal enum EditPropertiesDialogContext
  {
    /// <summary>
    /// Starts at 1, so a default or zero value matches no context.
    /// </summary>
    PrintOrganizerForm = 1,
    LevelReferenceOverrides
  }

  //
  // Enum type for the context of the print style to be created while
  // invoking the dialog.
  //
  internal enum CreatePrintStyleContext
  {
    /// <summary>
    /// Starts at 1, so a zero value matches no defined context.
    /// </summary>
    CreatePrintDefinitions = 1,
    ModifyPrintDefinitions,
    CreatePrintStyle,
    ModifyPrintStyle
  }

  //
  // Enum type for the type of dialog from which create-print-style
  // dialog has been invoked.
  //
  internal enum CreatePrintStyleDialogContext
  {
    /// <summary>
    /// Starts at 1, so a zero value matches no dialog.
    /// </summary>
    PrintOrganizerForm = 1,
    PrintStyleEditor
  }

  //
  // Enum type for the type of plot format to use for
  // showing only compatible files in dialogs.
  //
  internal enum PltcfgTypeFilter
  {
    None,
    Pdf,
    Universal
  }

  //
  // Enum types for options of Find and Replace Dialog.
  //
  internal enum FindAndReplaceOption
  {
    All,
    Selection
  }

  //
  // Enum types for hints for location of items, in
  // reference to other items, e.g. when using follow-hint like
  // menu options.
  //
  internal enum LocationHints
  {
    Undefined,
    BeforeItem,
    IntoItem,
    AfterItem
  }

  //
  // Enum types for auto area options.
  //
  internal enum AutoAreaOption
  {
    None,
    Shape,
    Cell,
    FitMaster,
    FitAll,
    FitElementRange,
    FencePoints
  }

  //
  // Struct for size scale options.
  //
  internal struct SizeScaleOption
  {
    /// <summary>
    /// Kept as int constants rather than an enum, so values can be compared directly with stored
    /// integers; the numbers must not be renumbered.
    /// </summary>
    public const int None = 0;
    public const int Maximize = 1;
    public const int SizeX = 2;
    public const int SizeY = 3;
    public const int Scale = 4;
    public const int DisproportionateRescale = 5;
    public const int DisproportionateRescaleSize = 6;
  }

  //
  // Enum types for plot rangess.
  //
  internal enum Range
  {
    All,
    Selection,
    SelectionSet,
    Document = All
  }

  //
  // Enum type for preferred inplace editor
  //
  internal enum PreferredInplaceEditor
  {
    None,
    ComboBox,
    TextEdit,
    EditableComboBox
  }

  //
  // Enum types for file validity
  //
  internal enum FileSpecValidity
  {
    /// <summary>
    /// Untested is -1 so that zero stays Invalid; a default-initialized value therefore reads as
    /// Invalid, not Untested.
    /// </summary>
    Untested = -1,
    Invalid = 0,
    /// <summary>
    /// The valid states follow Invalid as 1, 2 and 3, so any value above zero means the file spec
    /// is usable.
    /// </summary>
    ValidnExists,
    ValidnMoved,
    ValidnReplaced
  }

  //
  // Struct types for file type
  //
  internal struct FileTypeInfo
  {
    public string m_type;
    public string m_extension;
  }

  //
  // Struct describing a change to a file.
  //
  public struct FileChangeStruct
  {
    public int changeType;
    public string changedValue;
  }

  //
  // Structure attached with notification event messages.
  //
  public struct NMHDR
  {
    /// <summary>
    /// Field order and widths follow the Windows notification header, so they must not be reordered
    /// or resized.
    /// </summary>
    public IntPtr hwndFrom;
    public IntPtr idFrom;
    public Int32 code;
  }

  //
  // Enum types for file type
  //
  internal enum DocumentFileType
  {
    Unknown,
    JobFile,
    PsetFile
  }

  //
  // Enum types for submittal method
  //
  internal enum SubmittalMethod
  {
    SeparateJobs,
    SingleJob,
    SeparateJob = SeparateJobs,
    FromPrintSetNames = SingleJob
  }

  //
  // Enum types for expression info type
  //
  internal enum ExpressionInfoType
  {
    Undefined,
    StandardOutputFileNameExpression,
    StandardPrintDefNameExpression,
    NamedExpression,
    Custom
  }

  //
  // Enum types to refer to the standard expressions
  // available in the various name expression dialogs.
  //
  internal enum StandardExpressionContext 
  {
    OutputFileName = 1,
    PrintDef
  }

  //
  // Struct to export the standard output file name expressions.
  //
  internal struct StandardOutputFileNameExpressionName
  {
    /// <summary>
    /// Each angle-bracket token is a placeholder inside a name pattern; the pieces are joined by
    /// hyphens in the listed order.
    /// </summary>
    public const string PrintCounter_Set = "<print counter>-<print set name>";
    public const string PrintCounter_Set_Design = "<print counter>-<print set name>-<design name>";
    public const string PrintCounter_Set_Model = "<print counter>-<print set name>-<model name>";
    public const string PrintCounter_Set_Design_Model = "<print counter>-<print set name>-<design name>-<model name>";
    public const string PrintCounter_Set_SheetName = "<print counter>-<print set name>-<sheet name>";
    public const string PrintCounter_Design = "<print counter>-<design name>";
    public const string PrintCounter_Model = "<print counter>-<model name>";
    public const string PrintCounter_Design_Model = "<print counter>-<design name>-<model name>";
    public const string PrintCounter_SheetName = "<print counter>-<sheet name>";
    public const string Design = "<design name>";
    public const string Model = "<model name>";
    public const string Design_Model = "<design name>-<model name>";
    public const string SheetName = "<sheet name>";
    public const string Date_Design = "<date>-<design name>";
    public const string Date_Design_Model = "<date>-<design name>-<model name>";
    public const string Date_Model = "<date>-<model name>";
    public const string Date_Sheet_Name = "<date>-<sheet name>";
    public const string PrintDefinition_Name = "<print definition name>";
    public const string Sequence_Set = "<sequence>-<print set name>";
    public const string Sequence_Design = "<sequence>-<design name>";
    public const string Sequence_Design_Model = "<sequence>-<design name>-<model name>";
  }

  //
  // Struct to export the standard print definition name expressions.
  //
  internal struct StandardPrintDefExpressionName
  {
    /// <summary>
    /// The print definition list is a subset of the output file name patterns, with the same text
    /// for shared entries.
    /// </summary>
    public const string PrintCounter_Design = "<print counter>-<design name>";
    public const string PrintCounter_Model = "<print counter>-<model name>";
    public const string PrintCounter_Design_Model = "<print counter>-<design name>-<model name>";
    public const string PrintCounter_SheetName = "<print counter>-<sheet name>";
    public const string Design = "<design name>";
    public const string Model = "<model name>";
    public const string Design_Model = "<design name>-<model name>";
    public const string SheetName = "<sheet name>";
  }

  //
  // Enum types to refer to the name expression dialogs
  //
  internal enum NameExpressionDialogMode
  {
    PrintDefinitionName,
    PrintDefinitionRename,
    OutputFileName,
    PrintDefinitionCreateCopy
  }

  //
  // Enum types to refer to the targets of app message handler.
  //
  internal enum MessageHandlerTarget
  {
    AppSatusWindow = 1,
    MstnMessageCenter
  }

  //
  // Enum types to refer to the dialogs of various
  // types available.
  //
  internal enum DialogType
  {
    Print,
    CreatePDF
  }

  //
  // Enum types to refer to the status bar panel items
  // in the app form.
  //
  internal enum StatusBarPanelItem
  {
    Main,
    Printer,
    ItemsInfo,
    ReadOnly,
    Action
  }

  //
  // Enum types to refer to the data providers by their ids.
  //
  internal enum ProviderIdType
  {
    Cad = 1,
    Query = 2
  }

  //
  // Struct to export persistent settings keys
  //
  internal struct PersistentSettingsKey
  {
    /// <summary>
    /// These strings are the names the settings are saved under; renaming one loses the value
    /// already saved by earlier runs.
    /// </summary>
    public const string AppListViewListMode = "AppListViewListMode";
    public const string AppListViewShowAll = "AppListViewShowAll";
    public const string AppListViewShowInGroups = "AppListViewShowInGroups";
    public const string AppStatusWindowHeight = "AppStatusWindowHeight";
    public const string AppTreeViewWidth = "AppTreeViewWidth";
    public const string AppWindowHeight = "AppWindowHeight";
    public const string AppWindowWidth = "AppWindowWidth";
    public const string AppWindowTop = "AppWindowTop";
    public const string AppWindowLeft = "AppWindowLeft";

    public const string FilePickerMruPrncfgDir = "FilePickerMruPrncfgDir";
    public const string MruPrncfgPath = "MruPrncfgPath";
    public const string PrintTo = "PrintTo";
    public const string ShowToolbar = "ShowToolbar";
    public const string ShowStatusBar = "ShowStatusBar";
    public const string SinglePrintJob = "SinglePrintJob";
    public const string WindowsPrinterName = "WindowsPrinterName";

    public const string PrefPreviewEntirePage = "PrefPreviewEntirePage";
    public const string PrefPreviewAccurateRotation = "PrefPreviewAccurateRotation";
    public const string PrefShowDesignInPreview = "PrefShowDesignInPreview";
    public const string PrefThumbnailPreviewtimeout = "PrefThumbnailPreviewtimeout";
    public const string PrefOpenReadOnly = "PrefOpenReadOnly";
    public const string PrefCreatePdfPltcfg = "PrefCreatePdfPltcfg";

    public const string UseSourceDestination = "UseSourceDestination";

    public const string ProppubFilePickerMruDir = "ProppubFilePickerMruDir";

    public const string ProppubAppWindowHeight = "ProppubAppWindowHeight";
    public const string ProppubAppWindowWidth = "ProppubAppWindowWidth";
    public const string ProppubAppWindowTop = "ProppubAppWindowTop";
    public const string ProppubAppWindowLeft = "ProppubAppWindowLeft";
    public const string ProppubAppSplitterDistance = "ProppubAppSplitterDistance";
    public const string ProppubAppShowToolbar = "ProppubAppShowToolbar";
    public const string ProppubAppShowStatusBar = "ProppubAppShowStatusBar";

    public const string PrintStyleEditorWindowTop = "PrintStyleEditorWindowTop";
    public const string PrintStyleEditorWindowLeft = "PrintStyleEditorWindowLeft";

    public const string PrintOrganizerVariableMode = "PrintOrganizerVariableMode";

    public const string LvlRefOverridesFormTop = "LvlRefOverridesFormTop";
    public const string LvlRefOverridesFormLeft = "LvlRefOverridesFormLeft";
  }

  //
  // Struct to export persistent settings key format specifier
  // types.
  //
  internal struct PersistentSettingsKeyFormatSpecifier
  {
    /// <summary>
    /// The column id fills the {0}, so for column id 90 the key becomes Column90Width.
    /// </summary>
    public const string AppListViewColumnWidth = "Column{0}Width";
    public const string AppListViewColumnPosition = "Column{0}Position";
  }

  //
  // Struct to export persistent settings value.
  //
  internal struct PersistentSettingsValue
  {
    /// <summary>
    /// Stored values of the list mode setting; a saved value must match one of these exactly.
    /// </summary>
    public const string AppListViewListModeDetails = "Details";
    public const string AppListViewListModeList = "List";
  }

  //
  // Struct to export column IDs
  //
  internal struct ColumnId
  {
    /// <summary>
    /// Ids are spaced by 10 from File on, leaving room for new columns in between without
    /// renumbering the saved ones.
    /// </summary>
    public const int Name = 1;
    public const int Folder = 2;
    public const int File = 10;
    public const int Model = 20;
    public const int Viewgroup = 30;
    public const int View = 40;
    public const int PlotArea = 50;
    public const int Units = 60;
    public const int PaperSize = 70;
    public const int Scale = 80;
    public const int SizeX = 90;
    public const int SizeY = 100;
    public const int OriginX = 110;
    public const int OriginY = 120;
    public const int Rotation = 130;
    public const int Mirror = 140;
    public const int Rasterized = 150;
    public const int DesignScriptFile = 160;
    public const int PenTableFile = 170;
    public const int ColorTable = 180;
    public const int UserWorkspace = 190;
    public const int ProjectWorkspace = 200;
    public const int PrintStyleName = 210;
  }

  //
  // Struct to export MicroStation default filename resource Ids
  //
  internal struct MstnDefaultFileInfoRscIds
  {
    /// <summary>
    /// Resource ids are negative and grouped below the base of -100.
    /// </summary>
    public const int DEFFILE_BASEID = -100;
    public const int DEFDGNFILE_ID = -101;
    public const int DEFPLTCFGFILE_ID = -108;
    public const int DEFCTBLFILE_ID = -113;
    public const int DEFPENTABLE_ID = -153;
    public const int DEFDESIGNSCRIPT_ID = -308;
    public const int DEFPLOTOUTPUT_ID = -154;
    public const int DEFDGNLIBFILE_ID = -202;
    public const int DEFALLPENTABLE_ID = -203;
    public const int DEFPRINTDEFFILE_ID = -208;
    public const int DEFCADFILE_ID = -216;
    public const int DEFV8DGNFILE_ID = -221;
    public const int DEFV7DGNFILE_ID = -222;
    public const int DEFALLFILES_ID = -226;
  }


  //
  // Struct to export print stytle file XML tags and names.
  //
  public struct PrintStyleFileXmlTag
  {
    /// <summary>
    /// Element and attribute names in the print style file; changing them makes existing files
    /// unreadable.
    /// </summary>
    public const string RootNode = "PrintStyles";
    public const string Namespace = "xmlns";
    public const string PrintStyleName = "PrintStyle";
  }

  //
  // Struct to export help topic identifiers
  //
  internal struct HelpString
  {
    public const string AppForm = "PrintOrganizerAppForm";
    public const string AdvancedLayoutDialog = "PrintOrganizerAdvancedLayoutDialog";
    public const string ApplyPrintStyleDialog = "PrintOrganizerApplyPrintStyleDialog";
    public const string AppPrintDialog = "PrintOrganizerAppPrintDialog";
    public const string ColumnsDialog = "PrintOrganizerColumnsDialog";
    public const string CreatePrintDefsDialog = "PrintOrganizerCreatePrintDefsDialog";
    public const string EnterPointsDialog = "PrintOrganizerEnterPointsDialog";
    public const string FindPlotCellDialog = "PrintOrganizerFindPlotCellDialog";
    public const string FilenamesPreviewDialog = "PrintOrganizerFilenamesPreviewDialog";
    public const string FindPlotShapeDialog = "PrintOrganizerFindPlotShapeDialog";
    public const string FindReplaceDialog = "PrintOrganizerFindReplaceDialog";
    public const string FitToElementRangeDialog = "PrintOrganizerFitToElementRangeDialog";
    public const string MultiEditAdvLayout = "PrintOrganizerMultiEditAdvLayout";
    public const string MultiEditPropertySheet = "PrintOrganizerMultiEditPropertySheet";
    public const string QueryMultiEditPropertySheet = "PrintOrganizerFlexMultiEditPropertySheet";
    public const string OutputFileNameExpressionDialog = "PrintOrganizerOutputFileNameExpressionDialog";
    public const string PrintOrganizerPreferencesDialog = "PrintOrganizerPreferences";
    public const string PreviewDialog = "PrintOrganizerPreviewDialog";
    public const string PrintDefNameExpressionDialog = "PrintOrganizerPrintDefNameExpressionDialog";
    public const string PrintDefRenameExpressionDialog = "PrintOrganizerPrintDefRenameExpressionDialog";
    public const string PrintDefNamePreviewDialog = "PrintOrganizerPrintDefNamePreviewDialog";
    public const string PrinterSetupDialog = "PrintOrganizerPrinterSetupDialog";
    public const string PrintStyleEditorDialog = "PrintOrganizerPrintStyleEditorDialog";
    public const string SingleEditPropertySheet = "PrintOrganizerSingleEditPropertySheet";
    public const string QuerySingleEditPropertySheet = "PrintOrganizerFlexSingleEditPropertySheet";
    public const string PdfPropertyFilterDialog = "PrintOrganizerPdfPropertyFilterDialog";
  }

  //
  // Struct containing provider info.
  // (PrintDefinitionType, provider instance, startup info)
  //
  internal struct ProviderInfo
  {
    /// <summary>
    /// Ties a print definition type to the provider that handles it and to that provider's startup
    /// data.
    /// </summary>
    public Bentley.MicroStation.Print.PrintDefinitionType m_type;
    public IUiDataProvider m_provider;
    public ProviderStartupInfo m_startupInfo;
  }

  //
  // Struct containing provider startup info
  // (Id, string name, list of file types, list of columns)
  //
  internal struct ProviderStartupInfo
  {
    public int m_id;
    public String m_name;
    public List<FileTypeInfo> m_fileTypeInfoList;
    public List<ColumnInfo> m_columnInfoList;
  }

  //
  // Struct to reference the various provider types
  //
  internal struct ProviderId
  {
    /// <summary>
    /// These ids pair with the names in ProviderName; keep the two in step.
    /// </summary>
    public const int CadProvider = 1;
    public const int QueryProvider = 2;
  }

  //
  // Struct to reference the various provider names
  //
  internal struct ProviderName
  {
    public const string CadProvider = "Cad Provider";
    public const string QueryProvider = "Query Provider";
  }

  //
  // Struct to reference list view image list indices
  //
  internal struct ListViewImageListIndex
  {
    /// <summary>
    /// List and tree image lists are ordered differently, so these indices are not interchangeable
    /// with the tree view ones.
    /// </summary>
    public const int Folder = 0;
    public const int CadFile = 1;
    public const int QueryFile = 2;
  }

  //
  // Struct to reference treeview image list indices
  //
  internal struct TreeViewImageListIndex
  {
    public const int Folder = 0;
    public const int SelectedFolder = 1;
    public const int CadFile = 2;
    /// <summary>
    /// Selected and unselected images share one index, so a file node looks the same when selected.
    /// </summary>
    public const int SelectedCadFile = 2;
    public const int QueryFile = 4;
    public const int SelectedQueryFile = 4;
  }

  //
  // Struct used to refer to mirror options.
  //
  internal struct MirrorOption
  {
    /// <summary>
    /// Unset is 0, separate from None, so a default value means no choice was made rather than no
    /// mirroring.
    /// </summary>
    public const int Unset = 0;
    public const int None = 1;
    public const int X = 2;
    public const int Y = 3;
    public const int Both = 4;
  }

  //
  // Delegate definition for preview complete event.
  //
  internal delegate void PreviewCompleteDelegate(bool isSuccess);
}
