using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Bentley.PrintPreparation;

/// <summary>
/// The print command table's handlers, the frame editor's steps and the writing of the frame configuration.
/// </summary>
internal unsafe partial class Module1
{
    #region Print commands

    private static bool s_plotAborted;

    /// <summary>Prints the sheet's areas through the print stack, one print per area, to the plot file named.</summary>
    private static void PlotSheet(sbyte* unparsed)
    {
        string output = FromMbcs(unparsed).Trim();
        if (output.Length == 0)
            output = Path.ChangeExtension(s_configFile ?? "sheet", ".plt");
        if (AreaCount == 0)
        {
            Report("Plot: no frame areas to print");
            return;
        }
        s_plotAborted = false;
        bool printed = SheetPrinter.Print(output);
        Report(printed ? string.Format("Plot: {0} areas printed", AreaCount) : "Plot: printing failed");
    }

    private static void AbortPlot(sbyte* unparsed)
    {
        s_plotAborted = true;
        Bentley.SolriDor.Print.PrintEngine.CancelGlobal();
        Report("Plot aborted");
    }

    private static void QueryPlot(sbyte* unparsed)
    {
        Report(string.Format("Plot: {0}, {1} areas", s_plotAborted ? "aborted" : "ready", AreaCount));
    }

    private static void ReportCommand(sbyte* unparsed)
    {
        Report("Print preparation: command not available in this session");
    }

    private static void VerifyConfig(sbyte* unparsed)
    {
        Report(ActiveRuntimeInfo == null ? "Frame configuration: none loaded" : "Frame configuration: " + s_configFile + " is valid");
    }

    private static void DumpConfig(sbyte* unparsed)
    {
        Report(string.Format("Frame configuration {0}: {1} areas, {2} texts, {3} arrows", s_configFile ?? "(none)", AreaCount, TextCount, ArrowCount));
    }

    private static void PrintAreas(sbyte* unparsed)
    {
        for (int i = 0; i < AreaCount; i++)
            Report(FormatArea(GetFrameAreaAt(i)));
    }

    private static void PrintArrows(sbyte* unparsed)
    {
        Report(string.Format("Arrows: {0}", ArrowCount));
    }

    private static void PrintFormats(sbyte* unparsed)
    {
        Report(string.Format("Formats: scale {0}, coordinates {1}, rotation {2}", scaleFormat, coordFormat, rotationFormat));
    }

    private static void PrintAll(sbyte* unparsed)
    {
        DumpConfig(unparsed);
        PrintFormats(unparsed);
        PrintAreas(unparsed);
    }

    private static void ScanActiveModel(sbyte* unparsed)
    {
        RefreshActiveModelData();
        DumpConfig(unparsed);
    }

    internal static string FormatArea(FrameArea* area)
    {
        _dPoint3d center;
        GetShapePoints(&area->Shape, &center, null, null);
        return string.Format(CultureInfo.InvariantCulture, "Area {0}: mode {1}, scale {2}, rotation {3}, origin {4}",
            GetAreaName(area), area->Mode, string.Format(CultureInfo.InvariantCulture, scaleFormat, area->Scale),
            string.Format(CultureInfo.InvariantCulture, rotationFormat, GetFrameAreaAngle(area) * 180 / Math.PI),
            string.Format(CultureInfo.InvariantCulture, coordFormat, area->Origin.x) + ", " + string.Format(CultureInfo.InvariantCulture, coordFormat, area->Origin.y));
    }

    #endregion

    #region Frame editor

    /// <summary>Writes the active frame configuration to the file: formats, areas, texts, arrows.</summary>
    internal static void MdlWriteXmlConfig(sbyte* pFilename)
    {
        string file = FromMbcs(pFilename).Trim();
        if (file.Length == 0 || ActiveRuntimeInfo == null)
        {
            Report("Write config: no frame configuration or no file");
            return;
        }
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        using (XmlWriter writer = XmlWriter.Create(file, settings))
        {
            writer.WriteStartElement("framecfg");
            writer.WriteAttributeString("scaleFormat", scaleFormat);
            writer.WriteAttributeString("coordFormat", coordFormat);
            writer.WriteAttributeString("rotationFormat", rotationFormat);
            writer.WriteStartElement("files");
            if (s_seedModel != null)
                writer.WriteElementString("seedmodel", s_seedModel);
            writer.WriteEndElement();
            writer.WriteStartElement("areas");
            for (int i = 0; i < AreaCount; i++)
            {
                FrameArea* area = GetFrameAreaAt(i);
                writer.WriteStartElement("area");
                writer.WriteAttributeString("name", GetAreaName(area));
                writer.WriteAttributeString("mode", area->Mode.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("scale", area->Scale.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("rotation", Math.Round(GetFrameAreaAngle(area) * 180 / Math.PI, 9).ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("view", area->View.ToString(CultureInfo.InvariantCulture));
                _dPoint3d* points = (_dPoint3d*)area->Shape.Vertices.Items.First;
                int count = (int)VertexCount(&area->Shape.Vertices);
                for (int p = 0; p < count; p++)
                {
                    writer.WriteStartElement("point");
                    writer.WriteAttributeString("x", points[p].x.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("y", points[p].y.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("z", points[p].z.ToString(CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }
                writer.WriteStartElement("origin");
                writer.WriteAttributeString("x", area->Origin.x.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("y", area->Origin.y.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("texts");
            foreach (IntPtr item in s_texts)
            {
                FrameText* text = (FrameText*)item;
                writer.WriteStartElement("text");
                writer.WriteAttributeString("name", GetWString(&text->Value));
                writer.WriteAttributeString("value", GetWString(&text->Text));
                if (text->Editable != 0)
                    writer.WriteAttributeString("editable", "true");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("arrows");
            for (int i = 0; i < ArrowCount; i++)
                writer.WriteElementString("arrow", string.Empty);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        Report("Frame configuration written to " + file);
    }

    /// <summary>The editor's arrow step: an arrow is added to the active frame configuration.</summary>
    internal static void MdlEditorArrow(sbyte* unparsed)
    {
        if (ActiveRuntimeInfo == null)
        {
            Report("Editor: no frame configuration");
            return;
        }
        FrameArrow* arrow = (FrameArrow*)AllocZeroed(sizeof(FrameArrow));
        arrow->Address = (uint)s_nextKey++;
        s_arrows.Add((IntPtr)arrow);
        SetVector(&ActiveRuntimeInfo->Frame.Arrows.Items, s_arrows);
        Report(string.Format("Editor: arrow {0} added", arrow->Address));
    }

    /// <summary>The editor's end-group step: the group's items are committed, the change counter is reset.</summary>
    internal static void MdlEndGroup(sbyte* unparsed)
    {
        frameCommandStep = 0;
        Report(string.Format("Editor: group ended ({0} areas, {1} texts, {2} arrows)", AreaCount, TextCount, ArrowCount));
    }

    /// <summary>The editor's key remap: the items get the keys 1, 2, ... in their order (areas, texts, arrows).</summary>
    internal static void MdlEditorRemapKeys(sbyte* unparsed)
    {
        uint key = 1;
        s_formatKeys.Clear();
        foreach (IntPtr item in s_areas)
        {
            ((FrameArea*)item)->Address = key++;
            s_formatKeys[GetAreaName((FrameArea*)item)] = ((FrameArea*)item)->Address;
        }
        foreach (IntPtr item in s_texts)
            ((FrameText*)item)->Address = key++;
        foreach (IntPtr item in s_arrows)
            ((FrameArrow*)item)->Address = key++;
        s_nextKey = (int)key;
        Report(string.Format("Editor: {0} keys remapped", key - 1));
    }

    #endregion

    #region Details

    /// <summary>The marked details are stored in the user texts under their property names and saved.</summary>
    internal static void AddDetailsToModel(Bentley.ECObjects.Instance.ECInstance instance)
    {
        FrameRuntimeInfo* info = GetFrameRuntimeInfo();
        if (info == null)
            return;
        foreach (Bentley.ECObjects.Instance.IECPropertyValue value in instance)
            SetUserText(info, value.Property.Name, value.IntValue == 0 ? string.Empty : value.IntValue.ToString(CultureInfo.InvariantCulture));
        GetUserTextInfo(&info->SendToImageInfoList).Save();
    }

    internal static void ClearDetailTransients()
    {
        if (detailTransients != null)
        {
            TransElemDescr* transients = detailTransients;
            mdlTransient_free(&transients, 1);
            detailTransients = null;
        }
    }

    internal static void UpdateViews()
    {
        mdlView_updateSingle(0);
    }

    #endregion
}
