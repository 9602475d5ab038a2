/*
 * Handles a georeferenced land parcel held by the graph document. It checks that the selected
 * objects form one closed, connected chain before opening the parcel dialog, highlights or clears
 * the parcel, and labels each traverse side with azimuth and distance, or each arc with length and
 * radius. It also builds a side table as one block at a clicked point, and fills RTF templates
 * through the parcel object to write reports under a folder named after the parcel. All drawing
 * goes to the document's current layer and is sized by its current scale. The mouse operation
 * given to the constructor decides what a left click does.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.LandLot;
using SysaNix;
using CPControls;
using CPEngineControl;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Surveying.GeoDatum;
using CPGraphic.Attribute;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.Font;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.LandLot;
using CPGraphic.Layer;
using CPGraphic.Style;
using Telerik.Reporting;
using Telerik.ReportViewer.WinForms;

#endregion

namespace Bentley.topoGRAPH.EngineViewer.Managers.GeoReference
{
    /// <summary>
    /// Derives from CPGraphManager and overrides its button and key handlers; only the left-button
    /// handler does any work here.
    /// </summary>
    public class CPGeoReferenceManager : CPGraphManager

    {
        #region Propriedades

        /// <summary>
        /// Reads and writes straight through to the document, so assigning here replaces the parcel
        /// that the document holds and that later drawings and reports use.
        /// </summary>
        public CPGraphParcel GraphParcel
        {
            get { return GraphDoc.GraphParcel; }
            set { GraphDoc.GraphParcel = value; }
        }

        /// <summary>
        /// Null when there is no document, because of the null-conditional access; Tolerance falls
        /// back on a fixed value in that case.
        /// </summary>
        public CPGeoReferenceSettings Settings
        {
            get { return GraphDoc?.Settings.GeoRefSettings; }
        }

        /// <summary>
        /// One and a half steps of the last UTM digit the settings show: with 3 decimals it is
        /// 1.5/10^3 = 0.0015, and with 2 it is 0.015. Without settings it is a fixed 1e-10.
        /// CreateGraphParcel passes it to the connected and closed checks, so endpoints closer than
        /// this count as touching.
        /// </summary>
        public double Tolerance
        {
            get
            {
                if (Settings != null) return 1.5/Math.Pow(10, Settings.GeoRefUTMCoordPrecision);
                return 0.0000000001;
            }
        }

        /// <summary>
        /// Every label, line and table made below goes to whichever layer is current at call time,
        /// so switching layers between calls spreads the objects over several layers.
        /// </summary>
        private CPLayer CurrentLayer
        {
            get { return GraphDoc.LayerCollection.CurrentLayer; }
        }

        /// <summary>
        /// Label style for the side and arc labels; the side table uses a named style for measuring
        /// and the document's label and table styles for drawing.
        /// </summary>
        private CPStyle CurrentTextStyle
        {
            get { return GraphDoc.CurrentStyleCollection[StyleType.Label]; }
        }

        /// <summary>
        /// Empty when the parcel has no root folder; otherwise the folder name is appended directly
        /// to the root, so the root must already end in a separator.
        /// </summary>
        private string MetesAndBoundsPath
        {
            get
            {
                if (GraphParcel.FolderRoot.Length == 0) return "";
                return GraphParcel.FolderRoot + LandLotStrings.Memoriais;
            }
        }

        /// <summary>
        /// Returns TypeII for every parcel; CreateMetesAndBounds reads and fills the template only
        /// when this equals TypeX, and otherwise calls CreateTable.
        /// </summary>
        private MBTemplateType MBType
        {
            get { return MBTemplateType.TypeII; }
        }

        /// <summary>
        /// The four template paths are fixed absolute paths. The report methods open them with
        /// StreamReader, which throws if the file or folder is missing, and nothing in this class
        /// catches that.
        /// </summary>
        private string Model2TemplatePath
        {
            get { return @"C:\TG3D\Projetos\TgImovelNovo.rtf"; }
        }

        private string DataSheetTemplatePath
        {
            get { return @"C:\TG3D\Projetos\ModeloPlanilha.rtf"; }
        }

        private string MonographSheetTemplatePath
        {
            get { return @"C:\TG3D\Projetos\ModeloMonografia.rtf"; }
        }

        private string CartographicDataSheetTemplatePath
        {
            get { return @"C:\TG3D\Projetos\ModeloPlanilhaCartográfica.rtf"; }
        }

        #endregion

        #region Membros Básicos

        /// <summary>
        /// Stores the requested mouse operation in the view so LeftButtonUp can read it later; only
        /// the dimension-table operation also sets a prompt asking for the table's insertion point.
        /// </summary>
        public CPGeoReferenceManager(CPGraphView graphView, MouseOperation ope) : base(graphView)
        {
            GraphView.MouseOp = ope;
            if (GraphView.MouseOp == MouseOperation.ParcelDimensionTable)
                GraphView.Prompt = ManagersStrings.ChooseParcelTablePoint;
        }

        /// <summary>
        /// Validates the current selection as a parcel outline before showing the parcel dialog. A
        /// single object passes unless it is a polyline that is not closed. Several objects must
        /// include something other than points, join end to end and close on themselves, each
        /// within Tolerance. The first failing check shows its warning and stops, so the user sees
        /// one message per attempt.
        /// </summary>
        public bool CreateGraphParcel()
        {
            SelectedObjects = GraphView.SelectionManager.SelectedObjects;

            // A null or empty selection skips everything, with no dialog and no message.
            if (SelectedObjects != null && SelectedObjects.Count > 0)
            {
                if (SelectedObjects.Count == 1)
                {
                    var obj = (CPExtendedGraphObject) SelectedObjects[0];
                    // A single object that is neither a parcel nor a polyline is not checked
                    // further and goes on to the dialog.
                    if (obj.GraphType != GraphType.Parcel)
                        if (obj.GraphType == GraphType.Polyline)
                            if (!((CPGraphPolyline) obj).Polyline.IsClosed())
                                return false;
                }
                else
                {
                    // Points alone have no segments to connect or close, so this case is rejected
                    // before the sequence checks run.
                    if (OnlyPoints(SelectedObjects))
                    {
                        CPUserMessage.Show(ManagersStrings.OnlyPointsSelected, MessageType.Warning);
                        return false;
                    }
                    // Connection is tested before closure, so a gap in the middle of the chain is
                    // reported as not sequential rather than as not closed.
                    if (!SelectedObjects.SequenceIsConnected(Tolerance))
                    {
                        CPUserMessage.Show(ManagersStrings.NotSequencial, MessageType.Warning);
                        return false;
                    }

                    if (!SelectedObjects.SequenceIsClosed(Tolerance))
                    {
                        CPUserMessage.Show(ManagersStrings.NotClosed, MessageType.Warning);
                        return false;
                    }
                }

                CPGraphParcel parcel = null;
                // The dialog opens with no parcel or selection passed in; on OK the document's
                // changed flag takes the dialog's flag only when a parcel has been set.
                var frm = new DlgGraphParcel(null, null, false);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    GraphParcel = parcel;

                    if (GraphParcel != null)
                        GraphDoc.Changed = frm.Changed;
                }
            }
            return false;
        }

        public CPGraphParcel CreateParcel(CPPoint3D pt)
        {
            return null;
        }

        /// <summary>
        /// Stops at the first object that is not a point. It returns true when none is found, so an
        /// empty collection also counts as only points.
        /// </summary>
        public bool OnlyPoints(CPGraphObjCollection objects)
        {
            var otherObj = (from p in objects where p.GraphType != GraphType.Point select p).FirstOrDefault();

            return otherObj == null;
        }

        /// <summary>
        /// Adds the blips of every traverse object to the engine; they stay until ClearBlips runs,
        /// which DeleteParcel does on either answer.
        /// </summary>
        public void HighlightParcel()
        {
            foreach (var obj in GraphParcel.TraverseObjects)
            {
                var blips = obj.GetBlips(null);
                GraphView.CurrentEngine.AddBlip(blips);
            }
        }

        /// <summary>
        /// Waits a quarter second on the calling thread, then asks before erasing. Yes puts an
        /// empty parcel into the document and marks it changed; No leaves the parcel as it is. Both
        /// paths clear the engine's blips, so a highlight from HighlightParcel disappears either
        /// way.
        /// </summary>
        public void DeleteParcel()
        {
            Thread.Sleep(250);
            if (CPUserMessage.ShowQuestion(ManagersStrings.WantEraseParcel, "") == DialogResult.Yes)
            {
                GraphView.CurrentEngine.ClearBlips();
                GraphDoc.GraphParcel = new CPGraphParcel();
                GraphDoc.Changed = true;
            }
            else
            {
                GraphView.CurrentEngine.ClearBlips();
            }
        }

        #endregion

        #region Dialog

        /// <summary>
        /// Makes the traverse objects the working selection and copies the current parcel before
        /// showing the dialog. On OK the copy replaces the document's parcel and the changed flag
        /// follows the dialog; Cancel leaves the original untouched.
        /// </summary>
        public void EditGraphParcel()
        {
            SelectedObjects = new CPGraphObjCollection(GraphParcel.TraverseObjects);
            var parcel = new CPGraphParcel(GraphDoc.GraphParcel);

            var dlg = new DlgGraphParcel(null, null, false);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                GraphParcel = parcel;
                GraphDoc.Changed = dlg.Changed;
            }
        }

        /// <summary>
        /// Walks the traverse in order, labelling each straight side from the previous vertex and
        /// each arc over three vertices. Example: with points A, B (arc), C, D the first step
        /// builds the arc A–B–C and jumps to C, and the next step labels the line C–D. The traverse
        /// needs at least one point, and an arc-flagged point must be followed by another point for
        /// the jump to read.
        /// </summary>
        public void DrawAzimuthDistance()
        {
            var current = (CPGraphPoint) GraphParcel.TraversePoints[0];
            for (var i = 1; i < GraphParcel.TraversePoints.Count; i++)
            {
                var curr = (CPGraphPoint) GraphParcel.TraversePoints[i];
                if (curr.PtOrigin.GeometricType == GeometricType.Arc ||
                    curr.PtOrigin.GeometricType == GeometricType.Arc)
                {
                    // The point after the arc point closes the arc, so the index moves past it and
                    // the loop's own increment continues from the next side.
                    i = i + 1; //Arco pula 1
                    var back = (CPGraphPoint) GraphParcel.TraversePoints[i];
                    CPArc arco;
                    if (curr.PtOrigin.GeometricType == GeometricType.Arc)
                        arco = new CPArc(curr.PtOrigin, current.PtOrigin, back.PtOrigin, ArcSense.CounterClockwise);
                    else
                        arco = new CPArc(curr.PtOrigin, current.PtOrigin, back.PtOrigin, ArcSense.Clockwise);
                    DrawArcDimension(arco);
                }
                else
                {
                    var azimuth = new CPLine(current.PtOrigin, curr.PtOrigin);
                    DrawLineDimension(azimuth);
                }
                // After an arc this is the arc's end point, so the next side starts there.
                current = (CPGraphPoint) GraphParcel.TraversePoints[i];
            }
        }

        /// <summary>
        /// Finds the direction from the centre to the label point. A counterclockwise arc uses its
        /// start angle minus half the central angle, and any other arc uses its end angle minus
        /// half. Example: a start of 1.0 rad with a central angle of 0.6 rad gives 0.7 rad. The
        /// label point lies one radius from the centre in that direction, and the labels run
        /// perpendicular to it.
        /// </summary>
        private void DrawArcDimension(CPArc arc)
        {
            var centralAngle = arc.Sense == ArcSense.CounterClockwise
                ? arc.StartAngle.Radian - arc.CentralAngle.Radian/2
                : arc.EndAngle.Radian - arc.CentralAngle.Radian/2;

            var local = new CPAngle(centralAngle);

            var central = new CPPoint3D(arc.Center, local.ToAzimuth(), arc.Radius);
            CreateArcDimensionTexts(central, local.ToAzimuth() - Math.PI/2, arc.Length, arc.Radius);
        }

        /// <summary>
        /// The midpoint is built from X and Y only; it goes to the text builder along with the
        /// side's azimuth and both lengths.
        /// </summary>
        private void DrawLineDimension(CPLine line)
        {
            var central = new CPPoint3D((line.StartPoint.X + line.EndPoint.X)/2, (line.StartPoint.Y + line.EndPoint.Y)/2);
            CreateLineDimensionTexts(central, line.Azimuth, line.Length2D, line.Length3D);
        }

        /// <summary>
        /// Places two rotated labels about a side's midpoint, the azimuth text offset to one side
        /// and the distance text to the other, sized in world units at the document's current
        /// scale.
        /// </summary>
        private void CreateLineDimensionTexts(CPPoint3D ptOrigin, CPAzimuth azimuth, double len2D, double len3D)
        {
            // The label text keeps the true side azimuth. Only the copy used for rotation and
            // offsets is replaced by its counter azimuth when it exceeds π, so both directions of
            // a side give the same text angle.
            var sideAzimuth = azimuth;
            if (azimuth > Math.PI) azimuth = azimuth.CounterAzimuth();

            // The offset across the side is 0.0005 times the scale; at scale 1000 that is 0.5
            // world units.
            var distPos = new CPPoint3D(ptOrigin, azimuth - Math.PI/2, 0.0005*GraphDoc.CurrentScale);

            var labelAzimuthText = GraphDoc.Settings.DrawingSettings.DistanceDimensionPrompt;
            // This label is AzimuthDimensionPrompt plus the side azimuth in the document's angular
            // precision and units; the other label is DistanceDimensionPrompt plus the 2D length
            // in the linear precision.
            var labelDistanceText = GraphDoc.Settings.DrawingSettings.AzimuthDimensionPrompt +
                                    sideAzimuth.ToString(GraphDoc.Settings.AngularPrecision,
                                        GraphDoc.Settings.AngularUnits);

            var labelDevelopmentText = labelAzimuthText +
                                       CPFormatter.FormatValue(len2D, GraphDoc.Settings.LinearPrecision);

            // Each label's attribute is read, sized to the scale, rotated and aligned bottom-left,
            // then written back with SetAttribute.
            var azimText = new CPGraphLabel(CurrentLayer, CurrentTextStyle, distPos, labelDistanceText, false);
            var attAzim = azimText.GetLabelAttribute(0);
            attAzim.SizeWorld(GraphDoc.CurrentScale);
            attAzim.Rotation = azimuth.ToAngle().Radian;
            attAzim[AttributeLabelFlagType.SizeInWorld] = true;
            attAzim.Alignment = TextAlignment.BottomLeft;
            attAzim[AttributeLabelFlagType.Rotation] = true;
            azimText.SetAttribute(attAzim, 0);

            var distText = new CPGraphLabel(CurrentLayer, CurrentTextStyle, ptOrigin, labelDevelopmentText, false);
            var attDist = distText.GetLabelAttribute(0);
            attDist.SizeWorld(GraphDoc.CurrentScale);
            attDist.Rotation = attAzim.Rotation;
            attDist[AttributeLabelFlagType.SizeInWorld] = true;
            attDist.Alignment = TextAlignment.BottomLeft;
            attDist[AttributeLabelFlagType.Rotation] = true;

            //Get text dimension
            var fTxtHeight = attDist.Height/1000;

            // Height over 1000 gives the text height per unit of scale, so the distance label
            // moves the other way by the text height plus 0.0005, times the scale. Example: a
            // height of 2 at scale 1000 gives (0.002 + 0.0005)·1000 = 2.5 world units, leaving
            // room for the text between the two labels.
            var ptOriginDist = new CPPoint3D(ptOrigin, azimuth + Math.PI/2,
                (fTxtHeight + 0.0005)*GraphDoc.CurrentScale);
            distText.PtOrigin = ptOriginDist;

            distText.SetAttribute(attDist, 0);

            AddNewGraphObject(azimText);
            AddNewGraphObject(distText);
        }

        /// <summary>
        /// Works like the line builder but for arcs: the development length goes on the near side
        /// of the arc's label point and the radius goes on the far side.
        /// </summary>
        private void CreateArcDimensionTexts(CPPoint3D ptOrigin, CPAzimuth azimuth, double length, double radius)
        {
            // The azimuth is folded the same way as for straight sides before it is used for
            // rotation and offsets.
            if (azimuth > Math.PI) azimuth = azimuth.CounterAzimuth();

            var lenPos = new CPPoint3D(ptOrigin, azimuth - Math.PI/2, 0.0005*GraphDoc.CurrentScale);

            var labelLength = GraphDoc.Settings.DrawingSettings.DevelopmentDimensionPrompt +
                              CPFormatter.FormatValue(length, GraphDoc.Settings.LinearPrecision);
            var labelRadius = GraphDoc.Settings.DrawingSettings.RadiusDimensionPrompt +
                              CPFormatter.FormatValue(radius, GraphDoc.Settings.LinearPrecision);

            var angle = azimuth.ToAngle();

            var lenText = new CPGraphLabel(CurrentLayer, CurrentTextStyle, lenPos, labelLength, false);
            var attLen = lenText.GetLabelAttribute(0);
            attLen.SizeWorld(GraphDoc.CurrentScale);
            attLen.Rotation = angle.Radian;
            attLen[AttributeLabelFlagType.SizeInWorld] = true;
            attLen.Alignment = TextAlignment.BottomLeft;
            attLen[AttributeLabelFlagType.Rotation] = true;
            lenText.SetAttribute(attLen, 0);

            var radText = new CPGraphLabel(CurrentLayer, CurrentTextStyle, ptOrigin, labelRadius, false);
            var attRad = radText.GetLabelAttribute(0);
            attRad.SizeWorld(GraphDoc.CurrentScale);
            attRad.Rotation = attLen.Rotation;
            attRad[AttributeLabelFlagType.SizeInWorld] = true;
            attRad.Alignment = TextAlignment.BottomLeft;
            attRad[AttributeLabelFlagType.Rotation] = true;

            //Get text dimension
            var fTxtHeight = attRad.Height/1000;

            // The spacing rule is the same as for straight sides: text height plus 0.0005, times
            // the scale.
            var radPosZ = new CPPoint3D(ptOrigin, azimuth + Math.PI/2, (fTxtHeight + 0.0005)*GraphDoc.CurrentScale);
            radText.PtOrigin = radPosZ;

            radText.SetAttribute(attRad, 0);

            AddNewGraphObject(radText);
            AddNewGraphObject(lenText);
        }

        /// <summary>
        /// Registers an object in the document and on screen. It joins the current layer, its
        /// drawables go to the engine so it shows at once, it is flagged to reload, and the
        /// document is marked changed.
        /// </summary>
        public void AddNewGraphObject(CPGraphObject obj)
        {
            CurrentLayer.AddGraphObject(obj, true);
            GraphView.CurrentEngine.AddObject(obj.PopulateDrawableCollection(null, false));
            obj.NeedReload = true;
            GraphDoc.Changed = true;
        }

        /// <summary>
        /// Without a parcel whose traverse is valid, a click goes to CreateParcel and its result
        /// becomes the parcel. With one, a click in dimension-table mode draws the table at that
        /// point and resets the mouse operation, so a second click does not draw another table.
        /// </summary>
        protected override void LeftButtonUp(MouseEventArgs e, CPPoint3D point)
        {
            if (GraphParcel == null || !GraphParcel.TraverseIsValid())
            {
                GraphParcel = CreateParcel(point);
            }
            else if (GraphView.MouseOp == MouseOperation.ParcelDimensionTable)
            {
                DrawTableAzimuthDistance(point);
                GraphView.MouseOp = MouseOperation.None;
            }
        }

        /// <summary>
        /// Right clicks and key events have empty overrides, so they do nothing in this manager.
        /// </summary>
        protected override void RightButtonUp(MouseEventArgs e, CPPoint3D point)
        {
        }

        public override void KeyDown(KeyEventArgs e)
        {
        }

        public override void KeyUp(KeyEventArgs e)
        {
        }

        /// <summary>
        /// Builds the side table as one block at the given point. It measures header and cell texts
        /// to size six columns and fills a DataSet that the table object draws from. It then asks
        /// the table for its extent, draws three header rows of lines and labels above it inside
        /// the same block, and finally adds the block to the layer and the display.
        /// </summary>
        public void DrawTableAzimuthDistance(CPPoint3D ptOrigin)
        {
            // One list per side; the list count sets the table's row count.
            var dataListList = GetTableRowData();
            var intLinCount = dataListList.Count;
            const string txtBorder = "  ";

            var sText1 = txtBorder + ManagersStrings.TableTitle + txtBorder;
            var sText3 = txtBorder + ManagersStrings.Vertices + txtBorder;
            var sText4 = txtBorder + ManagersStrings.AzimuthUTM + txtBorder;
            var sText5 = txtBorder + ManagersStrings.DistanceUTM + txtBorder;
            var sText7 = txtBorder + ManagersStrings.Emeters + txtBorder;
            var sText8 = txtBorder + ManagersStrings.Nmeters + txtBorder;

            double titleWidth = 0, titleHeight = 0;

            var columnWidths = new List<double>();
            const string styleName = "EVDEFEN";

            var lblTitleStyle = (CPStyleLabel) GraphDoc.StyleCollection.GetStyle(StyleType.Label, styleName);
            var lblVertStyle = (CPStyleLabel) GraphDoc.StyleCollection.GetStyle(StyleType.Label, styleName);

            GetTextDimensions(lblTitleStyle, sText1, ref titleWidth, ref titleHeight);

            double width = 0;
            double height = 0;

            // The Vertices header width seeds both the start-point and end-point columns, giving
            // six widths to match the six data columns.
            GetTextDimensions(lblVertStyle, sText3, ref width, ref height);
            columnWidths.Add(width);
            columnWidths.Add(width);

            GetTextDimensions(lblVertStyle, sText4, ref width, ref height);
            columnWidths.Add(width);

            GetTextDimensions(lblVertStyle, sText5, ref width, ref height);
            columnWidths.Add(width);

            GetTextDimensions(lblVertStyle, sText7, ref width, ref height);
            columnWidths.Add(width);

            GetTextDimensions(lblVertStyle, sText8, ref width, ref height);
            columnWidths.Add(width);

            var intColumCount = columnWidths.Count;

            var dblWTemp = 0d;
            var dblHTemp = 0d;

            // Each column widens to fit its longest cell, measured in the same style; cell i of a
            // row lands in column i.
            foreach (var dataList in dataListList)
            {
                for (var i = 0; i < dataList.Count; i++)
                {
                    var sValue = dataList[i];
                    GetTextDimensions(lblVertStyle, sValue, ref dblWTemp, ref dblHTemp);
                    if (dblWTemp > columnWidths[i]) columnWidths[i] = dblWTemp;
                }
            }

            var sumWidths = columnWidths.Sum();

            // When the columns together are wider than the title, the difference is split evenly
            // and added to each column. Example: columns summing to 60 with a title of 40 add 20/6
            // ≈ 3.33 to each, for a total of 80.
            if (sumWidths > titleWidth)
            {
                var extraSpace = (sumWidths - titleWidth)/columnWidths.Count;

                for (var i = 0; i < columnWidths.Count; i++)
                    columnWidths[i] += extraSpace;
            }

            // The block holds the table, lines and labels together, with its origin at ptOrigin
            // and no rotation.
            var gridStyle = GraphView.GraphDoc.CurrentStyleCollection[StyleType.GeoReferenceStyle];
            var block = new CPGraphBlock(CurrentLayer, gridStyle, null, 0, 1, GraphType.Block, false);
            block.PtOrigin = new CPPoint3D(ptOrigin);
            block.Rotation = new CPAngle(0);

            // The table is owned by the block and gets one row per side and one column per width,
            // with a grid but no column titles, since the header rows are drawn by this method
            // after the table.
            var gr = new CPGraphTable(GraphDoc.LayerCollection.CurrentLayer,
                GraphView.GraphDoc.CurrentStyleCollection[StyleType.Table], null, false,
                ptOrigin);
            gr.Owner = block;
            gr.NumRows = intLinCount;
            gr.NumColumns = intColumCount;
            gr.ShowGrid = true;
            gr.ShowColumnTitle = false;
            gr.IsCoordTable = true;

            // The table reads its content from MainTable and its per-column layout from
            // ParametersTable, which holds one row per MainTable column. Neither table's columns
            // are given a type, so every value is stored as a string.
            var ds = new DataSet();
            var dtMainTable = new DataTable("MainTable");
            var dtParamTable = new DataTable("ParametersTable");
            dtParamTable.Columns.Add("ColumnAlignment");
            dtParamTable.Columns.Add("ColumnWidth");
            dtParamTable.Columns.Add("ColumnType");
            dtParamTable.Columns.Add("ColumnPrecision");
            dtParamTable.Columns.Add("ColumnAngleUnit");

            ds.Tables.Add(dtMainTable);
            ds.Tables.Add(dtParamTable);

            // Adds the MainTable columns and their matching parameter rows in step, so row j of
            // ParametersTable describes column j.
            for (var lin = 0; lin < intColumCount; lin++)
            {
                ds.Tables["MainTable"].Columns.Add();
                ds.Tables["ParametersTable"].Rows.Add(new object[0]);
            }

            for (var lin = 0; lin < intLinCount; lin++)
            {
                ds.Tables["MainTable"].Rows.Add(new object[0]);
            }

            var lstColNames = new[]
            {
                ManagersStrings.StartPoint,
                ManagersStrings.EndPoint,
                ManagersStrings.Azimuth,
                ManagersStrings.Distance,
                ManagersStrings.Easting,
                ManagersStrings.Northing
            };
            // Per-column settings in column order. The precisions come from angPrec, linearPrec
            // and coordPrec, the same fields GetTableRowData uses for its text formats.
            var lstColAlign = new[] {1, 1, 3, 3, 3, 3};
            var lstColType = new[] {0, 0, 2, 1, 1, 1};
            var lstColPrec = new[] {0, 0, angPrec, linearPrec, coordPrec, coordPrec};
            var j = 0;

            foreach (DataColumn column in ds.Tables["MainTable"].Columns)
            {
                // Converts the world width into the table's stored width as width / scale · 1000.
                // Example: 12 world units at scale 500 are stored as 24.
                var columnWidth = columnWidths[j]/GraphDoc.CurrentScale*1000;
                var columnName = lstColNames[j];
                var colAlign = lstColAlign[j];
                var columnType = lstColType[j];
                var columnPrecision = lstColPrec[j];
                var angleUnit = 0;

                ds.Tables["ParametersTable"].Rows[j]["ColumnWidth"] = columnWidth;
                ds.Tables["MainTable"].Columns[j].ColumnName = columnName;
                ds.Tables["ParametersTable"].Rows[j]["ColumnAlignment"] = colAlign;
                ds.Tables["ParametersTable"].Rows[j]["ColumnType"] = columnType;
                ds.Tables["ParametersTable"].Rows[j]["ColumnPrecision"] = columnPrecision;
                ds.Tables["ParametersTable"].Rows[j]["ColumnAngleUnit"] = angleUnit;

                // Fills column j for every row. Rows and data lists share an index, so
                // dataListList must hold one list per MainTable row.
                for (var i = 0; i < ds.Tables["MainTable"].Rows.Count; i++)
                {
                    var dr = ds.Tables["MainTable"].Rows[i];
                    var list = dataListList[i];
                    var str = list[j];
                    dr[j] = str;
                }
                ++j;
            }
            gr.DataSet = ds;

            //At this point, the text coordinates are still unknown.
            //So, we will execute a PopulateDrawableCollection
            gr.PopulateDrawableCollection(null, false);
            //Then calculate max and min, so we can know the table extends
            gr.CalculateMaxMin();

            //** Preparing to create texts and lines **
            block.AddGraphObj(gr);

            // Rebuilds the column edges from the stored widths, reversing the earlier conversion
            // (24 at scale 500 gives 12 again), starting from the table's minimum X. The seven
            // slots hold the left edge plus the right edge of each of the six columns.
            double pMinWidth = 0;
            var columnPositions = new double[7];
            var intCount = 0;
            j = 0;

            columnPositions[0] = gr.PtMin.X; //Original X
            foreach (DataColumn column in ds.Tables["MainTable"].Columns)
            {
                // The width comes back as text from the untyped column and is parsed back into a
                // number.
                var columnWidth = double.Parse(ds.Tables["ParametersTable"].Rows[j]["ColumnWidth"].ToString());
                columnWidth = GraphDoc.CurrentScale*(columnWidth/1000);
                pMinWidth += columnWidth;
                intCount++;
                j++;
                columnPositions[intCount] = gr.PtMin.X + pMinWidth;
            }

            // Each header row is the title height plus a third above and below: a title height of
            // 3 gives an offset of 1 and rows 5 high. Lines Y2, Y3 and Y4 stack these rows on top
            // of the table's maximum Y.
            var dblTextOffset = titleHeight/3;
            var dblRowHeight = titleHeight + 2*dblTextOffset;

            var dblYLine1 = gr.PtMax.Y;
            var dblYLine2 = dblYLine1 + dblRowHeight;
            var dblYLine3 = dblYLine2 + dblRowHeight;
            var dblYLine4 = dblYLine3 + dblRowHeight;
            var dblZ = ptOrigin.Z;

            // The title spans all columns in the top row. Sides and the UTM coordinates heading
            // sit in the middle row, over columns 0–2 and 4–6. The azimuth and distance headings
            // sit on line Y2, where their cells reach from Y1 to Y3. The bottom row names the
            // vertex and coordinate columns and shows the linear unit.
            var title = new CPPoint3D((columnPositions[0] + columnPositions[intColumCount])/2,
                dblYLine3 + dblTextOffset, dblZ);
            var sides = new CPPoint3D((columnPositions[0] + columnPositions[2])/2, dblYLine2 + dblTextOffset, dblZ);
            var azim = new CPPoint3D((columnPositions[2] + columnPositions[3])/2, dblYLine2, dblZ);
            var dist = new CPPoint3D((columnPositions[3] + columnPositions[4])/2, dblYLine2, dblZ);
            var unit = new CPPoint3D((columnPositions[3] + columnPositions[4])/2, dblYLine1 + dblTextOffset, dblZ);
            var utmc = new CPPoint3D((columnPositions[4] + columnPositions[intColumCount])/2,
                dblYLine2 + dblTextOffset, dblZ);
            var vert1 = new CPPoint3D((columnPositions[0] + columnPositions[1])/2, dblYLine1 + dblTextOffset, dblZ);
            var vert2 = new CPPoint3D((columnPositions[1] + columnPositions[2])/2, dblYLine1 + dblTextOffset, dblZ);
            var ceast = new CPPoint3D((columnPositions[4] + columnPositions[5])/2, dblYLine1 + dblTextOffset, dblZ);
            var cnort = new CPPoint3D((columnPositions[5] + columnPositions[6])/2, dblYLine1 + dblTextOffset, dblZ);

            //Create lines
            var lineAtt = gr.GetLineAttribute(1);
            // The header labels use the table's first label attribute, centred and with rotation
            // enabled.
            var txtAtt = gr.GetLabelAttribute(0);

            txtAtt.Alignment = TextAlignment.MiddleCenter;
            txtAtt[AttributeLabelFlagType.Rotation] = true;

            //Full width lines
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[0], dblYLine4, dblZ),
                new CPPoint3D(columnPositions[intColumCount], dblYLine4, dblZ));

            //Horizontal lines to the right
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[0], dblYLine4, dblZ),
                new CPPoint3D(columnPositions[intColumCount], dblYLine4, dblZ));
            // The lines at Y3 and Y4 span the full width, while Y2 is drawn only over columns 0–2
            // and 4–6, which merges the azimuth and distance cells across the two lower header
            // rows.
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[0], dblYLine3, dblZ),
                new CPPoint3D(columnPositions[intColumCount], dblYLine3, dblZ));
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[0], dblYLine2, dblZ),
                new CPPoint3D(columnPositions[2], dblYLine2, dblZ));
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[4], dblYLine2, dblZ),
                new CPPoint3D(columnPositions[intColumCount], dblYLine2, dblZ));

            // The outer edges run from Y1 to Y4, edges 1 and 5 cross only the bottom row, and
            // edges 2 to 4 rise to Y3 to close the azimuth and distance cells.
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[0], dblYLine1, dblZ),
                new CPPoint3D(columnPositions[0], dblYLine4, dblZ));
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[1], dblYLine1, dblZ),
                new CPPoint3D(columnPositions[1], dblYLine2, dblZ));
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[2], dblYLine1, dblZ),
                new CPPoint3D(columnPositions[2], dblYLine3, dblZ));
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[3], dblYLine1, dblZ),
                new CPPoint3D(columnPositions[3], dblYLine3, dblZ));
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[4], dblYLine1, dblZ),
                new CPPoint3D(columnPositions[4], dblYLine3, dblZ));
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[5], dblYLine1, dblZ),
                new CPPoint3D(columnPositions[5], dblYLine2, dblZ));
            CreateTableLine(lineAtt, block, new CPPoint3D(columnPositions[6], dblYLine1, dblZ),
                new CPPoint3D(columnPositions[6], dblYLine4, dblZ));

            //insert all texts
            CreateTableText(txtAtt, block, title, ManagersStrings.TableTitle);
            CreateTableText(txtAtt, block, sides, ManagersStrings.Sides);
            CreateTableText(txtAtt, block, azim, ManagersStrings.AzimuthUTM);
            CreateTableText(txtAtt, block, dist, ManagersStrings.DistanceUTM);
            CreateTableText(txtAtt, block, unit, ManagersStrings.LinearUnit);
            CreateTableText(txtAtt, block, utmc, ManagersStrings.CoordinatesUTM);
            CreateTableText(txtAtt, block, vert1, ManagersStrings.Vertices);
            CreateTableText(txtAtt, block, vert2, ManagersStrings.Vertices);
            CreateTableText(txtAtt, block, ceast, ManagersStrings.Emeters);
            CreateTableText(txtAtt, block, cnort, ManagersStrings.Nmeters);

            // The block goes on the current layer and to the engine only now, after every child
            // has been added; it is then flagged to reload and the document is marked changed.
            GraphDoc.LayerCollection.CurrentLayer.AddGraphObject(block, true);
            GraphView.CurrentEngine.AddObject(block.PopulateDrawableCollection(null, false));
            block.NeedReload = true;
            GraphDoc.Changed = true;
        }

        /// <summary>
        /// A two-point polyline in the georeference style, owned by the block and added only to it,
        /// not to the layer.
        /// </summary>
        private void CreateTableLine(CPAttributeLine lineAttribute, CPGraphBlock block, CPPoint3D p1, CPPoint3D p2)
        {
            var line = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer,
                GraphDoc.CurrentStyleCollection[StyleType.GeoReferenceStyle]);
            line.Add3DPoint(p1);
            line.Add3DPoint(p2);
            line.Owner = block;
            line.SetAttribute(lineAttribute, 0);
            block.AddGraphObj(line);
        }

        /// <summary>
        /// A label in the document's current label style at the given position, owned by the block
        /// and added only to it; all header labels share the one attribute passed in.
        /// </summary>
        private void CreateTableText(CPAttributeLabel labelAttribute, CPGraphBlock block, CPPoint3D txtPos, string text)
        {
            var txt = new CPGraphLabel(GraphDoc.LayerCollection.CurrentLayer,
                GraphDoc.CurrentStyleCollection[StyleType.Label], txtPos, text, false);
            txt.Owner = block;
            txt.SetAttribute(labelAttribute, 0);
            block.AddGraphObj(txt);
        }

        #region Dim Table Style

        #region Propriedades

        /// <summary>
        /// Number format with '.' as the decimal separator, set in GetTableRowData, so table values
        /// use a point whatever the current culture.
        /// </summary>
        private readonly NumberFormatInfo doubleFormatProvider = new NumberFormatInfo();

        /// <summary>
        /// Digits after the decimal point for coordinates, azimuths and distances in the side
        /// table.
        /// </summary>
        private int coordPrec = 5;
        private int angPrec = 2;
        private int linearPrec = 2;
        private int linPerTab = 10;

        #endregion

        /// <summary>
        /// Produces one list of six strings per traverse side: start name, end name, azimuth,
        /// distance, and the end point's Y and X. The first point starts the first side, and each
        /// row's end point starts the next.
        /// </summary>
        private List<List<string>> GetTableRowData()
        {
            doubleFormatProvider.NumberDecimalSeparator = ".";

            var tableRows = new List<List<string>>();
            var origin = (CPGraphPoint) GraphParcel.TraversePoints[0];
            // The azimuth format is D followed by the angle precision and is read by
            // CPAzimuth.ToString; any comma in its result is turned into a point.
            var azimuthFormat = string.Format("D{0}", angPrec);
            // With the default precisions the distance format is {0:0.00} and the coordinate
            // format is {0:0.00000}, so a distance of 12.3456 becomes 12.35.
            var distanceFormat = string.Concat("{0:0.", new string('0', linearPrec), "}");
            var coordinateFormat = string.Concat("{0:0.", new string('0', coordPrec), "}");

            for (var i = 1; i < GraphParcel.TraversePoints.Count; i++)
            {
                var p = (CPGraphPoint) GraphParcel.TraversePoints[i];
                // An arc-flagged point is skipped, so the row runs straight from the start to the
                // point after it. For A, B (arc), C the row is A to C, with the chord's azimuth
                // and distance, and there must be a point after B.
                if (p.PtOrigin.GeometricType == GeometricType.Arc ||
                    p.PtOrigin.GeometricType == GeometricType.Arc)
                {
                    i++;
                    p = (CPGraphPoint) GraphParcel.TraversePoints[i];
                }

                var mock = new List<string>();

                mock.Add(origin.Name);
                mock.Add(p.Name);

                var sValue = new CPAzimuth(origin.PtOrigin, p.PtOrigin).ToString(azimuthFormat);
                sValue = sValue.Replace(',', '.');
                mock.Add(sValue);

                sValue = string.Format(doubleFormatProvider, distanceFormat,
                    origin.PtOrigin.GetDistance(p.PtOrigin));

                mock.Add(sValue);
                // The fifth column gets the point's Y and the sixth gets its X.
                sValue = string.Format(doubleFormatProvider, coordinateFormat, p.PtOrigin.Y);
                mock.Add(sValue);
                sValue = string.Format(doubleFormatProvider, coordinateFormat, p.PtOrigin.X);
                mock.Add(sValue);

                tableRows.Add(mock);
                // After a skipped arc point this is the point past it, so the next side starts
                // there.
                origin = (CPGraphPoint) GraphParcel.TraversePoints[i];
            }

            return tableRows;
        }

        #endregion

        /// <summary>
        /// Returns height and width in world units. The height is the style's label height over
        /// 1000 times the current scale. The width comes from a temporary label at the origin,
        /// placed on no layer, measured from its minimum to its maximum corner. That distance is
        /// the diagonal, so it includes some height: an extent of 30 by 4 gives about 30.27.
        /// </summary>
        private void GetTextDimensions(CPStyleLabel style, string text, ref double dWidth, ref double dHeight)
        {
            var att = style.GetLabelAttribute(0);
            att.SizeWorld(GraphDoc.CurrentScale);
            dHeight = att.Height/1000;
            dHeight = dHeight*GraphDoc.CurrentScale;
            var txt = new CPGraphLabel(null, style, new CPPoint3D(0, 0), text, false);
            txt.PopulateDrawableCollection(null, false);
            txt.CalculateMaxMin();
            dWidth = txt.PtMin.GetDistance(txt.PtMax);
        }

        /// <summary>
        /// Loads the datum file again on each call and returns the first datum whose name exactly
        /// equals the parcel's datum name, case included. It returns null when none matches, and
        /// the report builders receive that null as it is.
        /// </summary>
        private CPDatum GetReferenceDatum()
        {
            var datumCollection = CPDatumCollection.Load(AppCfg.Instance.DatumFilePath);
            foreach (var datum in datumCollection)
                if (datum.Name == GraphParcel.Parcel.DatumName)
                    return datum;
            return null;
        }

        #endregion

        #region Memorial e Planilha

        /// <summary>
        /// Runs only when the parcel validates its data. The TypeX branch joins the template's
        /// non-empty lines with no line breaks and fills it; any other type calls CreateTable and
        /// ignores its text.
        /// </summary>
        public void CreateMetesAndBounds()
        {
            if (GraphParcel.ValidateParcelData())
            {
                if (MBType == MBTemplateType.TypeX)
                {
                    var strTemplate = "";
                    using (var sr = new StreamReader(Model2TemplatePath, Encoding.Default))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                            if (line.Length > 0)
                                strTemplate += line;
                    }

                    CreateMB(strTemplate);
                }
                else
                {
                    CreateTable();
                }
            }
        }

        /// <summary>
        /// Builds the metes and bounds for a file named after the parcel under C:\&lt;parcel
        /// name&gt;\&lt;memorial folder&gt;. That folder must already exist, since this method only
        /// warns when it does not. The generated text is shown in a rich text dialog, and whatever
        /// the user leaves there is saved, and only after OK.
        /// </summary>
        private void CreateMB(string strTemplate)
        {
            var destinationPath = @"C:\" + GraphParcel.Parcel.Name + "\\" + LandLotStrings.Memoriais;
            if (Directory.Exists(destinationPath))
            {
                var memorialPath = destinationPath + "\\" + GraphParcel.Parcel.Name + ".rtf";
                var mbtext = GraphParcel.CreateMetesAndBounds(strTemplate);

                var frm = new DlgRichText(memorialPath, mbtext);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Overwrites any earlier file of the same name. A failed write shows the
                        // error and returns, so the saved-at notice appears only on success.
                        using (var sw = new StreamWriter(memorialPath, false, Encoding.Default))
                        {
                            sw.Write(frm.RtfText);
                        }
                    }
                    catch (Exception ex)
                    {
                        CPUserMessage.Show(ex.Message, MessageType.Error);
                        return;
                    }

                    CPUserMessage.Show(ManagersStrings.MBSavedAt + memorialPath);
                }
            }
            else
            {
                CPUserMessage.Show(ManagersStrings.FolderStructNotCreated, MessageType.Warning);
            }
        }

        public string CreateTable()
        {
            return "";
        }

        /// <summary>
        /// Reads the data sheet template, dropping empty lines and line breaks, and passes it on
        /// only when the parcel validates.
        /// </summary>
        public void CreateBoundsDataSheet()
        {
            if (GraphParcel.ValidateParcelData())
            {
                string strTemplate;

                using (var sr = new StreamReader(DataSheetTemplatePath, Encoding.Default))
                {
                    strTemplate = "";
                    string line;
                    while ((line = sr.ReadLine()) != null)
                        if (line.Length > 0)
                            strTemplate += line;
                }

                CreateDataSheet(strTemplate);
            }
        }

        /// <summary>
        /// Follows the same flow as CreateMB but under the calculation report subfolder, and passes
        /// the reference datum, which may be null, to the parcel's text builder. The folder must
        /// already exist, and the saved-at message appears only after a successful write.
        /// </summary>
        private void CreateDataSheet(string strTemplate)
        {
            var datum = GetReferenceDatum();
            var destinationPath = @"C:\" + GraphParcel.Parcel.Name + "\\" + LandLotStrings.Relatorios_de_Calculo +
                                  "\\" + LandLotStrings.Calculo_de_Area;
            if (Directory.Exists(destinationPath))
            {
                var dataSheetPath = destinationPath + "\\" + GraphParcel.Parcel.Name + ".rtf";
                var sText = GraphParcel.CreateBoundsDataSheet(strTemplate, datum);

                var frm = new DlgRichText(dataSheetPath, sText);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        using (var sw = new StreamWriter(dataSheetPath, false, Encoding.Default))
                        {
                            sw.Write(frm.RtfText);
                        }
                    }
                    catch (Exception ex)
                    {
                        CPUserMessage.Show(ex.Message, MessageType.Error);
                        return;
                    }

                    CPUserMessage.Show(ManagersStrings.MBSavedAt + dataSheetPath);
                }
            }
            else
            {
                CPUserMessage.Show(ManagersStrings.FolderStructNotCreated, MessageType.Warning);
            }
        }

        /// <summary>
        /// Loads the monograph template when the parcel data validates; CreateMonographSheet then
        /// makes sure C:\&lt;parcel name&gt; exists and shows an error message if creating it
        /// throws.
        /// </summary>
        public void CreateMonograpfOfTheVertex()
        {
            if (GraphParcel.ValidateParcelData())
            {
                string strTemplate;

                using (var sr = new StreamReader(MonographSheetTemplatePath, Encoding.Default))
                {
                    strTemplate = "";
                    string line;
                    while ((line = sr.ReadLine()) != null)
                        if (line.Length > 0)
                            strTemplate += line;
                }

                CreateMonographSheet(strTemplate);
            }
        }

        private void CreateMonographSheet(string strTemplate)
        {
            var datum = GetReferenceDatum();
            var destinationPath = @"C:\" + GraphParcel.Parcel.Name;
            if (!Directory.Exists(destinationPath))
                try
                {
                    Directory.CreateDirectory(destinationPath);
                }
                catch (Exception)
                {
                    CPUserMessage.Show(string.Format(LandLotStrings.ErroFolderCreation, destinationPath));
                }
        }

        /// <summary>
        /// Loads the cartographic template when the parcel data validates and hands it to the
        /// private overload of the same name.
        /// </summary>
        public void CreateCartographicDataSheet()
        {
            if (GraphParcel.ValidateParcelData())
            {
                string strTemplate;

                using (var sr = new StreamReader(CartographicDataSheetTemplatePath, Encoding.Default))
                {
                    strTemplate = "";
                    string line;
                    while ((line = sr.ReadLine()) != null)
                        if (line.Length > 0)
                            strTemplate += line;
                }

                CreateCartographicDataSheet(strTemplate);
            }
        }

        /// <summary>
        /// Unlike the other reports, this one creates the parcel folder when it is missing and
        /// stops if that fails. It then writes the text straight to disk without a preview dialog,
        /// replacing any file of that name.
        /// </summary>
        private void CreateCartographicDataSheet(string strTemplate)
        {
            var datum = GetReferenceDatum();
            var destinationPath = @"C:\" + GraphParcel.Parcel.Name;
            if (!Directory.Exists(destinationPath))
                try
                {
                    Directory.CreateDirectory(destinationPath);
                }
                catch (Exception)
                {
                    CPUserMessage.Show(string.Format(LandLotStrings.ErroFolderCreation, destinationPath));
                    return;
                }

            // The file name is the cartographic prefix text followed by the parcel name, placed in
            // the parcel folder itself.
            var dataSheetPath = destinationPath + "\\" + ManagersStrings.CartographiDataSheetText + GraphParcel.Parcel.Name +
                                ".rtf";
            var sText = GraphParcel.CreateCartographicDataSheet(strTemplate, datum);

            try
            {
                using (var sw = new StreamWriter(dataSheetPath, false, Encoding.Default))
                {
                    sw.Write(sText);
                }
            }
            catch (Exception ex)
            {
                // A failed write shows the error, and the saved-at message is skipped.
                CPUserMessage.Show(ex.Message, MessageType.Error);
                return;
            }

            CPUserMessage.Show(ManagersStrings.CartographicDataSheetSavedAt + dataSheetPath);
        }

        #endregion
    }
}
