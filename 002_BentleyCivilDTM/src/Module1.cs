/*
 * Declares the native terrain-model and C runtime exports used by a managed DTM layer, and adds
 * the glue those exports need. Static callbacks receive a void* user pointer from native browsing
 * code. Each one checks that pointer and casts it to a forwarder. A Forward method then reads the
 * user object from the GC handle at +4 and the delegate from the handle at +8, and turns the
 * delegate's bool into 0 to continue or 1 to stop. The Alloc, Set, Get and Free root helpers keep
 * managed objects reachable from native memory through a GCHandle stored as a 32-bit int, and must
 * run in that order. The vector helpers read first, last and end pointers at +4, +8 and +12, with
 * 24-byte points, 8-byte strings and 32-byte feature records.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using Bentley.DTM;
using Bentley.Exceptions;
using Bentley.Geometry;
using Bentley.Civil.DTM;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
internal static partial class Module1
{
    /// <summary>
    /// Each declaration in this block binds a native export by its exact name. EntryPoint must
    /// match the export character for character, and CallingConvention must match how the export
    /// was built, or the call leaves the stack or the this register wrong.
    /// SuppressUnmanagedCodeSecurity skips the runtime's per-call stack walk for unmanaged code
    /// permission. SetLastError = true makes the marshaler save the Win32 last error after the
    /// call, for Marshal.GetLastWin32Error. With ThisCall the first argument is passed as the this
    /// pointer; here that is the storage being constructed.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("hrdmodeling.dll", EntryPoint = "??0logic_error@std@@QAE@ABU01@@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe std.f* ConstructLogicError(std.f* error, std.f* other);

    /// <summary>
    /// Takes the same std.f pointer as its this argument and returns nothing. It pairs with the two
    /// ConstructLogicError overloads that build into such storage.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("hrdmodeling.dll", EntryPoint = "??1logic_error@std@@UAE@XZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public static extern unsafe void DestroyLogicError(std.f* error);

    /// <summary>
    /// Returns a raw sbyte pointer into native memory, not a managed string. LogicErrorWhat is the
    /// only caller shown, and it passes an address offset into a std.logic_error.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", EntryPoint = "?what@exception@std@@UBEPBDXZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* ExceptionWhat(std.f* error);

    /// <summary>
    /// delete and FreeNative bind the same export in the same DLL with the same convention, so a
    /// call through either reaches identical native code. DestroyDtmString releases string buffers
    /// through FreeNative. TidyStringVector, TidyPointVector, DeallocatePoints and DestroyDtmString
    /// with flag bit 0 use delete.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", EntryPoint = "??3@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* memory);

    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??3@YAXPAX@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void FreeNative(void* memory);

    [DllImport("hrdmodeling.dll", EntryPoint = "??2@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* AllocateNative(uint size);

    /// <summary>
    /// The three ConstructException overloads bind three different exports. They are told apart
    /// only by their second parameter: another exception to copy from, an sbyte** message, or none
    /// at all.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("hrdmodeling.dll", EntryPoint = "??0exception@std@@QAE@ABU01@@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public static extern unsafe std.exception* ConstructException(std.exception* error, std.exception* other);

    [DllImport("hrdmodeling.dll", EntryPoint = "??1exception@std@@UAE@XZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void DestroyException(std.exception* error);

    [DllImport("hrdmodeling.dll", EntryPoint = "??0exception@std@@QAE@ABQBD@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* ConstructException(std.exception* error, sbyte** message);

    /// <summary>
    /// Message-taking overload of ConstructLogicError. The message is a raw sbyte pointer, so its
    /// buffer must stay in place for the call.
    /// </summary>
    [DllImport("hrdmodeling.dll", EntryPoint = "??0logic_error@std@@QAE@ABV01@@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.f* ConstructLogicError(std.f* error, sbyte* message);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("hrdmodeling.dll", EntryPoint = "??0exception@std@@QAE@XZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe std.exception* ConstructException(std.exception* error);

    /// <summary>
    /// Binds the C runtime throw helper with StdCall. Both arguments are raw addresses; the
    /// exception object and its throw information must stay valid while native unwinding uses them.
    /// </summary>
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "_CxxThrowException", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

    /// <summary>
    /// The @ prefix lets the C# keyword new serve as the method name. The export name is unchanged.
    /// </summary>
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??2@YAPAXI@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint size);

    /// <summary>
    /// MarshalAs(U1) sends flag as a single byte instead of the four-byte BOOL the marshaler uses
    /// for bool by default. The remaining pointers, including the two IBcDTM** slots, cross without
    /// marshaling. The memory behind them must stay fixed for the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmEditing_insertPointIntoDtmObject@@YAHPAUBC_DTM_OBJ@@PAU_dPoint3d@@HNH_NPANPAPAU1@3@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public static extern unsafe int InsertPointsIntoDtm(IBcDTM* dtm, _dPoint3d* points, int numPoints, double value, [MarshalAs(UnmanagedType.U1)] bool flag, double* result, IBcDTM** firstDtm, IBcDTM** secondDtm);

    /// <summary>
    /// Single-point form of the insert above. It passes the _dPoint3d by value instead of an array
    /// and count, and binds a different export.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmEditing_insertPointIntoDtmObject@@YAHPAUBC_DTM_OBJ@@U_dPoint3d@@NH_NPANPAPAU1@2@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public static extern unsafe int InsertPointIntoDtm(IBcDTM* dtm, _dPoint3d point, double value, [MarshalAs(UnmanagedType.U1)] bool flag, double* result, IBcDTM** firstDtm, IBcDTM** secondDtm);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmObject_getFaceCount@@YAHPAUBC_DTM_OBJ@@PAH@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetFaceCount(IBcDTM* dtm, int value);

    /// <summary>
    /// memoryAllocated is the address of a 64-bit long.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmObject_getMemoryAllocated@@YAHPAUBC_DTM_OBJ@@PA_J@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetMemoryAllocated(IBcDTM* dtm, long* memoryAllocated);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getLastErrorMessage@@YAHPAUBC_DTM_OBJ@@_JPAU_dPoint3d@@H@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetLastErrorMessage(IBcDTM* dtm, long value, _dPoint3d* points, int numPoints);

    /// <summary>
    /// The nine double arguments have no names here, so callers must supply them in the native
    /// order. features and numFeatures are the addresses of a feature-array pointer and of a count.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmObject_getFeatureDefinitionsByLocationFromObject@@YAHPAUBC_DTM_OBJ@@PAHNNNNNNNNPAPAUDTMDynamicFeature@DTM_API@@0@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public static extern unsafe int GetFeatureDefinitionsByLocation(IBcDTM* dtm, int* featureTypes, double value1, double value2, double value3, double value4, double value5, double value6, double value7, double value8, double value9, DTMDynamicFeature** features, int* numFeatures);

    /// <summary>
    /// flags is a pointer to managed bool, so each element at that address is one byte wide.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmObject_getPointFeatureDefinitionsByPropertiesFromObject@@YAHPAUBC_DTM_OBJ@@PA_NNNPAPAX1PAH@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public static extern unsafe int GetPointFeatureDefinitionsByProperties(IBcDTM* dtm, bool* flags, double value1, double value2, double value3, double value4, double value5, double value6);

    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getFeatureDefinitionsByPropertiesFromObject@@YAHPAUBC_DTM_OBJ@@NNNPAPAUDTMDynamicFeature@DTM_API@@PAH@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetFeatureDefinitionsByProperties(IBcDTM* dtm, double value1, double value2, double value3, DTMDynamicFeature** features, int* numFeatures);

    /// <summary>
    /// Like GetFeatureParametersByProperties below, it mixes by-value doubles with four double
    /// addresses and a one-byte bool pointer. The arguments are matched purely by position.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getBreakPointFeaturesByPropertiesFromObject@@YAHPAUBC_DTM_OBJ@@NNNPA_NPAN3333PAPAUDTMDynamicFeature@DTM_API@@PAH@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetBreakPointFeaturesByProperties(IBcDTM* dtm, double value1, double value2, double value3, bool* flags, double* result1, double* result2, double* result3, double* result4, DTMDynamicFeature** features, int* numFeatures);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getFeatureParametersByPropertiesFromObject@@YAHPAUBC_DTM_OBJ@@NNPA_NPAN3333PAPAUDTMDynamicFeature@DTM_API@@PAH@Z", SetLastError = true)]
    public static extern unsafe int GetFeatureParametersByProperties(IBcDTM* dtm, double value1, double value2, bool* flags, double* result1, double* result2, double* result3, double* result4, DTMDynamicFeature** features, int* numFeatures);

    /// <summary>
    /// firstCount and secondCount are int addresses passed without marshaling.
    /// </summary>
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getFeatureHullsFromObject@@YAHPAUBC_DTM_OBJ@@HNPAPAU1@10@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetFeatureHulls(IBcDTM* dtm, int featureType, double tolerance, IBcDTM* firstDtm, IBcDTM* secondDtm, int* firstCount, int* secondCount);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_propagateFeaturesDefinedByUserAttributeToObject@@YAHPAUBC_DTM_OBJ@@HH@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PropagateUserAttributeFeatures(IBcDTM* dtm, int value1, int value2);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_copyLinearFeaturesToTinPoints@@YAHPAUBC_DTM_OBJ@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CopyLinearFeaturesToTinPoints(IBcDTM* dtm);

    [DllImport("hrdmodeling.dll", EntryPoint = "?bcdtmObject_getNumHulls@@YAHPAUBC_DTM_OBJ@@PAH@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetNumHulls(IBcDTM* dtm, int* numHulls);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_modifyTinPointForBreaklineStringArrays@@YAHPAUBC_DTM_OBJ@@PAU_dPoint3d@@HW4DTMFeatureType@DTM_API@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ModifyTinPointForBreaklines(IBcDTM* dtm, _dPoint3d* points, int numPoints, int featureType);

    /// <summary>
    /// point is passed by address, so the caller keeps ownership of the struct it points to.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_modifyTinPointByIndex@@YAHPAUBC_DTM_OBJ@@HPAU_dPoint3d@@@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int ModifyTinPointByIndex(IBcDTM* dtm, int index, _dPoint3d* point);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmObject_createFeatureId@@YAHPAUBC_DTM_OBJ@@PAI@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CreateFeatureId(IBcDTM* dtm, uint featureId);

    /// <summary>
    /// featureId is the address of a uint.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getFeatureId@@YAHPAUBC_DTM_OBJ@@PAI@Z", SetLastError = true)]
    public static extern unsafe int GetFeatureId(IBcDTM* dtm, uint* featureId);

    /// <summary>
    /// The four GetSectionPoint* declarations share one tail: two int addresses followed by a
    /// double address, passed as raw pointers.
    /// </summary>
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getSectionPointByXY@@YAHPAUBC_DTM_OBJ@@HHNNPAH11PAN@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetSectionPointByXY(IBcDTM* dtm, int value1, int value2, double x, double y, int* result1, int* result2, double* result3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getSectionPointByStationOffset@@YAHPAUBC_DTM_OBJ@@HHNPAH1PAN@Z", SetLastError = true)]
    public static extern unsafe int GetSectionPointByStationOffset(IBcDTM* dtm, int value1, int value2, double station, int* result1, int* result2, double* result3);

    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getSectionPointByDirection@@YAHPAUBC_DTM_OBJ@@HHNNPAH1PAN@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetSectionPointByDirection(IBcDTM* dtm, int value1, int value2, double value3, double value4, int* result1, int* result2, double* result3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("hrdmodeling.dll", EntryPoint = "?bcdtmObject_getSectionPointByCrossing@@YAHPAUBC_DTM_OBJ@@HHNPAH1PAN@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetSectionPointByCrossing(IBcDTM* dtm, int value1, int value2, double value3, int* result1, int* result2, double* result3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_applyUserAttributesToObject@@YAHPAUBC_DTM_OBJ@@@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int ApplyUserAttributes(IBcDTM* dtm);

    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmObject_copyVoidLinesToTinPoints@@YAHPAUBC_DTM_OBJ@@@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CopyVoidLinesToTinPoints(IBcDTM* dtm);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_restoreVoidLinesFromTinHull@@YAHPAUBC_DTM_OBJ@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int RestoreVoidLinesFromTinHull(IBcDTM* dtm);

    /// <summary>
    /// result1 and result2 are int addresses passed as raw pointers; tolerance is passed by value.
    /// </summary>
    [DllImport("hrdmodeling.dll", EntryPoint = "?bcdtmObject_getPolygon@@YAHPAUBC_DTM_OBJ@@HPAPAU_dPoint3d@@PAHN@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetPolygon(IBcDTM* dtm, int value, int* result1, int* result2, double tolerance);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getFirstPointP@@YAHPAUBC_DTM_OBJ@@H@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetFirstPoint(IBcDTM* dtm, int value);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", EntryPoint = "?bcdtmObject_getFeatureExtent@@YAHPAUBC_DTM_OBJ@@_JPAN1@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetFeatureExtent(IBcDTM* dtm, long* result, int value);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getHullExtent@@YAHPAUBC_DTM_OBJ@@H@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetHullExtent(IBcDTM* dtm, long value);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getStatusStatisticsFromObject@@YAHPAUBC_DTM_OBJ@@HPANPAJ3@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetStatusStatistics(IBcDTM* dtm, long* result, int value);

    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_deleteFeatureType@@YAHPAUBC_DTM_OBJ@@H@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DeleteFeatureType(IBcDTM* dtm, long featureType);

    /// <summary>
    /// The two GetIntersectVector overloads bind different exports. One takes an extra leading int;
    /// both end with a long tag and a long address.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getIntersectVectorFromObject@@YAHPAUBC_DTM_OBJ@@HPAU_dPoint3d@@HJ_J1Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetIntersectVector(IBcDTM* dtm, int value, _dPoint3d* points, int numPoints, long tag, long* result);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getIntersectVectorFromObject@@YAHPAUBC_DTM_OBJ@@PAU_dPoint3d@@HJ_J1Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetIntersectVector(IBcDTM* dtm, _dPoint3d* points, int numPoints, long tag, long* result);

    /// <summary>
    /// The two GetIntersectPoint overloads differ only by the long tag argument, and each binds its
    /// own export.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getIntersectPointFromObject@@YAHPAUBC_DTM_OBJ@@U_dPoint3d@@_JPA_J@Z", SetLastError = true)]
    public static extern unsafe int GetIntersectPoint(IBcDTM* dtm, _dPoint3d point, long tag, long* result);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmObject_getIntersectPointFromObject@@YAHPAUBC_DTM_OBJ@@U_dPoint3d@@PA_J@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetIntersectPoint(IBcDTM* dtm, _dPoint3d point, long* result);

    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmObject_polygonalConstraintPreloadRestoreTriangle@@YAHPAUBC_DTM_OBJ@@PAU_dPoint3d@@H@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PolygonalConstraintPreloadRestoreTriangle(IBcDTM* dtm, _dPoint3d* points, int numPoints);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_polygonalPreloadRestoreTriangle@@YAHPAUBC_DTM_OBJ@@U_dPoint3d@@@Z", SetLastError = true)]
    public static extern unsafe int PolygonalPreloadRestoreTriangle(IBcDTM* dtm, _dPoint3d point);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_polygonalConstraintSetZToExistingPoints@@YAHPAUBC_DTM_OBJ@@NN@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PolygonalConstraintSetZToExistingPoints(IBcDTM* dtm, double value1, double value2);

    /// <summary>
    /// transformation is passed as a raw transform pointer, not as a marshaled managed object.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_transformObject@@YAHPAUBC_DTM_OBJ@@PAVTransform@Geometry@Bentley@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int TransformDtm(IBcDTM* dtm, transform* transformation);

    /// <summary>
    /// GetEdges and GetMesh return raw pointers to native result objects. Nothing in this file
    /// wraps or releases them.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getEdges@@YAPAUBCDTM_Edges@DTM_API@@PAUBC_DTM_OBJ@@HHU_dPoint3d@@H@Z", SetLastError = true)]
    public static extern unsafe IBcDTMEdges* GetEdges(IBcDTM* dtm, _dPoint3d* points, int numPoints);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getMesh@@YAPAUBCDTM_Mesh@DTM_API@@PAUBC_DTM_OBJ@@HHHHPAU_dPoint3d@@H@Z", SetLastError = true)]
    public static extern unsafe IBcDTMMesh* GetMesh(IBcDTM* dtm, int value1, int value2, _dPoint3d* points, int numPoints);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_addPointsToDtmFeatureTypeUsingTolerancePoint@@YAHPAUBC_DTM_OBJ@@HN@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int AddPointsToFeatureTypeUsingTolerance(IBcDTM* dtm, int featureType, double tolerance);

    /// <summary>
    /// CreateTinPointer, CreateTinPointerDrapeTin and CloneTin return an IBcDTM pointer rather than
    /// an int, so callers receive the native object address directly.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_createTinPointer@@YAHPAUBC_DTM_OBJ@@PAU1@NPAU_dPoint3d@@H@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe IBcDTM* CreateTinPointer(IBcDTM* dtm, double value, _dPoint3d* points, int numPoints);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_createTinPointerDrapeTin@@YAHPAUBC_DTM_OBJ@@0PAU_dPoint3d@@H@Z", SetLastError = true)]
    public static extern unsafe IBcDTM* CreateTinPointerDrapeTin(IBcDTM* dtm, IBcDTM* drapeDtm, _dPoint3d* points, int numPoints);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_cloneTin@@YAHPAUBC_DTM_OBJ@@PAPAU1@@Z", SetLastError = true)]
    public static extern unsafe IBcDTM* CloneTin(IBcDTM* dtm);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_copyTin@@YAHPAUBC_DTM_OBJ@@0@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CopyTin(IBcDTM* dtm, IBcDTM* targetDtm);

    /// <summary>
    /// The fourteen arguments are matched by position alone. Pointers go across as raw addresses,
    /// and ranges with numRanges describe a VOLRANGETAB array.
    /// </summary>
    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmObject_copyToPointArrays@@YAHPAUBC_DTM_OBJ@@PANP2N2PAHPAPAU_dPoint3d@@P6AHN33PAXPAH@ZPAX2@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CopyToPointArrays(IBcDTM* dtm, double* value1, double* value2, double* value3, double* value4, int* count, double* value5, std.DtmStringVector* strings, IBcDTM* targetDtm, int value6, _dPoint3d* points, int numPoints, VOLRANGETAB* ranges, int numRanges);

    /// <summary>
    /// Same argument pattern as CopyToPointArrays, except targetDtm is gone and an int and a double
    /// take its place before points.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_copyToPointMemoryArrays@@YAHPAUBC_DTM_OBJ@@PANP2N2PAHPAPAU_dPoint3d@@P6AHN33PAXPAH@ZH2P3AHH4PAX3@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CopyToPointMemoryArrays(IBcDTM* dtm, double* value1, double* value2, double* value3, double* value4, int* count, double* value5, std.DtmStringVector* strings, int value6, double value7, _dPoint3d* points, int numPoints, VOLRANGETAB* ranges, int numRanges);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_copyTriangleMemoryArrays@@YAHPAUBC_DTM_OBJ@@PANP2N2PAPAU_dPoint3d@@PAH6P6AH0HH_J444@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CopyTriangleMemoryArrays(IBcDTM* dtm, double* value1, double* value2, double* value3, std.DtmStringVector* strings, IBcDTM* targetDtm, _dPoint3d* points, int numPoints);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_copyToDtmObjectUsingPropertyFilter@@YAHPAUBC_DTM_OBJ@@PANP2N2P6AH0@ZPAX3HP2AH1P3AHH4PAX3@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CopyToDtmUsingPropertyFilter(IBcDTM* dtm, double* value1, double* value2, double* value3, double* value4, std.DtmStringVector* strings, IBcDTM* targetDtm, _dPoint3d* points, int numPoints, VOLRANGETAB* ranges, int numRanges);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_copyToDtmObjectInRangeUsingPropertyFilter@@YAHPAUBC_DTM_OBJ@@PANP2N2P6AH0@Z0HNP2AH1P3AHH4PAX3@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CopyToDtmInRangeUsingPropertyFilter(IBcDTM* dtm, double* value1, double* value2, double* value3, double* value4, std.DtmStringVector* strings, double value5, _dPoint3d* points, int numPoints, VOLRANGETAB* ranges, int numRanges);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_copyToDtmObjectInRegionUsingPropertyFilter@@YAHPAUBC_DTM_OBJ@@PANP2N2P6AH0@Z0H2P3AHH4PAX3@Z", SetLastError = true)]
    public static extern unsafe int CopyToDtmInRegionUsingPropertyFilter(IBcDTM* dtm, double* value1, double* value2, double* value3, double* value4, IBcDTM* targetDtm, _dPoint3d* points, int numPoints, VOLRANGETAB* ranges, int numRanges);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_copyToDtmObjectInIrregularVolumePolygonUsingPropertyFilter@@YAHPAUBC_DTM_OBJ@@PANP2N2P6AH0@ZN2P3AHH4PAX3@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CopyToDtmInIrregularVolumePolygonUsingPropertyFilter(IBcDTM* dtm, double* value1, double* value2, double* value3, double* value4, double value5, _dPoint3d* points, int numPoints, VOLRANGETAB* ranges, int numRanges);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_removeDuplicatePointsFromObject@@YAHPAUBC_DTM_OBJ@@N@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int RemoveDuplicatePoints(IBcDTM* dtm, double tolerance);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_stringTraceOnDtmObject@@YAHPAUBC_DTM_OBJ@@NNNNN@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int StringTrace(IBcDTM* dtm, double value1, double value2, double value3, double value4, double value5);

    /// <summary>
    /// otherDtm is the address of an IBcDTM pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_mergeTins@@YAHPAPAUBC_DTM_OBJ@@U_dPoint3d@@JH@Z", SetLastError = true)]
    public static extern unsafe int MergeTins(IBcDTM* dtm, IBcDTM** otherDtm, _dPoint3d* points, int numPoints, int value);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_propagateFeatureParameterAttributesToTinHulls@@YAHPAUBC_DTM_OBJ@@0@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PropagateFeatureParameterAttributesToTinHulls(IBcDTM* dtm, IBcDTM* targetDtm);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_propagateFeatureParametersToCleanTin@@YAHPAUBC_DTM_OBJ@@0@Z", SetLastError = true)]
    public static extern unsafe int PropagateFeatureParametersToCleanTin(IBcDTM* dtm, IBcDTM* targetDtm);

    /// <summary>
    /// The two AddPointsToDtm overloads bind different exports. The shorter one takes only a double
    /// address after the DTM.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_addPointToDtmObject@@YAHPAUBC_DTM_OBJ@@U_dPoint3d@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int AddPointsToDtm(IBcDTM* dtm, double* value, _dPoint3d* points, int numPoints);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_addPointsToDtmObject@@YAHPAUBC_DTM_OBJ@@HPAU_dPoint3d@@@Z", SetLastError = true)]
    public static extern unsafe int AddPointsToDtm(IBcDTM* dtm, double* value);

    /// <summary>
    /// feature is the address of an IBcDTMFeature pointer, and featureId the address of a long.
    /// </summary>
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_storeTinComponentInDtmFeature@@YAHPAUBC_DTM_OBJ@@HH_KPAH2@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int StoreTinComponentInFeature(IBcDTM* dtm, IBcDTMFeature** feature, long* featureId);

    /// <summary>
    /// points and distances are parallel arrays that share the single numPoints count.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_createDrapedProfile@@YAHPAUBC_DTM_OBJ@@PAPAUBCDTM_DrapedLine@DTM_API@@U_dPoint3d@@PANH@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CreateDrapedProfile(IBcDTM* dtm, IBcDTMDrapedLine** drapedLine, _dPoint3d* points, double* distances, int numPoints);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_querySectionPointByStationOffset@@YAHPAUBC_DTM_OBJ@@PAN1HNPAU_dPoint3d@@PAH4@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int QuerySectionPointByStationOffset(IBcDTM* dtm, double* value1, double* value2, double* value3, _dPoint3d* point, int* result, _dPoint3d* resultPoint);

    /// <summary>
    /// points is the address of a _dPoint3d pointer and numPoints the address of an int.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getPointsP@@YAHPAUBC_DTM_OBJ@@PAPAU_dPoint3d@@PAJ@Z", SetLastError = true)]
    public static extern unsafe int GetPoints(IBcDTM* dtm, _dPoint3d** points, int* numPoints);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getFeatureStatistics@@YAHPAUBC_DTM_OBJ@@PAUDTMFeatureStatisticsInfo@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetFeatureStatistics(IBcDTM* dtm, DTMFeatureStatisticsInfo* statistics);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_removeDtmPointsFromObject@@YAHPAUBC_DTM_OBJ@@@Z", SetLastError = true)]
    public static extern unsafe int RemoveDtmPoints(IBcDTM* dtm);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_insertSetInDtmObject@@YAHPAUBC_DTM_OBJ@@@Z", SetLastError = true)]
    public static extern unsafe int InsertSet(IBcDTM* dtm);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_createVoidLines@@YAHPAUBC_DTM_OBJ@@@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CreateVoidLines(IBcDTM* dtm);

    /// <summary>
    /// lowPoint and highPoint are the addresses of two caller-owned _dPoint3d structs.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getRangeOfObjectUsingSort@@YAHPAUBC_DTM_OBJ@@PAU_dPoint3d@@1@Z", SetLastError = true)]
    public static extern unsafe int GetRangeUsingSort(IBcDTM* dtm, _dPoint3d* lowPoint, _dPoint3d* highPoint);

    /// <summary>
    /// Each flag is passed as the address of a C# char, which is a two-byte value.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_reduceTinUsingTinFlags@@YAHPAUBC_DTM_OBJ@@DDD@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ReduceTinUsingTinFlags(IBcDTM* dtm, char* flag1, char* flag2, char* flag3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_selectivePointPurge@@YAHPAUBC_DTM_OBJ@@D@Z", SetLastError = true)]
    public static extern unsafe int SelectivePointPurge(IBcDTM* dtm, char* flag);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_reduceTinUsingCurvature@@YAHPAUBC_DTM_OBJ@@D@Z", SetLastError = true)]
    public static extern unsafe int ReduceTinUsingCurvature(IBcDTM* dtm, char* flag);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_createTinFromPointStream@@YAHPAUBC_DTM_OBJ@@PAVBcDtmStream@@@Z", SetLastError = true)]
    public static extern unsafe int CreateTinFromPointStream(IBcDTM* dtm, IBcDtmStream* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_sortTinPointsByXY@@YAHPAUBC_DTM_OBJ@@D@Z", SetLastError = true)]
    public static extern unsafe int SortTinPointsByXY(IBcDTM* dtm, char* flag);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_setAllPointsActive@@YAHPAUBC_DTM_OBJ@@@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SetAllPointsActive(IBcDTM* dtm);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_removeInactivePoints@@YAHPAUBC_DTM_OBJ@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int RemoveInactivePoints(IBcDTM* dtm);

    /// <summary>
    /// CleanUpOptions is an enum passed by value, so it crosses as its underlying integer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_tinAdjust@@YAHPAUBC_DTM_OBJ@@W4CleanUpOptions@DTM_API@@@Z", SetLastError = true)]
    public static extern unsafe int TinAdjust(IBcDTM* dtm, CleanUpOptions options);

    /// <summary>
    /// The limits are passed by address here. TestSlopeBetweenTinLimitsWhileThinning below takes
    /// them by value and adds an int and a tolerance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_testSlopeBetweenTinLimits@@YAHPAUBC_DTM_OBJ@@NNPAHPAN2@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int TestSlopeBetweenTinLimits(IBcDTM* dtm, double* lowLimit, double* highLimit, int* result, double* slope);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_testSlopeBetweenTinLimitsAndWhileThinning@@YAHPAUBC_DTM_OBJ@@NNHN@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int TestSlopeBetweenTinLimitsWhileThinning(IBcDTM* dtm, double lowLimit, double highLimit, int value, double tolerance);

    /// <summary>
    /// This group binds C runtime exception-handling helpers by plain names with Cdecl.
    /// __CxxQueryExceptionSize takes no pointers, so it is declared without unsafe.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* exceptionObject, int value);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxQueryExceptionSize", SetLastError = true)]
    public static extern int __CxxQueryExceptionSize();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxDetectRethrow", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true)]
    public static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxExceptionFilter", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int flags, void* copyFunction);

    /// <summary>
    /// The two CreateObject overloads bind different exports and are chosen by their arguments:
    /// none, or an initial and increment point count. Like the other constructors that follow, they
    /// use Cdecl rather than ThisCall.
    /// </summary>
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_createObject@@YAPAUBC_DTM_OBJ@@XZ", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe IBcDTM* CreateObject();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_createObject@@YAPAUBC_DTM_OBJ@@HH@Z", SetLastError = true)]
    public static extern unsafe IBcDTM* CreateObject(int initialPoints, int incrementPoints);

    /// <summary>
    /// MakeTinFromHandles is the caller shown. It passes the header followed by five arrays of
    /// 4-byte pointers, and any of those arrays may be null.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_makeTinFromInternalMemory@@YAPAUBC_DTM_OBJ@@PAU_DTM_INTERNAL_MEMORY_HEADER@@PAU_DTM_INTERNAL_MEMORY_ALLOCATOR@@0PAU_DTM_INTERNAL_MEMORY_INDEX@@PAU_DPT_INTERNAL_MEMORY_LIST@@4@Z", SetLastError = true)]
    public static extern unsafe IBcDTM* MakeTinFromInternalMemory(void* header, void* featureArrays, void* pointArrays, void* nodeArrays, void* fListArrays, void* cListArrays);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_dumpSegment@@YAPAUBC_DTM_OBJ@@PAU1@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe IBcDTM* DumpSegment(BC_DTM_OBJ* dtmObject);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtm_importXYZFileToPointArray@@YAHPADPAPAU_dPoint3d@@PAH@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int bcDTM_importXYZFileToPointArray(char* fileName, _dPoint3d** points, int* numPoints);

    /// <summary>
    /// buffer is the address of an sbyte pointer and size the address of a uint. These outputs have
    /// the same shape as the two arguments LoadInternalMemorySnapShot takes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getInternalMemorySnapShot@@YAHPAUBC_DTM_OBJ@@PAPAXPAI@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetInternalMemorySnapShot(IBcDTM* dtm, sbyte** buffer, uint* size);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_loadInternalMemorySnapShot@@YAPAUBC_DTM_OBJ@@PAXI@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe IBcDTM* LoadInternalMemorySnapShot(sbyte* buffer, uint size);

    /// <summary>
    /// The file-based loaders below take fileName as a raw C# char pointer. The caller must pin or
    /// otherwise fix the buffer for the duration of the call.
    /// </summary>
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_loadTinFile@@YAPAUBC_DTM_OBJ@@PAD@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe IBcDTM* LoadTinFile(char* fileName);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_createDtmObject@@YAPAUBC_DTM_OBJ@@XZ", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe IBcDTM* CreateDtmObject(char* fileName);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_createDtmFromFile@@YAPAUBC_DTM_OBJ@@PAD@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe IBcDTM* CreateDtmFromFile(char* fileName);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_changeStringUserTagValue@@YAPAUBC_DTM_OBJ@@PAD@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe IBcDTM* ChangeStringUserTagValue(char* fileName);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_createTinObject@@YAPAUBC_DTM_OBJ@@PAVBcDtmStream@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe IBcDTM* CreateTinObject(IBcDtmStream* stream);

    /// <summary>
    /// free and malloc bind the C runtime allocator. MakeTinFromHandles builds its pointer arrays
    /// with this malloc.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
    public static extern unsafe void free(void* memory);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmObject_createFromGeopakArchiveDataFile@@YAPAUBC_DTM_OBJ@@PAD@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe IBcDTM* CreateFromGeopakArchiveDataFile(char* fileName);

    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* malloc(uint size);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "bcMem_free", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int bcMem_free(void* memory);

    /// <summary>
    /// status, errorNumber and errorMessage are three raw addresses. errorMessage is the address of
    /// an sbyte pointer.
    /// </summary>
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtmUtility_getLastDtmErrorMessage@@YAHPAH0PAPAD@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int bcdtmUtility_getLastDtmErrorMessage(int* status, int* errorNumber, sbyte** errorMessage);

    /// <summary>
    /// The draped-point accessors use ThisCall, with the draped point as the this argument.
    /// DrapedPointGetElevation returns its double directly, with no out parameter.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getElevation@BCDTM_DrapedLinePoint@DTM_API@@QAENXZ", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe double DrapedPointGetElevation(IBcDTMDrapedLinePoint* drapedPoint);

    /// <summary>
    /// This accessor and the ones that follow up to DrapedPointGetPointUserTag take an int index
    /// after the draped point. The tag getters return a long.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getPoint@BCDTM_DrapedLinePoint@DTM_API@@QAEHPAU_dPoint3d@@@Z", SetLastError = true)]
    public static extern unsafe int DrapedPointGetPoint(IBcDTMDrapedLinePoint* drapedPoint, int index);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getPointNumber@BCDTM_DrapedLinePoint@DTM_API@@QAEHPAU_dPoint3d@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DrapedPointGetPointNumber(IBcDTMDrapedLinePoint* drapedPoint, int index);

    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getPointTag@BCDTM_DrapedLinePoint@DTM_API@@QAEJPAU_dPoint3d@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe long DrapedPointGetPointTag(IBcDTMDrapedLinePoint* drapedPoint, int index);

    [DllImport("hrdmodeling.dll", EntryPoint = "?getPointType@BCDTM_DrapedLinePoint@DTM_API@@QAE?AW4DTMPointType@3@PAU_dPoint3d@@@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int DrapedPointGetPointType(IBcDTMDrapedLinePoint* drapedPoint, int index);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getTriangleType@BCDTM_DrapedLinePoint@DTM_API@@QAE?AW4DTMTriangleType@3@PAU_dPoint3d@@@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int DrapedPointGetTriangleType(IBcDTMDrapedLinePoint* drapedPoint, int index);

    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getPointUserTag@BCDTM_DrapedLinePoint@DTM_API@@QAEJPAU_dPoint3d@@@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe long DrapedPointGetPointUserTag(IBcDTMDrapedLinePoint* drapedPoint, int index);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getPointCount@BCDTM_DrapedLinePoint@DTM_API@@QAEHXZ", SetLastError = true)]
    public static extern unsafe int DrapedPointGetPointCount(IBcDTMDrapedLinePoint* drapedPoint);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getPoint@BCDTM_DrapedLinePoint@DTM_API@@QAEXPAU_dPoint3d@@@Z", SetLastError = true)]
    public static extern unsafe int DrapedPointCopyPoint(IBcDTMDrapedLinePoint* drapedPoint, _dPoint3d* point);

    /// <summary>
    /// DrapedLineGetPointCount and DrapedLineGetPoints use ThisCall on the draped line object.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getPointCount@BCDTM_DrapedLine@DTM_API@@QAEHXZ", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DrapedLineGetPointCount(IBcDTMDrapedLinePoint* drapedLine);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("hrdmodeling.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getPoints@BCDTM_DrapedLine@DTM_API@@QAEHAAPBQAVBCDTM_DrapedLinePoint@2@@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int DrapedLineGetPoints(IBcDTMDrapedLine* drapedLine);

    /// <summary>
    /// drapedPoint is the address of a draped-point pointer, paired with a zero-based or one-based
    /// index. The base is not shown here.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getPoint@BCDTM_DrapedLine@DTM_API@@QAEHPAPAVBCDTM_DrapedLinePoint@2@H@Z", SetLastError = true)]
    public static extern unsafe int DrapedLineGetPoint(IBcDTMDrapedLine* drapedLine, IBcDTMDrapedLinePoint** drapedPoint, int index);

    /// <summary>
    /// Binds the C runtime's dynamic_cast helper. instance is the object, offset and the two type
    /// arguments describe the cast, and isReference is passed as an int.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__RTDynamicCast", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* __RTDynamicCast(void* instance, int offset, void* sourceType, void* targetType, int isReference);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "bcMem_malloc", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* bcMem_malloc(uint size);

    /// <summary>
    /// status is an int address. gridPoints is a P3D array followed by three ints and four doubles,
    /// all positional.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", EntryPoint = "?bcdtmObject_createTinPointerFromGridArray@@YAHPAH0001P0NNNN@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe IBcDTM* CreateTinPointerFromGridArray(int* status, double* value1, double* value2, P3D* gridPoints, int value3, int value4, int value5, double value6, double value7, double value8, double value9);

    /// <summary>
    /// bcMem_freeAndClear takes the address of a pointer variable rather than the pointer itself.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcMem_freeAndClear@@YAHPAPAX@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int bcMem_freeAndClear(void** memory);

    /// <summary>
    /// dtmObjects is the address of a BC_DTM_OBJ** array pointer, paired with the numDtmObjects
    /// address. sideSlopeTable is likewise the address of a table pointer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtm_calculateSideSlopes@@YAHPAPAUDTM_SIDE_SLOPE_TABLE@@PAHHPAUDTM_SLOPE_TABLE@@HHHNNPAU_dPoint3d@@JJPAPAPAUBC_DTM_OBJ@@3@Z", SetLastError = true)]
    public static extern unsafe int bcDTM_calculateSideSlopes(DTM_SIDE_SLOPE_TABLE** sideSlopeTable, int* sideSlopeTableSize, int value1, DTM_SLOPE_TABLE* slopeTable, int slopeTableSize, int value2, int value3, double value4, double value5, _dPoint3d* points, int numPoints, long value6, long value7, BC_DTM_OBJ*** dtmObjects, int* numDtmObjects);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_dumpToLogFile@@YAHPAUBC_DTM_OBJ@@@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe BC_DTM_OBJ* DumpToLogFile(IBcDTM* dtm);

    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "calloc", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* bcMem_calloc(uint count, uint size);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getPointCount@@YAHPAUBC_DTM_OBJ@@PAH@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetPointCount(IBcDTM* dtm, int* numPoints);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_getBoundingPointsFromObject@@YAHPAUBC_DTM_OBJ@@HU_dPoint3d@@P6AH30PAX@ZPXNPAH2PAPAU4@@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetBoundingPoints(IBcDTM* dtm, int value, _dPoint3d point, int* result, _dPoint3d** points, int* numPoints);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?bcdtm_getLasFileFeatureTypes@@YAHPADHPAH@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int bcDTM_getLasFileFeatureTypes(char* fileName, int* featureTypes, int* numFeatureTypes);

    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_triangulateSubPolygonOfObjectAndStore@@YAHPAUBC_DTM_OBJ@@PADH@Z", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int TriangulateSubPolygonAndStore(IBcDTM* dtm, char* fileName, int value);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("TerrainModelG.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?bcdtmObject_saveTriangles@@YAHPAUBC_DTM_OBJ@@PADPAH2@Z", SetLastError = true)]
    public static extern unsafe int SaveTriangles(IBcDTM* dtm, char* fileName, int* result1, int* result2);

    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_EH4_GlobalUnwind2", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcr80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__EH4_CallFilterFunc", SetLastError = true)]
    public static extern void terminate();

    /// <summary>
    /// Hands ExceptionWhat an address 12 bytes into the logic_error, retyped as std.f. The sbyte
    /// pointer it gets back is returned unchanged, so it still refers to native memory owned by the
    /// error object.
    /// </summary>
    internal static unsafe sbyte* LogicErrorWhat(std.logic_error* error)
    {
        return ExceptionWhat((std.f*)((byte*)error + 12));
    }

    /// <summary>
    /// Native stream code calls this to ask the managed Stream for its position. The GCHandle value
    /// sits in the four bytes at +4 of the native stream object. StreamSeek reads the same slot and
    /// ReleaseStream frees it, so this must only run between AllocStreamRoot plus SetStreamRoot and
    /// ReleaseStream.
    /// </summary>
    internal static unsafe int StreamPosition(ManagedBcDTMStream* stream)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)stream + 4)));
        // The cast throws InvalidCastException if the handle's target is not a Stream. A null
        // target fails on the next line instead.
        Stream targetStream = (Stream)gchandle.Target;
        // Position is a long. In an unchecked context the cast keeps only the low 32 bits, so a
        // position of 5,000,000,000 comes back as 705,032,704.
        return (int)targetStream.Position;
    }
    /// <summary>
    /// Maps the C-style origin codes 0, 1 and 2 onto SeekOrigin.Begin, Current and End, the same
    /// numbering as SEEK_SET, SEEK_CUR and SEEK_END. For example, origin 2 with offset -10 on a
    /// 100-byte stream seeks to 90 and returns 90. The offset is an int, so one call moves at most
    /// about 2 GB from the origin.
    /// </summary>
    internal static unsafe int StreamSeek(ManagedBcDTMStream* stream, int offset, int origin)
    {
        // Each case resolves the handle itself, so an unrecognised origin never touches the handle
        // or the stream.
        switch (origin)
        {
            case 0:
                {
                    GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)stream + 4)));
                    Stream targetStream = (Stream)gchandle.Target;
                    return (int)targetStream.Seek(offset, SeekOrigin.Begin);
                }
            case 1:
                {
                    GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)stream + 4)));
                    Stream targetStream = (Stream)gchandle.Target;
                    return (int)targetStream.Seek(offset, SeekOrigin.Current);
                }
            case 2:
                {
                    GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)stream + 4)));
                    Stream targetStream = (Stream)gchandle.Target;
                    return (int)targetStream.Seek(offset, SeekOrigin.End);
                }
        }
        // Any other origin, such as 3 or -1, returns -1 and leaves the stream position unchanged.
        return -1;
    }
    /// <summary>
    /// Has the shape of the native transform callback. userP is the forwarder the native call was
    /// started with. The point array and count go to ForwardTransformPoints with that forwarder,
    /// and its int result is returned unchanged.
    /// </summary>
    internal static unsafe int TransformPointsCallback(_dPoint3d* pts, int numPts, void* userP)
    {
        // A null userP becomes an ArgumentNullException passed through ThrowingPolicy.Apply, and
        // whatever Apply returns is thrown. Nothing is forwarded. Every callback below opens with
        // the same check.
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardTransformPoints((DTMTransformCallbackForwarder*)userP, pts, numPts);
    }

    /// <summary>
    /// Turns one native duplicate-point report into a managed call. It wraps every error record,
    /// takes the delegate from the handle at +8 of the forwarder and the user object from the
    /// handle at +4, and calls the delegate with X, Y, the wrapped array and that object. The
    /// trailing userP parameter is never read.
    /// </summary>
    internal static unsafe int ForwardDuplicatePoints(DTMDuplicatePointsBrowsingCallbackForwarder* forwarder, double X, double Y, DTM_DUPLICATE_POINT_ERROR* dupErrorsP, int numDupErrors, void* userP)
    {
        // numDupErrors sizes the array. Zero gives an empty array and the delegate is still
        // called. A negative count makes the array allocation throw OverflowException.
        var dupErrors = new DTMDuplicatePointError[numDupErrors];
        for (int i = 0; i < numDupErrors; i++)
        {
            // Records are 48 bytes apart, so the third error (i = 2) is read from dupErrorsP + 96.
            // Each wrapper is built from the record's address.
            dupErrors[i] = new DTMDuplicatePointError((DTM_DUPLICATE_POINT_ERROR*)((byte*)dupErrorsP + i * 48));
        }
        // The delegate comes from the root set with SetDuplicatePointsRoot. If that root was never
        // set, the delegate is null and the call on the next line throws NullReferenceException.
        DuplicatePointsBrowsingDelegate browseFunction = GetDuplicatePointsRoot((DuplicatePointsRoot*)((byte*)forwarder + 8));
        bool continueProcessing = browseFunction(X, Y, dupErrors, GetObjectRoot((ObjectRoot*)((byte*)forwarder + 4)));
        // True from the delegate means continue and becomes 0; false becomes 1. That int is what
        // the native caller receives through DuplicatePointsCallback.
        return continueProcessing ? 0 : 1;
    }

    /// <summary>
    /// Native-facing duplicate-point callback. It passes null as the forwarder's trailing userP
    /// argument, which ForwardDuplicatePoints does not read.
    /// </summary>
    internal static unsafe int DuplicatePointsCallback(double X, double Y, DTM_DUPLICATE_POINT_ERROR* dupErrorsP, int numDupErrors, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardDuplicatePoints((DTMDuplicatePointsBrowsingCallbackForwarder*)userP, X, Y, dupErrorsP, numDupErrors, null);
    }

    /// <summary>
    /// Uses the same forwarder layout as ForwardDuplicatePoints: delegate handle at +8, user object
    /// at +4. The single native error record is wrapped by address in a DTMCrossingFeatureError,
    /// and the delegate's true or false becomes 0 or 1.
    /// </summary>
    internal static unsafe int ForwardCrossingFeature(DTMCrossingFeaturesBrowsingCallbackForwarder* forwarder, DTM_CROSSING_FEATURE_ERROR* crossError, void* userP)
    {
        CrossingFeaturesBrowsingDelegate browseFunction = GetCrossingFeaturesRoot((CrossingFeaturesRoot*)((byte*)forwarder + 8));
        bool continueProcessing = browseFunction(new DTMCrossingFeatureError(crossError), GetObjectRoot((ObjectRoot*)((byte*)forwarder + 4)));
        return continueProcessing ? 0 : 1;
    }

    /// <summary>
    /// Native-facing crossing-feature callback. After the null check it casts userP to the crossing
    /// forwarder and returns ForwardCrossingFeature's result unchanged.
    /// </summary>
    internal static unsafe int CrossingFeaturesCallback(DTM_CROSSING_FEATURE_ERROR* crossError, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardCrossingFeature((DTMCrossingFeaturesBrowsingCallbackForwarder*)userP, crossError, null);
    }

    /// <summary>
    /// Walks a feature cache and hands each record to ForwardDynamicFeature until ForwardDynamicFeature returns non-zero. The first word
    /// of the cache selects the storage. When it is 1, the records sit in the vector at +12, with
    /// the data pointer at +16. Otherwise the count is at +44 and the data pointer at +56.
    /// </summary>
    internal static unsafe int ForwardDynamicFeatureCache(DTMDynamicFeaturesBrowsingCallbackForwarder* forwarder, DTMFeatureCache* cache)
    {
        // offset is the byte position of record i in the data block. It grows by 32 per record, so
        // the fourth record (i = 3) starts at byte 96.
        int offset = 0;
        for (int i = 0; ; i++)
        {
            // The storage flag and the count are read again on every pass, so each step sees the
            // cache as it is at that moment.
            bool vectorStorage = *(int*)cache == 1;
            // In vector storage the count comes from FeatureVectorSize, which divides the vector's
            // byte span by 32, the same stride offset uses below.
            int count = vectorStorage ? (int)FeatureVectorSize((std.FeatureVector*)((byte*)cache + 12)) : *(int*)((byte*)cache + 44);
            // An empty cache returns 0 before any record is read. That is the same value returned
            // when every record has been forwarded without a stop.
            if (i >= count)
            {
                return 0;
            }
            // current points at a 32-byte record: an int at +0, longs at +8 and +16, a point-array
            // pointer at +24 read as a 32-bit int, and an int at +28. These match featureType,
            // featureTag, featureId, tPoint and nPoint of the per-feature callbacks.
            byte* current = (byte*)(vectorStorage ? *(int*)((byte*)cache + 16) : *(int*)((byte*)cache + 56)) + offset;
            int continueProcessing = ForwardDynamicFeature(forwarder, *(int*)current, *(long*)(current + 8), *(long*)(current + 16), (_dPoint3d*)*(int*)(current + 24), *(int*)(current + 28), null);
            // The first non-zero result ends the walk and is returned as it came, so the native
            // caller sees the exact value the forwarder produced.
            if (continueProcessing != 0)
            {
                return continueProcessing;
            }
            offset += 32;
        }
    }
    /// <summary>
    /// Same walk as ForwardDynamicFeatureCache, but records go to ForwardFeature. The layout and stop rule are
    /// identical.
    /// </summary>
    internal static unsafe int ForwardFeatureCache(DTMFeaturesBrowsingCallbackForwarder* forwarder, DTMFeatureCache* cache)
    {
        int offset = 0;
        for (int i = 0; ; i++)
        {
            bool vectorStorage = *(int*)cache == 1;
            int count = vectorStorage ? (int)FeatureVectorSize((std.FeatureVector*)((byte*)cache + 12)) : *(int*)((byte*)cache + 44);
            if (i >= count)
            {
                return 0;
            }
            // Record addressing and field order are identical to ForwardDynamicFeatureCache. Only
            // the forwarder type and the target method differ.
            byte* current = (byte*)(vectorStorage ? *(int*)((byte*)cache + 16) : *(int*)((byte*)cache + 56)) + offset;
            int continueProcessing = ForwardFeature(forwarder, *(int*)current, *(long*)(current + 8), *(long*)(current + 16), (_dPoint3d*)*(int*)(current + 24), *(int*)(current + 28), null);
            if (continueProcessing != 0)
            {
                return continueProcessing;
            }
            offset += 32;
        }
    }
    /// <summary>
    /// Same walk again, with records going to ForwardContour for contour browsing.
    /// </summary>
    internal static unsafe int ForwardContourCache(DTMContoursBrowsingCallbackForwarder* forwarder, DTMFeatureCache* cache)
    {
        int offset = 0;
        for (int i = 0; ; i++)
        {
            bool vectorStorage = *(int*)cache == 1;
            int count = vectorStorage ? (int)FeatureVectorSize((std.FeatureVector*)((byte*)cache + 12)) : *(int*)((byte*)cache + 44);
            if (i >= count)
            {
                return 0;
            }
            byte* current = (byte*)(vectorStorage ? *(int*)((byte*)cache + 16) : *(int*)((byte*)cache + 56)) + offset;
            // Contour records are forwarded with null as the trailing userP, as in the other two
            // cache walks.
            int continueProcessing = ForwardContour(forwarder, *(int*)current, *(long*)(current + 8), *(long*)(current + 16), (_dPoint3d*)*(int*)(current + 24), *(int*)(current + 28), null);
            if (continueProcessing != 0)
            {
                return continueProcessing;
            }
            offset += 32;
        }
    }

    /// <summary>
    /// Per-feature callback. A cache-based variant exists in DynamicFeatureCacheCallback, and both
    /// reach the delegate through ForwardDynamicFeature.
    /// </summary>
    internal static unsafe int DynamicFeaturesCallback(int featureType, long featureTag, long featureId, _dPoint3d* tPoint, int nPoint, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        // The trailing null replaces userP; the forwarder itself already carries the user object
        // in its +4 root.
        return ForwardDynamicFeature((DTMDynamicFeaturesBrowsingCallbackForwarder*)userP, featureType, featureTag, featureId, tPoint, nPoint, null);
    }

    /// <summary>
    /// Batch variant: receives a whole cache and forwards each record through the same ForwardDynamicFeature path as
    /// DynamicFeaturesCallback.
    /// </summary>
    internal static unsafe int DynamicFeatureCacheCallback(DTMFeatureCache* cache, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        // The cache pointer is passed through without its own null check. Only userP is validated
        // here.
        return ForwardDynamicFeatureCache((DTMDynamicFeaturesBrowsingCallbackForwarder*)userP, cache);
    }

    /// <summary>
    /// Per-feature callback for ordinary feature browsing. It has the same argument list as
    /// DynamicFeaturesCallback, but routes the record through ForwardFeature and its
    /// DTMFeaturesBrowsingCallbackForwarder.
    /// </summary>
    internal static unsafe int FeaturesCallback(int featureType, long featureTag, long featureId, _dPoint3d* tPoint, int nPoint, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardFeature((DTMFeaturesBrowsingCallbackForwarder*)userP, featureType, featureTag, featureId, tPoint, nPoint, null);
    }

    /// <summary>
    /// Point browsing uses the same six-argument shape as feature browsing. The record goes to
    /// ForwardPoints through a DTMPointsCallbackForwarder, and its result is returned unchanged.
    /// </summary>
    internal static unsafe int PointsCallback(int featureType, long featureTag, long featureId, _dPoint3d* tPoint, int nPoint, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardPoints((DTMPointsCallbackForwarder*)userP, featureType, featureTag, featureId, tPoint, nPoint, null);
    }

    /// <summary>
    /// Point-feature browsing, again with the six-argument shape. The record is routed through
    /// ForwardPointFeature and DTMPointFeaturesCallbackForwarder.
    /// </summary>
    internal static unsafe int PointFeaturesCallback(int featureType, long featureTag, long featureId, _dPoint3d* tPoint, int nPoint, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardPointFeature((DTMPointFeaturesCallbackForwarder*)userP, featureType, featureTag, featureId, tPoint, nPoint, null);
    }

    /// <summary>
    /// Passes the whole triangle mesh block through unchanged, with counts, point array and
    /// face-index array, to ForwardTriangleMesh.
    /// </summary>
    internal static unsafe int TriangleMeshCallback(int featureType, int numTriangles, int numMeshPoints, _dPoint3d* meshPointsP, int numMeshFaces, int* meshFacesP, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        // Every mesh argument is handed on unchanged, including the raw point and face arrays,
        // followed by null in place of userP.
        return ForwardTriangleMesh((DTMTriangleMeshBrowsingCallbackForwarder*)userP, featureType, numTriangles, numMeshPoints, meshPointsP, numMeshFaces, meshFacesP, null);
    }

    /// <summary>
    /// Batch variant for ordinary features. Records go through ForwardFeature, as in FeaturesCallback.
    /// </summary>
    internal static unsafe int FeatureCacheCallback(DTMFeatureCache* cache, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardFeatureCache((DTMFeaturesBrowsingCallbackForwarder*)userP, cache);
    }

    /// <summary>
    /// Per-record contour callback. It pairs with ContourCacheCallback, and both reach
    /// ForwardContour.
    /// </summary>
    internal static unsafe int ContoursCallback(int featureType, long featureTag, long featureId, _dPoint3d* tPoint, int nPoint, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardContour((DTMContoursBrowsingCallbackForwarder*)userP, featureType, featureTag, featureId, tPoint, nPoint, null);
    }

    /// <summary>
    /// Batch variant for contours. Records go through ForwardContour, as in ContoursCallback.
    /// </summary>
    internal static unsafe int ContourCacheCallback(DTMFeatureCache* cache, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardContourCache((DTMContoursBrowsingCallbackForwarder*)userP, cache);
    }

    /// <summary>
    /// Single-point features arrive as a type and one point address. No tag, id or count is
    /// involved, and no trailing null is passed on.
    /// </summary>
    internal static unsafe int SinglePointFeaturesCallback(int featureType, _dPoint3d* point, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardSinglePointFeature((DTMSinglePointFeaturesBrowsingCallbackForwarder*)userP, featureType, point);
    }

    /// <summary>
    /// Fills local DPoint3d values from the two native end points with DTMHelpers.Copy, then passes
    /// those locals to the delegate, so the delegate never receives the native addresses. The
    /// delegate comes from the handle at +8 and the user object from +4. True becomes 0 and false
    /// becomes 1.
    /// </summary>
    internal static unsafe int ForwardSlopeIndicator(DTMSlopeIndicatorCallbackForwarder* forwarder, [MarshalAs(UnmanagedType.U1)] bool major, _dPoint3d* startPointP, _dPoint3d* endPointP)
    {
        DPoint3d startPoint = default(DPoint3d), endPoint = default(DPoint3d);
        DTMHelpers.Copy(ref startPoint, startPointP);
        DTMHelpers.Copy(ref endPoint, endPointP);
        SlopeIndicatorsBrowsingDelegate browseFunction = GetSlopeIndicatorsRoot((SlopeIndicatorsRoot*)((byte*)forwarder + 8));
        bool continueProcessing = browseFunction(major, startPoint, endPoint, GetObjectRoot((ObjectRoot*)((byte*)forwarder + 4)));
        return continueProcessing ? 0 : 1;
    }

    /// <summary>
    /// major is marked MarshalAs(U1), like ForwardSlopeIndicator's parameter, so it is treated as a
    /// one-byte bool when reached through marshaling.
    /// </summary>
    internal static unsafe int SlopeIndicatorCallback([MarshalAs(UnmanagedType.U1)] bool major, _dPoint3d* startPointP, _dPoint3d* endPointP, void* userP)
    {
        if (userP == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("userP"));
        }
        return ForwardSlopeIndicator((DTMSlopeIndicatorCallbackForwarder*)userP, major, startPointP, endPointP);
    }

    /// <summary>
    /// Frees the GC handle at +4 of the native stream object, the slot StreamPosition and
    /// StreamSeek resolve. After this the slot holds 0, and any later position or seek call on the
    /// same object fails inside GCHandle.FromIntPtr.
    /// </summary>
    internal static unsafe void ReleaseStream(ManagedBcDTMStream* stream)
    {
        FreeStreamRoot((StreamRoot*)((byte*)stream + 4));
    }

    /// <summary>
    /// Rebuilds a native TIN from memory blocks described by a managed DTMHandles. The header
    /// pointer is passed directly. Each of the five block lists becomes a malloc'd C array of
    /// 4-byte pointers, passed to MakeTinFromInternalMemory in the order feature, point, node,
    /// fList, cList.
    /// </summary>
    internal static unsafe IBcDTM* MakeTinFromHandles(DTMHandles handles)
    {
        // A null handles object is rejected before anything is allocated, using the same
        // ThrowingPolicy path as the callbacks.
        if (handles == null)
        {
            throw ThrowingPolicy.Apply(new ArgumentNullException("handles"));
        }
        //Arrays
        void** featureArrayArray = null;
        // A null list leaves its array pointer null, so MakeTinFromInternalMemory receives null in
        // that slot. A list of three IntPtr values takes 4 * 3 = 12 bytes and holds their raw
        // addresses in list order.
        if (handles.FeatureArrays != null)
        {
            // The factor 4 is the pointer size of a 32-bit process, matching the int-sized pointer
            // reads used throughout this file.
            featureArrayArray = (void**)malloc((uint)(4 * handles.FeatureArrays.Length));
            for (int i = 0; i < handles.FeatureArrays.Length; i++)
            {
                featureArrayArray[i] = handles.FeatureArrays[i].ToPointer();
            }
        }
        void** pointArrayArray = null;
        if (handles.PointArrays != null)
        {
            pointArrayArray = (void**)malloc((uint)(4 * handles.PointArrays.Length));
            for (int j = 0; j < handles.PointArrays.Length; j++)
            {
                pointArrayArray[j] = handles.PointArrays[j].ToPointer();
            }
        }
        void** nodeArrayArray = null;
        if (handles.NodeArrays != null)
        {
            nodeArrayArray = (void**)malloc((uint)(4 * handles.NodeArrays.Length));
            for (int k = 0; k < handles.NodeArrays.Length; k++)
            {
                nodeArrayArray[k] = handles.NodeArrays[k].ToPointer();
            }
        }
        void** fListArrayArray = null;
        if (handles.FListArrays != null)
        {
            fListArrayArray = (void**)malloc((uint)(4 * handles.FListArrays.Length));
            for (int l = 0; l < handles.FListArrays.Length; l++)
            {
                fListArrayArray[l] = handles.FListArrays[l].ToPointer();
            }
        }
        void** cListArrayArray = null;
        if (handles.CListArrays != null)
        {
            cListArrayArray = (void**)malloc((uint)(4 * handles.CListArrays.Length));
            for (int m = 0; m < handles.CListArrays.Length; m++)
            {
                cListArrayArray[m] = handles.CListArrays[m].ToPointer();
            }
        }
        // Header is converted through IntPtr to a raw pointer. The returned IBcDTM pointer is
        // whatever the native call gives back, including null.
        return MakeTinFromInternalMemory(((IntPtr)handles.Header).ToPointer(), featureArrayArray, pointArrayArray, nodeArrayArray, fListArrayArray, cListArrayArray);
    }

    /// <summary>
    /// Initialises a string vector in place as empty. BuyStringVector with capacity 0 zeroes first,
    /// last and end and allocates nothing. The same vector pointer is then returned.
    /// </summary>
    internal static unsafe std.DtmStringVector* ConstructStringVector(std.DtmStringVector* vector)
    {
        BuyStringVector(vector, 0u);
        return vector;
    }

    /// <summary>
    /// Releases the vector's strings and block through TidyStringVector. The vector's own storage
    /// is not freed here.
    /// </summary>
    internal static unsafe void DestroyStringVector(std.DtmStringVector* vector)
    {
        TidyStringVector(vector);
    }

    /// <summary>
    /// Releases the point block through TidyPointVector and leaves the vector header with all three
    /// pointers zeroed.
    /// </summary>
    internal static unsafe void DestroyPointVector(std.PointVector* vector)
    {
        TidyPointVector(vector);
    }

    /// <summary>
    /// Counts elements from the first pointer at +4 and the last pointer at +8. A null first
    /// pointer, as left by BuyPointVector with capacity 0 or by TidyPointVector, gives 0. Each
    /// _dPoint3d takes 24 bytes, so first 0x2000 and last 0x2048 give 72 / 24 = 3.
    /// </summary>
    internal static unsafe uint PointVectorSize(std.PointVector* vector)
    {
        uint first = (uint)(*(int*)((byte*)vector + 4));
        uint result;
        if (first == 0u)
        {
            result = 0u;
        }
        else
        {
            result = (uint)((*(int*)((byte*)vector + 8) - (int)first) / 24);
        }
        return result;
    }

    /// <summary>
    /// Creates a Normal GCHandle with no target yet and stores its IntPtr in the first four bytes
    /// of the root. A Normal handle keeps whatever target it later receives from being collected
    /// until FreeStreamRoot runs. It does not pin the object.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe StreamRoot* AllocStreamRoot(StreamRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    /// <summary>
    /// Frees the handle and writes 0 into the slot. A second call then passes zero to
    /// GCHandle.FromIntPtr, which throws InvalidOperationException, instead of freeing some other
    /// handle that reused the old value.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeStreamRoot(StreamRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Points the existing handle at target. AllocStreamRoot must already have run, since the slot
    /// is read as a live handle. A new target replaces the old one, which becomes collectable
    /// unless something else holds it.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe StreamRoot* SetStreamRoot(StreamRoot* root, Stream target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    /// <summary>
    /// Same handle lifecycle as the stream root, here for the managed DTM object. It runs Alloc
    /// first, then Set, then Free exactly once.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe DtmRoot* AllocDtmRoot(DtmRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeDtmRoot(DtmRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Replaces the DTM target of an allocated handle. No getter for this root appears in this
    /// file.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static DtmRoot* SetDtmRoot(DtmRoot* root, Bentley.Civil.DTM.DTM target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    /// <summary>
    /// The object root holds the per-browse user object. ForwardDuplicatePoints,
    /// ForwardCrossingFeature and ForwardSlopeIndicator all read it from +4 of their forwarder
    /// through GetObjectRoot.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static ObjectRoot* AllocObjectRoot(ObjectRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeObjectRoot(ObjectRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// target may be any object, including null. It is returned untouched to the delegate on every
    /// callback.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ObjectRoot* SetObjectRoot(ObjectRoot* root, object target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    /// <summary>
    /// Returns the target as a plain object with no cast, so a root that was allocated but never
    /// set yields null.
    /// </summary>
    internal static unsafe object GetObjectRoot(ObjectRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return gchandle.Target;
    }

    /// <summary>
    /// Transform-callback root: holds the DTMTransformCallbackDelegate for the transform path. It
    /// follows the same Alloc, Set, Free order.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe TransformCallbackRoot* AllocTransformCallbackRoot(TransformCallbackRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeTransformCallbackRoot(TransformCallbackRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe TransformCallbackRoot* SetTransformCallbackRoot(TransformCallbackRoot* root, DTMTransformCallbackDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    /// <summary>
    /// The cast throws InvalidCastException if the handle holds anything other than a
    /// DTMTransformCallbackDelegate. A null target casts to null.
    /// </summary>
    internal static unsafe DTMTransformCallbackDelegate GetTransformCallbackRoot(TransformCallbackRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (DTMTransformCallbackDelegate)gchandle.Target;
    }

    /// <summary>
    /// Holds the delegate ForwardDuplicatePoints fetches from +8 of its forwarder.
    /// SetDuplicatePointsRoot must run before native browsing begins.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe DuplicatePointsRoot* AllocDuplicatePointsRoot(DuplicatePointsRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeDuplicatePointsRoot(DuplicatePointsRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe DuplicatePointsRoot* SetDuplicatePointsRoot(DuplicatePointsRoot* root, DuplicatePointsBrowsingDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    /// <summary>
    /// Returns null when no delegate was set, and the invocation in ForwardDuplicatePoints then
    /// throws NullReferenceException.
    /// </summary>
    internal static unsafe DuplicatePointsBrowsingDelegate GetDuplicatePointsRoot(DuplicatePointsRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (DuplicatePointsBrowsingDelegate)gchandle.Target;
    }

    /// <summary>
    /// Holds the delegate ForwardCrossingFeature reads from +8 of its forwarder. It follows the
    /// same lifecycle as the other roots.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe CrossingFeaturesRoot* AllocCrossingFeaturesRoot(CrossingFeaturesRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeCrossingFeaturesRoot(CrossingFeaturesRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe CrossingFeaturesRoot* SetCrossingFeaturesRoot(CrossingFeaturesRoot* root, CrossingFeaturesBrowsingDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    /// <summary>
    /// Typed getter used by ForwardCrossingFeature. The cast fails with InvalidCastException if
    /// another delegate type was stored.
    /// </summary>
    internal static unsafe CrossingFeaturesBrowsingDelegate GetCrossingFeaturesRoot(CrossingFeaturesRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (CrossingFeaturesBrowsingDelegate)gchandle.Target;
    }

    /// <summary>
    /// Dynamic-features root, following the same pattern. It is meant to hold a
    /// DynamicFeaturesBrowsingDelegate.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe DynamicFeaturesRoot* AllocDynamicFeaturesRoot(DynamicFeaturesRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeDynamicFeaturesRoot(DynamicFeaturesRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe DynamicFeaturesRoot* SetDynamicFeaturesRoot(DynamicFeaturesRoot* root, DynamicFeaturesBrowsingDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    internal static unsafe DynamicFeaturesBrowsingDelegate GetDynamicFeaturesRoot(DynamicFeaturesRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (DynamicFeaturesBrowsingDelegate)gchandle.Target;
    }

    /// <summary>
    /// Holds a managed DPoint3d array. The handle is Normal, not Pinned, so it keeps the array
    /// alive but the garbage collector may still move it. Native code must not hold the array's
    /// address across calls.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe PointArrayRoot* AllocPointArrayRoot(PointArrayRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreePointArrayRoot(PointArrayRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe PointArrayRoot* SetPointArrayRoot(PointArrayRoot* root, DPoint3d[] target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    /// <summary>
    /// Returns the stored array itself, not a copy of it. Changes made through the result are seen
    /// by every later reader of the root.
    /// </summary>
    internal static unsafe DPoint3d[] GetPointArrayRoot(PointArrayRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (DPoint3d[])gchandle.Target;
    }

    /// <summary>
    /// Linear-features root, meant for a LinearFeaturesBrowsingDelegate. It uses the same Alloc,
    /// Set, Get, Free sequence.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe LinearFeaturesRoot* AllocLinearFeaturesRoot(LinearFeaturesRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeLinearFeaturesRoot(LinearFeaturesRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe LinearFeaturesRoot* SetLinearFeaturesRoot(LinearFeaturesRoot* root, LinearFeaturesBrowsingDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    internal static unsafe LinearFeaturesBrowsingDelegate GetLinearFeaturesRoot(LinearFeaturesRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (LinearFeaturesBrowsingDelegate)gchandle.Target;
    }

    /// <summary>
    /// Triangle-mesh root, meant for the TriangleMeshBrowsingDelegate that mesh browsing targets.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe TriangleMeshRoot* AllocTriangleMeshRoot(TriangleMeshRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeTriangleMeshRoot(TriangleMeshRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe TriangleMeshRoot* SetTriangleMeshRoot(TriangleMeshRoot* root, TriangleMeshBrowsingDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    internal static unsafe TriangleMeshBrowsingDelegate GetTriangleMeshRoot(TriangleMeshRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (TriangleMeshBrowsingDelegate)gchandle.Target;
    }

    /// <summary>
    /// Contours root, meant for a ContoursBrowsingDelegate. It follows the same handle pattern as
    /// the other roots.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ContoursRoot* AllocContoursRoot(ContoursRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeContoursRoot(ContoursRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe ContoursRoot* SetContoursRoot(ContoursRoot* root, ContoursBrowsingDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    internal static unsafe ContoursBrowsingDelegate GetContoursRoot(ContoursRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (ContoursBrowsingDelegate)gchandle.Target;
    }

    /// <summary>
    /// Points root, meant for a PointsBrowsingDelegate. It follows the same handle pattern.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe PointsRoot* AllocPointsRoot(PointsRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreePointsRoot(PointsRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe PointsRoot* SetPointsRoot(PointsRoot* root, PointsBrowsingDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    internal static unsafe PointsBrowsingDelegate GetPointsRoot(PointsRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (PointsBrowsingDelegate)gchandle.Target;
    }

    /// <summary>
    /// Point-features root, meant for a PointFeaturesBrowsingDelegate. It follows the same handle
    /// pattern.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe PointFeaturesRoot* AllocPointFeaturesRoot(PointFeaturesRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreePointFeaturesRoot(PointFeaturesRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe PointFeaturesRoot* SetPointFeaturesRoot(PointFeaturesRoot* root, PointFeaturesBrowsingDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    internal static unsafe PointFeaturesBrowsingDelegate GetPointFeaturesRoot(PointFeaturesRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (PointFeaturesBrowsingDelegate)gchandle.Target;
    }

    /// <summary>
    /// Single-point-features root, meant for a SinglePointFeaturesBrowsingDelegate.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe SinglePointFeaturesRoot* AllocSinglePointFeaturesRoot(SinglePointFeaturesRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeSinglePointFeaturesRoot(SinglePointFeaturesRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe SinglePointFeaturesRoot* SetSinglePointFeaturesRoot(SinglePointFeaturesRoot* root, SinglePointFeaturesBrowsingDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    internal static unsafe SinglePointFeaturesBrowsingDelegate GetSinglePointFeaturesRoot(SinglePointFeaturesRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (SinglePointFeaturesBrowsingDelegate)gchandle.Target;
    }

    /// <summary>
    /// Holds the delegate ForwardSlopeIndicator fetches from +8 of its forwarder.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe SlopeIndicatorsRoot* AllocSlopeIndicatorsRoot(SlopeIndicatorsRoot* root)
    {
        IntPtr gcHandle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)root = (int)gcHandle;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeSlopeIndicatorsRoot(SlopeIndicatorsRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe SlopeIndicatorsRoot* SetSlopeIndicatorsRoot(SlopeIndicatorsRoot* root, SlopeIndicatorsBrowsingDelegate target)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        gchandle.Target = target;
        return root;
    }

    internal static unsafe SlopeIndicatorsBrowsingDelegate GetSlopeIndicatorsRoot(SlopeIndicatorsRoot* root)
    {
        GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (SlopeIndicatorsBrowsingDelegate)gchandle.Target;
    }

    /// <summary>
    /// String slots are 8 bytes, so the byte span is shifted right by 3. A span of 40 bytes gives 5
    /// strings, and a null first pointer gives 0.
    /// </summary>
    internal static unsafe uint StringVectorSize(std.DtmStringVector* vector)
    {
        uint first = (uint)(*(int*)((byte*)vector + 4));
        uint result;
        if (first == 0u)
        {
            result = 0u;
        }
        else
        {
            result = (uint)((*(int*)((byte*)vector + 8) - (int)first) >> 3);
        }
        return result;
    }

    /// <summary>
    /// Resets the vector to empty. For a non-zero capacity it then reserves room for that many
    /// 8-byte DtmString slots without constructing any. first and last both point at the new block,
    /// and end sits _Capacity * 8 bytes further on. Returns false only for capacity 0, where
    /// nothing is allocated.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BuyStringVector(std.DtmStringVector* vector, uint _Capacity)
    {
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
        bool result;
        if (_Capacity == 0u)
        {
            result = false;
        }
        else
        {
            // 536870911 * 8 = 4294967288 still fits in a uint, but 536870912 * 8 wraps to 0. The
            // check keeps the end-pointer arithmetic below from overflowing, and
            // ThrowStringVectorTooLong is called before any allocation happens.
            if (_Capacity > 536870911u)
            {
                ThrowStringVectorTooLong();
            }
            DtmString* array = AllocateStrings(_Capacity, 0);
            *(int*)((byte*)vector + 4) = (int)array;
            *(int*)((byte*)vector + 8) = (int)array;
            *(int*)((byte*)vector + 12) = (int)((byte*)array + _Capacity * 8u);
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Destroys each string in [first, last), releases the block with delete, then zeroes all three
    /// pointers. Slots between last and end were never constructed and are not touched. On a vector
    /// whose first is already 0, only the zeroing runs.
    /// </summary>
    internal static unsafe void TidyStringVector(std.DtmStringVector* vector)
    {
        uint first = (uint)(*(int*)((byte*)vector + 4));
        if (first != 0u)
        {
            // The vector is reinterpreted as the allocator argument. DestroyStrings never reads
            // that argument, so no real allocator is needed.
            DestroyStrings((DtmString*)first, (DtmString*)*(int*)((byte*)vector + 8), (std.DtmStringAllocator*)vector);
            delete((void*)*(int*)((byte*)vector + 4));
        }
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
    }

    /// <summary>
    /// Capacity uses the end pointer at +12 instead of last at +8. A block bought for 10 points
    /// spans 240 bytes and reports 10, whatever its current size.
    /// </summary>
    internal static unsafe uint PointVectorCapacity(std.PointVector* vector)
    {
        uint first = (uint)(*(int*)((byte*)vector + 4));
        uint result;
        if (first == 0u)
        {
            result = 0u;
        }
        else
        {
            result = (uint)((*(int*)((byte*)vector + 12) - (int)first) / 24);
        }
        return result;
    }

    /// <summary>
    /// Same reset-then-reserve scheme as BuyStringVector, but with 24-byte points: first and last
    /// start equal, end sits _Capacity * 24 bytes on, and capacity 0 returns false with no
    /// allocation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BuyPointVector(std.PointVector* vector, uint _Capacity)
    {
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
        bool result;
        if (_Capacity == 0u)
        {
            result = false;
        }
        else
        {
            // 178956970 * 24 = 4294967280 fits in a uint, but 178956971 * 24 = 4294967304 exceeds
            // 4294967295. The limit keeps the end-pointer multiplication from wrapping.
            if (_Capacity > 178956970u)
            {
                ThrowPointVectorTooLong();
            }
            _dPoint3d* array = AllocatePoints(_Capacity, 0);
            *(int*)((byte*)vector + 4) = (int)array;
            *(int*)((byte*)vector + 8) = (int)array;
            *(int*)((byte*)vector + 12) = (int)((byte*)array + _Capacity * 24u);
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Unlike TidyStringVector, no per-element step runs before delete. The block is released whole
    /// and the three pointers are zeroed, so size and capacity then read as 0.
    /// </summary>
    internal static unsafe void TidyPointVector(std.PointVector* vector)
    {
        uint first = (uint)(*(int*)((byte*)vector + 4));
        if (first != 0u)
        {
            delete((void*)first);
        }
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
    }

    /// <summary>
    /// Hands the fill of _Count slots starting at _Ptr, with value _Val, to
    /// UninitializedFillPoints, passing the vector as the allocator argument. Returns the address
    /// just past the filled range: with _Count 4 that is _Ptr + 96 bytes.
    /// </summary>
    internal static unsafe _dPoint3d* FillPoints(std.PointVector* vector, _dPoint3d* _Ptr, uint _Count, _dPoint3d* _Val)
    {
        UninitializedFillPoints(_Ptr, _Count, _Val, (std.PointAllocator*)vector);
        return (_dPoint3d*)((byte*)_Ptr + _Count * 24u);
    }

    /// <summary>
    /// Releases the block through delete. The allocator and count arguments are accepted but not
    /// used.
    /// </summary>
    internal static unsafe void DeallocatePoints(std.PointAllocator* allocator, _dPoint3d* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Passes the vector as the allocator and returns UninitializedCopyStrings' result, the
    /// destination pointer after the copied range.
    /// </summary>
    internal static unsafe DtmString* CopyStrings(std.DtmStringVector* vector, std.DtmStringIterator _First, std.DtmStringIterator _Last, DtmString* _Ptr)
    {
        return UninitializedCopyStrings(_First, _Last, _Ptr, (std.DtmStringAllocator*)vector);
    }

    /// <summary>
    /// Calls DestroyDtmString with flags 0 on each 8-byte slot from _First up to but not including
    /// _Last. This releases each string's buffer but not the slot itself. An empty range does
    /// nothing. _Last must be reachable from _First in 8-byte steps, or the loop never meets it.
    /// _Al is not read.
    /// </summary>
    internal static unsafe void DestroyStrings(DtmString* _First, DtmString* _Last, std.DtmStringAllocator* _Al)
    {
        DtmString* i = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyDtmString(i, 0u);
                i = (DtmString*)((byte*)i + 8);
            } while (i != _Last);
        }
    }

    /// <summary>
    /// Point counterpart of CopyStrings: the vector becomes the allocator argument and
    /// UninitializedCopyPoints' result is returned as is.
    /// </summary>
    internal static unsafe _dPoint3d* CopyPoints(std.PointVector* vector, _dPoint3d* _First, _dPoint3d* _Last, _dPoint3d* _Ptr)
    {
        return UninitializedCopyPoints(_First, _Last, _Ptr, (std.PointAllocator*)vector);
    }

    /// <summary>
    /// The first four bytes of a DtmString hold its buffer pointer, which is released through
    /// FreeNative when non-zero. Bit 0 of flags also releases the DtmString itself with delete.
    /// flags 1 therefore fits a separately allocated string, and flags 0, as DestroyStrings uses,
    /// fits one inside a vector block. str is returned either way.
    /// </summary>
    internal static unsafe void* DestroyDtmString(DtmString* str, uint flags)
    {
        uint buffer = (uint)(*(int*)str);
        if (buffer != 0u)
        {
            FreeNative((void*)buffer);
        }
        if ((flags & 1u) != 0u)
        {
            delete(str);
        }
        return str;
    }

    /// <summary>
    /// Two iterators are equal when their first four bytes, the element pointer, match. No other
    /// state is compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorsDiffer(std.DtmStringIterator* iterator, std.DtmStringIterator* _Right)
    {
        return (*(int*)iterator == *(int*)_Right) == false;
    }

    /// <summary>
    /// If CopyConstructDtmString throws, the flag stays false and the matching placement delete runs. That delete has
    /// an empty body, so no memory is released here.
    /// </summary>
    internal static unsafe void ConstructDtmString(DtmString* _Ptr, DtmString* _Val)
    {
        bool constructed = false;
        try
        {
            // A null target counts as done: the flag is set and nothing is copied, so the finally
            // block skips the placement delete.
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            CopyConstructDtmString(_Ptr, _Val);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(_Ptr, _Ptr);
            }
        }
    }

    /// <summary>
    /// Placement-form release used by ConstructDtmString's cleanup path. Both the memory and the
    /// place argument are ignored.
    /// </summary>
    internal static unsafe void delete(void* memory, void* place)
    {
    }

    /// <summary>
    /// Feature records are 32 bytes, so the span is shifted right by 5. A span of 96 bytes gives 3
    /// records. The three cache walks rely on this count matching their 32-byte stride.
    /// </summary>
    internal static unsafe uint FeatureVectorSize(std.FeatureVector* vector)
    {
        uint first = (uint)(*(int*)((byte*)vector + 4));
        uint result;
        if (first == 0u)
        {
            result = 0u;
        }
        else
        {
            result = (uint)((*(int*)((byte*)vector + 8) - (int)first) >> 5);
        }
        return result;
    }
}
