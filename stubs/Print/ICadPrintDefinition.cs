// Stand-in for the print API: interface ICadPrintDefinition.
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface ICadPrintDefinition : IPrintDefinition
    {
        string MasterModelName { get; set; }
        void UpdateName();
        Bentley.Geometry.DPoint2d Size { get; }
        Bentley.Geometry.DPoint2d Origin { get; }
        Bentley.Geometry.DPoint2d FormTotalSize { get; }
        IPrinterForm PrinterForm { get; set; }
        double ScaleMU { get; }
        double ScalePU { get; }
        Bentley.Print.Units Units { get; set; }
        string ViewGroupName { get; set; }
        string ViewName { get; set; }
        int ViewIndex { get; set; }
        FileSpec PenTableFspec { get; set; }
        FileSpec DesignScriptFspec { get; set; }
        bool DgnStateStoreInactiveData { get; set; }
        void SetScale(double scaleMU, double scalePU);
        bool ApplyColorModeToRaster { get; set; }
        bool DgnStateStoreColorTable { get; set; }
        bool DgnStateStoreFullLevels { get; set; }
        bool DgnStateStoreLevels { get; set; }
        bool DgnStateStoreNamedViews { get; set; }
        bool DgnStateStoreRasterReferences { get; set; }
        bool DgnStateStoreReferences { get; set; }
        bool IsAutoCenter { get; set; }
        bool IsFullSheet { get; set; }
        bool IsMirrorAboutX { get; set; }
        bool IsMirrorAboutY { get; set; }
        bool IsPrintTo3D { get; set; }
        bool IsRasterized { get; set; }
        bool PrintBinaryRasterAsIs { get; set; }
        bool PrintBorder { get; set; }
        bool PrintBrokenAssociationSymbology { get; set; }
        bool PrintClipBack { get; set; }
        bool PrintClipFront { get; set; }
        bool PrintClipVolume { get; set; }
        bool PrintConstructions { get; set; }
        bool PrintCustomLineStyles { get; set; }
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
        bool PrintTransparency { get; set; }
        bool UseViewBackgroundColorForRender { get; set; }
        string BorderComment { get; set; }
        string PaperSource { get; set; }
        string ProjectWorkspace { get; set; }
        string UserWorkspace { get; set; }
        double OriginX { get; set; }
        double OriginY { get; set; }
        double SizeX { get; set; }
        double SizeY { get; set; }
        double Rotation { get; set; }
        double RasterBrightness { get; set; }
        double RasterContrast { get; set; }
        double RasterDPI { get; set; }
        double RasterQuality { get; set; }
        AutoAlignMode AutoFenceAlignMode { get; set; }
        ColorMode ColorMode { get; set; }
        DesignAreaMode DesignAreaMode { get; set; }
        Orientation Orientation { get; set; }
        bool IsColorModeDisabled { get; }
        bool IsPrintFenceBoundaryDisabled { get; }
        bool IsPrintTo3DDisabled { get; }
        bool IsRasterizedDisabled { get; }
        bool IsFenceDefined { get; }
        bool IsSheetDefined { get; }
        bool IsMasterModel3d { get; }
        bool IsRendered { get; }
        bool IsPrintRotation90or270 { get; }
        bool IsPrintRotationOrthogonal { get; }
        Bentley.Geometry.DPoint2d FormPrintableOffset { get; }
        Bentley.Geometry.DPoint2d FormPrintableSize { get; }
        Bentley.Geometry.DPoint3d MasterModelGlobalOrigin { get; }
        double MasterModelSubUnitsPerMasterUnit { get; }
        double MasterModelUorsPerSubUnit { get; }
        Bentley.Geometry.DPoint2d Rescale { get; set; }
        void Maximize();
        IList<LevelOverrideInfo> LevelOverrides { get; set; }
        IList<ReferenceOverrideInfo> ReferenceOverrides { get; set; }
        string[] GetDgnStateMasterModelNames();
        bool[] GetDgnStateValidViewIndices();
        string[] GetDgnStateViewGroupNames();
        string[] GetDgnStateViewNames();
        Bentley.Geometry.DPoint3d[] GetFencePoints();
        bool SetFencePoints(Bentley.Geometry.DPoint3d[] points);
        bool SetFenceFromAutoArea(SettingsAutoArea settings);
        bool SetFenceFromFitRange(bool fitToActiveModel);
        ICollection<Bentley.Geometry.DPoint2d> GetPrintPolygon();
    }
}
