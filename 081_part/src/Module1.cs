/*
 * Binds managed code to native geo-coordinate and reprojection routines, and implements the
 * managed side of a reprojection-settings manager whose state lives in native memory. Most members
 * are thin entry points: extern imports, or one-line forwards to GeoCoordNative.
 * GetReprojectionSettings first builds settings from a per-model EC instance through
 * CreateSettingsFromInstance. If that gives nothing, it copies the cached defaults from
 * GetDefaultReferenceSettings, or default-constructs a fresh object, always allocating with @new
 * and constructing in place. Native structs hold managed strings through GCHandle slots that the
 * rooted-string helpers create, set, read and free, and the GetScopedString methods cache an ANSI
 * copy beside that handle.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.GeoCoordinates;
using Bentley.Ustn;

internal static partial class Module1
{
	/// <summary>
	/// Forwards to GeoCoordNative with the same pointer arguments and returns its result unchanged.
	/// The other PreserveSig wrappers in this class follow the same pattern, so any behaviour,
	/// status code or ownership rule comes from the native side.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static GeoCoordType66Handler* GeoCoordType66Handler_Construct(GeoCoordType66Handler* p0) => GeoCoordNative.GeoCoordType66Handler_Construct(p0);

	/// <summary>
	/// Assignment, destruction and message access for native exception objects, called with the
	/// object pointer as the this argument. ExceptionWhat returns a native ANSI pointer that is
	/// only meaningful while that object is alive.
	/// </summary>
	[DllImport("<unknown DLL>", EntryPoint = "??4exception@std@@QAEAAV01@ABV01@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.u* ExceptionAssign(std.u* p0, std.u* p1);

	[DllImport("<unknown DLL>", EntryPoint = "??1exception@std@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void ExceptionDestroy(std.u* p0);

	[DllImport("<unknown DLL>", EntryPoint = "?what@exception@std@@UBEPBDXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static sbyte* ExceptionWhat(std.u* p0);

	/// <summary>
	/// Debug allocator pair: a block obtained from memutil_malloc should be released with
	/// memutil_free, not with delete or ReleaseMemory.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "?_Malloc@MallocDebugging@MemoryUtilities@BeTest@@SAPAXIH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* memutil_malloc(uint p0, int p1);

	[DllImport("ustation.dll", EntryPoint = "?_Free@MallocDebugging@MemoryUtilities@BeTest@@SAXPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void memutil_free(void* p0);

	[DllImport("msvcrt.dll", EntryPoint = "??3@YAXPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void delete(void* p0);

	[DllImport("msvcrt.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void ReleaseMemory(void* p0);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static Bentley.NamedModelObject* NamedModelObject_Construct(Bentley.NamedModelObject* p0, sbyte* p1, Bentley.Ustn.DgnModelRef* p2) => GeoCoordNative.NamedModelObject_Construct(p0, p1, p2);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void MstnGCS_CartesianFromUors(Bentley.GeoCoordinates.MstnGCS* p0, _dPoint3d* p1, _dPoint3d* p2) => GeoCoordNative.MstnGCS_CartesianFromUors(p0, p1, p2);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void MstnGCS_UorsFromCartesian(Bentley.GeoCoordinates.MstnGCS* p0, _dPoint3d* p1, _dPoint3d* p2) => GeoCoordNative.MstnGCS_UorsFromCartesian(p0, p1, p2);

	/// <summary>
	/// The LatLong conversions return an int status from the native side, unlike the void Cartesian
	/// conversions above.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static int MstnGCS_LatLongFromUors(Bentley.GeoCoordinates.MstnGCS* p0, _dPoint3d* p1, GeoPoint* p2) => GeoCoordNative.MstnGCS_LatLongFromUors(p0, p1, p2);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static int MstnGCS_UorsFromLatLong(Bentley.GeoCoordinates.MstnGCS* p0, GeoPoint* p1, _dPoint3d* p2) => GeoCoordNative.MstnGCS_UorsFromLatLong(p0, p1, p2);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static int MstnGCS_Store(Bentley.GeoCoordinates.MstnGCS* p0, Bentley.Ustn.DgnModelRef* p1, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3, [MarshalAs(UnmanagedType.U1)] bool p4) => GeoCoordNative.MstnGCS_Store(p0, p1, p2, p3, p4);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static Bentley.GeoCoordinates.MstnGCS* MstnGCS_FromModel(Bentley.Ustn.DgnModelRef* p0, [MarshalAs(UnmanagedType.U1)] bool p1) => GeoCoordNative.MstnGCS_FromModel(p0, p1);

	/// <summary>
	/// Copy-constructs a native exception into caller-supplied storage; each copy made this way
	/// needs a matching StdExceptionDestroy.
	/// </summary>
	[DllImport("msvcrt.dll", EntryPoint = "??0exception@std@@QAE@ABV01@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.exception* StdExceptionCopy(std.exception* p0, std.exception* p1);

	[DllImport("msvcrt.dll", EntryPoint = "??1exception@std@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void StdExceptionDestroy(std.exception* p0);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ElemHandle_Destroy(Bentley.Ustn.Element.ElemHandle* p0) => GeoCoordNative.ElemHandle_Destroy(p0);

	/// <summary>
	/// Constructs an element handle in place from an element ref and model; pair it with
	/// ElemHandle_Destroy on the same storage.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static Bentley.Ustn.Element.ElemHandle* ElemHandle_Construct(Bentley.Ustn.Element.ElemHandle* p0, IElementRef* p1, Bentley.Ustn.DgnModelRef* p2) => GeoCoordNative.ElemHandle_Construct(p0, p1, p2);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static ReprojectionSettings* ReprojectionSettings_Construct(ReprojectionSettings* p0) => GeoCoordNative.ReprojectionSettings_Construct(p0);

	/// <summary>
	/// Copy-constructor overload: GetReprojectionSettings uses it to seed new settings from the
	/// cached defaults, and the single-argument overload builds a default object.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static ReprojectionSettings* ReprojectionSettings_Construct(ReprojectionSettings* p0, ReprojectionSettings* p1) => GeoCoordNative.ReprojectionSettings_Construct(p0, p1);

	/// <summary>
	/// Each setter writes one field of a constructed settings object; CreateSettingsFromInstance
	/// calls all of them in sequence to copy an EC instance into native settings.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetStrokeTolerance(ReprojectionSettings* p0, double p1) => GeoCoordNative.ReprojectionSettings_SetStrokeTolerance(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetCellElements(ReprojectionSettings* p0, ReprojectionOption p1) => GeoCoordNative.ReprojectionSettings_SetCellElements(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetMultilineTextElements(ReprojectionSettings* p0, ReprojectionOption p1) => GeoCoordNative.ReprojectionSettings_SetMultilineTextElements(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetScaleText(ReprojectionSettings* p0, [MarshalAs(UnmanagedType.U1)] bool p1) => GeoCoordNative.ReprojectionSettings_SetScaleText(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetRotateText(ReprojectionSettings* p0, [MarshalAs(UnmanagedType.U1)] bool p1) => GeoCoordNative.ReprojectionSettings_SetRotateText(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetScaleCells(ReprojectionSettings* p0, [MarshalAs(UnmanagedType.U1)] bool p1) => GeoCoordNative.ReprojectionSettings_SetScaleCells(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetRotateCells(ReprojectionSettings* p0, [MarshalAs(UnmanagedType.U1)] bool p1) => GeoCoordNative.ReprojectionSettings_SetRotateCells(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetStrokeArcs(ReprojectionSettings* p0, ReprojectionOption p1) => GeoCoordNative.ReprojectionSettings_SetStrokeArcs(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetStrokeEllipses(ReprojectionSettings* p0, ReprojectionOption p1) => GeoCoordNative.ReprojectionSettings_SetStrokeEllipses(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetStrokeCurves(ReprojectionSettings* p0, ReprojectionOption p1) => GeoCoordNative.ReprojectionSettings_SetStrokeCurves(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetPostStrokeLinear(ReprojectionSettings* p0, [MarshalAs(UnmanagedType.U1)] bool p1) => GeoCoordNative.ReprojectionSettings_SetPostStrokeLinear(p0, p1);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static void ReprojectionSettings_SetReprojectElevation(ReprojectionSettings* p0, [MarshalAs(UnmanagedType.U1)] bool p1) => GeoCoordNative.ReprojectionSettings_SetReprojectElevation(p0, p1);

	/// <summary>
	/// Raw allocator used for every settings object in this file; it only reserves memory, so the
	/// caller must run a constructor in place and later release the block with delete.
	/// </summary>
	[DllImport("gcc\\Bentley.Ustn.ECObjects.0.1.dll", EntryPoint = "?new@Bentley@@YAPAXID@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* @new(uint p0);

	[DllImport("ustation.dll", EntryPoint = "?mdlSystem_getGeoCoordinateReferenceProcessor@@YAPAVIGeoCoordinateReferenceProcessor@Bentley@@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static Bentley.Ustn.IGeoCoordinateReferenceProcessor* mdlSystem_getGeoCoordinateReferenceProcessor();

	[DllImport("ustation.dll", EntryPoint = "?mdlModelRef_getParent@@YAPAVDgnModelRef@Bentley@@PAV12@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static Bentley.Ustn.DgnModelRef* mdlModelRef_getParent(Bentley.Ustn.DgnModelRef* pModelRef);

	/// <summary>
	/// Takes the cache as its explicit first argument, so a caller first obtains it with
	/// mdlModelRef_getCache.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "?findElemByID@DgnCache@Bentley@@QAEPAVIElementRef@2@_K@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static IElementRef* dgnCache_findElemByID(Bentley.DgnCache* pThis, ulong elementID);

	[DllImport("ustation.dll", EntryPoint = "?util_findFile@@YAHPA_KPBD0001H@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static int util_findFile(uint* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5);

	[DllImport("ustation.dll", EntryPoint = "?mdlModelRefList_getCount@@YAHPBVDgnModelRefList@Bentley@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static int mdlModelRefList_getCount(Bentley.Ustn.DgnModelRefList* pModelRefList);

	[DllImport("ustation.dll", EntryPoint = "?getCache@DgnModelRef@Bentley@@QBEPAVDgnCache@2@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static Bentley.DgnCache* mdlModelRef_getCache(Bentley.Ustn.DgnModelRef* pThis);

	/// <summary>
	/// Index-based access into a model-ref list; mdlModelRefList_getCount gives the count to
	/// iterate against.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "?get@DgnModelRefList@Bentley@@QAEPAVDgnModelRef@2@H@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static Bentley.Ustn.DgnModelRef* mdlModelRefList_get(Bentley.Ustn.DgnModelRefList* pThis, int index);

	[DllImport("ustation.dll", EntryPoint = "?getInfo@DgnModelRef@Bentley@@QBEPBU_ReferenceFileStruct@@XZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static referenceFile* mdlRefFile_getInfo(Bentley.Ustn.DgnModelRef* pThis);

	/// <summary>
	/// Reads a native handle struct: the byte at offset 4 is a flag, offset 8 holds the GCHandle of
	/// the managed string, and offset 12 caches an HGlobal ANSI copy. If the flag byte is nonzero,
	/// no string is produced.
	/// </summary>
	internal unsafe static nint GetScopedStringHGlobal(void* pHandle)
	{
		if (*((byte*)pHandle + 4) != 0)
		{
			return IntPtr.Zero;
		}
		// The conversion runs only once; later calls return the cached buffer even if
		// SetRootedString has since changed the string. A null string converts to zero, so the
		// slot stays empty and conversion is retried next time.
		if (0 == *((int*)pHandle + 3))
		{
			IntPtr hGlobal = Marshal.StringToHGlobalAnsi(GetRootedString((byte*)pHandle + 8));
			*((int*)pHandle + 3) = (int)hGlobal;
		}
		return *((int*)pHandle + 3);
	}

	/// <summary>
	/// Same flag check as GetScopedStringHGlobal, then reinterprets the cached HGlobal as a char
	/// pointer that stays valid as long as that buffer is kept.
	/// </summary>
	internal unsafe static sbyte* GetScopedStringAnsi(void* pHandle)
	{
		if (*((byte*)pHandle + 4) != 0)
		{
			return null;
		}
		IntPtr buffer = GetScopedStringHGlobal(pHandle);
		return (sbyte*)(void*)buffer;
	}

	/// <summary>
	/// Fills the caller's buffer through GeoCoordinateManager, with outSize bounding the write; the
	/// wide overload below does the same for UTF-16 keys.
	/// </summary>
	internal unsafe static sbyte* GetLocalizedStringAnsi(sbyte* outString, sbyte* inString, int outSize)
	{
		return GeoCoordinateManager.GetLocalizedString(outString, inString, outSize);
	}

	internal unsafe static char* GetLocalizedStringWide(char* outString, char* inKey, int outSize)
	{
		return GeoCoordinateManager.GetLocalizedString(outString, inKey, outSize);
	}

	/// <summary>
	/// Stores a new GCHandle with a null target in the first four bytes of t. It must run before
	/// SetRootedString or GetRootedString, and FreeRootedString must eventually release it.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void* CreateRootedString(void* t)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)t = (int)handle;
		return t;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeRootedString(void* t)
	{
		IntPtr @this = new IntPtr(*(int*)t);
		GCHandle handle = (GCHandle)@this;
		handle.Free();
		*(int*)t = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static void* SetRootedString(void* t, string pString)
	{
		IntPtr @this = new IntPtr(*(int*)t);
		GCHandle handle = (GCHandle)@this;
		handle.Target = pString;
		return t;
	}

	internal unsafe static string GetRootedString(void* pHandle)
	{
		IntPtr @this = new IntPtr(*(int*)pHandle);
		GCHandle handle = (GCHandle)@this;
		return (string)handle.Target;
	}

	/// <summary>
	/// pThis is not used; the locater is the shared ReprojectionSettingsECObjects singleton.
	/// </summary>
	internal unsafe static void RegisterSchemaLocater(ReprojectionSettingsManager* pThis)
	{
		Bentley.ECObjects.ECObjects.AddSchemaLocater(ReprojectionSettingsECObjects.Instance);
	}

	/// <summary>
	/// Returns a newly allocated settings object that the caller owns. It is never the cached
	/// defaults pointer itself, which stays owned by the manager.
	/// </summary>
	internal unsafe static IGeoCoordinateReprojectionSettings* GetReprojectionSettings(ReprojectionSettingsManager* t, DgnModelRef* modelRef)
	{
		IECInstance eCSettingsInstance = ReprojectionSettingsECObjects.Instance.GetReprojectionSettingsInstance(modelRef);
		// A per-model instance wins; if reading it throws, CreateSettingsFromInstance yields null
		// and control falls through to the defaults below.
		if (null != eCSettingsInstance)
		{
			IGeoCoordinateReprojectionSettings* p = CreateSettingsFromInstance(t, eCSettingsInstance);
			if (null != p)
			{
				return p;
			}
		}
		// Requests 48 bytes from the native allocator, and the constructor is then run in place on
		// that memory.
		ReprojectionSettings* pReprojectionSettings = (ReprojectionSettings*)@new(48u);
		ReprojectionSettings* result;
		bool constructed = false;
		try
		{
			if (pReprojectionSettings != null)
			{
				ReprojectionSettings* pDefaults = (ReprojectionSettings*)GetDefaultReferenceSettings(t);
				// Copy-constructs from the cached defaults when they exist, otherwise
				// default-constructs, so a model without its own instance still inherits default
				// reference settings.
				result = (pDefaults != null) ? ReprojectionSettings_Construct(pReprojectionSettings, pDefaults) : ReprojectionSettings_Construct(pReprojectionSettings);
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			// constructed stays false only if the constructor threw, so the raw block is released
			// and the exception continues; a null allocation just yields null.
			if (!constructed)
			{
				delete(pReprojectionSettings);
			}
		}
		return (IGeoCoordinateReprojectionSettings*)result;
	}

	/// <summary>
	/// Allocates and default-constructs native settings, then overwrites each field from the named
	/// EC properties. Any exception while reading a property or setting a field turns the result
	/// into null.
	/// </summary>
	internal unsafe static IGeoCoordinateReprojectionSettings* CreateSettingsFromInstance(ReprojectionSettingsManager* pThis, IECInstance ecSettings)
	{
		ReprojectionSettings* pNewSettings = (ReprojectionSettings*)@new(48u);
		ReprojectionSettings* pReprojectionSettings;
		bool constructed = false;
		try
		{
			if (pNewSettings != null)
			{
				pReprojectionSettings = ReprojectionSettings_Construct(pNewSettings);
			}
			else
			{
				pReprojectionSettings = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(pNewSettings);
			}
		}
		IGeoCoordinateReprojectionSettings* result;
		try
		{
			// NativeValue is unboxed straight to double, so a stored value of any other boxed type
			// throws InvalidCastException and sends control to the catch below.
			ReprojectionSettings_SetStrokeTolerance(pReprojectionSettings, (double)((IECValueContainer)ecSettings)["StrokeTolerance"].NativeValue);
			// Integer properties are cast directly to ReprojectionOption without range checks, so
			// an unlisted value passes through as is.
			ReprojectionSettings_SetCellElements(pReprojectionSettings, (ReprojectionOption)((IECValueContainer)ecSettings)["CellElements"].IntValue);
			ReprojectionSettings_SetMultilineTextElements(pReprojectionSettings, (ReprojectionOption)((IECValueContainer)ecSettings)["MultilineTextElements"].IntValue);
			bool scaleText;
			// Flags are stored as integers: any nonzero value, e.g. 2 or -1, becomes true, and
			// only 0 becomes false. The same rule applies to every flag below.
			if (((IECValueContainer)ecSettings)["ScaleText"].IntValue != 0)
			{
				scaleText = true;
			}
			else
			{
				scaleText = false;
			}
			ReprojectionSettings_SetScaleText(pReprojectionSettings, scaleText);
			bool rotateText;
			if (((IECValueContainer)ecSettings)["RotateText"].IntValue != 0)
			{
				rotateText = true;
			}
			else
			{
				rotateText = false;
			}
			ReprojectionSettings_SetRotateText(pReprojectionSettings, rotateText);
			bool scaleCells;
			if (((IECValueContainer)ecSettings)["ScaleCells"].IntValue != 0)
			{
				scaleCells = true;
			}
			else
			{
				scaleCells = false;
			}
			ReprojectionSettings_SetScaleCells(pReprojectionSettings, scaleCells);
			bool rotateCells;
			if (((IECValueContainer)ecSettings)["RotateCells"].IntValue != 0)
			{
				rotateCells = true;
			}
			else
			{
				rotateCells = false;
			}
			ReprojectionSettings_SetRotateCells(pReprojectionSettings, rotateCells);
			ReprojectionSettings_SetStrokeArcs(pReprojectionSettings, (ReprojectionOption)((IECValueContainer)ecSettings)["StrokeArcs"].IntValue);
			ReprojectionSettings_SetStrokeEllipses(pReprojectionSettings, (ReprojectionOption)((IECValueContainer)ecSettings)["StrokeEllipses"].IntValue);
			ReprojectionSettings_SetStrokeCurves(pReprojectionSettings, (ReprojectionOption)((IECValueContainer)ecSettings)["StrokeCurves"].IntValue);
			bool postStrokeLinear;
			if (((IECValueContainer)ecSettings)["PostStrokeLinear"].IntValue != 0)
			{
				postStrokeLinear = true;
			}
			else
			{
				postStrokeLinear = false;
			}
			ReprojectionSettings_SetPostStrokeLinear(pReprojectionSettings, postStrokeLinear);
			bool reprojectElevation;
			if (((IECValueContainer)ecSettings)["ReprojectElevation"].IntValue != 0)
			{
				reprojectElevation = true;
			}
			else
			{
				reprojectElevation = false;
			}
			ReprojectionSettings_SetReprojectElevation(pReprojectionSettings, reprojectElevation);
			result = (IGeoCoordinateReprojectionSettings*)pReprojectionSettings;
		}
		catch (Exception)
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Both this method and SaveDefaultSettingsToReference ignore pThis and return the singleton's
	/// int result unchanged.
	/// </summary>
	internal unsafe static int EditRefReprojectionSettings(ReprojectionSettingsManager* pThis, DgnModelRefList* modelRefList)
	{
		return ReprojectionSettingsECObjects.Instance.EditRefReprojectionSettings(modelRefList);
	}

	internal unsafe static int SaveDefaultSettingsToReference(ReprojectionSettingsManager* pThis, DgnModelRef* modelRef)
	{
		return ReprojectionSettingsECObjects.Instance.SaveDefaultSettingsToReference(modelRef);
	}

	/// <summary>
	/// Treats the manager struct as a tick timestamp at offset 0 and a cached defaults pointer at
	/// offset 8. The cache is rebuilt whenever it is older than 20 seconds.
	/// </summary>
	internal unsafe static IGeoCoordinateReprojectionSettings* GetDefaultReferenceSettings(ReprojectionSettingsManager* t)
	{
		DateTime now = DateTime.Now;
		// E.g. with a fill at T, a call at T+5 s gives 5000 ms and reuses the cache, while a call
		// at T+25 s gives 25000 ms and forces a rebuild. A zero timestamp makes the age the whole
		// tick count of now, far beyond the limit.
		TimeSpan age = new TimeSpan(now.Ticks - *(long*)t);
		if (age.TotalMilliseconds > 20000.0)
		{
			uint cachedDefaults = (uint)(*((int*)t + 2));
			if (0 != cachedDefaults)
			{
				// Releases the stale object before clearing the slot. Any pointer handed out
				// earlier by this method becomes invalid here, which is why
				// GetReprojectionSettings copies the defaults instead of returning them.
				delete((void*)cachedDefaults);
			}
			*((int*)t + 2) = 0;
		}
		if (0 == *((int*)t + 2))
		{
			IECInstance defaultReferenceSettingsInstance = ReprojectionSettingsECObjects.Instance.GetDefaultReferenceSettingsInstance();
			// The stored pointer may still be null if CreateSettingsFromInstance failed; the
			// timestamp is refreshed anyway, so a failed read is not retried until the 20 seconds
			// pass.
			if (null != defaultReferenceSettingsInstance)
			{
				*((int*)t + 2) = (int)CreateSettingsFromInstance(t, defaultReferenceSettingsInstance);
			}
			else
			{
				// With no default instance, a default-constructed object is cached instead, using
				// the same allocate, construct and delete-on-throw pattern as
				// GetReprojectionSettings.
				ReprojectionSettings* pReprojectionSettings = (ReprojectionSettings*)@new(48u);
				bool constructed = false;
				try
				{
					if (pReprojectionSettings != null)
					{
						*((int*)t + 2) = (int)ReprojectionSettings_Construct(pReprojectionSettings);
					}
					else
					{
						*((int*)t + 2) = 0;
					}
					constructed = true;
				}
				finally
				{
					if (!constructed)
					{
						delete(pReprojectionSettings);
					}
				}
			}
			*(long*)t = DateTime.Now.Ticks;
		}
		// Returns the cached pointer, possibly null, still owned by the manager.
		return (IGeoCoordinateReprojectionSettings*)(*((int*)t + 2));
	}
}
