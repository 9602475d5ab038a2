/*
 * Holds, as public static strings, the names of the XML tags for a print style section, so code
 * that reads or writes that XML can use one shared field instead of repeating the text. There are
 * no methods and no other state. Each field gets its value from its initializer when the class is
 * first used, and nothing here reads, writes or checks XML. Every field's value equals its own
 * name, except the AutoArea-prefixed fields after AutoArea itself, whose values drop the prefix,
 * so AutoAreaCellName gives "CellName".
 */
using Bentley.MicroStation.Print;
using System;

namespace Bentley.MicroStation.Print
    {
    public class CadPrintStyleSectionXmlTag
        {
        /// <summary>
        /// The constructor does nothing, and since every member is static an instance adds nothing;
        /// the fields are reached through the class name.
        /// </summary>
        public CadPrintStyleSectionXmlTag ()
            {
            }
        /// <summary>
        /// AutoArea is the only field in its group whose value keeps the prefix; the fields below
        /// it hold only the part after it.
        /// </summary>
        public static string AutoArea = "AutoArea";
        /// <summary>
        /// With the prefix dropped, this value is plain "CellName", so a tag found by its text
        /// alone does not show that it belongs to the AutoArea group.
        /// </summary>
        public static string AutoAreaCellName = "CellName";
        /// <summary>
        /// Singular and plural pairs such as CellName and CellNames differ only by a trailing s, so
        /// swapping one field for the other gives a different tag without any error here.
        /// </summary>
        public static string AutoAreaCellNames = "CellNames";
        public static string AutoAreaColors = "Colors";
        public static string AutoAreaColor = "Color";
        public static string AutoAreaReference = "Reference";
        public static string AutoAreaReferences = "References";
        public static string AutoAreaLevel = "Level";
        public static string AutoAreaLevels = "Levels";
        public static string AutoAreaMode = "Mode";
        public static string AutoAreaStyles = "Styles";
        public static string AutoAreaStyle = "Style";
        public static string AutoAreaTypes = "Types";
        /// <summary>
        /// AutoAreaType and Type both hold "Type"; matching a tag by its text cannot tell which
        /// field named it, and only the context of use separates them.
        /// </summary>
        public static string AutoAreaType = "Type";
        public static string AutoAreaWeights = "Weights";
        public static string AutoAreaWeight = "Weight";
        /// <summary>
        /// XML tag names are case-sensitive, so each value's exact capitals, such as the R in
        /// ApplyColorModeToRaster, are part of the tag, and a change in case gives a different tag.
        /// </summary>
        public static string ApplyColorModeToRaster = "ApplyColorModeToRaster";
        public static string AutoFenceAlignMode = "AutoFenceAlignMode";
        public static string AutoCenter = "AutoCenter";
        public static string BorderComment = "BorderComment";
        public static string ColorMode = "ColorMode";
        public static string CustomProperties = "CustomProperties";
        public static string CustomProperty = "CustomProperty";
        public static string DesignAreaMode = "DesignAreaMode";
        public static string DesignScript = "DesignScript";
        public static string FencePoints = "FencePoints";
        public static string FencePoint = "FencePoint";
        public static string FullSheet = "FullSheet";
        public static string LevelOverrides = "LevelOverrides";
        public static string LevelOverride = "LevelOverride";
        public static string ReferenceOverrides = "ReferenceOverrides";
        public static string ReferenceOverride = "ReferenceOverride";
        /// <summary>
        /// LevelNameRegex and FileNameRegex are only tag names; nothing in this class builds,
        /// compiles or applies a regular expression.
        /// </summary>
        public static string LevelNameRegex = "LevelNameRegex";
        public static string FileNameRegex = "FileNameRegex";
        public static string IsOn = "IsOn";
        public static string Maximize = "Maximize";
        public static string MirrorAboutX = "MirrorAboutX";
        public static string MirrorAboutY = "MirrorAboutY";
        public static string ModelName = "ModelName";
        public static string ModelNames = "ModelNames";
        public static string MU = "MU";
        public static string Name = "Name";
        public static string NoDesignScript = "NoDesignScript";
        public static string NoPenTable = "NoPenTable";
        public static string NoUserWorkspace = "NoUserWorkspace";
        public static string NoProjectWorkspace = "NoProjectWorkspace";
        /// <summary>
        /// Each No-prefixed tag here is a separate string from its counterpart, such as
        /// LevelOverrides above; neither value is derived from the other.
        /// </summary>
        public static string NoLevelOverrides = "NoLevelOverrides";
        public static string NoReferenceOverrides = "NoReferenceOverrides";
        public static string Orientation = "Orientation";
        public static string OriginX = "OriginX";
        public static string OriginY = "OriginY";
        public static string ProjectWorkspace = "ProjectWorkspace";
        public static string PaperSource = "PaperSource";
        public static string PrinterForm = "PrinterForm";
        public static string PrintTo3D = "PrintTo3D";
        public static string PrintBorder = "PrintBorder";
        public static string PrintBrokenAssociationSymbology = "PrintBrokenAssociationSymbology";
        public static string PrintConstructions = "PrintConstructions";
        public static string PrintCustomLineStyles = "PrintCustomLineStyles";
        public static string PrintDefsCreationFromModelMode = "PrintDefsCreationFromModelMode";
        public static string PrintDimensions = "PrintDimensions";
        public static string PrintDisplaySet = "PrintDisplaySet";
        public static string PrintEnterDataFields = "PrintEnterDataFields";
        public static string PrintFastCells = "PrintFastCells";
        public static string PrintFastCurves = "PrintFastCurves";
        public static string PrintFenceBoundary = "PrintFenceBoundary";
        public static string PrintFill = "PrintFill";
        public static string PrintClipBack = "PrintClipBack";
        public static string PrintClipFront = "PrintClipFront";
        public static string PrintClipVolume = "PrintClipVolume";
        public static string PrintLevelSymbology = "PrintLevelSymbology";
        public static string PrintLineWeights = "PrintLineWeights";
        public static string PrintPatterns = "PrintPatterns";
        public static string PrintPoints = "PrintPoints";
        public static string PrintRaster = "PrintRaster";
        public static string PrintRasterAsGrayscale = "PrintRasterAsGrayscale";
        public static string PrintBinaryRasterAsIs = "PrintBinaryRasterAsIs";
        public static string PrintText = "PrintText";
        public static string PrintTextNodes = "PrintTextNodes";
        public static string PrintTags = "PrintTags";
        public static string PrintTransparency = "PrintTransparency";
        public static string PenTable = "PenTable";
        public static string PU = "PU";
        public static string Rotation = "Rotation";
        public static string Rescale = "Rescale";
        /// <summary>
        /// Rescale, RescaleX and RescaleY are three separate tags; the axis forms are spelled out
        /// in full, not built from Rescale at runtime.
        /// </summary>
        public static string RescaleX = "RescaleX";
        public static string RescaleY = "RescaleY";
        public static string Rasterized = "Rasterized";
        public static string RasterDPI = "RasterDPI";
        public static string RasterQuality = "RasterQuality";
        public static string RasterContrast = "RasterContrast";
        public static string RasterBrightness = "RasterBrightness";
        public static string SourceFilePath = "SourceFilePath";
        public static string Scale = "Scale";
        public static string SearchMasterModel = "SearchMasterModel";
        public static string SearchReferences = "SearchReferences";
        public static string SizeX = "SizeX";
        public static string SizeY = "SizeY";
        public static string PercentMaxSize = "PercentMaxSize";
        public static string SU = "SU";
        /// <summary>
        /// Same text as AutoAreaType; each field keeps its own initializer, so changing one value
        /// does not change the other.
        /// </summary>
        public static string Type = "Type";
        public static string UpdateName = "UpdateName";
        public static string UpdateFromSource = "UpdateFromSource";
        public static string UserWorkspace = "UserWorkspace";
        public static string Units = "Units";
        public static string UseViewBackgroundColorForRender = "UseViewBackgroundColorForRender";
        public static string ViewGroupName = "ViewGroupName";
        public static string ViewName = "ViewName";
        public static string ViewNumber = "ViewNumber";
        public static string Value = "Value";
        /// <summary>
        /// X, Y and Z each hold their own one-letter name as the tag text.
        /// </summary>
        public static string X = "X";
        public static string Y = "Y";
        public static string Z = "Z";
        }
    }
