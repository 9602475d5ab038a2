/*
 * Bridges managed code to native functions imported from ustation.dll and to native frame,
 * scanner, template, file-name and XML structures reached through raw pointers. The extern
 * declarations at the top are called by the helper methods below, which read and write fields at
 * fixed byte offsets inside those structures rather than through typed members. The XmlDom and
 * XmlNode wrappers keep a native handle and an ownership byte, plus an attribute map for nodes,
 * and their Init methods must run before the matching Dispose methods. The print-preparation
 * function table is a shared array searched by GUID string. A shared loading flag is raised only
 * while an XML DOM is being read.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Bentley.PrintPreparation;

internal unsafe partial class Module1
{
    /// <summary>
    /// Each import in this block is bound by name from ustation.dll with the C calling convention
    /// and records the last OS error for Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlXMLDomAttrList_free(CXmlNamedNodeMap* attributes);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlXMLDomNode_free(CXmlNode* node);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlXMLDom_free(CXmlDom* dom);

    /// <summary>
    /// Writes the new DOM handle through the double pointer; InitXmlDomFromFile passes the address
    /// of the XmlDom's first field, so the handle lands there.
    /// </summary>
    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlXMLDom_create(CXmlDom** dom);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlXMLDom_load(CXmlDom* dom, int source, char* fileName, char* schemaName, char* schemaUri);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlXMLDomNode_selectSingleNode(CXmlNode** result, CXmlNode* node, char* xPath);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlXMLDomElement_getAllAttributes(CXmlNamedNodeMap** attributes, CXmlNode* node);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlXMLDomElement_setValue(CXmlNode* node, char* value);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlElmdscr_operation(msElementDescr* descr, void* function, void* parameters, int operation);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlElmdscr_undoableDelete(msElementDescr* descr, uint filePos, int displayErase);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double mdlRMatrix_toAngle(rotMatrix* matrix);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Bentley.Ustn.DgnModelRef* mdlScanCriteria_getModel(scanCriteria* criteria);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlScanCriteria_setModel(scanCriteria* criteria, Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint mdlScanCriteria_getCurrentFilePos(scanCriteria* criteria);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint elementRef_getFilePos(IElementRef* elemRef);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint mdlModify_elementSingle(Bentley.Ustn.DgnModelRef* modelRef, uint filePos, int type, int modifyFlags, void* function, void* parameters, int offsetForNext);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Bentley.Ustn.DgnModelRef* mdlModelRef_getActive();

    /// <summary>
    /// _wcsicmp compares two null-terminated wide strings ignoring case and returns a negative,
    /// zero or positive value; IsFrameTextLess uses only the sign.
    /// </summary>
    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _wcsicmp(char* first, char* second);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void mdlTMatrix_transformPointArray(_dPoint3d* points, transform* transformP, int count);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlPolygon_pointInsideXY(_dPoint3d* point, _dPoint3d* points, int count, double tolerance);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int mdlShape_create(msElementUnion* element, msElementUnion* template, _dPoint3d* points, int count, int fillMode);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void mdlFile_buildNameW(char* fullName, char* device, char* directory, char* name, char* extension);

    /// <summary>
    /// Both expansion calls return a host buffer or null; ExpandConfigVar and
    /// ExpandConfigExpression copy a non-null buffer first and then release it with
    /// mdlSystem_freeCfgVarBuffer.
    /// </summary>
    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* mdlSystem_getExpandedCfgVar(sbyte* cfgVarName);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* mdlSystem_expandCfgVar(sbyte* expression);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void mdlSystem_freeCfgVarBuffer(sbyte* buffer);

    /// <summary>
    /// Returns the character buffer of a native wide string so it can be passed to imports that
    /// take char*; GetWStringChars below reuses it by treating a WString pointer as the same native
    /// layout.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static char* GetWideStringChars(std.NativeWString* text)
    {
        return WStringBuffer(text);
    }

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static char* GetWStringChars(Bentley.WString* text)
    {
        return WStringBuffer((std.NativeWString*)text);
    }

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static uint GetPointCount(std.ShapeVertexBuffer* points)
    {
        return VertexCount(points);
    }

    /// <summary>
    /// Converts the multibyte input with FromMbcs and stores it in the target, which lets expanded
    /// configuration values be copied before their native buffer is freed.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void AssignWString(Bentley.WString* text, sbyte* value)
    {
        SetWString(text, FromMbcs(value));
    }

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void ClearWideString(std.NativeWString* text)
    {
        WStringClear(text);
    }

    /// <summary>
    /// XmlNode keeps its native handle in its first field, so dereferencing the wrapper yields the
    /// same handle that SetXmlNodeValue and DisposeXmlNode read.
    /// </summary>
    internal static CXmlNode* GetXmlNodeHandle(XmlNode* node)
    {
        return *(CXmlNode**)node;
    }


    /// <summary>
    /// The name string is embedded at byte 8 of the item, so the returned pointer aliases the item
    /// and is valid only as long as the item is.
    /// </summary>
    internal static Bentley.WString* GetFrameItemName(FrameItem* item)
    {
        return (Bentley.WString*)((byte*)item + 8);
    }

    internal static ushort GetFrameAreaKind(FrameArea* area)
    {
        return 2;
    }

    /// <summary>
    /// FrameArea offsets used here: label at 56, rotation matrix at 168, transform list at 252,
    /// shape at 272, owning model pointer at 292 and three state bytes at 296 to 298.
    /// </summary>
    internal static Bentley.WString* GetFrameAreaLabel(FrameArea* area)
    {
        return (Bentley.WString*)((byte*)area + 56);
    }

    internal static std.AreaTransformList* GetFrameAreaTransform(FrameArea* area)
    {
        return (std.AreaTransformList*)((byte*)area + 252);
    }

    internal static FrameShape* GetFrameAreaShape(FrameArea* area)
    {
        return (FrameShape*)((byte*)area + 272);
    }

    internal static ushort GetFrameLegendKind(FrameLegend* legend)
    {
        return 9;
    }

    internal static ushort GetFrameTextKind(FrameText* text)
    {
        return 4;
    }

    /// <summary>
    /// FrameText offsets used here: value string at 56, a second string at 84, an editable int at
    /// 140 and a flag word at 144.
    /// </summary>
    internal static uint GetFrameTextFlags(FrameText* text)
    {
        return *(uint*)((byte*)text + 144);
    }

    internal static Bentley.WString* GetFrameTextValue(FrameText* text)
    {
        return (Bentley.WString*)((byte*)text + 56);
    }

    /// <summary>
    /// Stores the flag as a full 32-bit int, 1 or 0, at byte 140; this is separate from the flag
    /// word read at 144.
    /// </summary>
    internal static void SetFrameTextEditable(FrameText* text, [MarshalAs(UnmanagedType.U1)] bool isEditable)
    {
        *(int*)((byte*)text + 140) = isEditable ? 1 : 0;
    }

    internal static void ApplyFrameArrowOverride(FrameArrow* arrow, FrameItem* overrideItem)
    {
    }

    internal static ushort GetFrameArrowKind(FrameArrow* arrow)
    {
        return 3;
    }

    internal static ushort GetFrameStampKind(FrameStamp* stamp)
    {
        return 5;
    }

    internal static void ApplyFrameStamp(FrameStamp* stamp, msElementUnion* pElement, Bentley.Ustn.DgnModelRef* modelRef)
    {
    }

    internal static void ApplyFrameLegend(FrameLegend* legend, msElementUnion* pElement, Bentley.Ustn.DgnModelRef* modelRef)
    {
    }

    internal static void ApplyFrameArrow(FrameArrow* arrow, msElementUnion* pElement, Bentley.Ustn.DgnModelRef* modelRef)
    {
    }

    /// <summary>
    /// Applies ConfigScanCallback to the descriptor with operation code 11, passing pInfo through
    /// as the callback's parameter block; the operation's result is not returned, and the method
    /// gives 0.
    /// </summary>
    internal static int ScanElementDescr(msElementDescr* pDescr, configscaninfo* pInfo, scanCriteria* pScan)
    {
        mdlElmdscr_operation(pDescr, (void*)ConfigScanCallback, pInfo, 11);
        return 0;
    }

    /// <summary>
    /// WideTextHelper holds a buffer pointer at byte 4 and a length at byte 8, and the two getters
    /// read them independently.
    /// </summary>
    internal static int GetWideTextLength(WideTextHelper* helper)
    {
        return *(int*)((byte*)helper + 8);
    }

    internal static ushort** GetWideTextBuffer(WideTextHelper* helper)
    {
        return *(ushort***)((byte*)helper + 4);
    }

    /// <summary>
    /// The rotation matrix is stored inline at byte 168 of the area, and the host reduces it to a
    /// single angle.
    /// </summary>
    internal static double GetFrameAreaAngle(FrameArea* area)
    {
        return mdlRMatrix_toAngle((rotMatrix*)((byte*)area + 168));
    }

    internal static Bentley.WString* GetFrameTextWString(FrameText* text)
    {
        return (Bentley.WString*)((byte*)text + 84);
    }

    internal static uint GetFrameArrowFlags(FrameArrow* arrow)
    {
        return *(uint*)((byte*)arrow + 56);
    }

    /// <summary>
    /// FrameScanner offsets: scan criteria pointer at 4, default callback at 8, optional override
    /// at 12, count at 20 and operation flags at 24. A non-null pointer at 12 takes precedence over
    /// the one at 8, and the result is passed as the function argument of the host scan calls.
    /// </summary>
    internal static void* GetScannerBuffer(FrameScanner* scanner)
    {
        void* customBuffer = *(void**)((byte*)scanner + 12);
        if (customBuffer != null)
            return customBuffer;
        return *(void**)((byte*)scanner + 8);
    }

    internal static int GetScannerCount(FrameScanner* scanner)
    {
        return *(int*)((byte*)scanner + 20);
    }

    /// <summary>
    /// The model is read from the scan criteria the scanner points to, not from a field of the
    /// scanner itself; SetScannerModel writes it back the same way.
    /// </summary>
    internal static Bentley.Ustn.DgnModelRef* GetScannerModel(FrameScanner* scanner)
    {
        return mdlScanCriteria_getModel(*(scanCriteria**)((byte*)scanner + 4));
    }

    internal static int GetScannerFlags(FrameScanner* scanner)
    {
        return *(int*)((byte*)scanner + 24);
    }

    internal static void SetScannerModel(FrameScanner* scanner, Bentley.Ustn.DgnModelRef* modelRef)
    {
        mdlScanCriteria_setModel(*(scanCriteria**)((byte*)scanner + 4), modelRef);
    }

    internal static FrameRuntimeInfo* GetRuntimeInfo(FrameModifier* modifier)
    {
        return *(FrameRuntimeInfo**)((byte*)modifier + 32);
    }

    /// <summary>
    /// Resolves the element's file position, then runs a single-element modify in the scanner's
    /// model with type 1, flags 2 and the scanner itself as the callback parameters. The return
    /// value is the scanner's count field read after that call, so any change the callback makes to
    /// the count is what the caller sees.
    /// </summary>
    internal static int ScanElementRef(IElementRef* elemRef, FrameScanner* scanner, scanCriteria* scanCrit)
    {
        uint filePos = elementRef_getFilePos(elemRef);
        Bentley.Ustn.DgnModelRef* modelRef = GetScannerModel(scanner);
        mdlModify_elementSingle(modelRef, filePos, 1, 2, GetScannerBuffer(scanner), scanner, 0);
        return GetScannerCount(scanner);
    }

    /// <summary>
    /// The operation code comes from the scanner's flags at byte 24, so a single scanner supplies
    /// both the callback and the mode in which mdlElmdscr_operation applies it; the host result is
    /// returned unchanged.
    /// </summary>
    internal static int ScanDescrWithScanner(msElementDescr* descr, FrameScanner* scanner, scanCriteria* scanCrit)
    {
        int operation = GetScannerFlags(scanner);
        return mdlElmdscr_operation(descr, GetScannerBuffer(scanner), scanner, operation);
    }

    /// <summary>
    /// Reads the signed 64-bit value at byte 40 and reinterprets its bits as unsigned; for example,
    /// a stored -1 becomes 18446744073709551615.
    /// </summary>
    internal static ulong GetFrameItemTimestamp(FrameItem* item)
    {
        return (ulong)*(long*)((byte*)item + 40);
    }

    /// <summary>
    /// Each of the three state tests reads one byte and treats any non-zero value as true, so a
    /// stored 2 counts the same as 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFrameAreaVisible(FrameArea* area)
    {
        return *((byte*)area + 296) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFrameAreaLocked(FrameArea* area)
    {
        return *((byte*)area + 297) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFrameAreaHidden(FrameArea* area)
    {
        return *((byte*)area + 298) != 0;
    }

    internal static Bentley.Ustn.DgnModelRef* GetFrameAreaOwner(FrameArea* area)
    {
        return *(Bentley.Ustn.DgnModelRef**)((byte*)area + 292);
    }

    /// <summary>
    /// FrameConfig offsets: areas at 3976, texts at 3988, arrows at 4012 and stamps at 4036.
    /// GetFrameConfigAreaList below returns the same address as this method.
    /// </summary>
    internal static std.AreaList* GetFrameConfigAreas(FrameConfig* config)
    {
        return (std.AreaList*)((byte*)config + 3976);
    }

    internal static std.ArrowList* GetFrameConfigArrows(FrameConfig* config)
    {
        return (std.ArrowList*)((byte*)config + 4012);
    }

    internal static std.TextList* GetFrameConfigTexts(FrameConfig* config)
    {
        return (std.TextList*)((byte*)config + 3988);
    }

    internal static std.StampList* GetFrameConfigStamps(FrameConfig* config)
    {
        return (std.StampList*)((byte*)config + 4036);
    }

    internal static std.AreaList* GetFrameConfigAreaList(FrameConfig* config)
    {
        return (std.AreaList*)((byte*)config + 3976);
    }

    /// <summary>
    /// The runtime info keeps a text list at 3996. The active model comes from the host rather than
    /// from the info block, so info is not read there.
    /// </summary>
    internal static std.TextList* GetRuntimeTexts(FrameRuntimeInfo* info)
    {
        return (std.TextList*)((byte*)info + 3996);
    }

    internal static Bentley.Ustn.DgnModelRef* GetRuntimeActiveModel(FrameRuntimeInfo* info)
    {
        return mdlModelRef_getActive();
    }

    /// <summary>
    /// Orders texts case-insensitively by their value strings at byte 56, as a strict less-than.
    /// For 'abc' against 'ABD' the comparison is negative, so the result is true. 'Abc' against
    /// 'aBC' gives false in both directions, so equal names count as equivalent, as a sort comparer
    /// needs.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFrameTextLess(FrameTextArgumentLess* comparer, FrameText** left, FrameText** right)
    {
        Bentley.WString* leftValue = (Bentley.WString*)((byte*)*left + 56);
        Bentley.WString* rightValue = (Bentley.WString*)((byte*)*right + 56);
        return _wcsicmp(GetWideStringChars((std.NativeWString*)leftValue), GetWideStringChars((std.NativeWString*)rightValue)) < 0;
    }

    /// <summary>
    /// Returns the point test result for the area found under the key, or 32768 when the lookup
    /// gives null.
    /// </summary>
    internal static int GetAreaScoreAt(FrameRuntimeInfo* info, _dPoint3d* pPoint, uint areaKey)
    {
        FrameArea* area = GetFrameArea(info, areaKey);
        if (area != null)
            return IsPointInFrameArea(area, pPoint);
        return 32768;
    }



    /// <summary>
    /// Each of these three wrappers passes the caller's buffer in exactly one of GetShapePoints's
    /// three output slots, leaves the other two null, and returns the same buffer so the call can
    /// be chained.
    /// </summary>
    internal static _dPoint3d* GetFrameShapeMin(FrameShape* shape, _dPoint3d* point)
    {
        GetShapePoints(shape, null, point, null);
        return point;
    }

    internal static _dPoint3d* GetFrameShapeMax(FrameShape* shape, _dPoint3d* point)
    {
        GetShapePoints(shape, null, null, point);
        return point;
    }

    internal static _dPoint3d* GetFrameShapeCenter(FrameShape* shape, _dPoint3d* point)
    {
        GetShapePoints(shape, point, null, null);
        return point;
    }

    /// <summary>
    /// FrameShape keeps a vertex buffer at byte 4, whose count gives the number of points, and the
    /// point array pointer at byte 8. Points are transformed in place, so a second call applies the
    /// transform again.
    /// </summary>
    internal static void TransformFrameShape(FrameShape* shape, transform* transformP)
    {
        mdlTMatrix_transformPointArray(*(_dPoint3d**)((byte*)shape + 8), transformP, (int)GetPointCount((std.ShapeVertexBuffer*)((byte*)shape + 4)));
    }

    /// <summary>
    /// Tests the point against the outline in XY with zero tolerance and returns the host's result
    /// code.
    /// </summary>
    internal static int IsPointInFrameShape(FrameShape* shape, _dPoint3d* pTestPoint)
    {
        return mdlPolygon_pointInsideXY(pTestPoint, *(_dPoint3d**)((byte*)shape + 8), (int)GetPointCount((std.ShapeVertexBuffer*)((byte*)shape + 4)), 0d);
    }

    /// <summary>
    /// Builds a shape element into pElement from the shape's points, with no template and fill mode
    /// 1.
    /// </summary>
    internal static int CreateFrameShapeElement(FrameShape* shape, msElementUnion* pElement)
    {
        return mdlShape_create(pElement, null, *(_dPoint3d**)((byte*)shape + 8), (int)GetPointCount((std.ShapeVertexBuffer*)((byte*)shape + 4)), 1);
    }

    /// <summary>
    /// Items are fixed 1256-byte records in functionItems, so index 2 starts at byte 2512. No
    /// bounds check is made here; callers keep the index below functionItemCount.
    /// </summary>
    private static printprepfuncitemex* GetPrintPrepFuncItemAt(int index)
    {
        return (printprepfuncitemex*)((byte*)functionItems + index * 1256);
    }

    /// <summary>
    /// Compares two null-terminated wide strings exactly, stopping at the first differing char
    /// (false) or at a shared terminator (true). For 'ab' against 'abc', position 2 holds the
    /// terminator against 'c', so the result is false.
    /// </summary>
    private static bool IsSameGuid(char* itemGuid, char* pwGuid)
    {
        for (int position = 0; ; position++)
        {
            if (itemGuid[position] != pwGuid[position])
                return false;
            if (itemGuid[position] == '\0')
                return true;
        }
    }

    /// <summary>
    /// Scans the table in order, matching against the GUID string stored at the start of each
    /// record, and returns the first match or null.
    /// </summary>
    internal static printprepfuncitemex* FindPrintPrepFuncItem(char* pwGuid)
    {
        for (int index = 0; index < functionItemCount; index++)
        {
            printprepfuncitemex* item = GetPrintPrepFuncItemAt(index);
            if (IsSameGuid((char*)item, pwGuid))
                return item;
        }
        return null;
    }

    /// <summary>
    /// Sets the index to -1 before searching, so a miss leaves -1. Returns 0 with the index filled
    /// on a hit, and 32768 otherwise.
    /// </summary>
    internal static int FindPrintPrepFuncIndex(int* pIndex, char* pwGuid)
    {
        *pIndex = -1;
        for (int index = 0; index < functionItemCount; index++)
        {
            if (IsSameGuid((char*)GetPrintPrepFuncItemAt(index), pwGuid))
            {
                *pIndex = index;
                return 0;
            }
        }
        return 32768;
    }

    internal static int GetPrintPrepFuncCount()
    {
        return functionItemCount;
    }

    /// <summary>
    /// Bounds-checked access: with three items, an index of 3 or -1 returns null instead of reading
    /// outside the table.
    /// </summary>
    internal static printprepfuncitemex* GetPrintPrepFuncAt(int index)
    {
        if (index >= 0 && index < functionItemCount)
            return GetPrintPrepFuncItemAt(index);
        return null;
    }

    /// <summary>
    /// Exposes the start of the template as a narrow char pointer; GetTemplateWideName below starts
    /// at byte 256.
    /// </summary>
    internal static sbyte* GetTemplateAsBytes(PrintPrepTemplate* template)
    {
        return (sbyte*)template;
    }

    internal static char* GetTemplateWideName(PrintPrepTemplate* template)
    {
        return (char*)((byte*)template + 256);
    }

    /// <summary>
    /// WFilename holds 512-byte wide fields: device at 0, directory at 512, name at 1024 and
    /// extension at 1536, with the built path at 2048. This variant passes no extension, unlike
    /// BuildWFilenameFull, and it returns a pointer into the structure itself.
    /// </summary>
    internal static char* BuildWFilename(WFilename* fileName)
    {
        char* fullName = (char*)((byte*)fileName + 2048);
        mdlFile_buildNameW(fullName, (char*)fileName, (char*)((byte*)fileName + 512), (char*)((byte*)fileName + 1024), null);
        return fullName;
    }

    /// <summary>
    /// Builds the full path including the extension, then reports whether FileNameExists finds it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool BuildAndCheckWFilename(WFilename* fileName)
    {
        char* fullName = (char*)((byte*)fileName + 2048);
        mdlFile_buildNameW(fullName, (char*)fileName, (char*)((byte*)fileName + 512), (char*)((byte*)fileName + 1024), (char*)((byte*)fileName + 1536));
        return FileNameExists(fullName);
    }

    internal static char* BuildWFilenameFull(WFilename* fileName)
    {
        char* fullName = (char*)((byte*)fileName + 2048);
        mdlFile_buildNameW(fullName, (char*)fileName, (char*)((byte*)fileName + 512), (char*)((byte*)fileName + 1024), (char*)((byte*)fileName + 1536));
        return fullName;
    }

    /// <summary>
    /// On success, the expanded text is copied into the target and the host buffer is freed. When
    /// the host returns null, the target is cleared, so callers get an empty string along with
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ExpandConfigVar(Bentley.WString* expanded, sbyte* pCfgVar)
    {
        sbyte* value = mdlSystem_getExpandedCfgVar(pCfgVar);
        if (value != null)
        {
            AssignWString(expanded, value);
            mdlSystem_freeCfgVarBuffer(value);
            return true;
        }
        ClearWideString((std.NativeWString*)expanded);
        return false;
    }

    /// <summary>
    /// Follows the same steps as ExpandConfigVar, but expands a whole expression instead of a
    /// single variable name.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ExpandConfigExpression(Bentley.WString* expanded, sbyte* expression)
    {
        sbyte* value = mdlSystem_expandCfgVar(expression);
        if (value != null)
        {
            AssignWString(expanded, value);
            mdlSystem_freeCfgVarBuffer(value);
            return true;
        }
        ClearWideString((std.NativeWString*)expanded);
        return false;
    }

    /// <summary>
    /// Frees the DOM and nulls the caller's handle, so later checks through the same reference see
    /// null.
    /// </summary>
    internal static void FreeXmlDomRef(CXmlDom** xmlDomRefP)
    {
        mdlXMLDom_free(*xmlDomRefP);
        *xmlDomRefP = null;
    }

    /// <summary>
    /// The loading flag is raised only while ReadXmlDomForModel runs; the finally block lowers it
    /// even when reading throws, so the flag is not left true.
    /// </summary>
    internal static void RunXmlDomOperation(CXmlDom** domRef, Bentley.Ustn.DgnModelRef* modelRef)
    {
        try
        {
            isLoadingXmlDom = true;
            ReadXmlDomForModel(domRef, modelRef);
        }
        finally
        {
            isLoadingXmlDom = false;
        }
    }

    /// <summary>
    /// Scan callback that deletes the current element undoably at the scan's current file position
    /// without erasing its display. It writes 1 into the int at pDeleted when the host returns 0,
    /// and 0 otherwise.
    /// </summary>
    internal static int DeleteScanCallback(msElementDescr* edP, void* pDeleted, scanCriteria* scP)
    {
        *(int*)pDeleted = mdlElmdscr_undoableDelete(edP, mdlScanCriteria_getCurrentFilePos(scP), 0) == 0 ? 1 : 0;
        return 0;
    }

    /// <summary>
    /// XmlDom layout: native handle at 0 and ownership byte at 4; freeDom decides whether
    /// DisposeXmlDom releases the handle.
    /// </summary>
    internal static XmlDom* InitXmlDomFromRef(XmlDom* dom, CXmlDom* xmlDomRef, [MarshalAs(UnmanagedType.U1)] bool freeDom)
    {
        *(CXmlDom**)dom = xmlDomRef;
        *(bool*)((byte*)dom + 4) = freeDom;
        return dom;
    }

    /// <summary>
    /// Marks the wrapper as owner before creation, has mdlXMLDom_create write the handle into byte
    /// 0, then loads the file with source 0 and no schema; the status of neither call is checked.
    /// </summary>
    internal static XmlDom* InitXmlDomFromFile(XmlDom* dom, Bentley.WString* xmlFilename)
    {
        *((byte*)dom + 4) = 1;
        mdlXMLDom_create((CXmlDom**)dom);
        mdlXMLDom_load(*(CXmlDom**)dom, 0, GetWStringChars(xmlFilename), null, null);
        return dom;
    }

    /// <summary>
    /// Frees the handle only when the ownership byte is exactly 1 and the handle is non-null; a
    /// borrowed DOM is left to its owner.
    /// </summary>
    internal static void DisposeXmlDom(XmlDom* dom)
    {
        if (*((byte*)dom + 4) == 1)
        {
            CXmlDom* xmlDom = *(CXmlDom**)dom;
            if (xmlDom != null)
                mdlXMLDom_free(xmlDom);
        }
    }

    /// <summary>
    /// XmlNode layout: handle at 0, ownership byte at 4 and attribute map at 8. The map slot is
    /// nulled before the attribute call, so DisposeXmlNode sees null if nothing gets stored there.
    /// </summary>
    internal static XmlNode* InitXmlNodeFromRef(XmlNode* node, CXmlNode* xmlNodeRef, [MarshalAs(UnmanagedType.U1)] bool freeNode)
    {
        *(CXmlNode**)node = xmlNodeRef;
        *(bool*)((byte*)node + 4) = freeNode;
        CXmlNamedNodeMap** attributes = (CXmlNamedNodeMap**)((byte*)node + 8);
        *attributes = null;
        mdlXMLDomElement_getAllAttributes(attributes, xmlNodeRef);
        return node;
    }

    /// <summary>
    /// Selects the first node matching the XPath into byte 0 and always marks it as owned, then
    /// loads its attributes the same way InitXmlNodeFromRef does.
    /// </summary>
    internal static XmlNode* InitXmlNodeFromXPath(XmlNode* node, CXmlNode* xmlNodeRef, char* pXPath)
    {
        mdlXMLDomNode_selectSingleNode((CXmlNode**)node, xmlNodeRef, pXPath);
        *((byte*)node + 4) = 1;
        CXmlNamedNodeMap** attributes = (CXmlNamedNodeMap**)((byte*)node + 8);
        *attributes = null;
        mdlXMLDomElement_getAllAttributes(attributes, *(CXmlNode**)node);
        return node;
    }

    /// <summary>
    /// Releases the attribute map whenever one is present, but releases the node only when it is
    /// owned. Both slots are nulled after freeing, so a repeated call frees nothing again.
    /// </summary>
    internal static void DisposeXmlNode(XmlNode* node)
    {
        CXmlNamedNodeMap** attributes = (CXmlNamedNodeMap**)((byte*)node + 8);
        if (*attributes != null)
        {
            mdlXMLDomAttrList_free(*attributes);
            *attributes = null;
        }
        CXmlNode* xmlNode = *(CXmlNode**)node;
        if (xmlNode != null && *((byte*)node + 4) != 0)
        {
            mdlXMLDomNode_free(xmlNode);
            *(CXmlNode**)node = null;
        }
    }

    /// <summary>
    /// Sets the text value of the wrapped node and returns the host status.
    /// </summary>
    internal static int SetXmlNodeValue(XmlNode* node, char* currValue)
    {
        return mdlXMLDomElement_setValue(*(CXmlNode**)node, currValue);
    }
}
