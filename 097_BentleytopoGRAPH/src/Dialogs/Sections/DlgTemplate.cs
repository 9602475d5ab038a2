/*
 * Runs a modal editor for a road cross-section template library: it loads a library from a binary
 * file into TemplateLib, lists its templates in a sorted combo, shows the selected template's
 * ordered objects in a grid, and draws the computed section in an OpenGL view hosted in panelView.
 * The grid is the working copy of the current template's object order. GetValues writes its rows
 * back into Template before any switch, save or structural change, and RefreshGrid rebuilds it
 * afterwards. All drawing goes through one layer keyed by the dialog's guid. The library file is
 * rewritten when the dialog closes or another library is opened, created or saved under a new
 * name, and a template can only be left when it holds one or two platforms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MicroStation.General;
using Bentley.topoGRAPH.Resources.Strings;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Support;
using SysaNix;
using TortaTix.Roads.Sections.Template;
using TortaTix;
using TortaTix.Point;
using Janus.Windows.GridEX;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using TortaTix.BasicObjects;
using TortaTix.Roads.Sections;
using System.IO;
using TortaTix.Roads.Super;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public class DlgTemplate : DlgParent    
    {
        /// <summary>
        /// Full path of the library file, as passed in or chosen later. Path uses only its
        /// file-name part, joined to Folder, and its text before the first dot becomes the open
        /// dialog's default name.
        /// </summary>
        private string TemplateFileName="";
        #region Vars
        /// <summary>
        /// Created by DrawTemplate on first use and null until then, so Application_Idle,
        /// DlgTemplate_Paint, DeleteDrawing and the F4 shortcuts check it before use.
        /// </summary>
        private CPEngineControl.OpenGL.CPOpenGLControl engine;
        /// <summary>
        /// Scratch road document that owns the layer, styles, symbols and scale used for drawing.
        /// It is built in DlgTemplate_Load with a null first argument and reaches the engine
        /// through the LoadDrawables callbacks.
        /// </summary>
        private CPGraphDocRoad graphDocRoad;
        /// <summary>
        /// The library being edited. ReadTemplateLib, commandNewLibrary_Click and
        /// CreateDummyTemplates replace it with a new instance, and WriteTemplateLib always writes
        /// it to the file named by Path.
        /// </summary>
        private TortaTix.Roads.Sections.Template.CPTemplateLib TemplateLib;
        /// <summary>
        /// The template shown in the grid, or null when nothing is selected. It is mostly assigned
        /// from the combo in comboName_SelectedValueChanged, and most handlers test it before
        /// validating or saving.
        /// </summary>
        private CPTemplate Template;
        /// <summary>
        /// Section settings from the caller. They supply per-type colours for grid rows and line
        /// colours for the piece dialogs, and they receive the library's guid and name after a
        /// read, a save-as or a new library.
        /// </summary>
        private CPGraphic.Document.Settings.CPSectionSettings Settings;
        /// <summary>
        /// Key for this dialog's drawing layer and for the engine's layer filter. It is generated
        /// once, so DrawTemplate and DeleteDrawing pass the same guid to GetLayerNew on every call.
        /// </summary>
        private Guid guid;
        #endregion
        #region Constructor
        /// <summary>
        /// Derives Folder from the directory part of the given path. With C:\Tpl\Roads.tpl, the
        /// file name Roads.tpl is found at index 7, so i is 6 and Folder becomes C:\Tpl. With a
        /// bare Roads.tpl the index is 0, i is -1, and the configured template path is used
        /// instead. The wait cursor set here stays on until DlgTemplate_Load resets it after
        /// reading the library.
        /// </summary>
        public DlgTemplate(string templateFileName, CPGraphic.Document.Settings.CPSectionSettings settings)
        {
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            TemplateFileName = templateFileName;
            Settings = settings;
            guid = Guid.NewGuid();
            string file = System.IO.Path.GetFileName(TemplateFileName);
            int i = TemplateFileName.IndexOf(file) -1;
            if (i > 0)
            {
                Folder = TemplateFileName.Substring(0, i);
            }
            else
            {
                Folder = AppCfg.Instance.AppTemplatePath;
            }
        }
        string folder;
        /// <summary>
        /// Directory of the library file. The open, save-as and new-library commands change it
        /// together with AppCfg's template path.
        /// </summary>
        private string Folder
        {
            get { return folder; }
            set { folder = value; }
        }
        /// <summary>
        /// Joins Folder and the file-name part of TemplateFileName with a backslash, so changing
        /// either field changes the file that ReadTemplateLib and WriteTemplateLib use. For
        /// example, Folder D:\Lib and TemplateFileName C:\Old\A.tpl give D:\Lib\A.tpl.
        /// </summary>
        private string Path
        {
            get
            {
                return Folder + "\\" + System.IO.Path.GetFileName(TemplateFileName);
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Order matters here: the road document must exist before ReadTemplateLib runs. Selecting
        /// the first template triggers SetValues and DrawTemplate, and emptying the controls
        /// triggers DeleteDrawing, and all of these use graphDocRoad.
        /// </summary>
        private void DlgTemplate_Load(object sender, EventArgs e)
        {
            this.graphDocRoad = new CPGraphDocRoad(null, AppCfg.Instance.AppSettings,
                                                   DlgTemplateStrings.String1, "", "");

            // Renders on every idle pass of the message loop. DlgTemplate_FormClosing removes the
            // handler again.
            Application.Idle += new EventHandler(Application_Idle);

            //
            // Configura grid
            //
            gridTemplate.SetTextColumn("Type", DlgTemplateStrings.String2,0,200,true,false,Janus.Windows.GridEX.EditType.NoEdit);
            // Both columns are read-only. Each row's object itself is kept in a Tag cell that is
            // not configured here.
            gridTemplate.SetTextColumn("Name", DlgTemplateStrings.String3, 1, 280, true, false, Janus.Windows.GridEX.EditType.NoEdit);
            
            // Loads the file at Path. When the file exists and holds templates, the first one is
            // selected, which fills the grid and draws the section.
            ReadTemplateLib();
            
            // Ends the wait cursor set in the constructor.
            Cursor.Current = Cursors.Arrow;

            // Up and Down stay off until a grid selection lets EnableUpDownCommands decide.
            buttonDown.Enabled = false;
            buttonUp.Enabled = false;

            // The title comes from the project's library name, not from TemplateFileName. It uses
            // the file name's text before its first dot, upper-cased, so Roads.v2.tpl shows ROADS.
            this.Text = DlgTemplateStrings.TemplateLibrary+
                   " - " + System.IO.Path.GetFileName(AppCfg.Instance.CurrentProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName)
                                                  .Split(new char[]{'.'})[0].ToUpper();
        }
        /// <summary>
        /// Closing is cancelled while the current template fails CheckValues, so a template with no
        /// platform, or with more than two, must be fixed before the dialog can close. Otherwise
        /// the grid order is copied into the template and the whole library is written to Path,
        /// even when no template is selected.
        /// </summary>
        private void DlgTemplate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Template != null)
            {
                if (!CheckValues())
                {
                    e.Cancel = true;
                    return;
                }
                GetValues();
            }
            WriteTemplateLib();
            // Unsubscribing with a new delegate works because delegates with the same target and
            // method compare equal.
            Application.Idle -= new EventHandler(Application_Idle);
        }
        //
        // Grid events
        //
        private void RefreshGrid()
        {
            // Rebuilds every row from Template.Objects in list order, so row positions equal list
            // indexes. buttonUp_Click, buttonDown_Click, InsertTemplateObject and
            // DeleteTemplateObject rely on that match.
            gridTemplate.ClearItems();
            if ((Template != null) && (Template.Objects.Count > 0))
            {
                // The context menu's delete-all item is enabled only when the template has
                // objects.
                deleteAllItem.Enabled = true;
                foreach (CPTemplateObject o in Template.Objects)
                {
                    GridEXRow newRow = gridTemplate.AddItem();
                    UpdateGridItem(newRow, o);
                }
            }
            else
            {
                deleteAllItem.Enabled = false;
            }
        }
        
        /// <summary>
        /// Stores the object itself in the Tag cell, which is how every other handler gets from a
        /// row back to its object, and sets the Type text for each object kind. Points and medians
        /// have no display name, so their Name cell shows their values instead; a median slope of
        /// 0.05 is shown as 5.
        /// </summary>
        private void UpdateGridItem(GridEXRow newRow, CPTemplateObject obj)
        {
            newRow.BeginEdit();
            newRow.Cells["Tag"].Value = obj;
            switch (obj.TemplateObjectType)
            {
                case TemplateObject.Embankment:
                    newRow.Cells["Type"].Value = DlgTemplatenameStrings.Embankment;
                    break;
                case TemplateObject.Element:
                    newRow.Cells["Type"].Value = DlgTemplatenameStrings.Element;
                    break;
                case TemplateObject.Generic:
                    newRow.Cells["Type"].Value = DlgTemplatenameStrings.Generic; 
                    break;
                case TemplateObject.Median:
                    newRow.Cells["Type"].Value = DlgTemplatenameStrings.Median;
                    break;
                case TemplateObject.Pavement:
                    newRow.Cells["Type"].Value = DlgTemplatenameStrings.Pavement; 
                    break;
                case TemplateObject.Platform:
                    newRow.Cells["Type"].Value = DlgTemplatenameStrings.Platform;
                    break;
                case TemplateObject.Point:
                    newRow.Cells["Type"].Value = DlgTemplatenameStrings.Point;
                    break;
                case TemplateObject.Shoulder:
                    newRow.Cells["Type"].Value = DlgTemplatenameStrings.Shoulder; 
                    break;
                case TemplateObject.Template:
                    newRow.Cells["Type"].Value = DlgTemplatenameStrings.Template;
                    break;
            }
            // Points show DX, DY and their number, and medians show slope times 100 and their
            // number. The switch has no default, so a kind it does not list leaves Type unset.
            if ((obj.TemplateObjectType == TemplateObject.Point) ||
                (obj.TemplateObjectType == TemplateObject.Median))
            {
                if (obj.TemplateObjectType == TemplateObject.Point)
                {
                    CPTemplatePoint po = obj as CPTemplatePoint;
                    newRow.Cells["Name"].Value = "DX: " + po.Dx.ToString() + " - DY: " + po.Dy.ToString() + " - " + DlgTemplateStrings.String4 + ": " +
                        po.Number.ToString();
                }
                else if (obj.TemplateObjectType == TemplateObject.Median)
                {
                    CPMedian po = obj as CPMedian;
                    newRow.Cells["Name"].Value = DlgTemplateStrings.String5 + ": " +
                        (po.Slope*100).ToString() + DlgTemplateStrings.String6 + ": " +
                        po.Number.ToString();
                }
            }
            else
            {
                newRow.Cells["Name"].Value = obj.Name;
            }
            newRow.EndEdit();
        }
        /// <summary>
        /// Colours the Type cell with the settings colour for the object's kind and sets tooltips
        /// on both cells. Rows whose Tag is null are left unformatted.
        /// </summary>
        private void grid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            GridEXCell cell = e.Row.Cells["Tag"];
            CPTemplateObject o = (CPTemplateObject)cell.Value;
            if (o != null)
            {
                GridEXFormatStyle formatStyle = new GridEXFormatStyle();
                // A white type colour is shown as black text on a black background instead of on
                // white.
                if (Settings.GetTemplateColor(o.TemplateObjectType) == Color.White)
                {
                    formatStyle.ForeColor = Color.Black;
                    formatStyle.BackColor = Color.Black;
                }
                else
                {
                    // For any other colour, the text colour depends on the colour's ARGB integer:
                    // above 0x888888 the text is black, otherwise it is white.
                    if (Settings.GetTemplateColor(o.TemplateObjectType).ToArgb() > 0x888888)
                        formatStyle.ForeColor = Color.Black;
                    else
                        formatStyle.ForeColor = Color.White;
                    formatStyle.BackColor = Settings.GetTemplateColor(o.TemplateObjectType);
                }
                formatStyle.FontBold = Janus.Windows.GridEX.TriState.False;
                cell = e.Row.Cells["Type"];
                cell.ToolTipText = DlgTemplateStrings.String7 + ": " + Convert.ToString(cell.Value);
                cell.FormatStyle = formatStyle;

                // The Name cell always uses bold black text, whatever the type colour.
                GridEXFormatStyle newFormatStyle = new GridEXFormatStyle();
                newFormatStyle.ForeColor = Color.Black;
                newFormatStyle.FontBold = Janus.Windows.GridEX.TriState.True;
                cell = e.Row.Cells["Name"];
                // For points and medians the tooltip repeats the values shown in the Name cell,
                // again with the median slope scaled to a percentage.
                if ((o.TemplateObjectType == TemplateObject.Median) ||
                    (o.TemplateObjectType == TemplateObject.Point))
                {
                    if (o.TemplateObjectType == TemplateObject.Point)
                    {
                        cell.ToolTipText = "DX: " + Convert.ToString((o as CPTemplatePoint).Dx);
                        cell.ToolTipText += "\nDy: " + Convert.ToString((o as CPTemplatePoint).Dy);
                        cell.ToolTipText += DlgTemplateStrings.String9 + ": " + Convert.ToString((o as CPTemplatePoint).Number);
                    }
                    else if (o.TemplateObjectType == TemplateObject.Median)
                    {
                        cell.ToolTipText = DlgTemplateStrings.String10 + ": " + Convert.ToString((o as CPMedian).Slope*100.0) + "%";
                        cell.ToolTipText += DlgTemplateStrings.String11 + ": " + Convert.ToString((o as CPMedian).Number);
                    }
                }
                else
                {
                    cell.ToolTipText = DlgTemplateStrings.String8 + ": " + Convert.ToString(cell.Value);
                }
                cell.FormatStyle = newFormatStyle;
            }
        }
        private void grid_EditingCell(object sender, EditingCellEventArgs e)
        {
        }
        /// <summary>
        /// The row commands in the context menu need a selection. On every change the view's
        /// vectors are recalculated and the Up and Down buttons are re-evaluated.
        /// </summary>
        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            if (gridTemplate.SelectedItems.Count > 0)
            {
                insertLineItem.Enabled = true;
                deleteLineItem.Enabled = true;
                infoToolItem.Enabled = true;
                GridEXSelectedItem row = gridTemplate.SelectedItems[0];
                GridEXCell cell = row.GetRow().Cells["Tag"];
                CPTemplateObject o = (CPTemplateObject)cell.Value;
                engine.CalculateVectors();
            }
            else
            {
                insertLineItem.Enabled=false;
                deleteLineItem.Enabled=false;
                infoToolItem.Enabled = false;
            }
            EnableUpDownCommands();
        }
        /// <summary>
        /// Continuous rendering while the dialog is idle. Nothing is drawn until DrawTemplate has
        /// created the engine.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if (engine != null) engine.Render();
        }
        /// <summary>
        /// Also renders the view when the form itself is painted.
        /// </summary>
        private void DlgTemplate_Paint(object sender, PaintEventArgs e)
        {
            if (engine != null) engine.Render();
        }
        /// <summary>
        /// Engine callback for a full reload. Symbols are registered with the engine first, and
        /// then the document hands over the drawables that match the engine's filter.
        /// </summary>
        private void engine_LoadDrawables(object o, CPEngineControl.Events.CPLoadDrawablesEventArgs e)
        {
            SendSymbolsToEngine();
            e.Drawables = graphDocRoad.GetDrawableCollection(e.ObjectFilter, false);
        }
        /// <summary>
        /// For each symbol in the document, precomputes its outline vectors and fill triangles at
        /// the document's current scale with the default pattern, then registers both lists with
        /// the engine under the symbol's name. New lists are made for each symbol so each
        /// registration carries only that symbol's geometry.
        /// </summary>
        private void SendSymbolsToEngine()
        {
            List<CPGraphic.Symbol.CPSymbol> symbolList = graphDocRoad.SymbolCollection.GetSymbolList();

            foreach (CPGraphic.Symbol.CPSymbol symbol in symbolList)
            {
                List<List<CPPoint3D>> symbolVectorList = new List<List<CPPoint3D>>();
                List<List<CPPoint3D>> symbolTriangles = new List<List<CPPoint3D>>();

                symbol.GetGraphSymbol().PreCalculateSymbolVectors(graphDocRoad.CurrentScale, symbolVectorList, symbolTriangles, graphDocRoad.PatternCollection.GetDefaultPattern());

                engine.InsertSymbol(symbol.Name, symbolVectorList, symbolTriangles);
            }

        }
        /// <summary>
        /// Per-object engine callback: rebuilds that object's drawables and returns its collection.
        /// A null object leaves the drawables unset.
        /// </summary>
        private void engine_LoadObjectDrawables(object o, CPEngineControl.Events.CPLoadObjectDrawablesEventArgs e)
        {
            if (e.GraphicObject == null)
                return;
            CPGraphObject graphObj = (CPGraphObject)e.GraphicObject;
            graphObj.PopulateDrawableCollection(null, false);
            e.Drawables = graphObj.DrawableCollection;
        }
        /// <summary>
        /// Computes the current template's section and redraws it. The engine is created only once,
        /// and with no template the view is just refreshed. Otherwise the guid layer is emptied,
        /// all other layers are hidden, the template is calculated, its polylines are rebuilt into
        /// the layer, a white vertical axis line is added at x 0, and the view is refitted.
        /// Calculation errors are reported, but drawing goes on when section objects were still
        /// produced.
        /// </summary>
        private void DrawTemplate()
        {
            CPEngineControl.OpenGL.CPOpenGLConfig config;
            if (engine == null)
            {
                // A 1000 by 1000 top-down orthogonal view that shows only layers matching this
                // dialog's guid. Left and right clicks are not handled by the engine.
                config = new CPEngineControl.OpenGL.CPOpenGLConfig(1000, 1000, CPEngineControl.CPPointOfView.Top,
                                                                    CPEngineControl.CPProjectionType.Orthogonal, 1);
                engine = new CPEngineControl.OpenGL.CPOpenGLControl(config, Color.Cyan, Color.Black, Color.Magenta, true, null, true);
                engine.Filter = new SysaNix.CPObjectFilter(SysaNix.ObjectTypeFilter.OnlyLayers, null, guid, false);
                engine.Dock = DockStyle.Fill;
                engine.LoadDrawables += new CPEngineControl.Events.LoadDrawables(engine_LoadDrawables);
                engine.LoadObjectDrawables += new CPEngineControl.Events.LoadObjectDrawables(engine_LoadObjectDrawables);
                engine.OwnerPanel = panelView;
                engine.HandleMouseLeftClick = false;
                engine.HandleMouseRightClick = false;
                engine.BackColor = Color.Black;
                engine.BlipColor = Color.Yellow;
                engine.BlipSize = 10;
                panelView.Controls.Add(engine);
            }
            // With no template the refresh sequence still runs, so the view shows whatever the
            // layer holds; after DeleteDrawing that is nothing.
            if (Template == null)
            {
                engine.ReloadObjects();
                engine.CalculateVectors();
                engine.MaxMin(graphDocRoad.PtTranslation, true);
                engine.FitToScreen();
                engine.Render();
                return;
            }
            // The same guid returns the dialog's single drawing layer, which is emptied so each
            // call starts from a blank view.
            CPGraphic.Layer.CPLayer layerTemplate = graphDocRoad.GetLayerNew(guid, "Template","", Color.White, 0.0);
            layerTemplate.RemoveAllGraphObjects();
            graphDocRoad.LayerCollection.HideAllLayersButOne(layerTemplate);

            // These four bounds are passed by reference to CreateProjectProfile, and the h pair is
            // read afterwards to place the axis line.
            double hMin = double.NegativeInfinity;
            double hMax = double.PositiveInfinity;
            double zMin = double.NegativeInfinity;
            double zMax = double.PositiveInfinity;
            List<double?> merrA = new List<double?>(); merrA.Add(0); merrA.Add(0);
            List<CPTemplateObject> ListSection = new List<CPTemplateObject>();
            CPTemplateObject.CodeError error;
            error = Template.Calculate(merrA, null, null, null, CurveHSense.Right, ref ListSection);
            // Each listed error code shows its own message, and unlisted codes show none.
            // ListSection may still hold objects from a partial calculation, and drawing ends
            // early only when it is null or empty.
            if (error != CPTemplateObject.CodeError.Success)
            {
                switch (error)
                {
                    case CPTemplateObject.CodeError.ConcordanceLeftSide:
                        CPUserMessage.ShowError(DlgPavementStrings.ConcordanceLeft);
                        break;
                    case CPTemplateObject.CodeError.ConcordanceRightSide:
                        CPUserMessage.ShowError(DlgPavementStrings.ConcordanceRight);
                        break;
                    case CPTemplateObject.CodeError.PavementLeftSide:
                        CPUserMessage.ShowError(DlgPavementStrings.PavementLeft);
                        break;
                    case CPTemplateObject.CodeError.PavementRightSide:
                        CPUserMessage.ShowError(DlgPavementStrings.PavementRight);
                        break;
                    case CPTemplateObject.CodeError.ShoulderLeftSide:
                        CPUserMessage.ShowError(DlgPavementStrings.ShoulderLeft);
                        break;
                    case CPTemplateObject.CodeError.ShoulderRightSide:
                        CPUserMessage.ShowError(DlgPavementStrings.ShoulderRight);
                        break;
                    case CPTemplateObject.CodeError.NoSurfaceLayer:
                        CPUserMessage.ShowError(DlgPavementStrings.NoSurface);
                        break;
                }
                if ((ListSection == null) || (ListSection.Count < 1))
                {
                    engine.ReloadObjects();
                    engine.CalculateVectors();
                    engine.MaxMin(graphDocRoad.PtTranslation, true);
                    engine.FitToScreen();
                    engine.Render();
                    return;
                }
            }

            CPGraphic.Style.CPStyle style = graphDocRoad.StyleCollection.GetCurrentStyle(CPGraphic.Style.StyleType.SurfaceType);
            // The layer's parent is detached for the profile call and restored straight
            // afterwards, so the layer keeps its place in the document.
            SysaNix.CPObject savedParent = layerTemplate.Parent;
            layerTemplate.Parent = null;
            List<CPGraphPolyline> secList = graphDocRoad.CreateProjectProfile(layerTemplate, ListSection, 
                                            ref zMax, ref hMax, ref zMin, ref hMin, null);
            layerTemplate.Parent = savedParent;

            // The profile's polylines are added one by one to the template layer.
            foreach (CPGraphPolyline gobj in secList)
            {
                layerTemplate.AddGraphObject(gobj, true);
            }

            // Axis line at x 0 from hMax to hMin. When the two bounds are equal the line would
            // have no length, so they are pushed one unit apart: with both at 5, hMax becomes 4
            // and hMin becomes 6.
            CPGraphPolyline po = CreatePolyline(layerTemplate, style, null, Color.White, 1.0);
            double delta = Math.Abs(hMin - hMax);
            if (delta <= 0.0)
            {
                hMax--;
                hMin++;
            }
            po.Add3DPoint(0, hMax, 0.0);
            po.Add3DPoint(0, hMin, 0.0);
            
            // The same five-step refresh used throughout the dialog: reload objects, recompute
            // vectors, update extents with the document's translation, fit to screen, render.
            engine.ReloadObjects();
            engine.CalculateVectors();
            engine.MaxMin(graphDocRoad.PtTranslation, true);
            engine.FitToScreen();
            engine.Render();
        }
        /// <summary>
        /// Builds an empty polyline on the layer with the given style and attaches obj as its
        /// reference. It sets colour, thickness and two flags on line attribute 0 and writes the
        /// attribute back before returning. Callers add the points.
        /// </summary>
        private CPGraphic.GraphObject.CPGraphPolyline CreatePolyline(CPGraphic.Layer.CPLayer layer, CPGraphic.Style.CPStyle style, SysaNix.CPObject obj,
                                                     Color color, double thickness)
        {
            CPGraphic.GraphObject.CPGraphPolyline po = new CPGraphic.GraphObject.CPGraphPolyline(layer, style, null, PolylineType.Polyline, true);
            po.Reference = obj;
            CPGraphic.Attribute.CPAttributeLine attLine = po.GetLineAttribute(0);
            attLine.Color = color;
            attLine.Thickness = thickness;
            attLine[CPGraphic.Attribute.AttributeLineFlagType.NoDistinctLeftRight] = true;  // memorizar repetidos no espelho
            attLine[CPGraphic.Attribute.AttributeLineFlagType.NoOrganizedInChains] = true;  // não memorizar organizados
            po.SetAttribute(attLine, 0);
            return po;
        }
        /// <summary>
        /// Widens the given bounds to include obj's extents, after asking obj to recompute them.
        /// Object X feeds the X bounds and object Y feeds the Z bounds. For example, X bounds 0 to
        /// 10 with an object spanning X -2 to 4 become -2 to 10.
        /// </summary>
        private void MaxMin(ref double XMin, ref double ZMin, ref double XMax, ref double ZMax, CPTemplateObject obj)
        {
            obj.MaxMin();
            if (obj.Min.Y < ZMin)
                ZMin = obj.Min.Y;
            if (obj.Max.Y > ZMax)
                ZMax = obj.Max.Y;
            if (obj.Min.X < XMin)
                XMin = obj.Min.X;
            if (obj.Max.X > XMax)
                XMax = obj.Max.X;
        }
        /// <summary>
        /// Empties the drawing layer and refreshes the view. It runs before library switches and
        /// clears, and the engine check lets it run before DrawTemplate has created the engine.
        /// </summary>
        private void DeleteDrawing()
        {
            CPGraphic.Layer.CPLayer layerTemplate = graphDocRoad.GetLayerNew(guid, "Template", "", Color.White, 0.0);
            layerTemplate.RemoveAllGraphObjects();
            graphDocRoad.LayerCollection.HideAllLayersButOne(layerTemplate);
            if (engine != null)
            {
                engine.ReloadObjects();
                engine.CalculateVectors();
                engine.MaxMin(graphDocRoad.PtTranslation, true);
                engine.FitToScreen();
                engine.Render();
            }
        }

        /// <summary>
        /// The current library is written to the old Path before Folder and TemplateFileName
        /// change, so pending edits go back to the file they came from. The new path is the
        /// dialog's folder and name plus .tpl, and it is stored in the project settings. The title
        /// changes only when the read succeeds.
        /// </summary>
        private void commandOpen_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Text before the first dot of the current file name, offered as the dialog's default
            // name.
            string s = System.IO.Path.GetFileName(TemplateFileName).Split(new char[] { '.' })[0];

            DlgOpenSaveTemplate dlg = new DlgOpenSaveTemplate(DlgOpenSaveTemplate.Operation.Open, s, "");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                DeleteDrawing();
                WriteTemplateLib();
                
                AppCfg.Instance.AppTemplatePath = dlg.Folder;
                Folder = dlg.Folder;

                TemplateFileName = dlg.Folder + "\\" + dlg.LibraryName + ".tpl";
                AppCfg.Instance.CurrentProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName =
                    TemplateFileName;

                if (ReadTemplateLib())
                    this.Text = DlgTemplateStrings.TemplateLibrary + " - " + TemplateLib.Name.Split(new char[] { '.' })[0].ToUpper();
           }
        }
        /// <summary>
        /// Saves twice: first to the current Path, then to the new Path after the library is
        /// renamed and Folder and TemplateFileName are switched to the dialog's choice. The
        /// settings and the project's library name are updated only when the second write succeeds;
        /// the in-memory names change either way.
        /// </summary>
        private void commandSaveAs_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgOpenSaveTemplate dlg = new DlgOpenSaveTemplate(DlgOpenSaveTemplate.Operation.SaveAs,
                                                              TemplateLib.Name, TemplateLib.Description);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                WriteTemplateLib();
                TemplateFileName = dlg.Folder + "\\" + dlg.LibraryName + ".tpl";
                TemplateLib.Description = dlg.Description;
                TemplateLib.Name = System.IO.Path.GetFileName(TemplateFileName);
                AppCfg.Instance.AppTemplatePath = dlg.Folder;
                Folder = dlg.Folder;
                if (WriteTemplateLib())
                {
                    this.Text = DlgTemplateStrings.TemplateLibrary + " - " + TemplateLib.Name.Split(new char[]{'.'})[0].ToUpper();
                    Settings.TemplateLibraryGuid = TemplateLib.Guid;
                    Settings.TemplateLibraryName = TemplateFileName;
                    AppCfg.Instance.CurrentProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName =
                        TemplateFileName;
                }
            }
        }
        /// <summary>
        /// Saves the current library, then replaces it with an empty in-memory library named after
        /// the chosen file. Nothing is written for the new library here; it reaches disk on close
        /// or on the next open, save-as or new-library command. EmptyControls clears the combo,
        /// grid and drawing.
        /// </summary>
        private void commandNewLibrary_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgOpenSaveTemplate dlg = new DlgOpenSaveTemplate(DlgOpenSaveTemplate.Operation.New, "", "");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                DeleteDrawing();
                WriteTemplateLib();

                AppCfg.Instance.AppTemplatePath = dlg.Folder;
                Folder = dlg.Folder;

                // Create new template library
                TemplateFileName = dlg.Folder + "\\" + dlg.LibraryName + ".tpl";
                TemplateLib = new TortaTix.Roads.Sections.Template.CPTemplateLib(System.IO.Path.GetFileName(TemplateFileName), dlg.Description);
                this.Text = DlgTemplateStrings.TemplateLibrary + " - " + TemplateLib.Name.Split(new char[] { '.' })[0].ToUpper();
                EmptyControls();
                Settings.TemplateLibraryGuid = TemplateLib.Guid;
                Settings.TemplateLibraryName = TemplateFileName;
                AppCfg.Instance.CurrentProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName =
                    TemplateFileName;
            }
        }
        private void commandDeleteLibrary_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
        }
        /// <summary>
        /// Shows the library's name and description. The dialog's result and values are not read
        /// back here.
        /// </summary>
        private void commandTemplateLibraryProperties_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgOpenSaveTemplate dlg = new DlgOpenSaveTemplate(DlgOpenSaveTemplate.Operation.Properties, 
                                            TemplateLib.Name, TemplateLib.Description);
            dlg.ShowDialog();
        }
        /// <summary>
        /// The current template must pass CheckValues first, and its grid order is saved before the
        /// new template replaces it. The name dialog gets a suggested unused name and the existing
        /// names. Because the combo is sorted, the new template is selected by value rather than by
        /// position. A new template has no platform, so navigation and closing stay blocked until
        /// one is added.
        /// </summary>
        private void commandNew_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (Template != null)
            {
                if (!CheckValues())
                    return;
                GetValues();
            }
            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Template, DlgTemplateName.Operation.New, NextName(), "",
                                                      GetExistingNames());
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Template = new CPTemplate();
                // Empties the new template's objects and the description box, and refreshes the
                // grid and drawing.
                ClearValues();
                Template.Name = dlg.TemplateName;
                Template.Description = dlg.Description;
                editDescription.Text = dlg.Description;
                TemplateLib.Templates.Add(Template);
                this.comboName.Items.Clear();
                // The combo is refilled from the library so it lists the added template.
                foreach (CPTemplate p in TemplateLib.Templates)
                {
                    this.comboName.Items.Add(p.Name, p);
                }
                this.comboName.SelectedValue = Template;
                DrawTemplate();
            }
        }
        /// <summary>
        /// After confirmation, every template is removed from the library. The library's piece
        /// lists, such as platforms and embankments, are kept. EmptyControls then resets the combo,
        /// grid and drawing.
        /// </summary>
        private void commandDeleteAll_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (CPUserMessage.ShowQuestion(DlgTemplateStrings.DeleteAllAreYouSure) == DialogResult.Yes)
            {
                TemplateLib.Templates.Clear();
                EmptyControls();
            }
        }
        private void commandDeleteVarious_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
        }
        /// <summary>
        /// Removes the current template after confirmation and refills the combo. If templates
        /// remain, selecting index 0 lets the selection handler load the first one in sorted order.
        /// If none remain, the combo, grid, controls and view are reset here.
        /// </summary>
        private void commandDelete_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (CPUserMessage.ShowQuestion(DlgTemplateStrings.String12) == DialogResult.Yes)
            {
                TemplateLib.Templates.Remove(Template);
                this.comboName.Items.Clear();
                foreach (CPTemplate p in TemplateLib.Templates)
                {
                    this.comboName.Items.Add(p.Name, p);
                }
                if (TemplateLib.Templates.Count > 0)
                {
                    this.comboName.SelectedIndex = 0;
                }
                else
                {
                    this.comboName.SelectedIndex = -1;
                    this.comboName.Text = "";
                    Template = null;
                    RefreshGrid();
                    DisableControls();
                    DeleteDrawing();
                    DrawTemplate();
                }
            }
        }
        /// <summary>
        /// The source template must be valid, and its grid order is saved before copying. The copy
        /// comes from CPTemplate's two-argument constructor with a null second argument. It is then
        /// named and described from the dialog, added to the library and selected by value.
        /// </summary>
        private void commandCopiar_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (!CheckValues())
                return;
            GetValues();
            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Template, DlgTemplateName.Operation.Copy, NextName(), "",
                                                      GetExistingNames());
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Template = new CPTemplate(Template, null);
                Template.Name = dlg.TemplateName;
                Template.Description = dlg.Description;
                this.editDescription.Text = Template.Description;
                TemplateLib.Templates.Add(Template);
                this.comboName.Items.Clear();
                foreach (CPTemplate p in TemplateLib.Templates)
                {
                    this.comboName.Items.Add(p.Name, p);
                }
                this.comboName.SelectedValue = Template;
            }
        }
        /// <summary>
        /// Renames the current template and updates its description. The combo is emptied and
        /// refilled so the sorted list shows the new name.
        /// </summary>
        private void commandEdit_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Template, DlgTemplateName.Operation.Edit, Template.Name,
                                                      Template.Description, GetExistingNames());
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Template.Name = dlg.TemplateName;
                Template.Description = dlg.Description;
                this.editDescription.Text = dlg.Description;
                // The selection handler sets Template from the combo's selection, and clearing
                // that selection can leave it null. The current template is therefore kept in a
                // local so it can be reselected afterwards.
                CPTemplate savedTemplate = Template;  // Para o select funcionar corretamente
                this.comboName.SelectedValue = null;
                this.comboName.Items.Clear();
                foreach (CPTemplate p in TemplateLib.Templates)
                {
                    this.comboName.Items.Add(p.Name, p);
                }
                this.comboName.SelectedValue = savedTemplate;
            }
        }
        /// <summary>
        /// Names of all library templates in library order. They are passed to the name dialog for
        /// the new, copy and edit commands.
        /// </summary>
        private List<string> GetExistingNames()
        {
            List<string> l = new List<string>();
            foreach (CPTemplate p in TemplateLib.Templates)
            {
                l.Add(p.Name);
            }
            return l;
        }

        /// <summary>
        /// The platform, embankment, element and pavement dialogs work on the library's piece lists
        /// as a whole. Afterwards the grid and drawing are rebuilt so edited pieces used by the
        /// current template show their changes. SetValues does nothing while no template is
        /// selected.
        /// </summary>
        private void commandPlataform_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgPlatform dlg = new DlgPlatform(TemplateLib, Settings.TemplatePlatformLine.Color);
            dlg.ShowDialog();
            RefreshGrid();
            SetValues();
        }
        private void commandEmbankment_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgEmbankment dlg = new DlgEmbankment(TemplateLib, Settings.TemplateEmbankmentLine.Color);
            dlg.ShowDialog();
            RefreshGrid();
            SetValues();
        }
        private void commandElement_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgElement dlg = new DlgElement(TemplateLib, Settings.TemplateElementLine.Color);
            dlg.ShowDialog();
            RefreshGrid();
            SetValues();
        }
        private void commandShoulder_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The shoulder dialog gets only the library's shoulder data.
            DlgShoulder dlg = new DlgShoulder(TemplateLib.ShoulderData);
            dlg.ShowDialog();
            RefreshGrid();
            SetValues();
        }
        private void commandPavement_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgPavement dlg = new DlgPavement(TemplateLib, Settings);
            dlg.ShowDialog();
            RefreshGrid();
            SetValues();
        }
        /// <summary>
        /// The navigation commands check the position before validating the current template. The
        /// &amp;&amp; keeps CheckValues and its warning from running when the move is impossible.
        /// The switch itself happens in comboName_SelectedValueChanged.
        /// </summary>
        private void commandFirst_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if ((TemplateLib.Templates.Count > 0) && CheckValues())
                this.comboName.SelectedIndex = 0;
        }
        private void commandPrevious_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if ((this.comboName.SelectedIndex >= 0) && CheckValues())
                this.comboName.SelectedIndex--;
        }
        private void commandNext_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Moves only while the selection is before the last index: with 3 templates, index 1
            // moves to 2 and index 2 stays where it is.
            if ((this.comboName.SelectedIndex < (TemplateLib.Templates.Count - 1)) && CheckValues())
                this.comboName.SelectedIndex++;
        }
        private void commandLast_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if ((TemplateLib.Templates.Count > 0) && CheckValues())
                this.comboName.SelectedIndex = TemplateLib.Templates.Count - 1;
        }
        /// <summary>
        /// Sets the record buttons from the combo position. Index 0 and no selection (-1) both
        /// disable First and Previous. An index at or past Count - 1 disables Last and Next: with 3
        /// templates, index 2 disables them, and with none, -1 is at -1 and disables them too.
        /// Delete, delete-all, copy and edit need a selection.
        /// </summary>
        private void EnableCommandButtons()
        {
            if (this.comboName.SelectedIndex < 1)  // Existe algum registro e está na primeira posição
            {
                commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else  // Ou para todas as outras
            {
                commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
            if ((this.comboName.SelectedIndex >= (TemplateLib.Templates.Count - 1))) // Está na última posição
            {
                commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else  // Para todas as outras posições
            {
                commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
            if (this.comboName.SelectedIndex != -1)
            {
                commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandDeleteAll.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandDeleteVarious.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandDeleteAll.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandDeleteVarious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
        }
        /// <summary>
        /// Reordering works only on exactly one selected row. Row 0 can only move down and the last
        /// row can only move up. In a single-row grid, row 0 takes the first branch, and Down stays
        /// disabled.
        /// </summary>
        private void EnableUpDownCommands()
        {
            if (gridTemplate.SelectedItems.Count > 0)
            {
                if (gridTemplate.SelectedItems.Count == 1)
                    {
                        if (gridTemplate.SelectedItems[0].Position == 0)
                        {
                            buttonDown.Enabled = gridTemplate.GetRows().Length > 1;
                            buttonUp.Enabled = false;
                        }
                        else if (gridTemplate.SelectedItems[0].Position == gridTemplate.GetRows().Length - 1)
                        {
                            buttonDown.Enabled = false;
                            buttonUp.Enabled = true;
                        }
                        else
                        {
                            buttonDown.Enabled = true;
                            buttonUp.Enabled = true;
                        }
                    }
                else
                    {
                        buttonDown.Enabled = false;
                        buttonUp.Enabled = false;
                    }
            }
            else
                {
                    buttonDown.Enabled = false;
                    buttonUp.Enabled = false;
                }
        }
        /// <summary>
        /// Inserts a new object in front of the first selected row, and does nothing without a
        /// selection. GetValues first copies the grid order into Template so the insert index
        /// matches the list.
        /// </summary>
        private void InsertTemplateObject()
        {
            if (gridTemplate.SelectedItems.Count > 0)
            {
                DlgNewTemplateObject dlg = new DlgNewTemplateObject(TemplateLib);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    GetValues();
                    CPTemplateObject o = dlg.Obj;
                    GridEXSelectedItem row = gridTemplate.SelectedItems[0];
                    // Row position equals list index because RefreshGrid builds rows in list
                    // order. Inserting at position 2 moves the object that was at index 2 to index
                    // 3.
                    Template.Objects.Insert(row.Position, o);
                    // Testa se enviou uma mediana ou um ponto, pois existe varredura para localizar pontos adjacentes
                    // Ou uma mediana dupla, pois existe a necessidade de calcular a mediana como um espelho do outro lado
                    if (o.TemplateObjectType == TemplateObject.Median)
                        TemplateLib.Medians.Add(o as CPMedian);
                    else if (o.TemplateObjectType == TemplateObject.Point)
                        TemplateLib.Points.Add(o as CPTemplatePoint);
                    // The grid and the drawing are rebuilt to show the new object.
                    RefreshGrid();
                    DrawTemplate();
                }
            }
        }
        /// <summary>
        /// After confirmation, removes only the first selected row's object, then rebuilds the grid
        /// and redraws.
        /// </summary>
        private void DeleteTemplateObject()
        {
            if ((gridTemplate.SelectedItems.Count > 0) &&
                (CPUserMessage.ShowQuestion(DlgTemplateStrings.DeleteObjectAreYouSure) == DialogResult.Yes))
            {
                GetValues();
                GridEXSelectedItem row = gridTemplate.SelectedItems[0];
                Template.Objects.RemoveAt(row.Position);
                RefreshGrid();
                DrawTemplate();
            }
        }
        /// <summary>
        /// Works like InsertTemplateObject but appends at the end, so it needs no selection.
        /// </summary>
        private void AddTemplateObject()
        {
            DlgNewTemplateObject dlg = new DlgNewTemplateObject(TemplateLib);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                GetValues();
                CPTemplateObject o = dlg.Obj;
                Template.Objects.Add(o);
                // Testa se enviou uma mediana ou um ponto, pois existe varredura para localizar pontos adjacentes
                // Ou uma mediana dupla, pois existe a necessidade de calcular a mediana como um espelho do outro lado
                if (o.TemplateObjectType == TemplateObject.Median)
                        TemplateLib.Medians.Add(o as CPMedian);
                else if (o.TemplateObjectType == TemplateObject.Point)
                        TemplateLib.Points.Add(o as CPTemplatePoint);
                RefreshGrid();
                DrawTemplate();
            }
        }
        /// <summary>
        /// Opens the editor that matches the selected row's object kind. Elements, embankments and
        /// platforms are passed as the object itself with false. Points and medians are edited
        /// through a copy: on OK their fields are copied onto the existing object, so the template
        /// keeps the same instance. Kinds with no branch open nothing, but the grid and drawing are
        /// still refreshed.
        /// </summary>
        private void InfoTemplateObject()
        {
            if (gridTemplate.SelectedItems.Count > 0)
              {
                  GridEXSelectedItem row = gridTemplate.SelectedItems[0];
                  GridEXCell cell = row.GetRow().Cells["Tag"];
                  CPTemplateObject o = (CPTemplateObject)cell.Value;
                  if (o.TemplateObjectType == TemplateObject.Element)
                  {
                      DlgElement dlg = new DlgElement(o as CPTemplateElement, false, Settings.TemplateElementLine.Color);
                      dlg.ShowDialog();
                  }
                  else if (o.TemplateObjectType == TemplateObject.Embankment)
                  {
                      DlgEmbankment dlg = new DlgEmbankment(o as CPEmbankment, false, Settings.TemplateEmbankmentLine.Color);
                      dlg.ShowDialog();
                  }
                  else if (o.TemplateObjectType == TemplateObject.Platform)
                  {
                      DlgPlatform dlg = new DlgPlatform(o as CPPlatform, TemplateLib.Pavements, false, Settings.TemplatePlatformLine.Color);
                      dlg.ShowDialog();
                  }
                  else if ((o.TemplateObjectType == TemplateObject.Point) ||
                           (o.TemplateObjectType == TemplateObject.Median))
                  {
                      DlgNewTemplateObject dlg = new DlgNewTemplateObject(o, false);
                      if (dlg.ShowDialog() == DialogResult.OK)
                      {
                          if (o.TemplateObjectType == TemplateObject.Point)
                          {
                              (o as CPTemplatePoint).Dx = (dlg.Obj as CPTemplatePoint).Dx;
                              (o as CPTemplatePoint).Dy = (dlg.Obj as CPTemplatePoint).Dy;
                              (o as CPTemplatePoint).Number = (dlg.Obj as CPTemplatePoint).Number;
                          }
                          else
                          {
                              (o as CPMedian).Slope = (dlg.Obj as CPMedian).Slope;
                              (o as CPMedian).Number = (dlg.Obj as CPMedian).Number;
                          }
                      }
                }
                GetValues();
                RefreshGrid();
                DrawTemplate();
              }
        }
        /// <summary>
        /// Clears the current template's objects after confirmation. Validation is not run here, so
        /// the template can end up with no platform, which blocks navigation and closing until one
        /// is added.
        /// </summary>
        private void DeleteAllTemplateObject()
        {
            if (CPUserMessage.ShowQuestion(DlgTemplateStrings.DeleteAllObjectsAreYouSure) == DialogResult.Yes)
            {
                Template.Objects.Clear();
                RefreshGrid();
                DeleteDrawing();
                DrawTemplate();
            }
        }

        /// <summary>
        /// Pushes Template into the controls: grid rows, then description text, then the drawing.
        /// It is the inverse of GetValues.
        /// </summary>
        private void SetValues()
        {
            if (Template == null)
                return;
            RefreshGrid();
            editDescription.Text = Template.Description;
            DrawTemplate();
        }
        /// <summary>
        /// Copies the grid back into Template. The object list is replaced by each row's Tag in
        /// display order, then the description is copied. It returns early when there is no
        /// template or no combo selection.
        /// </summary>
        private void GetValues()
        {
            if ((Template == null) || (comboName.SelectedIndex < 0))
                return;
            GridEXRow[] rows = gridTemplate.GetRows();
            Template.Objects.Clear();
            foreach (GridEXRow r in rows)
            {
                Template.Objects.Add(r.Cells["Tag"].Value as CPTemplateObject);
            }
            Template.Description = editDescription.Text;
        }
        /// <summary>
        /// Empties the template's objects and the description box, then refreshes through
        /// SetValues.
        /// </summary>
        private void ClearValues()
        {
            if ((Template != null) || (Template.Objects != null))
                Template.Objects.Clear();
            editDescription.Text = "";
            SetValues();
        }
        /// <summary>
        /// A template is valid only with one or two platforms. Zero platforms shows one warning,
        /// three or more shows another, and both return false. The result blocks navigation,
        /// closing, copying and creating.
        /// </summary>
        private bool CheckValues()
        {
            int platformCount = PlatformCount();
            if (platformCount == 0)
            {
                CPUserMessage.ShowWarning(DlgTemplateStrings.String16);
                return false;
            }
            if (platformCount > 2)
            {
                CPUserMessage.ShowWarning(DlgTemplateStrings.String17);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Counts the current template's objects of platform kind; Template must not be null.
        /// </summary>
        private int PlatformCount()
        {
            int cnt = 0;
            for (int i = 0; i < Template.Objects.Count; i++)
            {
                CPTemplateObject o = Template.Objects[i];
                if (o.TemplateObjectType == TemplateObject.Platform)
                    cnt++;
            }
            return cnt;
        }
        /// <summary>
        /// Suggests the first unused name made of the prefix, a space and a number, starting at 1.
        /// Names are compared case-insensitively, so if templates numbered 1 and 2 exist in any
        /// letter case, the result uses 3. With an empty library, the number-1 name is returned
        /// without a search.
        /// </summary>
        private string NextName()
        {
            int cnt = 1;
            string s = DlgTemplateStrings.String1 + " " + "1";
            if (TemplateLib.Templates.Count > 0)
            {
                do
                {
                    bool found = false;
                    foreach (CPTemplate p in TemplateLib.Templates)
                    {
                        if (p.Name.ToLower().CompareTo(s.ToLower()) == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                        return s;
                }
                while (!(s = DlgTemplateStrings.String1 + " " + (++cnt).ToString()).Equals(""));
            }
            return s;
        }
        /// <summary>
        /// Order matters here. GetValues runs while Template still holds the previous selection and
        /// the grid still shows its rows, so those rows are saved before Template switches and
        /// SetValues refills the grid.
        /// </summary>
        private void comboName_SelectedValueChanged(object sender, EventArgs e)
        {
            GetValues();
            this.Template = comboName.SelectedValue as CPTemplate;
            EnableControls();
            SetValues();
            EnableCommandButtons();
        }
        /// <summary>
        /// Keeps the list closed while the current template fails validation, so the user cannot
        /// pick another template from it.
        /// </summary>
        private void comboName_DroppingDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((Template != null) && (!CheckValues()))
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Used when no template is selected: the description becomes read-only, and the grid and
        /// move buttons are turned off.
        /// </summary>
        private void DisableControls()
        {
            this.editDescription.ReadOnly = true;
            this.gridTemplate.Enabled = false;
            this.buttonDown.Enabled = false;
            this.buttonUp.Enabled = false;
        }
        /// <summary>
        /// Reverses DisableControls, except that the move buttons follow the grid selection instead
        /// of being switched on.
        /// </summary>
        private void EnableControls()
        {
            this.editDescription.ReadOnly = false;
            this.gridTemplate.Enabled = true;
            EnableUpDownCommands();
        }
        /// <summary>
        /// Resets the dialog to having no template. It clears the combo and description, sets
        /// Template to null, empties the grid, disables the controls, clears the drawing layer and
        /// refreshes the view, creating the engine if needed.
        /// </summary>
        private void EmptyControls()
        {
            this.comboName.Items.Clear();
            this.comboName.SelectedIndex = -1;
            this.comboName.Text = "";
            this.editDescription.Text = "";
            Template = null;
            RefreshGrid();
            DisableControls();
            DeleteDrawing();
            DrawTemplate();
        }
        /// <summary>
        /// Replaces TemplateLib with a new default library, then reads the file at Path into it. On
        /// success, the combo is refilled and the first template selected, or the controls are
        /// emptied when there are none, and the library's guid and name go into Settings. A missing
        /// file returns false with the default library in place and the combo unchanged. An
        /// exception is shown to the user and also returns false.
        /// </summary>
        private bool ReadTemplateLib()
        {
            TemplateLib = new CPTemplateLib(GlobalStrings.DefaultTemplateDescription);
            StreamReader stream = null;
            try
            {
                if (File.Exists(Path))
                {
                    stream = new StreamReader(Path);
                    // The binary reader reads from the stream reader's underlying file stream, and
                    // SerializeIn reads the library from it.
                    System.IO.BinaryReader bin = new System.IO.BinaryReader(stream.BaseStream);
                    TemplateLib.SerializeIn(bin);

                    // Put in the combo
                    this.comboName.Items.Clear();
                    foreach (CPTemplate p in TemplateLib.Templates)
                    {
                        this.comboName.Items.Add(p.Name, p);
                    }
                    if (this.comboName.Items.Count > 0)
                    {
                        this.comboName.SelectedIndex = 0;
                    }
                    else
                    {
                        EmptyControls();
                    }
                    stream.Close();
                    Settings.TemplateLibraryGuid = TemplateLib.Guid;
                    Settings.TemplateLibraryName = TemplateLib.Name;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                if (stream != null) stream.Close();
                CPUserMessage.Show(e.Message, MessageType.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the whole library to Path by deleting any existing file and creating it again.
        /// When no file exists yet, AppCfg's template folder (not Folder) is created if it is
        /// missing. Errors are shown and return false, and commandSaveAs_Click uses that result to
        /// decide whether to update the settings.
        /// </summary>
        private bool WriteTemplateLib()
        {
            FileStream fileStream = null;
            try
            {
                if (File.Exists(Path))
                    File.Delete(Path);
                else if (!Directory.Exists(AppCfg.Instance.AppTemplatePath))
                    Directory.CreateDirectory(AppCfg.Instance.AppTemplatePath);
                // CreateNew fails if the file already exists, and the delete above removes it
                // first.
                fileStream = new FileStream(Path, FileMode.CreateNew, FileAccess.Write);
                BinaryWriter bin = new BinaryWriter(fileStream);
                TemplateLib.SerializeOut(bin);
                fileStream.Close();
            }
            catch (Exception e)
            {
                if (fileStream!=null) fileStream.Close();
                CPUserMessage.Show(e.Message, MessageType.Error);
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// The context-menu items call the same row methods as the keyboard shortcuts and the
        /// double-click.
        /// </summary>
        private void insertLineItem_Click(object sender, EventArgs e)
        {
            InsertTemplateObject();
        }
        private void deleteLineItem_Click(object sender, EventArgs e)
        {
            DeleteTemplateObject();
        }
        private void addLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddTemplateObject();
        }
        private void infoToolItem_Click(object sender, EventArgs e)
        {
            InfoTemplateObject();
        }
        private void deleteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteAllTemplateObject();
        }
        /// <summary>
        /// A right-click opens the row context menu at the click point.
        /// </summary>
        private void grid_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenu.Show(gridTemplate, e.Location);
            }
        }
        /// <summary>
        /// A double-click opens the editor for the selected row, like the Info item.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            InfoTemplateObject();
        }
        /// <summary>
        /// Keyboard shortcuts for the row commands: Insert, Delete, the keypad plus key (Keys.Add)
        /// and I. F4 refits the view using the origin rather than the document's translation. The
        /// top-row 1 key replaces the library with the sample data.
        /// </summary>
        private void grid_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Insert:   // Insert
                    InsertTemplateObject();
                    break;
                case Keys.Delete:    // Delete
                    DeleteTemplateObject();
                    break;
                case Keys.Add:     // Add
                    AddTemplateObject();
                    break;
                case Keys.I:     // Info
                    InfoTemplateObject();
                    break;
                case Keys.F4:   // F4
                    if (engine != null)
                    {
                        engine.MaxMin(new CPPoint3D(0, 0, 0), true);
                        engine.FitToScreen();
                    }
                    break;
                case Keys.D1:  //1
                    CreateDummyTemplates();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The same 1 and F4 shortcuts when the form itself receives the key-up.
        /// </summary>
        private void DlgTemplate_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.D1:           // 1 -Create template bslib for testing
                    CreateDummyTemplates();
                    break;
                case Keys.F4:           // F4
                    if (engine != null)
                    {
                        engine.MaxMin(new CPPoint3D(0, 0, 0), true);
                        engine.FitToScreen();
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Swaps the selected object with the one above it directly in Template.Objects, then
        /// rebuilds the grid, reselects the moved row at its new position and redraws. For example,
        /// with row 3 selected, list items 2 and 3 swap and row 2 ends up selected.
        /// EnableUpDownCommands keeps the button off for row 0 and for multiple selections.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            if (gridTemplate.SelectedItems.Count > 0)
            {
                // Index of selected object
                GridEXSelectedItem rowSelected = gridTemplate.SelectedItems[0];
                GridEXCell cell = rowSelected.GetRow().Cells["Tag"];
                CPTemplateObject oSelected = cell.Value as CPTemplateObject;
                int i = rowSelected.Position;

                // Move Selected Object
                int positionUp = i - 1;
                CPTemplateObject oTemp = Template.Objects[positionUp];
                Template.Objects[positionUp] = oSelected;
                Template.Objects[i] = oTemp;

                // Refresh grid
                RefreshGrid();
                // RefreshGrid drops the selection, so it is set again and focus goes back to the
                // grid, where key shortcuts reach grid_KeyUp.
                this.gridTemplate.SelectedItems.Clear();
                this.gridTemplate.SelectedItems.Add(positionUp);
                gridTemplate.Focus();
                DrawTemplate();
            }
        }
        /// <summary>
        /// Mirrors buttonUp_Click using the last selected item and the row below it. The button is
        /// off on the last row.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            if (gridTemplate.SelectedItems.Count > 0)
            {
                // Index of selected object
                GridEXSelectedItem rowSelected = gridTemplate.SelectedItems[gridTemplate.SelectedItems.Count-1];
                GridEXCell cell = rowSelected.GetRow().Cells["Tag"];
                CPTemplateObject oSelected = cell.Value as CPTemplateObject;
                int i = rowSelected.Position;

                // Move Selected Object
                int positionDown = i + 1;
                CPTemplateObject oTemp = Template.Objects[positionDown];
                Template.Objects[positionDown] = oSelected;
                Template.Objects[i] = oTemp;

                // Refresh grid
                RefreshGrid();
                this.gridTemplate.SelectedItems.Clear();
                this.gridTemplate.SelectedItems.Add(positionDown);
                gridTemplate.Focus();
                DrawTemplate();
            }
        }
        /// <summary>
        /// This button is both AcceptButton and CancelButton, so Enter and Escape both lead here.
        /// The result is set to OK, and Close runs DlgTemplate_FormClosing, which can still cancel
        /// the close when validation fails.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Replaces TemplateLib with a sample library named after Settings.TemplateLibraryName. It
        /// holds three embankments, a point, two elements, a five-layer pavement, four platforms, a
        /// median and four templates. Pieces are shared rather than copied, so one embankment or
        /// element instance can appear twice in a template and in several templates. The templates
        /// are added to the combo, and index 0 of the sorted list is selected, which loads that
        /// template.
        /// </summary>
        private void CreateDummyTemplates()
        {
            TemplateLib = new CPTemplateLib(Settings.TemplateLibraryName, GlobalStrings.DefaultTemplateDescription);
            Settings.TemplateLibraryGuid = TemplateLib.Guid;

            // Embankment with both cut and fill sides using banks. Cut numbers run from 100 to 999
            // and fill numbers from 200 to 299.
            CPEmbankment e = new CPEmbankment();
            e.Name = "Talude 1";
            e.IntersectionType = IntersectionType.IntersectsInSlopeOrigin;
            e.Cut = new CPEmbankmentData();
            e.Cut.UseIt = true;
            e.Cut.Dx = 1.0;
            e.Cut.Dy = 2.0;
            e.Cut.MaxHeight = 100;
            e.Cut.InitialNumber = 100;
            e.Cut.LastNumber = 999;
            e.Cut.HasBanks = true;
            e.Cut.BankMax = 3;
            e.Cut.BankLastDx = 2.0;
            e.Cut.BankLastDy = 1.0;
            e.Cut.BankHeight = 10;
            e.Cut.BankWidth = 5;
            e.Cut.BankSlope = 0.03;
            e.Cut.BankMinHeight = 90;
            e.Cut.BankNumber = 101;
            e.Fill = new CPEmbankmentData();
            e.Fill.UseIt = true;
            e.Fill.Dx = 3.0;
            e.Fill.Dy = 4.0;
            e.Fill.MaxHeight = 66;
            e.Fill.InitialNumber = 200;
            e.Fill.LastNumber = 299;
            e.Fill.HasBanks = true;
            e.Fill.BankMax = 5;
            e.Fill.BankLastDx = 4.0;
            e.Fill.BankLastDy = 3.0;
            e.Fill.BankHeight = 7;
            e.Fill.BankWidth = 8;
            e.Fill.BankSlope = 0.1;
            e.Fill.BankMinHeight = 77;
            e.Fill.BankNumber = 201;

            CPEmbankment e2 = new CPEmbankment();
            e2.Name = "Talude 2";
            e2.IntersectionType = IntersectionType.IntersectsInSlopeOrigin;
            e2.Cut = new CPEmbankmentData();
            e2.Cut.UseIt = true;
            e2.Cut.Dx = 8.0;
            e2.Cut.Dy = 9.0;
            e2.Cut.MaxHeight = 100;
            e2.Cut.InitialNumber = 100;
            e2.Cut.LastNumber = 999;
            e2.Cut.HasBanks = false;
            e2.Fill = new CPEmbankmentData();
            e2.Fill.UseIt = true;
            e2.Fill.Dx = 3.0;
            e2.Fill.Dy = 4.0;
            e2.Fill.MaxHeight = 11;
            e2.Fill.InitialNumber = 400;
            e2.Fill.LastNumber = 499;
            e2.Fill.HasBanks = true;
            e2.Fill.BankMax = 2;
            e2.Fill.BankLastDx = 1.0;
            e2.Fill.BankLastDy = 1.5;
            e2.Fill.BankHeight = 10;
            e2.Fill.BankWidth = 2;
            e2.Fill.BankSlope = 0.95;
            e2.Fill.BankMinHeight = 22;
            e2.Fill.BankNumber = 401;

            // Fill-only embankment without banks. It is added to the library's embankment list but
            // to no template.
            CPEmbankment e3 = new CPEmbankment();
            e3.Name = "Sem banquetas";
            e3.IntersectionType = IntersectionType.IntersectsInSlopeOrigin;
            e3.Cut = new CPEmbankmentData();
            e3.Cut.UseIt = false;
            e3.Fill = new CPEmbankmentData();
            e3.Fill.UseIt = true;
            e3.Fill.Dx = 1.0;
            e3.Fill.Dy = 1.0;
            e3.Fill.HasBanks = false;

            // A fill point at DX 1 and DY -2, with number 123.
            CPTemplatePoint po = new CPTemplatePoint();
            po.Use = ObjectUse.Fill;
            po.Dx = 1.0;
            po.Dy = -2.0;
            po.Number = 123;

            CPTemplateElement el = new CPTemplateElement();
            el.Name = "Elemento CUT - Pavement";
            el.Follow = ElementFollow.Pavement;
            el.Use = ObjectUse.Cut;

            // Element deltas are added in pairs with one number per pair, so this element has five
            // pairs and five numbers, 55 to 59.
            el.Deltas.Add(0.0);
            el.Deltas.Add(0.0);
            el.Numbers.Add(55);

            el.Deltas.Add(0.5);
            el.Deltas.Add(0.0);
            el.Numbers.Add(56);

            el.Deltas.Add(0.8);
            el.Deltas.Add(-0.8);
            el.Numbers.Add(57);

            el.Deltas.Add(1.0);
            el.Deltas.Add(0.0);
            el.Numbers.Add(58);

            el.Deltas.Add(1.0);
            el.Deltas.Add(1.2);
            el.Numbers.Add(59);

            CPTemplateElement el2 = new CPTemplateElement();
            el2.Name = "Elemento CUT&FILL - Platform";
            el2.Follow = ElementFollow.Platform;
            el2.Use = ObjectUse.Cut;

            el2.Deltas.Add(0.0);
            el2.Deltas.Add(-1.0);
            el2.Numbers.Add(65);

            el2.Deltas.Add(1.0);
            el2.Deltas.Add(0.0);
            el2.Numbers.Add(66);

            el2.Deltas.Add(1.0);
            el2.Deltas.Add(2.0);
            el2.Numbers.Add(67);

            // One pavement with surface, shoulder, base, sub-base and sub-grade layers. Each layer
            // has unit offsets on all four sides and zero start and end.
            CPPavement pv = new CPPavement();
            pv.Name = "Pavimento rígido";
            CPPavementLayer pl;
            pl = new CPPavementLayer(PavementLayerType.Surface);
            pl.Name = "Surface 1";
            pl.Height = 0.4;
            pl.LeftCutDx = 1.0;
            pl.LeftCutDy = 1.0;
            pl.LeftFillDx = 1.0;
            pl.LeftFillDy = 1.0;
            pl.RightCutDx = 1.0;
            pl.RightCutDy = 1.0;
            pl.RightFillDx = 1.0;
            pl.RightFillDy = 1.0;
            pl.Start = 0.0;
            pl.End = 0.0;
            pv.Layers.Add(pl);
            pl = new CPPavementLayer(PavementLayerType.Shoulder);
            pl.Name = "Shoulder 1";
            pl.Height = 0.3;
            pl.LeftCutDx = 1.0;
            pl.LeftCutDy = 1.0;
            pl.LeftFillDx = 1.0;
            pl.LeftFillDy = 1.0;
            pl.RightCutDx = 1.0;
            pl.RightCutDy = 1.0;
            pl.RightFillDx = 1.0;
            pl.RightFillDy = 1.0;
            pl.Start = 0.0;
            pl.End = 0.0;
            pv.Layers.Add(pl);
            pl = new CPPavementLayer(PavementLayerType.Base);
            pl.Name = "Base 1";
            pl.Height = 0.4;
            pl.LeftCutDx = 1.0;
            pl.LeftCutDy = 1.0;
            pl.LeftFillDx = 1.0;
            pl.LeftFillDy = 1.0;
            pl.RightCutDx = 1.0;
            pl.RightCutDy = 1.0;
            pl.RightFillDx = 1.0;
            pl.RightFillDy = 1.0;
            pl.Start = 0.0;
            pl.End = 0.0;
            pv.Layers.Add(pl);
            pl = new CPPavementLayer(PavementLayerType.SubBase);
            pl.Name = "Sub-base 1";
            pl.Height = 0.4;
            pl.LeftCutDx = 1.0;
            pl.LeftCutDy = 1.0;
            pl.LeftFillDx = 1.0;
            pl.LeftFillDy = 1.0;
            pl.RightCutDx = 1.0;
            pl.RightCutDy = 1.0;
            pl.RightFillDx = 1.0;
            pl.RightFillDy = 1.0;
            pl.Start = 0.0;
            pl.End = 0.0;
            pv.Layers.Add(pl);
            pl = new CPPavementLayer(PavementLayerType.SubGrade);
            pl.Name = "Sub-grade 1";
            pl.Height = 0.4;
            pl.LeftCutDx = 1.0;
            pl.LeftCutDy = 1.0;
            pl.LeftFillDx = 1.0;
            pl.LeftFillDy = 1.0;
            pl.RightCutDx = 1.0;
            pl.RightCutDy = 1.0;
            pl.RightFillDx = 1.0;
            pl.RightFillDy = 1.0;
            pl.Start = 0.0;
            pl.End = 0.0;
            pv.Layers.Add(pl);

            // Platform slopes are fractions, -0.02 here. The platform is linked to the pavement
            // once its shoulders are set.
            CPPlatform pf = new CPPlatform();
            pf.Name = "Plataforma 1";
            pf.WidthCut = 7.0;
            pf.WidthFill = 7.0;
            pf.Slope = -0.02;
            pf.LeftNumber = 1;
            pf.CenterNumber = 2;
            pf.RightNumber = 3;
            pf.PlatformCamber = PlatformCamber.Straight;
            pf.PlatformTurn = PlatformTurn.NoTurn;
            pf.Pavement = null;
            pf.LeftShoulder.UseIt = true;
            pf.LeftShoulder.Width = 3.0;
            pf.LeftShoulder.Slope = ShoulderSlope.FlatDouble;
            pf.LeftShoulder.Number = 4;
            pf.RightShoulder.UseIt = true;
            pf.RightShoulder.Width = 3.0;
            pf.RightShoulder.Slope = ShoulderSlope.FlatDouble;
            pf.RightShoulder.Number = 5;
            pf.Pavement = pv;

            CPPlatform pf2 = new CPPlatform();
            pf2.Name = "Plataforma 2";
            pf2.WidthCut = 3.0;
            pf2.WidthFill = 10.0;
            pf2.Slope = -0.05;
            pf2.LeftNumber = 100;
            pf2.CenterNumber = 200;
            pf2.RightNumber = 300;
            pf2.PlatformCamber = PlatformCamber.None;
            pf2.PlatformTurn = PlatformTurn.Right;
            pf2.Pavement = null;
            pf2.LeftShoulder.UseIt = false;
            pf2.RightShoulder.UseIt = true;
            pf2.RightShoulder.Width = 1.5;
            pf2.RightShoulder.Slope = ShoulderSlope.FlatNormal;
            pf2.RightShoulder.Number = 500;

            CPPlatform pft = new CPPlatform();
            pft.Name = "Esquerda";
            pft.WidthCut = 7.0;
            pft.WidthFill = 7.0;
            pft.Slope = 0.05;
            pft.LeftNumber = 100;
            pft.CenterNumber = 200;
            pft.RightNumber = 300;
            pft.PlatformCamber = PlatformCamber.None;
            pft.PlatformTurn = PlatformTurn.Left;
            pft.Pavement = null;
            pft.LeftShoulder.UseIt = true;
            pft.LeftShoulder.Width = 1.5;
            pft.LeftShoulder.Slope = ShoulderSlope.FlatNormal;
            pft.LeftShoulder.Number = 500;
            pft.RightShoulder.UseIt = false;
            // The left and right platforms sit 12 units either side of the base line, given by the
            // sign of DistanceToBaseLine.
            pft.DistanceToBaseLine = -12.0;
            pft.Pavement = pv;

            CPPlatform pfr = new CPPlatform();
            pfr.Name = "Direita";
            pfr.WidthCut = 7.0;
            pfr.WidthFill = 7.0;
            pfr.Slope = -0.05;
            pfr.LeftNumber = 100;
            pfr.CenterNumber = 200;
            pfr.RightNumber = 300;
            pfr.PlatformCamber = PlatformCamber.None;
            pfr.PlatformTurn = PlatformTurn.Left;
            pfr.Pavement = null;
            pfr.RightShoulder.UseIt = true;
            pfr.RightShoulder.Width = 1.5;
            pfr.RightShoulder.Slope = ShoulderSlope.FlatNormal;
            pfr.RightShoulder.Number = 500;
            pfr.LeftShoulder.UseIt = false;
            pfr.DistanceToBaseLine = 12.0;
            pfr.Pavement = pv;

            // Templates t, t2 and t3 hold one platform each. t4 holds two platforms with the
            // median between them, the most CheckValues allows.
            CPTemplate t = new CPTemplate();
            t.Name = "ST 1";
            t.Objects.Add(e);
            t.Objects.Add(el);
            t.Objects.Add(pf);
            t.Objects.Add(el);
            t.Objects.Add(e);

            CPTemplate t2 = new CPTemplate();
            t2.Name = "ST 2";
            t2.Objects.Add(e2);
            t2.Objects.Add(el2);
            t2.Objects.Add(pf2);
            t2.Objects.Add(el2);
            t2.Objects.Add(po);
            t2.Objects.Add(e2);

            CPTemplate t3 = new CPTemplate();
            t3.Name = "ST 3";
            t3.Objects.Add(e2);
            t3.Objects.Add(el2);
            t3.Objects.Add(pf2);
            t3.Objects.Add(el);
            t3.Objects.Add(po);
            t3.Objects.Add(e);

            CPMedian y = new CPMedian();
            y.Slope = 0.05;
            y.Number = 1000;

            CPTemplate t4 = new CPTemplate();
            t4.Name = "Dupla";
            t4.Description = "Seção tipo à esquerda e direita em Curva\nSP-12 a Sp34 PISTA DUPLA Sentido Norte";
            t4.Objects.Add(e2);
            t4.Objects.Add(el2);
            t4.Objects.Add(pft);
            t4.Objects.Add(y);
            t4.Objects.Add(pfr);
            t4.Objects.Add(el);
            t4.Objects.Add(po);
            t4.Objects.Add(e);

            // The templates and every piece are registered in the library's lists. The combo is
            // sorted, so its order follows the names, not this insertion order.
            TemplateLib.Templates.Add(t4);
            TemplateLib.Templates.Add(t);
            TemplateLib.Templates.Add(t2);
            TemplateLib.Templates.Add(t3);

            TemplateLib.Embankments.Add(e);
            TemplateLib.Embankments.Add(e2);
            TemplateLib.Embankments.Add(e3);
            TemplateLib.Points.Add(po);
            TemplateLib.Elements.Add(el);
            TemplateLib.Elements.Add(el2);
            TemplateLib.Platforms.Add(pf);
            TemplateLib.Platforms.Add(pf2);
            TemplateLib.Platforms.Add(pft);
            TemplateLib.Platforms.Add(pfr);
            TemplateLib.Medians.Add(y);
            TemplateLib.Pavements.Add(pv);

            foreach (CPTemplate p in TemplateLib.Templates)
            {
                this.comboName.Items.Add(p.Name, p);
            }
            comboName.SelectedIndex = 0;
        }

        #region Designer
        private System.ComponentModel.IContainer components;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommandBar commandBar;
        private Janus.Windows.UI.CommandBars.UICommand commandNew1;
        private Janus.Windows.UI.CommandBars.UICommand commandCopiar1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandPlataform1;
        private Janus.Windows.UI.CommandBars.UICommand commandEmbankment1;
        private Janus.Windows.UI.CommandBars.UICommand commandElement1;
        private Janus.Windows.UI.CommandBars.UICommand commandShoulder1;
        private Janus.Windows.UI.CommandBars.UICommand commandPavement1;
        /// <summary>
        /// The commands registered with commandManager carry the Click handlers. The numbered
        /// copies placed on commandBar or in the menus are built with the same key strings.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommand commandNew;
        private Janus.Windows.UI.CommandBars.UICommand commandDelete;
        private Janus.Windows.UI.CommandBars.UICommand commandCopy;
        private Janus.Windows.UI.CommandBars.UICommand commandPlataform;
        private Janus.Windows.UI.CommandBars.UICommand commandEmbankment;
        private Janus.Windows.UI.CommandBars.UICommand commandElement;
        private Janus.Windows.UI.CommandBars.UICommand commandShoulder;
        private Janus.Windows.UI.CommandBars.UICommand commandPavement;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private System.Windows.Forms.ImageList imageList;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        /// <summary>
        /// Unbound grid of the current template's objects. Editing is off and the row headers show
        /// each row's position.
        /// </summary>
        private CPControls.CPGridEX gridTemplate;
        private System.Windows.Forms.ComboBox comboNames;
        /// <summary>
        /// Template selector. Sorted is on, so positions follow names rather than library order,
        /// and code selects templates by value.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboName;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand commandFirst1;
        private Janus.Windows.UI.CommandBars.UICommand commandPrevious1;
        private Janus.Windows.UI.CommandBars.UICommand commandNext1;
        private Janus.Windows.UI.CommandBars.UICommand commandLast1;
        private Janus.Windows.UI.CommandBars.UICommand commandFirst;
        private Janus.Windows.UI.CommandBars.UICommand commandPrevious;
        private Janus.Windows.UI.CommandBars.UICommand commandNext;
        private Janus.Windows.UI.CommandBars.UICommand commandLast;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem insertLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteLineItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem infoToolItem;
        private System.Windows.Forms.ToolStripMenuItem addLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllItem;
        private System.Windows.Forms.Label label2;
        private Janus.Windows.GridEX.EditControls.EditBox editDescription;
        private Janus.Windows.EditControls.UIButton buttonDown;
        private Janus.Windows.EditControls.UIButton buttonUp;
        /// <summary>
        /// Closes the dialog. It serves as both the accept and cancel button.
        /// </summary>
        private Janus.Windows.EditControls.UIButton buttonApply;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteAll;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteVarious;
        private Janus.Windows.UI.CommandBars.UICommand menuDelete;
        private Janus.Windows.UI.CommandBars.UICommand commandDelete2;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteAll1;
        private Janus.Windows.UI.CommandBars.UICommand menuDelete1;
        private Janus.Windows.UI.CommandBars.UICommand commandOpenLibrary;
        private Janus.Windows.UI.CommandBars.UICommand commandSaveAsLibrary;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand menuLibrary;
        private Janus.Windows.UI.CommandBars.UICommand commandOpen2;
        private Janus.Windows.UI.CommandBars.UICommand commandSaveAs2;
        private Janus.Windows.UI.CommandBars.UICommand commandNewLibrary;
        private Janus.Windows.UI.CommandBars.UICommand menuLibrary1;
        private Janus.Windows.UI.CommandBars.UICommand commandNewLibrary1;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteLibrary;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand commandTemplateLibraryProperties1;
        private Janus.Windows.UI.CommandBars.UICommand commandTemplateLibraryProperties;
        private Janus.Windows.UI.CommandBars.UICommand commandEdit;
        private Janus.Windows.UI.CommandBars.UICommand commandEdit1;
        /// <summary>
        /// Hosts the OpenGL control that DrawTemplate creates and docks.
        /// </summary>
        private System.Windows.Forms.Panel panelView;

        /// <summary>
        /// Disposes the designer container and its components. The engine sits in panelView's
        /// controls, which the base form disposes with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: builds the grid, context menu, command bar and command manager, and
        /// wires every event handler used above. The library commands sit in menuLibrary, the
        /// template commands and record buttons on commandBar, and delete and delete-all under
        /// menuDelete. commandDelete, commandDeleteAll, commandDeleteVarious and the four record
        /// commands start disabled until EnableCommandButtons runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTemplate));
            Janus.Windows.GridEX.GridEXLayout gridTemplate_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.buttonDown = new Janus.Windows.EditControls.UIButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.gridTemplate = new CPControls.CPGridEX();
            this.buttonUp = new Janus.Windows.EditControls.UIButton();
            this.comboNames = new System.Windows.Forms.ComboBox();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.infoToolItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboName = new Janus.Windows.EditControls.UIComboBox();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.commandBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.menuLibrary = new Janus.Windows.UI.CommandBars.UICommand("menuLibrary");
            this.commandNewLibrary1 = new Janus.Windows.UI.CommandBars.UICommand("commandNewLibrary");
            this.commandOpen2 = new Janus.Windows.UI.CommandBars.UICommand("commandOpenLibrary");
            this.commandSaveAs2 = new Janus.Windows.UI.CommandBars.UICommand("commandSaveAsLibrary");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandTemplateLibraryProperties1 = new Janus.Windows.UI.CommandBars.UICommand("commandTemplateLibraryProperties");
            this.commandNewLibrary = new Janus.Windows.UI.CommandBars.UICommand("commandNewLibrary");
            this.commandOpenLibrary = new Janus.Windows.UI.CommandBars.UICommand("commandOpenLibrary");
            this.commandSaveAsLibrary = new Janus.Windows.UI.CommandBars.UICommand("commandSaveAsLibrary");
            this.commandDeleteLibrary = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteLibrary");
            this.commandTemplateLibraryProperties = new Janus.Windows.UI.CommandBars.UICommand("commandTemplateLibraryProperties");
            this.commandNew = new Janus.Windows.UI.CommandBars.UICommand("commandNew");
            this.commandCopy = new Janus.Windows.UI.CommandBars.UICommand("commandCopiar");
            this.commandEdit = new Janus.Windows.UI.CommandBars.UICommand("commandEdit");
            this.commandDelete = new Janus.Windows.UI.CommandBars.UICommand("commandDelete");
            this.commandDeleteAll = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteAll");
            this.commandDeleteVarious = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteVarious");
            this.commandPlataform = new Janus.Windows.UI.CommandBars.UICommand("commandPlataform");
            this.commandEmbankment = new Janus.Windows.UI.CommandBars.UICommand("commandEmbankment");
            this.commandElement = new Janus.Windows.UI.CommandBars.UICommand("commandElement");
            this.commandShoulder = new Janus.Windows.UI.CommandBars.UICommand("commandShoulder");
            this.commandPavement = new Janus.Windows.UI.CommandBars.UICommand("commandPavement");
            this.commandFirst = new Janus.Windows.UI.CommandBars.UICommand("commandFirst");
            this.commandPrevious = new Janus.Windows.UI.CommandBars.UICommand("commandPrevious");
            this.commandNext = new Janus.Windows.UI.CommandBars.UICommand("commandNext");
            this.commandLast = new Janus.Windows.UI.CommandBars.UICommand("commandLast");
            this.menuDelete = new Janus.Windows.UI.CommandBars.UICommand("menuDelete");
            this.commandDelete2 = new Janus.Windows.UI.CommandBars.UICommand("commandDelete");
            this.commandDeleteAll1 = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteAll");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.menuLibrary1 = new Janus.Windows.UI.CommandBars.UICommand("menuLibrary");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandNew1 = new Janus.Windows.UI.CommandBars.UICommand("commandNew");
            this.commandCopiar1 = new Janus.Windows.UI.CommandBars.UICommand("commandCopiar");
            this.commandEdit1 = new Janus.Windows.UI.CommandBars.UICommand("commandEdit");
            this.menuDelete1 = new Janus.Windows.UI.CommandBars.UICommand("menuDelete");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandPlataform1 = new Janus.Windows.UI.CommandBars.UICommand("commandPlataform");
            this.commandEmbankment1 = new Janus.Windows.UI.CommandBars.UICommand("commandEmbankment");
            this.commandElement1 = new Janus.Windows.UI.CommandBars.UICommand("commandElement");
            this.commandShoulder1 = new Janus.Windows.UI.CommandBars.UICommand("commandShoulder");
            this.commandPavement1 = new Janus.Windows.UI.CommandBars.UICommand("commandPavement");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandFirst1 = new Janus.Windows.UI.CommandBars.UICommand("commandFirst");
            this.commandPrevious1 = new Janus.Windows.UI.CommandBars.UICommand("commandPrevious");
            this.commandNext1 = new Janus.Windows.UI.CommandBars.UICommand("commandNext");
            this.commandLast1 = new Janus.Windows.UI.CommandBars.UICommand("commandLast");
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.panelView = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridTemplate)).BeginInit();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.ImageList = this.imageList;
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonDown.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "45.png");
            this.imageList.Images.SetKeyName(1, "95.png");
            this.imageList.Images.SetKeyName(2, "element.png");
            this.imageList.Images.SetKeyName(3, "package.png");
            this.imageList.Images.SetKeyName(4, "pavement.png");
            this.imageList.Images.SetKeyName(5, "shoulder.png");
            this.imageList.Images.SetKeyName(6, "slope.png");
            this.imageList.Images.SetKeyName(7, "39.png");
            this.imageList.Images.SetKeyName(8, "first_record16.ico");
            this.imageList.Images.SetKeyName(9, "last_record16.ico");
            this.imageList.Images.SetKeyName(10, "next16.ico");
            this.imageList.Images.SetKeyName(11, "previous16.ico");
            this.imageList.Images.SetKeyName(12, "down16.ico");
            this.imageList.Images.SetKeyName(13, "up16.ico");
            // 
            // gridTemplate
            // 
            this.gridTemplate.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridTemplate.AlternatingColors = true;
            resources.ApplyResources(this.gridTemplate, "gridTemplate");
            this.gridTemplate.AutomaticSort = false;
            this.gridTemplate.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridTemplate.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridTemplate.ConfigName = null;
            resources.ApplyResources(gridTemplate_DesignTimeLayout, "gridTemplate_DesignTimeLayout");
            this.gridTemplate.DesignTimeLayout = gridTemplate_DesignTimeLayout;
            this.gridTemplate.GroupByBoxVisible = false;
            this.gridTemplate.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridTemplate.Name = "gridTemplate";
            this.gridTemplate.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridTemplate.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridTemplate.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridTemplate.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridTemplate.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridTemplate.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.grid_FormattingRow);
            this.gridTemplate.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.grid_EditingCell);
            this.gridTemplate.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            this.gridTemplate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grid_KeyUp);
            this.gridTemplate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseClick);
            this.gridTemplate.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDoubleClick);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.ImageList = this.imageList;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonUp.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // comboNames
            // 
            this.comboNames.FormattingEnabled = true;
            resources.ApplyResources(this.comboNames, "comboNames");
            this.comboNames.Name = "comboNames";
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addLineItem,
            this.insertLineItem,
            this.deleteLineItem,
            this.deleteAllItem,
            this.toolStripSeparator1,
            this.infoToolItem});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // addLineItem
            // 
            this.addLineItem.Name = "addLineItem";
            resources.ApplyResources(this.addLineItem, "addLineItem");
            this.addLineItem.Click += new System.EventHandler(this.addLineToolStripMenuItem_Click);
            // 
            // insertLineItem
            // 
            resources.ApplyResources(this.insertLineItem, "insertLineItem");
            this.insertLineItem.Name = "insertLineItem";
            this.insertLineItem.Click += new System.EventHandler(this.insertLineItem_Click);
            // 
            // deleteLineItem
            // 
            resources.ApplyResources(this.deleteLineItem, "deleteLineItem");
            this.deleteLineItem.Name = "deleteLineItem";
            this.deleteLineItem.Click += new System.EventHandler(this.deleteLineItem_Click);
            // 
            // deleteAllItem
            // 
            resources.ApplyResources(this.deleteAllItem, "deleteAllItem");
            this.deleteAllItem.Name = "deleteAllItem";
            this.deleteAllItem.Click += new System.EventHandler(this.deleteAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // infoToolItem
            // 
            resources.ApplyResources(this.infoToolItem, "infoToolItem");
            this.infoToolItem.Name = "infoToolItem";
            this.infoToolItem.Click += new System.EventHandler(this.infoToolItem_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDescription.Multiline = true;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboName
            // 
            resources.ApplyResources(this.comboName, "comboName");
            this.comboName.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboName.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboName.Name = "comboName";
            this.comboName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboName.Sorted = true;
            this.comboName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboName.SelectedValueChanged += new System.EventHandler(this.comboName_SelectedValueChanged);
            this.comboName.DroppingDown += new System.ComponentModel.CancelEventHandler(this.comboName_DroppingDown);
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.commandBar});
            this.TopRebar1.CommandManager = this.commandManager;
            this.TopRebar1.Controls.Add(this.commandBar);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // commandBar
            // 
            this.commandBar.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.AllowMerge = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.CommandManager = this.commandManager;
            this.commandBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.menuLibrary1,
            this.Separator3,
            this.commandNew1,
            this.commandCopiar1,
            this.commandEdit1,
            this.menuDelete1,
            this.Separator1,
            this.commandPlataform1,
            this.commandEmbankment1,
            this.commandElement1,
            this.commandShoulder1,
            this.commandPavement1,
            this.Separator2,
            this.commandFirst1,
            this.commandPrevious1,
            this.commandNext1,
            this.commandLast1});
            this.commandBar.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            resources.ApplyResources(this.commandBar, "commandBar");
            this.commandBar.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.commandBar.Name = "commandBar";
            this.commandBar.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.commandBar.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.ShowToolTips = Janus.Windows.UI.InheritableBoolean.True;
            this.commandBar.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // commandManager
            // 
            this.commandManager.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandManager, "commandManager");
            this.commandManager.BottomRebar = this.BottomRebar1;
            this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.commandBar});
            this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.menuLibrary,
            this.commandNewLibrary,
            this.commandOpenLibrary,
            this.commandSaveAsLibrary,
            this.commandDeleteLibrary,
            this.commandTemplateLibraryProperties,
            this.commandNew,
            this.commandCopy,
            this.commandEdit,
            this.commandDelete,
            this.commandDeleteAll,
            this.commandDeleteVarious,
            this.commandPlataform,
            this.commandEmbankment,
            this.commandElement,
            this.commandShoulder,
            this.commandPavement,
            this.commandFirst,
            this.commandPrevious,
            this.commandNext,
            this.commandLast,
            this.menuDelete});
            this.commandManager.ContainerControl = this;
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.Id = new System.Guid("803696cc-473a-441d-8f66-aac4d8992734");
            this.commandManager.ImageList = this.imageList;
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // menuLibrary
            // 
            this.menuLibrary.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandNewLibrary1,
            this.commandOpen2,
            this.commandSaveAs2,
            this.Separator4,
            this.commandTemplateLibraryProperties1});
            this.menuLibrary.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.menuLibrary, "menuLibrary");
            this.menuLibrary.Name = "menuLibrary";
            // 
            // commandNewLibrary1
            // 
            resources.ApplyResources(this.commandNewLibrary1, "commandNewLibrary1");
            this.commandNewLibrary1.Name = "commandNewLibrary1";
            // 
            // commandOpen2
            // 
            resources.ApplyResources(this.commandOpen2, "commandOpen2");
            this.commandOpen2.Name = "commandOpen2";
            // 
            // commandSaveAs2
            // 
            resources.ApplyResources(this.commandSaveAs2, "commandSaveAs2");
            this.commandSaveAs2.Name = "commandSaveAs2";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator4, "Separator4");
            this.Separator4.Name = "Separator4";
            // 
            // commandTemplateLibraryProperties1
            // 
            resources.ApplyResources(this.commandTemplateLibraryProperties1, "commandTemplateLibraryProperties1");
            this.commandTemplateLibraryProperties1.Name = "commandTemplateLibraryProperties1";
            // 
            // commandNewLibrary
            // 
            this.commandNewLibrary.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandNewLibrary, "commandNewLibrary");
            this.commandNewLibrary.Name = "commandNewLibrary";
            this.commandNewLibrary.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNewLibrary_Click);
            // 
            // commandOpenLibrary
            // 
            this.commandOpenLibrary.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandOpenLibrary, "commandOpenLibrary");
            this.commandOpenLibrary.Name = "commandOpenLibrary";
            this.commandOpenLibrary.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandOpen_Click);
            // 
            // commandSaveAsLibrary
            // 
            this.commandSaveAsLibrary.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandSaveAsLibrary, "commandSaveAsLibrary");
            this.commandSaveAsLibrary.Name = "commandSaveAsLibrary";
            this.commandSaveAsLibrary.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSaveAs_Click);
            // 
            // commandDeleteLibrary
            // 
            resources.ApplyResources(this.commandDeleteLibrary, "commandDeleteLibrary");
            this.commandDeleteLibrary.Name = "commandDeleteLibrary";
            this.commandDeleteLibrary.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDeleteLibrary_Click);
            // 
            // commandTemplateLibraryProperties
            // 
            resources.ApplyResources(this.commandTemplateLibraryProperties, "commandTemplateLibraryProperties");
            this.commandTemplateLibraryProperties.Name = "commandTemplateLibraryProperties";
            this.commandTemplateLibraryProperties.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandTemplateLibraryProperties_Click);
            // 
            // commandNew
            // 
            this.commandNew.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandNew, "commandNew");
            this.commandNew.Name = "commandNew";
            this.commandNew.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNew_Click);
            // 
            // commandCopy
            // 
            this.commandCopy.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandCopy, "commandCopy");
            this.commandCopy.Name = "commandCopy";
            this.commandCopy.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCopiar_Click);
            // 
            // commandEdit
            // 
            this.commandEdit.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandEdit, "commandEdit");
            this.commandEdit.Name = "commandEdit";
            this.commandEdit.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandEdit_Click);
            // 
            // commandDelete
            // 
            this.commandDelete.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            this.commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.commandDelete.IsEditableControl = Janus.Windows.UI.InheritableBoolean.True;
            resources.ApplyResources(this.commandDelete, "commandDelete");
            this.commandDelete.Name = "commandDelete";
            this.commandDelete.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDelete_Click);
            // 
            // commandDeleteAll
            // 
            this.commandDeleteAll.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandDeleteAll, "commandDeleteAll");
            this.commandDeleteAll.Name = "commandDeleteAll";
            this.commandDeleteAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDeleteAll_Click);
            // 
            // commandDeleteVarious
            // 
            this.commandDeleteVarious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandDeleteVarious, "commandDeleteVarious");
            this.commandDeleteVarious.Name = "commandDeleteVarious";
            this.commandDeleteVarious.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDeleteVarious_Click);
            // 
            // commandPlataform
            // 
            resources.ApplyResources(this.commandPlataform, "commandPlataform");
            this.commandPlataform.Name = "commandPlataform";
            this.commandPlataform.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPlataform_Click);
            // 
            // commandEmbankment
            // 
            resources.ApplyResources(this.commandEmbankment, "commandEmbankment");
            this.commandEmbankment.Name = "commandEmbankment";
            this.commandEmbankment.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandEmbankment_Click);
            // 
            // commandElement
            // 
            resources.ApplyResources(this.commandElement, "commandElement");
            this.commandElement.Name = "commandElement";
            this.commandElement.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandElement_Click);
            // 
            // commandShoulder
            // 
            resources.ApplyResources(this.commandShoulder, "commandShoulder");
            this.commandShoulder.Name = "commandShoulder";
            this.commandShoulder.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandShoulder_Click);
            // 
            // commandPavement
            // 
            resources.ApplyResources(this.commandPavement, "commandPavement");
            this.commandPavement.Name = "commandPavement";
            this.commandPavement.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPavement_Click);
            // 
            // commandFirst
            // 
            this.commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandFirst, "commandFirst");
            this.commandFirst.Name = "commandFirst";
            this.commandFirst.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandFirst_Click);
            // 
            // commandPrevious
            // 
            this.commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandPrevious, "commandPrevious");
            this.commandPrevious.Name = "commandPrevious";
            this.commandPrevious.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPrevious_Click);
            // 
            // commandNext
            // 
            this.commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandNext, "commandNext");
            this.commandNext.Name = "commandNext";
            this.commandNext.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNext_Click);
            // 
            // commandLast
            // 
            this.commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandLast, "commandLast");
            this.commandLast.Name = "commandLast";
            this.commandLast.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandLast_Click);
            // 
            // menuDelete
            // 
            this.menuDelete.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandDelete2,
            this.commandDeleteAll1});
            resources.ApplyResources(this.menuDelete, "menuDelete");
            this.menuDelete.Name = "menuDelete";
            // 
            // commandDelete2
            // 
            resources.ApplyResources(this.commandDelete2, "commandDelete2");
            this.commandDelete2.Name = "commandDelete2";
            // 
            // commandDeleteAll1
            // 
            resources.ApplyResources(this.commandDeleteAll1, "commandDeleteAll1");
            this.commandDeleteAll1.Name = "commandDeleteAll1";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // menuLibrary1
            // 
            resources.ApplyResources(this.menuLibrary1, "menuLibrary1");
            this.menuLibrary1.Name = "menuLibrary1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator3, "Separator3");
            this.Separator3.Name = "Separator3";
            // 
            // commandNew1
            // 
            resources.ApplyResources(this.commandNew1, "commandNew1");
            this.commandNew1.Name = "commandNew1";
            // 
            // commandCopiar1
            // 
            resources.ApplyResources(this.commandCopiar1, "commandCopiar1");
            this.commandCopiar1.Name = "commandCopiar1";
            // 
            // commandEdit1
            // 
            resources.ApplyResources(this.commandEdit1, "commandEdit1");
            this.commandEdit1.Name = "commandEdit1";
            // 
            // menuDelete1
            // 
            this.menuDelete1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            this.menuDelete1.DropDownButtonStyle = Janus.Windows.UI.CommandBars.DropDownButtonStyle.Split;
            resources.ApplyResources(this.menuDelete1, "menuDelete1");
            this.menuDelete1.Name = "menuDelete1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandPlataform1
            // 
            resources.ApplyResources(this.commandPlataform1, "commandPlataform1");
            this.commandPlataform1.Name = "commandPlataform1";
            // 
            // commandEmbankment1
            // 
            resources.ApplyResources(this.commandEmbankment1, "commandEmbankment1");
            this.commandEmbankment1.Name = "commandEmbankment1";
            // 
            // commandElement1
            // 
            resources.ApplyResources(this.commandElement1, "commandElement1");
            this.commandElement1.Name = "commandElement1";
            // 
            // commandShoulder1
            // 
            resources.ApplyResources(this.commandShoulder1, "commandShoulder1");
            this.commandShoulder1.Name = "commandShoulder1";
            // 
            // commandPavement1
            // 
            resources.ApplyResources(this.commandPavement1, "commandPavement1");
            this.commandPavement1.Name = "commandPavement1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // commandFirst1
            // 
            resources.ApplyResources(this.commandFirst1, "commandFirst1");
            this.commandFirst1.Name = "commandFirst1";
            // 
            // commandPrevious1
            // 
            resources.ApplyResources(this.commandPrevious1, "commandPrevious1");
            this.commandPrevious1.Name = "commandPrevious1";
            // 
            // commandNext1
            // 
            resources.ApplyResources(this.commandNext1, "commandNext1");
            this.commandNext1.Name = "commandNext1";
            // 
            // commandLast1
            // 
            resources.ApplyResources(this.commandLast1, "commandLast1");
            this.commandLast1.Name = "commandLast1";
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // panelView
            // 
            resources.ApplyResources(this.panelView, "panelView");
            this.panelView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelView.Name = "panelView";
            // 
            // DlgTemplate
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonApply;
            this.Controls.Add(this.panelView);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.gridTemplate);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.editDescription);
            this.Controls.Add(this.comboName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TopRebar1);
            this.MinimizeBox = false;
            this.Name = "DlgTemplate";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgTemplate_FormClosing);
            this.Load += new System.EventHandler(this.DlgTemplate_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DlgTemplate_Paint);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DlgTemplate_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.gridTemplate)).EndInit();
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
