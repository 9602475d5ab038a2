using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Bentley.Civil.DTM;
using Bentley.DTM.Commands;
using Bentley.DTM.Element;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Interop.MicroStationDGN;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;
using Bentley.MicroStation.InteropServices;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;
using StringLocalizer = Bentley.DTM.Commands.StringLocalizer;

/// <summary>
/// The add-in's commands: host place commands that take the terrain model under a data point (a terrain element of
/// the active model or its references) and place their results in the active model.
/// </summary>
internal partial class Module1
{
    internal static unsafe PointAnalysisFormUnmanaged* s_pointAnalysisForm;
    internal static unsafe StreamTraceFormUnmanaged* s_streamTraceForm;
    internal static unsafe WaterShedFormUnmanaged* s_waterShedForm;

    /// <summary>
    /// The add-in's start: the tool settings forms' native sides, each with its form's GC root at 4, and the call-back
    /// the forms are given.
    /// </summary>
    internal static unsafe void init()
    {
        s_pointAnalysisForm = (PointAnalysisFormUnmanaged*)NewBlock(sizeof(PointAnalysisFormUnmanaged));
        AllocPointAnalysisHandle((PointAnalysisFormRoot*)&((sbyte*)s_pointAnalysisForm)[4]);
        s_streamTraceForm = (StreamTraceFormUnmanaged*)NewBlock(sizeof(StreamTraceFormUnmanaged));
        AllocStreamTraceHandle((StreamTraceFormRoot*)&((sbyte*)s_streamTraceForm)[4]);
        s_waterShedForm = (WaterShedFormUnmanaged*)NewBlock(sizeof(WaterShedFormUnmanaged));
        AllocWaterShedHandle((WaterShedFormRoot*)&((sbyte*)s_waterShedForm)[4]);
        s_formChanged = (IFormChanged*)NewBlock(sizeof(IFormChanged));
    }

    private static unsafe IFormChanged* s_formChanged;

    private static unsafe void* NewBlock(int size)
    {
        IntPtr block = Marshal.AllocHGlobal(size);
        for (int i = 0; i < size; i++)
            Marshal.WriteByte(block, i, 0);
        return block.ToPointer();
    }

    /// <summary>
    /// A place command: each data point goes to its handler until another command starts; the cleanup runs then.
    /// </summary>
    private sealed class TerrainCommand : IPrimitiveCommandEvents
    {
        private readonly string m_prompt;
        private readonly Action<DPoint3d> m_dataPoint;
        private readonly Action m_cleanup;

        internal TerrainCommand(string prompt, Action<DPoint3d> dataPoint, Action cleanup)
        {
            m_prompt = prompt;
            m_dataPoint = dataPoint;
            m_cleanup = cleanup;
        }

        public void Start()
        {
            Utilities.ComApp.ShowPrompt(StringLocalizer.Instance.GetLocalizedString(m_prompt));
        }

        public void DataPoint(ref Point3d point, View view)
        {
            // The object model's point is in master units; the terrain handlers work in the model's units of resolution.
            double uors = Utilities.ComApp.ActiveModelReference.UORsPerMasterUnit;
            m_dataPoint(new DPoint3d(point.X * uors, point.Y * uors, point.Z * uors));
        }

        public void Dynamics(ref Point3d point, View view, MsdDrawingMode drawMode)
        {
        }

        public void Reset()
        {
            Utilities.ComApp.CommandState.StartDefaultCommand();
        }

        public void Cleanup()
        {
            if (null != m_cleanup)
                m_cleanup();
        }

        public void Keyin(string keyin)
        {
        }
    }

    private static void StartCommand(int cmdName, string prompt, Action<DPoint3d> dataPoint, Action cleanup)
    {
        Utilities.ComApp.ShowCommand(StringLocalizer.Instance.GetLocalizedString("CMD_" + cmdName.ToString("X8", CultureInfo.InvariantCulture)));
        Utilities.ComApp.CommandState.StartPrimitive(new TerrainCommand(prompt, dataPoint, cleanup), false);
    }

    private static void ShowInfo(string key, params object[] args)
    {
        AddIn.GetInstance().MessageCenter.ShowInfoMessage(string.Format(CultureInfo.CurrentCulture, StringLocalizer.Instance.GetLocalizedString(key), args), null, false);
    }

    private static void ShowError(string key)
    {
        AddIn.GetInstance().MessageCenter.ShowErrorMessage(StringLocalizer.Instance.GetLocalizedString(key), null, false);
    }

    /// <summary>
    /// The point drapes on a triangle, an edge or a vertex of the terrain.
    /// </summary>
    private static bool IsOnTerrain(DTMDrapedPoint draped)
    {
        return DTMDrapedPointCode.Triangle == draped.Code || DTMDrapedPointCode.PointOrSide == draped.Code;
    }

    /// <summary>
    /// The terrain element whose model holds the point, a working copy of its DTM and the point draped on it; null
    /// (and an error shown) when no terrain is under the point.
    /// </summary>
    internal static DTMElement FindTerrain(DPoint3d point, out DTM dtm, out DTMDrapedPoint draped)
    {
        foreach (DTMElement element in DTMElementManager.GetEnumerator(ModelReference.Active))
        {
            dtm = element.DTM;
            draped = dtm.DrapePoint(point);
            if (IsOnTerrain(draped))
                return element;
            dtm.Dispose();
        }
        dtm = null;
        draped = null;
        ShowError("MSG_NoTerrain");
        return null;
    }

    private static string FormatCoordinate(double uors)
    {
        return ModelReference.Active.FormatCoordinate(uors, false);
    }

    /// <summary>
    /// Point analysis: each data point's X, Y, Z (draped on the terrain) and slope shown in the tool settings.
    /// </summary>
    internal static unsafe void startPointAnalysisCommand(int cmdName, int cmdNumber)
    {
        StartCommand(cmdName, "PROMPT_AnalysisPoint", PointAnalysisDataPoint, () => DisposePointAnalysisForm(s_pointAnalysisForm));
        CreatePointAnalysisForm(s_pointAnalysisForm, s_formChanged);
    }

    private static unsafe void PointAnalysisDataPoint(DPoint3d point)
    {
        DTM dtm;
        DTMDrapedPoint draped;
        if (null == FindTerrain(point, out dtm, out draped))
            return;
        dtm.Dispose();
        string x = FormatCoordinate(point.x), y = FormatCoordinate(point.y), z = FormatCoordinate(draped.Coordinates.z);
        string slope = (draped.Slope * 100).ToString("0.00", CultureInfo.CurrentCulture) + "%";
        fixed (char* value = x)
            SetXCoordinate(s_pointAnalysisForm, value);
        fixed (char* value = y)
            SetYCoordinate(s_pointAnalysisForm, value);
        fixed (char* value = z)
            SetZCoordinate(s_pointAnalysisForm, value);
        fixed (char* value = slope)
            SetSlope(s_pointAnalysisForm, value);
        ShowInfo("MSG_PointAnalysis", x, y, z, slope);
    }

    /// <summary>
    /// Stream trace: the steepest path down (up, when the form says not down stream) from each data point, placed as a
    /// line string.
    /// </summary>
    internal static unsafe void startStreamTraceCommand(int cmdName, int cmdNumber)
    {
        StartCommand(cmdName, "PROMPT_TracePoint", StreamTraceDataPoint, () => DisposeStreamTraceForm(s_streamTraceForm));
        CreateStreamTraceForm(s_streamTraceForm, s_formChanged);
    }

    private static unsafe void StreamTraceDataPoint(DPoint3d point)
    {
        DTM dtm;
        if (null == FindTerrain(point, out dtm, out _))
            return;
        bool downStream = IsDownStream(s_streamTraceForm);
        DrainageTin tin = new DrainageTin(dtm, downStream);
        tin.PondDepth = GetStreamTracePondDepth(s_streamTraceForm);
        List<DPoint3d> path = tin.Trace(point);
        dtm.Dispose();
        if (path.Count < 2)
        {
            ShowError("MSG_NoFlow");
            return;
        }
        HostElement lineString = new HostElement(ModelReference.Active, HostElement.ElementType.LINE_STRING);
        foreach (DPoint3d p in path)
            lineString.Points.Add(new DPoint3d(p.x, p.y, downStream ? p.z : -p.z));
        ShowInfo("MSG_StreamTrace", path.Count, FormatCoordinate(lineString.Points[path.Count - 1].x), FormatCoordinate(lineString.Points[path.Count - 1].y), FormatCoordinate(lineString.Points[path.Count - 1].z));
    }

    /// <summary>
    /// Watershed: the catchment of the low point each data point drains to, placed as a shape; its area is shown.
    /// </summary>
    internal static unsafe void startWaterShedCommand(int cmdName, int cmdNumber)
    {
        StartCommand(cmdName, "PROMPT_WaterShedPoint", WaterShedDataPoint, () => DisposeWaterShedForm(s_waterShedForm));
        CreateWaterShedForm(s_waterShedForm, s_formChanged);
    }

    private static unsafe void WaterShedDataPoint(DPoint3d point)
    {
        DTM dtm;
        if (null == FindTerrain(point, out dtm, out _))
            return;
        double area;
        DrainageTin tin = new DrainageTin(dtm, true);
        tin.PondDepth = GetWaterShedPondDepth(s_waterShedForm);
        List<DPoint3d> boundary = tin.Catchment(point, out area);
        dtm.Dispose();
        if (null == boundary || boundary.Count < 4)
        {
            ShowError("MSG_NoFlow");
            return;
        }
        HostElement shape = new HostElement(ModelReference.Active, HostElement.ElementType.SHAPE);
        foreach (DPoint3d p in boundary)
            shape.Points.Add(p);
        string text = ModelReference.Active.FormatArea(area, false);
        fixed (char* value = text)
            SetDisplayArea(s_waterShedForm, value);
        ShowInfo("MSG_WaterShed", text);
    }

    /// <summary>
    /// Annotate contours: a data point identifies the terrain; its contours get their elevation as text.
    /// </summary>
    internal static unsafe void startAnnotateContoursCommand(int cmdName, int cmdNumber)
    {
        StartCommand(cmdName, "PROMPT_IdentifyTerrain", point => IdentifyTerrain(point, StartMainAnnotateContoursCommand), null);
    }

    private static unsafe void IdentifyTerrain(DPoint3d point, Action<IntPtr> startMain)
    {
        DTM dtm;
        DTMElement element = FindTerrain(point, out dtm, out _);
        if (null == element)
            return;
        dtm.Dispose();
        Bentley.Ustn.Element.ElemHandle handle = new Bentley.Ustn.Element.ElemHandle(element.Element);
        startMain((IntPtr)(&handle));
    }

    private static unsafe void StartMainAnnotateContoursCommand(IntPtr elemHandle)
    {
        StartMainAnnotateContoursCommand((Bentley.Ustn.Element.ElemHandle*)elemHandle, 0);
    }

    /// <summary>
    /// Places a text at the middle vertex of each contour of the element's terrain, one master unit apart; the command
    /// then ends.
    /// </summary>
    internal static unsafe void StartMainAnnotateContoursCommand(Bentley.Ustn.Element.ElemHandle* elemHandle, uint flags)
    {
        DTMElement element = DTMElementManager.FromElement(elemHandle->MslElementHandle);
        ModelReference model = ModelReference.Active;
        DTM dtm = element.DTM;
        ContoursBrowsingCriteria criteria = new ContoursBrowsingCriteria(model.UorPerMaster);
        int count = 0;
        dtm.BrowseContours(criteria, (points, direction, arg) =>
        {
            PlaceElevationText(model, points[points.Length / 2]);
            count++;
            return true;
        }, null);
        dtm.Dispose();
        ShowInfo("MSG_Annotated", count);
        Utilities.ComApp.CommandState.StartDefaultCommand();
    }

    private static void PlaceElevationText(ModelReference model, DPoint3d at)
    {
        HostElement text = new HostElement(model, HostElement.ElementType.TEXT);
        text.Text = FormatCoordinate(at.z);
        text.Points.Add(at);
    }

    /// <summary>
    /// Annotate spots: a data point identifies the terrain; each data point after it gets the terrain's elevation there
    /// as text.
    /// </summary>
    internal static unsafe void startAnnotateSpotsCommand(int cmdName, int cmdNumber)
    {
        StartCommand(cmdName, "PROMPT_IdentifyTerrain", point => IdentifyTerrain(point, StartMainAnnotateSpotsCommand), null);
    }

    private static unsafe void StartMainAnnotateSpotsCommand(IntPtr elemHandle)
    {
        StartMainAnnotateSpotsCommand((Bentley.Ustn.Element.ElemHandle*)elemHandle, 0);
    }

    internal static unsafe void StartMainAnnotateSpotsCommand(Bentley.Ustn.Element.ElemHandle* elemHandle, uint flags)
    {
        long elementId = elemHandle->ElementId;
        Utilities.ComApp.CommandState.StartPrimitive(new TerrainCommand("PROMPT_SpotPoint", point =>
        {
            DTMElement element = DTMElementManager.FromElement(HostElement.FromElementId(elementId));
            DTM dtm = element.DTM;
            DTMDrapedPoint draped = dtm.DrapePoint(point);
            dtm.Dispose();
            if (!IsOnTerrain(draped))
            {
                ShowError("MSG_NoTerrain");
                return;
            }
            PlaceElevationText(ModelReference.Active, draped.Coordinates);
            ShowInfo("MSG_Spot", FormatCoordinate(draped.Coordinates.z));
        }, null), false);
    }
}
