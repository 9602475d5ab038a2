// Stand-in for the print API: interface ICadPrintStyleSection.
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface ICadPrintStyleSection : IPrintStyleSection
    {
        bool ApplyColorModeToRaster { get; set; }
        SettingsAutoArea AutoArea { get; set; }
        bool AutoCenter { get; set; }
        AutoAlignMode AutoFenceAlignMode { get; set; }
        string BorderComment { get; set; }
        bool ClearData();
        ColorMode ColorMode { get; set; }
        IList<SettingsCustomProperty> CustomProperties { get; }
        DesignAreaMode DesignAreaMode { get; set; }
        string DesignScriptFilePath { get; set; }
        IList<PointMuSuPu> FencePoints { get; }
        bool FullSheet { get; set; }
        bool IgnoreGlobalOriginForFencePoints { get; set; }
        bool IsApplyColorModeToRasterDefined { get; set; }
        bool IsAutoAreaDefined { get; set; }
        bool IsAutoCenterDefined { get; set; }
        bool IsAutoFenceAlignModeDefined { get; set; }
        bool IsBorderCommentDefined { get; set; }
        bool IsColorModeDefined { get; set; }
        bool IsCustomPropertiesDefined { get; set; }
        bool IsDesignAreaModeDefined { get; set; }
        bool IsDesignScriptFilePathDefined { get; set; }
        bool IsFencePointsDefined { get; set; }
        bool IsFullSheetDefined { get; set; }
        bool IsLevelOverridesDefined { get; set; }
        bool IsMaximizeDefined { get; set; }
        bool IsMirrorAboutXDefined { get; set; }
        bool IsMirrorAboutYDefined { get; set; }
        bool IsModelNamesDefined { get; set; }
        bool IsNoDesignScriptDefined { get; set; }
        bool IsNoLevelOverridesDefined { get; set; }
        bool IsNoPenTableDefined { get; set; }
        bool IsNoProjectWorkspaceDefined { get; set; }
        bool IsNoReferenceOverridesDefined { get; set; }
        bool IsNoUserWorkspaceDefined { get; set; }
        bool IsOrientationDefined { get; set; }
        bool IsOriginXDefined { get; set; }
        bool IsOriginYDefined { get; set; }
        bool IsPaperSourceDefined { get; set; }
        bool IsPenTableFilePathDefined { get; set; }
        bool IsPercentMaxSizeDefined { get; set; }
        bool IsPrintBinaryRasterAsIsDefined { get; set; }
        bool IsPrintBorderDefined { get; set; }
        bool IsPrintBrokenAssociationSymbologyDefined { get; set; }
        bool IsPrintClipBackDefined { get; set; }
        bool IsPrintClipFrontDefined { get; set; }
        bool IsPrintClipVolumeDefined { get; set; }
        bool IsPrintConstructionsDefined { get; set; }
        bool IsPrintCustomLineStylesDefined { get; set; }
        bool IsPrintDefsCreationFromModelModeDefined { get; set; }
        bool IsPrintDimensionsDefined { get; set; }
        bool IsPrintDisplaySetDefined { get; set; }
        bool IsPrintEnterDataFieldsDefined { get; set; }
        bool IsPrintFastCellsDefined { get; set; }
        bool IsPrintFastCurvesDefined { get; set; }
        bool IsPrintFenceBoundaryDefined { get; set; }
        bool IsPrintFillDefined { get; set; }
        bool IsPrintLevelSymbologyDefined { get; set; }
        bool IsPrintLineWeightsDefined { get; set; }
        bool IsPrintPatternsDefined { get; set; }
        bool IsPrintPointsDefined { get; set; }
        bool IsPrintRasterAsGrayscaleDefined { get; set; }
        bool IsPrintRasterDefined { get; set; }
        bool IsPrintTagsDefined { get; set; }
        bool IsPrintTextDefined { get; set; }
        bool IsPrintTextNodesDefined { get; set; }
        bool IsPrintTo3DDefined { get; set; }
        bool IsPrintTransparencyDefined { get; set; }
        bool IsPrinterFormDefined { get; set; }
        bool IsProjectWorkspaceDefined { get; set; }
        bool IsRasterBrightnessDefined { get; set; }
        bool IsRasterContrastDefined { get; set; }
        bool IsRasterDPIDefined { get; set; }
        bool IsRasterQualityDefined { get; set; }
        bool IsRasterizedDefined { get; set; }
        bool IsReferenceOverridesDefined { get; set; }
        bool IsRescaleDefined { get; set; }
        bool IsRescaleXDefined { get; set; }
        bool IsRescaleYDefined { get; set; }
        bool IsRotationDefined { get; set; }
        bool IsScaleDefined { get; set; }
        bool IsSizeXDefined { get; set; }
        bool IsSizeYDefined { get; set; }
        bool IsSourceFilePathDefined { get; set; }
        bool IsUnitsDefined { get; set; }
        bool IsUpdateFromSourceDefined { get; set; }
        bool IsUpdateNameDefined { get; set; }
        bool IsUseViewBackgroundColorForRenderDefined { get; set; }
        bool IsUserWorkspaceDefined { get; set; }
        bool IsViewGroupNameDefined { get; set; }
        bool IsViewNameDefined { get; set; }
        bool IsViewNumberDefined { get; set; }
        IList<LevelOverrideInfo> LevelOverrides { get; }
        bool Maximize { set; }
        bool MirrorAboutX { get; set; }
        bool MirrorAboutY { get; set; }
        IList<string> ModelNames { get; }
        bool NoDesignScript { get; set; }
        bool NoLevelOverrides { get; set; }
        bool NoPenTable { get; set; }
        bool NoProjectWorkspace { get; set; }
        bool NoReferenceOverrides { get; set; }
        bool NoUserWorkspace { get; set; }
        Orientation Orientation { get; set; }
        double OriginX { get; set; }
        double OriginY { get; set; }
        string PaperSource { get; set; }
        string PenTableFilePath { get; set; }
        double PercentMaxSize { get; set; }
        bool PrintBinaryRasterAsIs { get; set; }
        bool PrintBorder { get; set; }
        bool PrintBrokenAssociationSymbology { get; set; }
        bool PrintClipBack { get; set; }
        bool PrintClipFront { get; set; }
        bool PrintClipVolume { get; set; }
        bool PrintConstructions { get; set; }
        bool PrintCustomLineStyles { get; set; }
        PrintDefsCreationFromModelMode PrintDefsCreationFromModelMode { get; set; }
        bool PrintDimensions { get; set; }
        bool PrintDisplaySet { get; set; }
        bool PrintEnterDataFields { get; set; }
        bool PrintFastCells { get; set; }
        bool PrintFastCurves { get; set; }
        bool PrintFenceBoundary { get; set; }
        bool PrintFill { get; set; }
        bool PrintLevelSymbology { get; set; }
        bool PrintLineWeights { get; set; }
        bool PrintPatterns { get; set; }
        bool PrintPoints { get; set; }
        bool PrintRaster { get; set; }
        bool PrintRasterAsGrayscale { get; set; }
        bool PrintTags { get; set; }
        bool PrintText { get; set; }
        bool PrintTextNodes { get; set; }
        bool PrintTo3D { get; set; }
        bool PrintTransparency { get; set; }
        string PrinterForm { get; set; }
        string ProjectWorkspace { get; set; }
        double RasterBrightness { get; set; }
        double RasterContrast { get; set; }
        double RasterDPI { get; set; }
        double RasterQuality { get; set; }
        bool Rasterized { get; set; }
        IList<ReferenceOverrideInfo> ReferenceOverrides { get; }
        Bentley.Geometry.DPoint2d Rescale { get; set; }
        double RescaleX { get; set; }
        double RescaleY { get; set; }
        double Rotation { get; set; }
        PrintScale Scale { get; set; }
        void SetCustomPropertiesModified();
        void SetFencePointsModified();
        void SetLevelOverridesModified();
        void SetModelNamesModified();
        void SetReferenceOverridesModified();
        double SizeX { get; set; }
        double SizeY { get; set; }
        string SourceFilePath { get; set; }
        Bentley.Print.Units Units { get; set; }
        IList<string> UnprocessedItems { get; }
        bool UpdateFromSource { set; }
        bool UpdateName { set; }
        bool UseViewBackgroundColorForRender { get; set; }
        string UserWorkspace { get; set; }
        string ViewGroupName { get; set; }
        string ViewName { get; set; }
        int ViewNumber { get; set; }
    }
}
