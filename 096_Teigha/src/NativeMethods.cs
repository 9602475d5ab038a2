using System.Runtime.InteropServices;

/// <summary>
/// The native engine's exports the wrappers and the native types' member functions call: TD_Ge (geometry), TD_Db
/// (database), TD_Root (variants). Only the dimension's style-data read and write are implemented by a stand-in
/// (stubs/native/TD_Db.c).
/// </summary>
internal static unsafe class NativeMethods
{
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern OdGeKnotVector* OdGeKnotVector_new();
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdGeKnotVector_delete(OdGeKnotVector* self);
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int OdGeKnotVector_append(OdGeKnotVector* self, double value);
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double* OdGeKnotVector_at(OdGeKnotVector* self, int index);
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool OdGeKnotVector_contains(OdGeKnotVector* self, double value);
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool OdGeKnotVector_isOnKnot(OdGeKnotVector* self, double value);
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int OdGeKnotVector_length(OdGeKnotVector* self);
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int OdGeKnotVector_multiplicityAt(OdGeKnotVector* self, int index);
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdGeKnotVector_removeAt(OdGeKnotVector* self, int index);
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdGeKnotVector_reverse(OdGeKnotVector* self);
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdGeKnotVector_setLogicalLength(OdGeKnotVector* self, int length);
    [DllImport("TD_Ge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdGeKnotVector_setRange(OdGeKnotVector* self, double lower, double upper);

    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern OdDbDimension* odDbDimension_new();
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void odDbDimension_delete(OdDbDimension* self);
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void odDbDimension_getDimstyleData(OdDbDimension* self, Teigha.DatabaseServices.OdDbDimStyleTableRecord* record);
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void odDbDimension_setDimstyleData(OdDbDimension* self, Teigha.DatabaseServices.OdDbDimStyleTableRecord* record);

    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool OdVariantGetBool(OdVariant* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte OdVariantGetInt8(OdVariant* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern short OdVariantGetInt16(OdVariant* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int OdVariantGetInt32(OdVariant* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern long OdVariantGetInt64(OdVariant* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* OdVariantGetIntPtr(OdVariant* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double OdVariantGetDouble(OdVariant* self);

    // The native engine's pointer arrays (OdArray of element pointers): curve collections, graph node arrays.
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int OdArray_length(void* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void** OdArray_at(void* self, int index);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdArray_append(void* self, void* element);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdArray_insertAt(void* self, int index, void* element);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdArray_removeAt(void* self, int index);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdArray_setLogicalLength(void* self, int length);

    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int OdDbDynBlockReferencePropertyArray_length(OdDbDynBlockReferencePropertyArray* self);
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* OdDbDynBlockReferencePropertyArray_at(OdDbDynBlockReferencePropertyArray* self, int index);

    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint OdRxDictionary_numEntries(OdRxDictionary* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal static extern System.IntPtr OdRxDictionary_getAt(OdRxDictionary* self, string key);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal static extern System.IntPtr OdRxDictionary_putAt(OdRxDictionary* self, string key, System.IntPtr value);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool OdRxDictionary_has(OdRxDictionary* self, string key);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal static extern System.IntPtr OdRxDictionary_remove(OdRxDictionary* self, string key);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr OdRxDictionary_newIterator(OdRxDictionary* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool OdRxDictionaryIterator_done(OdRxDictionaryIterator* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool OdRxDictionaryIterator_next(OdRxDictionaryIterator* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.LPWStr)]
    internal static extern string OdRxDictionaryIterator_getKey(OdRxDictionaryIterator* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr OdRxDictionaryIterator_object(OdRxDictionaryIterator* self);

    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern OdResBuf* OdResBuf_next(OdResBuf* self);
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int OdResBuf_restype(OdResBuf* self);
    /// <summary>The kind of the node's value: 0 none, 1 text, 2 real, 3 integer.</summary>
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int OdResBuf_kind(OdResBuf* self);
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr OdResBuf_getString(OdResBuf* self);
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double OdResBuf_getDouble(OdResBuf* self);
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int OdResBuf_getInt32(OdResBuf* self);

    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdRxModule_unload(OdRxModule* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdRxModule_initApp(OdRxModule* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdRxModule_uninitApp(OdRxModule* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.LPWStr)]
    internal static extern string OdRxModule_moduleName(OdRxModule* self);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr OdRxModule_sysData(OdRxModule* self);

    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int OdDbFullSubentPath_objectIdsLength(OdDbFullSubentPath* self);
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr OdDbFullSubentPath_objectIdAt(OdDbFullSubentPath* self, int index);
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern OdDbSubentId* OdDbFullSubentPath_subentId(OdDbFullSubentPath* self);
    [DllImport("TD_Db", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdDbFullSubentPath_set(OdDbFullSubentPath* self, System.IntPtr[] ids, int count, int subentType, int subentIndex);

    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern OdMgDynamicLinkerReactor* OdMgDynamicLinkerReactor_attach(OdRxDynamicLinker* linker);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdMgDynamicLinkerReactor_addEvent(OdMgDynamicLinkerReactor* self, int eventId);
    [DllImport("TD_Root", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OdMgDynamicLinkerReactor_removeEvent(OdMgDynamicLinkerReactor* self, int eventId);
}
