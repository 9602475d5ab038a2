using System.Runtime.InteropServices;

/// <summary>
/// The host's C API the element factory and the object converter call, and the glue's override helper.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>The open element descriptor block text is appended to (none: 0).</summary>
    internal static int openElementDescr;

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_is3D(Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double mdlModelRef_getUorPerMeter(Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlElement_getType(msElementUnion* element);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlElmdscr_appendDscr(long header, msElementDescr* descr);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlElement_setSymbology(msElementUnion* element, uint* color, uint* weight, int* style);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlElement_setProperties(msElementUnion* element, uint* level, ushort* graphicGroup, byte* elementClass,
                                                         int* locked, int* newElement, int* modified, int* viewIndependent, int* solidHole);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint mdlElement_add(msElementUnion* element);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlText_setStyleId(msElementUnion* element, int styleId);

    /// <summary>
    /// Sets the symbology and properties whose override is on; the style slot is the text style for text (type
    /// 17) and the line style for the rest. The class is set always: construction (1) or primary (0).
    /// </summary>
    internal static void UpdateElementProperties(msElementUnion* elem, bool colorOverride, uint rawColor, bool levelOverride, int levelId,
                                                 bool styleOverride, int styleId, bool isConstruction, bool weightOverride, int weight)
    {
        uint color = rawColor, lineWeight = (uint)weight, level = (uint)levelId;
        int style = styleId;
        byte elementClass = (byte)(isConstruction ? 1 : 0);
        bool isText = 17 == mdlElement_getType(elem);
        mdlElement_setSymbology(elem, colorOverride ? &color : null, weightOverride ? &lineWeight : null, styleOverride && !isText ? &style : null);
        mdlElement_setProperties(elem, levelOverride ? &level : null, null, &elementClass, null, null, null, null, null);
        if (styleOverride && isText)
            mdlText_setStyleId(elem, styleId);
    }
}
