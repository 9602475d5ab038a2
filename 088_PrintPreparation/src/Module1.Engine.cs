using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.PrintPreparation;

/// <summary>
/// The frame engine: the frame configuration of the active model read from its XML file, its areas, texts,
/// arrows and stamps kept in native blocks the glue reads, the placement and scan callbacks, the print command
/// table and the function items.
/// </summary>
internal unsafe partial class Module1
{
    #region State

    internal static FrameRuntimeInfo* ActiveRuntimeInfo;
    internal static FrameRuntimeInfo* DefaultRuntimeInfo;
    internal static msElementDescr* activeTextElement;
    internal static FrameArea* activeFrame;
    internal static void* statedataP = AllocZeroed(512);
    internal static guiTreeModel* treeModel;
    internal static sbyte* buffer;
    internal static uint bufferSize;
    internal static bool buffersInitialized;
    internal static bool isSelectingTemplateRow;
    internal static bool isLoadingXmlDom;
    internal static double* fc_zeroP = AllocConstant(0.0);
    internal static double* fc_1P = AllocConstant(1.0);
    internal static int placementPointCount;
    internal static uint frameCommandStep;
    internal static printprepfuncitemex* functionItems;
    internal static int functionItemCount;
    internal static TransElemDescr* detailTransients;

    /// <summary>The formats the interop reads and sets.</summary>
    internal static string scaleFormat = "1:{0}";
    internal static string coordFormat = "{0:F3}";
    internal static string rotationFormat = "{0:F2}";

    /// <summary>The areas, texts and arrows of the active configuration, by key (the key is the item's address).</summary>
    private static readonly List<IntPtr> s_areas = new List<IntPtr>();
    private static readonly List<IntPtr> s_texts = new List<IntPtr>();
    private static readonly List<IntPtr> s_arrows = new List<IntPtr>();
    private static readonly Dictionary<string, uint> s_formatKeys = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
    private static string s_configFile;
    private static string s_seedModel;
    internal static string SeedModel { get { return s_seedModel; } }
    private static readonly _dPoint3d[] s_placementPoints = new _dPoint3d[2];
    private static readonly Dictionary<int, IntPtr> s_commandHandlers = new Dictionary<int, IntPtr>();
    private static int s_nextKey = 1;

    private static void* AllocZeroed(int size)
    {
        byte* block = (byte*)Marshal.AllocHGlobal(size);
        for (int i = 0; i < size; i++)
            block[i] = 0;
        return block;
    }

    private static double* AllocConstant(double value)
    {
        double* constant = (double*)Marshal.AllocHGlobal(sizeof(double));
        *constant = value;
        return constant;
    }

    internal static void free(void* memory)
    {
        Marshal.FreeHGlobal((IntPtr)memory);
    }

    internal static void delete(void* memory)
    {
        if (memory != null)
            Marshal.FreeHGlobal((IntPtr)memory);
    }

    #endregion

    #region Callbacks

    internal delegate void UnparsedHandler(sbyte* unparsed);
    internal delegate void PointHandler(_dPoint3d* point, int view);
    internal delegate void DynamicsHandler(_dPoint3d* point, int view, int drawMode);
    internal delegate void VoidHandler();
    internal delegate int ElementHandler(msElementUnion* element, void* arg, int operation, uint offset, msElementDescr* descr);
    internal delegate int ModifyHandler(msElementUnion* element, void* arg, Bentley.Ustn.DgnModelRef* modelRef, msElementDescr* descr, msElementDescr** newDescr, ModifyElementSource source);
    internal delegate int LocateHandler(int preLocate, msElementUnion* element, Bentley.Ustn.DgnModelRef* modelRef, uint filePosition, _dPoint3d* point, int viewNumber, void* hitPath, char* cantAcceptReason);

    /// <summary>The delegates stay referenced here for as long as native code holds their function pointers.</summary>
    private static readonly List<Delegate> s_keptAlive = new List<Delegate>();

    internal static IntPtr Keep(Delegate callback)
    {
        s_keptAlive.Add(callback);
        return Marshal.GetFunctionPointerForDelegate(callback);
    }

    internal static readonly IntPtr ConfigScanCallback = Keep(new ElementHandler(ConfigScanElement));
    internal static readonly IntPtr addElementCallback = Keep(new ElementHandler(AddFrameElement));
    internal static readonly IntPtr removeElementCallback = Keep(new ElementHandler(RemoveFrameElement));
    internal static readonly IntPtr modifyAreaCallback = Keep(new ModifyHandler(ModifyFrameArea));
    internal static readonly IntPtr modifyAcceptCallback = Keep(new PointHandler(AcceptModify));
    internal static readonly IntPtr modifyDynamicsCallback = Keep(new DynamicsHandler(ProcessDataPoint));
    internal static readonly IntPtr locateFilterCallback = Keep(new LocateHandler(FilterFrameLocate));
    internal static readonly IntPtr locateHiliteCallback = Keep(new LocateHandler(FilterFrameLocate));
    internal static readonly IntPtr placementDataPointCallback = Keep(new PointHandler(CompletePointPlacement));
    internal static readonly IntPtr placementResetCallback = Keep(new VoidHandler(ResetPlacementTool));
    internal static readonly IntPtr placementDynamicsCallback = Keep(new DynamicsHandler(ProcessPointPlacement));
    internal static readonly IntPtr secondaryDataPointCallback = Keep(new PointHandler(CompleteDataPoint));
    internal static readonly IntPtr secondaryResetCallback = Keep(new VoidHandler(StartIdleCommand));
    internal static readonly IntPtr secondaryDynamicsCallback = Keep(new DynamicsHandler(ProcessDataPoint));
    internal static readonly IntPtr frameResetCallback = Keep(new VoidHandler(StartIdleCommand));
    internal static readonly IntPtr frameDynamicsCallback = Keep(new DynamicsHandler(ProcessDataPoint));

    internal static readonly IntPtr KEYIN_PLOT = Keep(new UnparsedHandler(PlotSheet));
    internal static readonly IntPtr KEYIN_ABORT = Keep(new UnparsedHandler(AbortPlot));
    internal static readonly IntPtr QUERY = Keep(new UnparsedHandler(QueryPlot));
    internal static readonly IntPtr OPTIONS = Keep(new UnparsedHandler(ReportCommand));
    internal static readonly IntPtr QUEUE = Keep(new UnparsedHandler(ReportCommand));
    internal static readonly IntPtr VERIFY = Keep(new UnparsedHandler(VerifyConfig));
    internal static readonly IntPtr DUMP = Keep(new UnparsedHandler(DumpConfig));
    internal static readonly IntPtr PRINTCONFIG = Keep(new UnparsedHandler(DumpConfig));
    internal static readonly IntPtr PRINTFRAMES = Keep(new UnparsedHandler(PrintAreas));
    internal static readonly IntPtr PRINTLEGENDS = Keep(new UnparsedHandler(ReportCommand));
    internal static readonly IntPtr PRINTSTAMPS = Keep(new UnparsedHandler(ReportCommand));
    internal static readonly IntPtr PRINTPARAMS = Keep(new UnparsedHandler(PrintFormats));
    internal static readonly IntPtr PRINTARROWS = Keep(new UnparsedHandler(PrintArrows));
    internal static readonly IntPtr PRINTALL = Keep(new UnparsedHandler(PrintAll));
    internal static readonly IntPtr PRINTCALL = Keep(new UnparsedHandler(ReportCommand));
    internal static readonly IntPtr DGNSETTINGS = Keep(new UnparsedHandler(ReportCommand));
    internal static readonly IntPtr PLSSETTINGS = Keep(new UnparsedHandler(ReportCommand));
    internal static readonly IntPtr FRMDUMP = Keep(new UnparsedHandler(PrintAreas));
    internal static readonly IntPtr FRMSCAN = Keep(new UnparsedHandler(ScanActiveModel));
    internal static readonly IntPtr BMPDUMP = Keep(new UnparsedHandler(ReportCommand));
    internal static readonly IntPtr BMPSCAN = Keep(new UnparsedHandler(ReportCommand));

    /// <summary>Enters a handler in the command table under its command number.</summary>
    internal static void RegisterCommandHandler(int commandNumber, void* handler)
    {
        s_commandHandlers[commandNumber] = (IntPtr)handler;
    }

    /// <summary>Runs the handler registered under the number; false when there is none.</summary>
    internal static bool RunCommandHandler(int commandNumber, string unparsed)
    {
        IntPtr handler;
        if (!s_commandHandlers.TryGetValue(commandNumber, out handler))
            return false;
        sbyte* text = GetMbcsUnparsed(unparsed);
        try
        {
            Marshal.GetDelegateForFunctionPointer<UnparsedHandler>(handler)(text);
        }
        finally
        {
            Marshal.FreeHGlobal((IntPtr)text);
        }
        return true;
    }

    #endregion

    #region Start

    private static bool s_started;

    /// <summary>The native main: the command table, the interop functions and the active model's frame configuration.</summary>
    internal static void MdlMain()
    {
        if (s_started)
            return;
        s_started = true;
        Bentley.Internal.MicroStation.NativeDialogs.Install();
        Bentley.Internal.MicroStation.NativeCommandState.Install();
        InitBuffers();
        RegisterCommandHandlers();
        PrintPrepApiFunctions.Register();
        RefreshActiveModelData();
    }

    /// <summary>The keyin text as a native multibyte string (freed by the caller with FreeHGlobal).</summary>
    internal static sbyte* GetMbcsUnparsed(string unparsed)
    {
        return (sbyte*)Marshal.StringToHGlobalAnsi(unparsed ?? string.Empty);
    }

    private static string FromMbcs(sbyte* text)
    {
        return text == null ? string.Empty : Marshal.PtrToStringAnsi((IntPtr)text);
    }

    internal static string GetResourceString(int set, int id)
    {
        return PrintPrepStrings.Get(set, id);
    }

    internal static void Report(string text)
    {
        Bentley.MicroStation.Application.MessageCenter.ShowInfoMessage(text, null, false);
    }

    #endregion

    #region Frame configuration

    /// <summary>The frame configuration file of the model: the configuration variable MS_PRINTPREP_FRAMECFG.</summary>
    internal static string GetFrameConfigFile()
    {
        return Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("MS_PRINTPREP_FRAMECFG");
    }

    internal static bool IsFrameModeActive()
    {
        return GetFrameRuntimeInfo() != null;
    }

    /// <summary>Reads the active model's frame configuration again.</summary>
    internal static void RefreshActiveModelData()
    {
        string file = GetFrameConfigFile();
        if (string.IsNullOrEmpty(file) || !File.Exists(file))
        {
            FreeFrameItems();
            return;
        }
        LoadFrameConfig(file);
    }

    internal static void ReadXmlDomForModel(CXmlDom** domRef, Bentley.Ustn.DgnModelRef* modelRef)
    {
        RefreshActiveModelData();
    }

    internal static void LoadXmlDomForModel(CXmlDom* dom, Bentley.Ustn.DgnModelRef* modelRef)
    {
        LoadXmlDom(&dom, modelRef);
    }

    internal static CXmlDom* GetActiveXmlDom()
    {
        return null;
    }

    internal static int IsXmlDomLoaded(CXmlDom* dom)
    {
        return ActiveRuntimeInfo != null ? 1 : 0;
    }

    /// <summary>
    /// Reads a frame configuration (framecfg): the root's format attributes, the seed model, then its areas (mode,
    /// scale, rotation, view, origin and corner points), texts and arrows.
    /// </summary>
    internal static void LoadFrameConfig(string file)
    {
        XmlDocument document = new XmlDocument();
        document.Load(file);
        XmlElement root = document.DocumentElement;
        FreeFrameItems();
        s_configFile = file;
        if (root.HasAttribute("scaleFormat"))
            scaleFormat = root.GetAttribute("scaleFormat");
        if (root.HasAttribute("coordFormat"))
            coordFormat = root.GetAttribute("coordFormat");
        if (root.HasAttribute("rotationFormat"))
            rotationFormat = root.GetAttribute("rotationFormat");

        FrameRuntimeInfo* info = (FrameRuntimeInfo*)AllocZeroed(sizeof(FrameRuntimeInfo));
        info->Frame.Loaded = 1;
        AllocUserTextHandle(&info->SendToImageInfoList);
        SetUserTextTarget(&info->SendToImageInfoList, UserTextInfo.CreateFromFile(Path.ChangeExtension(file, ".texts.xml")));

        XmlElement seedModel = root.SelectSingleNode("files/seedmodel") as XmlElement;
        s_seedModel = seedModel == null ? null : seedModel.InnerText;
        foreach (XmlElement element in root.SelectNodes("areas/area"))
        {
            FrameArea* area = (FrameArea*)AllocZeroed(sizeof(FrameArea));
            area->Address = (uint)s_nextKey++;
            SetWString(&area->Label, element.GetAttribute("name"));
            area->Mode = ReadInt(element, "mode", 0);
            area->Scale = ReadDouble(element, "scale", 1);
            area->View = ReadInt(element, "view", 1);
            double angle = ReadDouble(element, "rotation", 0) * Math.PI / 180;
            area->Rotation.form3d[0] = Math.Cos(angle); area->Rotation.form3d[1] = -Math.Sin(angle);
            area->Rotation.form3d[3] = Math.Sin(angle); area->Rotation.form3d[4] = Math.Cos(angle);
            area->Rotation.form3d[8] = 1;
            XmlElement origin = element.SelectSingleNode("origin") as XmlElement;
            if (origin != null)
            {
                area->Origin.x = ReadDouble(origin, "x", 0);
                area->Origin.y = ReadDouble(origin, "y", 0);
                area->Origin.z = ReadDouble(origin, "z", 0);
            }
            List<double> xy = new List<double>();
            foreach (XmlElement point in element.SelectNodes("point"))
            {
                xy.Add(ReadDouble(point, "x", 0));
                xy.Add(ReadDouble(point, "y", 0));
            }
            SetShape(&area->Shape, xy.ToArray());
            area->Visible = 1;
            s_areas.Add((IntPtr)area);
            s_formatKeys[element.GetAttribute("name")] = area->Address;
        }
        foreach (XmlElement element in root.SelectNodes("texts/text"))
        {
            FrameText* text = (FrameText*)AllocZeroed(sizeof(FrameText));
            text->Address = (uint)s_nextKey++;
            SetWString(&text->Value, element.GetAttribute("name"));
            SetWString(&text->Text, element.GetAttribute("value"));
            text->Editable = element.GetAttribute("editable") == "true" ? 1 : 0;
            s_texts.Add((IntPtr)text);
        }
        foreach (XmlElement element in root.SelectNodes("arrows/arrow"))
        {
            FrameArrow* arrow = (FrameArrow*)AllocZeroed(sizeof(FrameArrow));
            arrow->Address = (uint)s_nextKey++;
            s_arrows.Add((IntPtr)arrow);
        }
        SetVector(&info->Frame.Areas.Items, s_areas);
        SetVector(&info->Frame.Texts.Items, s_texts);
        SetVector(&info->Frame.Arrows.Items, s_arrows);
        ActiveRuntimeInfo = info;
    }

    private static void SetVector(std.Vector* vector, List<IntPtr> items)
    {
        IntPtr* block = (IntPtr*)AllocZeroed(Math.Max(1, items.Count) * sizeof(IntPtr));
        for (int i = 0; i < items.Count; i++)
            block[i] = items[i];
        vector->First = (byte*)block;
        vector->Last = (byte*)(block + items.Count);
    }

    private static int ReadInt(XmlElement element, string name, int fallback)
    {
        int value;
        return int.TryParse(element.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
    }

    private static double ReadDouble(XmlElement element, string name, double fallback)
    {
        double value;
        return double.TryParse(element.GetAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
    }

    /// <summary>The panel's items are read again from the active model's frame configuration.</summary>
    internal static void ResetPrintPanelItems()
    {
        RefreshActiveModelData();
    }

    /// <summary>Drops the loaded configuration: the panel shows no items.</summary>
    private static void FreeFrameItems()
    {
        foreach (IntPtr item in s_areas)
            Marshal.FreeHGlobal(item);
        foreach (IntPtr item in s_texts)
            Marshal.FreeHGlobal(item);
        foreach (IntPtr item in s_arrows)
            Marshal.FreeHGlobal(item);
        s_areas.Clear();
        s_texts.Clear();
        s_arrows.Clear();
        s_formatKeys.Clear();
        activeFrame = null;
        activeTextElement = null;
        if (ActiveRuntimeInfo != null)
        {
            FreeUserTextHandle(&ActiveRuntimeInfo->SendToImageInfoList);
            Marshal.FreeHGlobal((IntPtr)ActiveRuntimeInfo);
            ActiveRuntimeInfo = null;
        }
    }

    internal static int AreaCount { get { return s_areas.Count; } }
    internal static int TextCount { get { return s_texts.Count; } }
    internal static int ArrowCount { get { return s_arrows.Count; } }
    internal static string ConfigFile { get { return s_configFile; } }

    internal static FrameArea* GetFrameArea(FrameRuntimeInfo* info, uint areaKey)
    {
        if (info == null)
            return null;
        foreach (IntPtr item in s_areas)
            if (((FrameArea*)item)->Address == areaKey)
                return (FrameArea*)item;
        return null;
    }

    internal static FrameArea* GetFrameAreaAt(int index)
    {
        return index >= 0 && index < s_areas.Count ? (FrameArea*)s_areas[index] : null;
    }

    internal static FrameArea* GetFrameAreaPtr(FrameRuntimeInfo* info, _dPoint3d* point)
    {
        foreach (IntPtr item in s_areas)
            if (IsPointInFrameArea((FrameArea*)item, point) != 0)
                return (FrameArea*)item;
        return null;
    }

    internal static int IsPointInFrameArea(FrameArea* area, _dPoint3d* point)
    {
        return IsPointInsideShape(&area->Shape, point);
    }

    internal static uint GetFormatKeyByName(FrameConfig* config, char* name)
    {
        uint key;
        return s_formatKeys.TryGetValue(new string(name), out key) ? key : 0;
    }

    internal static uint GetFormatKeyByIndex(FrameConfig* config, int index)
    {
        FrameArea* area = GetFrameAreaAt(index);
        return area == null ? 0 : area->Address;
    }

    internal static string GetAreaName(FrameArea* area)
    {
        return GetWString(&area->Label);
    }

    #endregion

    #region Shapes

    private static void SetShape(FrameShape* shape, double[] xy)
    {
        int count = xy.Length / 2;
        _dPoint3d* points = (_dPoint3d*)AllocZeroed(count * sizeof(_dPoint3d));
        for (int i = 0; i < count; i++)
        {
            points[i].x = xy[2 * i];
            points[i].y = xy[2 * i + 1];
        }
        shape->Vertices.Items.First = (byte*)points;
        shape->Vertices.Items.Last = (byte*)(points + count);
    }

    internal static uint VertexCount(std.ShapeVertexBuffer* vertices)
    {
        return (uint)((vertices->Items.Last - vertices->Items.First) / sizeof(_dPoint3d));
    }

    /// <summary>The center, lowest and highest corner of the shape's points; a null slot is not asked for.</summary>
    internal static void GetShapePoints(FrameShape* shape, _dPoint3d* center, _dPoint3d* min, _dPoint3d* max)
    {
        _dPoint3d* points = (_dPoint3d*)shape->Vertices.Items.First;
        int count = (int)VertexCount(&shape->Vertices);
        _dPoint3d low = count > 0 ? points[0] : default(_dPoint3d), high = low;
        for (int i = 1; i < count; i++)
        {
            low.x = Math.Min(low.x, points[i].x); low.y = Math.Min(low.y, points[i].y); low.z = Math.Min(low.z, points[i].z);
            high.x = Math.Max(high.x, points[i].x); high.y = Math.Max(high.y, points[i].y); high.z = Math.Max(high.z, points[i].z);
        }
        if (min != null)
            *min = low;
        if (max != null)
            *max = high;
        if (center != null)
        {
            center->x = (low.x + high.x) / 2;
            center->y = (low.y + high.y) / 2;
            center->z = (low.z + high.z) / 2;
        }
    }

    internal static void GetFrameShapePoints(FrameShape* shape, int* pNumPoints, _dPoint3d* points)
    {
        int count = (int)VertexCount(&shape->Vertices);
        for (int i = 0; i < count; i++)
            points[i] = ((_dPoint3d*)shape->Vertices.Items.First)[i];
        *pNumPoints = count;
    }

    internal static void SetActiveVertex(ShapeHelper* helper, int vertex)
    {
        *(int*)helper = vertex;
    }

    internal static int GetFrameTextRange(FrameText* text, _dPoint3d* low, _dPoint3d* high)
    {
        if (activeFrame == null)
            return 32768;
        GetShapePoints(&activeFrame->Shape, null, low, high);
        return 0;
    }

    #endregion

    #region Wide strings

    // The wide string block: buffer pointer at 4, length at 20, capacity at 24.
    private static char** WBuffer(void* text) { return (char**)((byte*)text + 4); }

    internal static void SetWString(Bentley.WString* text, string value)
    {
        WStringClear((std.NativeWString*)text);
        char* chars = (char*)Marshal.StringToHGlobalUni(value ?? string.Empty);
        *WBuffer(text) = chars;
        *(int*)((byte*)text + 20) = (value ?? string.Empty).Length;
        *(int*)((byte*)text + 24) = (value ?? string.Empty).Length + 1;
    }

    internal static string GetWString(Bentley.WString* text)
    {
        char* chars = *WBuffer(text);
        return chars == null ? string.Empty : new string(chars);
    }

    internal static char* WStringCStr(std.NativeWString* text) { return WStringBuffer(text); }
    internal static char* WStringBuffer(std.NativeWString* text)
    {
        if (*WBuffer(text) == null)
            WStringResize(text, 1);
        return *WBuffer(text);
    }
    internal static uint WStringLength(std.NativeWString* text) { return (uint)*(int*)((byte*)text + 20); }
    internal static void WStringInit(std.NativeWString* text) { *WBuffer(text) = null; *(int*)((byte*)text + 20) = 0; *(int*)((byte*)text + 24) = 0; }
    internal static void WStringDestroy(std.NativeWString* text) { WStringClear(text); }
    internal static void WStringClear(std.NativeWString* text)
    {
        if (*WBuffer(text) != null)
            Marshal.FreeHGlobal((IntPtr)(*WBuffer(text)));
        WStringInit(text);
    }
    internal static void WStringResize(std.NativeWString* text, uint size)
    {
        string old = GetWString((Bentley.WString*)text);
        char* chars = (char*)AllocZeroed((int)(size + 1) * 2);
        for (int i = 0; i < old.Length && i < size; i++)
            chars[i] = old[i];
        WStringClear(text);
        *WBuffer(text) = chars;
        *(int*)((byte*)text + 20) = Math.Min(old.Length, (int)size);
        *(int*)((byte*)text + 24) = (int)size + 1;
    }
    internal static void WStringAssign(std.NativeWString* text, char* value) { SetWString((Bentley.WString*)text, value == null ? null : new string(value)); }
    internal static void ClearNativeWString(std.NativeWString* text) { WStringClear(text); }
    internal static char* GetNativeWStringBuffer(std.NativeWString* text) { return WStringBuffer(text); }
    internal static uint GetNativeWStringLength(std.NativeWString* text) { return WStringLength(text); }
    internal static void AssignNativeWString(std.NativeWString* text, std.NativeWString* source) { SetWString((Bentley.WString*)text, GetWString((Bentley.WString*)source)); }

    internal static sbyte* MSWCharToChar(sbyte* output, char* input, uint outSize)
    {
        byte[] bytes = Encoding.Default.GetBytes(new string(input));
        int count = (int)Math.Min((uint)bytes.Length, outSize - 1);
        for (int i = 0; i < count; i++)
            output[i] = (sbyte)bytes[i];
        output[count] = 0;
        return output;
    }

    internal static char* CharToMSWChar(char* output, sbyte* input, uint size)
    {
        string text = FromMbcs(input);
        int count = (int)Math.Min((uint)text.Length, size - 1);
        for (int i = 0; i < count; i++)
            output[i] = text[i];
        output[count] = '\0';
        return output;
    }

    internal static bool FileNameExists(char* fileName)
    {
        return File.Exists(new string(fileName));
    }

    #endregion

    #region Commands and callbacks

    private static int ConfigScanElement(msElementUnion* element, void* arg, int operation, uint offset, msElementDescr* descr) { return 0; }

    private static int AddFrameElement(msElementUnion* element, void* arg, int operation, uint offset, msElementDescr* descr)
    {
        if (IsFrameElement(element) != 0)
            RefreshActiveModelData();
        return 0;
    }

    private static int RemoveFrameElement(msElementUnion* element, void* arg, int operation, uint offset, msElementDescr* descr)
    {
        return AddFrameElement(element, arg, operation, offset, descr);
    }

    private static int ModifyFrameArea(msElementUnion* element, void* arg, Bentley.Ustn.DgnModelRef* modelRef, msElementDescr* descr, msElementDescr** newDescr, ModifyElementSource source)
    {
        return 0;
    }

    private static void AcceptModify(_dPoint3d* point, int view)
    {
        RefreshActiveModelData();
        Report(string.Format("Frames rescanned: {0} areas", AreaCount));
    }

    private static int FilterFrameLocate(int preLocate, msElementUnion* element, Bentley.Ustn.DgnModelRef* modelRef, uint filePosition, _dPoint3d* point, int viewNumber, void* hitPath, char* cantAcceptReason)
    {
        return IsFrameElement(element) != 0 ? 0 : 1;
    }

    /// <summary>A frame element is a shape (type 6) or a cell (type 2) on the sheet.</summary>
    internal static int IsFrameElement(msElementUnion* element)
    {
        int type = *(ushort*)element & 0x7f;
        return type == 2 || type == 6 ? 1 : 0;
    }

    internal static int IsChangeTrackingSuspended()
    {
        return isLoadingXmlDom ? 1 : 0;
    }

    internal static void ClearPlacementPoints()
    {
        for (int i = 0; i < s_placementPoints.Length; i++)
            s_placementPoints[i] = default(_dPoint3d);
    }

    internal static void SetPlacementDynamics(int enabled)
    {
        *(int*)((byte*)statedataP + 420) = enabled;
    }

    /// <summary>A data point as the host gives it (units of resolution) in the master units the areas are read in.</summary>
    private static _dPoint3d ToMasterUnits(_dPoint3d* point)
    {
        double uors = Bentley.Internal.MicroStation.ModelReference.Active.UorPerMaster;
        return new _dPoint3d { x = point->x / uors, y = point->y / uors, z = point->z / uors };
    }

    /// <summary>
    /// A data point of the placement: the template's areas are placed with their origin at the point (in master
    /// units); with draw mode 0 the point is accepted and the areas, texts and arrows are reported as placed.
    /// </summary>
    internal static void PlacePoint(_dPoint3d* point, int view, int drawMode)
    {
        if (drawMode != 0)
            return;
        _dPoint3d master = ToMasterUnits(point);
        point = &master;
        s_placementPoints[0] = *point;
        placementPointCount++;
        // The frame's lowest corner over all its areas goes to the point.
        _dPoint3d low = default(_dPoint3d);
        for (int i = 0; i < s_areas.Count; i++)
        {
            _dPoint3d areaLow;
            GetShapePoints(&((FrameArea*)s_areas[i])->Shape, null, &areaLow, null);
            if (i == 0 || areaLow.x < low.x)
                low.x = areaLow.x;
            if (i == 0 || areaLow.y < low.y)
                low.y = areaLow.y;
        }
        foreach (IntPtr item in s_areas)
        {
            FrameArea* area = (FrameArea*)item;
            _dPoint3d* points = (_dPoint3d*)area->Shape.Vertices.Items.First;
            int count = (int)VertexCount(&area->Shape.Vertices);
            for (int i = 0; i < count; i++)
            {
                points[i].x += point->x - low.x;
                points[i].y += point->y - low.y;
            }
        }
        Report(string.Format(CultureInfo.InvariantCulture, "Frame placed at {0}, {1}: {2} areas, {3} texts, {4} arrows", point->x, point->y, AreaCount, TextCount, ArrowCount));
    }

    internal static void HandleFrameDataPoint(_dPoint3d* point, int view, int drawMode)
    {
        if (drawMode != 0)
            return;
        _dPoint3d master = ToMasterUnits(point);
        FrameArea* area = GetFrameAreaPtr(GetFrameRuntimeInfo(), &master);
        activeFrame = area;
        // The area's block stands for the frame element holding its texts.
        activeTextElement = (msElementDescr*)area;
        frameCommandStep++;
        if (area != null)
            Report("Area selected: " + GetAreaName(area));
    }

    internal static void ScanFrames(FrameScanner* scanner)
    {
        RefreshActiveModelData();
    }

    internal static void ClearFrameCache()
    {
        activeFrame = null;
    }

    internal static void UnloadClientFunctions(mdlDesc* descr)
    {
    }

    internal static void ClearElementHandler(Bentley.Ustn.Element.ElemHandle* handle)
    {
        *(int*)((byte*)handle + 4) = 0;
    }

    internal static void ClearElementHandleRefs(Bentley.Ustn.Element.ElemHandle* handle)
    {
        *(IElementRef**)handle = null;
        *(Bentley.Ustn.DgnModelRef**)((byte*)handle + 8) = null;
    }

    internal static void SetDisplayableFrameItem(FrameItem* item, FrameItem* overrideItem)
    {
        if (overrideItem != null)
            item->Flags = overrideItem->Flags;
    }

    internal static void InitializeFrameItem(FrameItem* item)
    {
        item->Flags = 0;
        item->Timestamp = 0;
    }

    internal static dialogitem* GetDialogItem(guidialog* db, int itemType, int itemId)
    {
        return mdlDialog_itemGetByTypeAndId(db, itemType, itemId, 0);
    }

    internal static guiTreeNode* FindTemplateNode(PrintPrepTemplate* template)
    {
        return null;
    }

    internal static int CheckXmlAttribute(Bentley.PrintPreparation.XmlNode* node, char* attributeName)
    {
        return node->xmlNodeRef == null ? 32768 : 0;
    }

    internal static uint GetIndexMapPosition(std.IndexMap* map) { return map->Position; }
    internal static uint GetKeyListPosition(std.KeyList* list) { return list->Position; }
    internal static uint GetNameListPosition(std.NameList* list) { return list->Position; }
    internal static uint GetSortedListPosition(std.SortedList* list) { return list->Position; }

    #endregion

    #region Outputs

    private static uint s_outputStatus;

    internal static void SetOutputStatus(uint status) { s_outputStatus = status; }
    internal static uint GetOutputStatus() { return s_outputStatus; }

    internal static void CloseFrameOutput(FrameOutput* output)
    {
        output->Modified = 0;
    }

    internal static void ClearFrameOutput(FrameOutput* output)
    {
        output->OutputModel = null;
        output->Modified = 0;
    }

    internal static void ResetFrameConfig(FrameConfig* config)
    {
        config->Loaded = 0;
    }

    internal static int DisplayFile(char* fileName, bool display)
    {
        string name = new string(fileName);
        if (!File.Exists(name))
            return 32768;
        if (display)
            Report(File.ReadAllText(name));
        return 0;
    }

    #endregion

    #region Texts and details

    /// <summary>The instance editing the frame's editable texts: one string property per text, holding its user text.</summary>
    internal static ECInstance GetTextInstance(msElementDescr* textElement, bool readOnly)
    {
        FrameRuntimeInfo* info = GetFrameRuntimeInfo();
        if (info == null)
            return null;
        ECSchema schema = new ECSchema("PrintPrepTexts", 1, 0, "ppt");
        ECClass textClass = new ECClass("FrameTexts");
        schema.AddClass(textClass);
        foreach (IntPtr item in s_texts)
        {
            FrameText* text = (FrameText*)item;
            if (text->Editable == 0)
                continue;
            ECProperty property = new ECProperty(GetWString(&text->Value), ECObjects.StringType);
            property.ExtendedDataValueSetter["FrameText"] = item;
            textClass.Add(property);
        }
        ECInstance instance = textClass.CreateInstance() as ECInstance;
        foreach (IECPropertyValue value in instance)
        {
            string text = GetUserText(info, value.Property.Name);
            value.StringValue = text.Length > 0 ? text : GetTextDefault(value.Property.Name);
        }
        return instance;
    }

    private static string GetTextDefault(string name)
    {
        foreach (IntPtr item in s_texts)
            if (GetWString(&((FrameText*)item)->Value) == name)
                return GetWString(&((FrameText*)item)->Text);
        return string.Empty;
    }

    /// <summary>The class of the details: one integer property per detail pair of areas, "Details_{p}_{c}".</summary>
    internal static ECClass GetDetailClass(FrameRuntimeInfo* info)
    {
        ECSchema schema = new ECSchema("PrintPrepDetails", 1, 0, "ppd");
        ECClass detailClass = new ECClass("Details");
        schema.AddClass(detailClass);
        for (int parent = 0; parent < s_areas.Count; parent++)
            for (int child = 0; child < s_areas.Count; child++)
                if (parent != child)
                {
                    ECProperty property = new ECProperty(FormatDetailsKey((int)((FrameArea*)s_areas[parent])->Address, (int)((FrameArea*)s_areas[child])->Address), ECObjects.IntegerType);
                    property.ExtendedDataValueSetter["IntersectInfo"] = s_areas[child];
                    detailClass.Add(property);
                }
        return detailClass;
    }

    internal static void InitDetailInstance(ECInstance instance, ECClass detailClass)
    {
        FrameRuntimeInfo* info = GetFrameRuntimeInfo();
        foreach (IECPropertyValue value in instance)
        {
            int marked;
            value.IntValue = info != null && int.TryParse(GetUserText(info, value.Property.Name), out marked) ? marked : 0;
        }
    }

    /// <summary>The element of the detail area, as a descriptor to highlight; null without an area.</summary>
    internal static msElementDescr* GetDetailAreaDescr(IntersectInfo* info, int value)
    {
        if (info == null || value == 0)
            return null;
        return (msElementDescr*)info;
    }

    #endregion
}
