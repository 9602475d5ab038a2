using System.Runtime.InteropServices;

// The native engine's types the wrappers point at. Each is seen only through pointers; a struct lists the member
// functions the wrappers call, each bound to the engine's export of that name (NativeMethods). Only the dimension's
// style-data read and write have an engine behind them here (stubs/native/TD_Db.c); the rest are declarations.
public struct DwfPageDataArray { }
public struct OdDbDynBlockReferencePropertyArray { }
public struct OdDwfImport { }
public struct OdGeAugPolyline3d { }
public struct OdGeBoundBlock2d { }
public struct OdGeBoundBlock3d { }
public struct OdGeBoundedPlane { }
public struct OdGeCompositeCurve2d { }
public struct OdGeCompositeCurve3d { }
public struct OdGeCone { }
public struct OdGeCubicSplineCurve2d { }
public struct OdGeCubicSplineCurve3d { }
public struct OdGeCurve2d { }
public struct OdGeCurve2dCollection { }
public struct OdGeCurve3d { }
public struct OdGeCurve3dCollection { }
public struct OdGeCurveBoundary { }
public struct OdGeCurveCurveInt2d { }
public struct OdGeCurveCurveInt3d { }
public struct OdGeCylinder { }
public struct OdGeEllipArc2d { }
public struct OdGeEllipArc3d { }
public struct OdGeEntity2d { }
public struct OdGeEntity3d { }
public struct OdGeExternalBoundedSurface { }
public struct OdGeExternalCurve2d { }
public struct OdGeExternalCurve3d { }
public struct OdGeExternalSurface { }
public struct OdGeInterval { }
public struct OdGeLine3d { }
public struct OdGeLineSeg3d { }
public struct OdGeLinearEnt3d { }
public struct OdGeNurbCurve2d { }
public struct OdGeNurbCurve3d { }
public struct OdGeNurbSurface { }
public struct OdGeOffsetCurve2d { }
public struct OdGeOffsetCurve3d { }
public struct OdGeOffsetSurface { }
public struct OdGePlanarEnt { }
public struct OdGePlane { }
public struct OdGePointEnt3d { }
public struct OdGePointOnCurve3d { }
public struct OdGePolyline3d { }
public struct OdGePosition2d { }
public struct OdGePosition3d { }
public struct OdGeRay2d { }
public struct OdGeRay3d { }
public struct OdGeSplineEnt2d { }
public struct OdGeSplineEnt3d { }
public struct OdGeSurface { }
public struct OdGiViewportTraits { }
public struct OdGiVisualStyleTraits { }
public struct OdGiWorldGeometry { }
public struct OdGsNodeArray { }
public struct OdMgDynamicLinkerReactor { }
public struct OdResBuf { }
public struct OdRxDictionary { }
public struct OdRxDictionaryIterator { }
public struct OdRxDynamicLinker { }
public struct OdRxModule { }
public struct OdRxVariant { }
public struct OdString { }
public struct OdStringArray { }
public struct OdVariant { }
public struct PageParamsArray { }

public unsafe struct OdGeKnotVector
{
    public int append(double value) { fixed (OdGeKnotVector* self = &this) return NativeMethods.OdGeKnotVector_append(self, value); }
    public double* at(int index) { fixed (OdGeKnotVector* self = &this) return NativeMethods.OdGeKnotVector_at(self, index); }
    public bool contains(double value) { fixed (OdGeKnotVector* self = &this) return NativeMethods.OdGeKnotVector_contains(self, value); }
    public bool isOnKnot(double value) { fixed (OdGeKnotVector* self = &this) return NativeMethods.OdGeKnotVector_isOnKnot(self, value); }
    public int length() { fixed (OdGeKnotVector* self = &this) return NativeMethods.OdGeKnotVector_length(self); }
    public int multiplicityAt(int index) { fixed (OdGeKnotVector* self = &this) return NativeMethods.OdGeKnotVector_multiplicityAt(self, index); }
    public void removeAt(int index) { fixed (OdGeKnotVector* self = &this) NativeMethods.OdGeKnotVector_removeAt(self, index); }
    public void reverse() { fixed (OdGeKnotVector* self = &this) NativeMethods.OdGeKnotVector_reverse(self); }
    public void setLogicalLength(int length) { fixed (OdGeKnotVector* self = &this) NativeMethods.OdGeKnotVector_setLogicalLength(self, length); }
    public void setRange(double lower, double upper) { fixed (OdGeKnotVector* self = &this) NativeMethods.OdGeKnotVector_setRange(self, lower, upper); }
}

public unsafe struct OdDbDimension
{
    public void getDimstyleData(Teigha.DatabaseServices.OdDbDimStyleTableRecord* record) { fixed (OdDbDimension* self = &this) NativeMethods.odDbDimension_getDimstyleData(self, record); }
    public void setDimstyleData(Teigha.DatabaseServices.OdDbDimStyleTableRecord* record) { fixed (OdDbDimension* self = &this) NativeMethods.odDbDimension_setDimstyleData(self, record); }
}

/// <summary>The native DWF export parameters (32-bit layout: the page-data array at byte 64).</summary>
[StructLayout(LayoutKind.Explicit, Size = 76)]
public unsafe struct DwExportParams
{
    [FieldOffset(0)] public Teigha.DatabaseServices.OdDbDatabase* DwExportParams_mDatabase;
    [FieldOffset(8)] public Teigha.Export_Import.DwfFormat DwExportParams_mFormat;
    [FieldOffset(12)] public Teigha.Export_Import.DwfVersion DwExportParams_mVersion;
    [FieldOffset(16)] public uint DwExportParams_mBackgroundColor;
    [FieldOffset(20)] public uint* DwExportParams_mPalette;
    [FieldOffset(28)] public int DwExportParams_mXsize;
    [FieldOffset(32)] public int DwExportParams_mYsize;
    [FieldOffset(36)] public uint DwExportParams_mMaxPointsInPolygon;
    [FieldOffset(40)] public ushort DwExportParams_mMaxRasterResolution;
    [FieldOffset(42)] public bool DwExportParams_mUseHLR;
    [FieldOffset(43)] public bool DwExportParams_mExportInvisibleLayers;
    [FieldOffset(44)] public bool DwExportParams_mForceInitialViewToExtents;
    [FieldOffset(45)] public bool DwExportParams_mSkipLayerInfo;
    [FieldOffset(46)] public bool DwExportParams_mSkipNamedViewsInfo;
    [FieldOffset(47)] public bool DwExportParams_mInkedArea;
    [FieldOffset(48)] public bool DwExportParams_mColorMapOptimize;
    [FieldOffset(49)] public bool DwExportParams_mRGBToJpeg;
    [FieldOffset(50)] public bool DwExportParams_mExportInvisibleText;
}

/// <summary>The native PDF export parameters (32-bit layout: layouts at byte 12, page parameters at byte 16).</summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
public unsafe struct PDFExportParams
{
    [FieldOffset(0)] public Teigha.DatabaseServices.OdDbDatabase* PDFExportParams_mDatabase;
    [FieldOffset(8)] public bool PDFExportParams_mUseHLR;
    [FieldOffset(9)] public bool PDFExportParams_mEncodeStream;
    [FieldOffset(20)] public Teigha.Export_Import.PDFExportFlags PDFExportParams_mFlags;
    [FieldOffset(24)] public Teigha.Export_Import.PDFExportVersions PDFExportParams_mVersions;
    [FieldOffset(28)] public uint PDFExportParams_mBackgroundColor;
    [FieldOffset(32)] public uint* PDFExportParams_mPalette;
}
public struct OdDbSubentId { }
public struct OdDbFullSubentPath { }
