using System;
using System.Runtime.InteropServices;

// The native structures the glue code points at. The terrain engine they came from is not here; its work is done
// in managed code (TinModel), and each handle type below is a small block of unmanaged memory whose first word is
// a GCHandle to the managed object it stands for (see NativeHandle). Points are the geometry library's _dPoint3d. Blocks that the glue code reads at fixed byte
// offsets are given room for those offsets.
namespace Bentley.DTM
{
    public struct IBcDTM { public IntPtr handle; }
    public struct IBcDTMFeature { public IntPtr handle; }
    public struct IBcDTMDrapedLine { public IntPtr handle; }
    public struct IBcDTMDrapedLinePoint { public IntPtr handle; }
    public struct IBcDTMMesh { public IntPtr handle; }
    public struct IBcDTMEdges { public IntPtr handle; }
    public struct IBcDtmStream { public IntPtr handle; }
    public unsafe struct ManagedBcDTMStream { fixed byte data[16]; }
    public unsafe struct BC_DTM_OBJ { fixed byte data[64]; }
    public unsafe struct DtmString { public sbyte* buffer; public int length; }
    public unsafe struct DTMDynamicFeature { public int featureType; public long featureTag; public long featureId; public _dPoint3d* points; public int numPoints; }
    public unsafe struct DTMFeatureCache { fixed byte data[64]; }
    public struct VOLRANGETAB { public double Low; public double High; public double Cut; public double Fill; }
    public struct P3D { public double x; public double y; public double z; }
    public unsafe struct transform { public fixed double form3d[12]; }
    public struct DTM_SLOPE_TABLE { public double lowElevation; public double highElevation; public double slopeValue; }
    /// <summary>One side-slope row, 272 bytes; its input part starts at 72 (the offsets DTMSideSlopeInput writes).</summary>
    [StructLayout (LayoutKind.Explicit, Size = 272)]
    public struct DTM_SIDE_SLOPE_TABLE
    {
        [FieldOffset (0)] public double width;
        [FieldOffset (8)] public double toEpsilon;
        [FieldOffset (72)] public _dPoint3d pnt;
        [FieldOffset (96)] public int radialOption;
        [FieldOffset (100)] public int sideSlopeOption;
        [FieldOffset (104)] public int slopeToDTM;
        [FieldOffset (112)] public double toElevation;
        [FieldOffset (120)] public double toDeltaElevation;
        [FieldOffset (128)] public double toHorizontalDistance;
        [FieldOffset (136)] public double cutSlope;
        [FieldOffset (144)] public double fillSlope;
        [FieldOffset (152)] public int cutFillSlopeOption;
        [FieldOffset (156)] public int cutFillDTM;
        [FieldOffset (160)] public int chainId;
        [FieldOffset (164)] public int isSlopeForced;
        [FieldOffset (168)] public double forcedSlope;
        [FieldOffset (176)] public int startPtIndex;
        [FieldOffset (184)] public double startPtElev;
        [FieldOffset (192)] public int endPtIndex;
        [FieldOffset (200)] public double endPtElev;
        [FieldOffset (208)] public int toPtIndex;
        [FieldOffset (216)] public double toPtElev;
        [FieldOffset (232)] public double toPtHDistance;
        [FieldOffset (240)] public double toPtVDistance;
        [FieldOffset (256)] public double distToPt;
        [FieldOffset (264)] public double gradeToPt;
    }
    public unsafe struct DTM_DUPLICATE_POINT_ERROR { public double x; public double y; public double z; public int dtmFeatureType; public int pad; public long dtmFeatureId; public long dtmUserTag; }
    public unsafe struct DTM_CROSSING_FEATURE_ERROR { public double intersectionX; public double intersectionY; public int dtmFeatureType1; public long dtmFeatureId1; public int segmentOfset1; public double elevation1; public double distance1; public int dtmFeatureType2; public long dtmFeatureId2; public int segmentOfset2; public double elevation2; public double distance2; }

    [Flags]
    public enum CleanUpOptions
    {
        None = 0,
        CleanUpDuplicateFeaturePoints = 1,
        CleanUpCollinearPoints = 2,
    }

    /// <summary>Each forwarder keeps three GCHandle words: itself, the user object (+4) and the delegate (+8).</summary>
    public unsafe struct DTMTransformCallbackForwarder { fixed byte data[16]; }
    public unsafe struct DTMDuplicatePointsBrowsingCallbackForwarder { fixed byte data[16]; }
    public unsafe struct DTMCrossingFeaturesBrowsingCallbackForwarder { fixed byte data[16]; }
    public unsafe struct DTMDynamicFeaturesBrowsingCallbackForwarder { fixed byte data[16]; }
    public unsafe struct DTMFeaturesBrowsingCallbackForwarder { fixed byte data[16]; }
    public unsafe struct DTMPointsCallbackForwarder { fixed byte data[16]; }
    public unsafe struct DTMPointFeaturesCallbackForwarder { fixed byte data[16]; }
    public unsafe struct DTMTriangleMeshBrowsingCallbackForwarder { fixed byte data[16]; }
    public unsafe struct DTMContoursBrowsingCallbackForwarder { fixed byte data[16]; }
    public unsafe struct DTMSinglePointFeaturesBrowsingCallbackForwarder { fixed byte data[16]; }
    public unsafe struct DTMSlopeIndicatorCallbackForwarder { fixed byte data[16]; }
}

/// <summary>GCHandle roots kept by the glue code: one 32-bit word each.</summary>
public struct StreamRoot { public int handle; }
public struct DtmRoot { public int handle; }
public struct ObjectRoot { public int handle; }
public struct TransformCallbackRoot { public int handle; }
public struct DuplicatePointsRoot { public int handle; }
public struct CrossingFeaturesRoot { public int handle; }
public struct DynamicFeaturesRoot { public int handle; }
public struct PointArrayRoot { public int handle; }
public struct LinearFeaturesRoot { public int handle; }
public struct TriangleMeshRoot { public int handle; }
public struct ContoursRoot { public int handle; }
public struct PointsRoot { public int handle; }
public struct PointFeaturesRoot { public int handle; }
public struct SinglePointFeaturesRoot { public int handle; }
public struct SlopeIndicatorsRoot { public int handle; }
public unsafe struct _s__ThrowInfo { fixed byte data[16]; }
public unsafe struct _EXCEPTION_POINTERS { public void* ExceptionRecord; public void* ContextRecord; }

namespace std
{
    /// <summary>Vectors: allocator word, then first, last and end pointers (32-bit).</summary>
    public unsafe struct DtmStringVector { fixed byte data[16]; }
    public unsafe struct DtmStringIterator { public int ptr; }
    public unsafe struct PointVector { fixed byte data[16]; }
    public unsafe struct FeatureVector { fixed byte data[16]; }
    public unsafe struct DtmStringAllocator { fixed byte data[4]; }
    public unsafe struct PointAllocator { fixed byte data[4]; }
    public unsafe struct exception { fixed byte data[12]; }
    public unsafe struct f { fixed byte data[12]; }
    public unsafe struct logic_error { fixed byte data[40]; }
}

namespace Bentley.DTM
{
    /// <summary>A native array of points: its data pointer and count.</summary>
    public unsafe struct IDTMPointArray { public _dPoint3d* points; public int count; }
}

namespace Bentley
{
    /// <summary>One feature record of the engine: type, id, user tag, points.</summary>
    public unsafe struct DtmFeatureRecord { public int featureType; public long featureId; public long userTag; public _dPoint3d* points; public int numPoints; }
}
