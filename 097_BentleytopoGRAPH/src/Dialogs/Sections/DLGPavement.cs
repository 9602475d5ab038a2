/*
 * Edits the library's pavement definitions. The combo lists the library's pavements, and the
 * selected one is copied into a separate working copy that the controls and layer grid show and
 * edit. GetValues reads the controls back into that working copy after each validated edit, and
 * DrawPavement shows it on a sample platform in an OpenGL preview. The library object is
 * overwritten only when SaveCurrentPavement copies the working copy back by Guid. That happens
 * when the selection changes, before New or Copy, and on an OK or confirmed close. CheckValues
 * gates navigation, copying and closing, so an invalid form blocks leaving the current pavement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using SysaNix;
using TortaTix.Point;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.Sections;
using CPGraphic.Document;
using CPEngineControl;
using CPGraphic.Document.Settings;
using CPGraphic.Style;
using CPEngineControl.OpenGL;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.Sections;
using Bentley.topoGRAPH.Support;
using CPGraphic.Layer;
using CPGraphic.Symbol;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgPavement : DlgBasic.DlgParent
    {
        #region Atributos

        /// <summary>
        /// Live list of the library's pavements, or null when no library was given. Adding or
        /// removing entries here changes the library at once, unlike edits to the working copy.
        /// </summary>
        private List<CPPavement> Pavements
        {
            get
            {
                if (templateLib == null) return null;

                return templateLib.Pavements;
            }
        }

        /// <summary>
        /// Created on the first DrawPavement call and kept for the dialog's lifetime. The idle
        /// render and F4 paths check it for null because it does not exist before the first draw.
        /// </summary>
        private CPOpenGLControl engine = null;
        /// <summary>
        /// Section document built in Load. It holds the preview layer, the styles, the symbols and
        /// the patterns that the engine callbacks and DrawPavement use.
        /// </summary>
        private CPGraphDoc graphDoc = null;

        /// <summary>
        /// Working copy of the selected pavement, a separate object from the library entry that has
        /// the same Guid. Controls are read into it and SaveCurrentPavement copies it back. Setting
        /// it to null makes the selection handler skip its save step and build a fresh copy.
        /// </summary>
        private CPPavement currentPavement = null;

        /// <summary>
        /// View parameters for the preview platform: natural slope, turn, camber, shoulder use and
        /// slope, superelevations and curve sense. They are edited through DlgInfoViewPavement and
        /// affect only the drawing, never the pavement data.
        /// </summary>
        CPInfoViewPavement infoView = new CPInfoViewPavement();

        private CPTemplateLib templateLib = null;

        /// <summary>
        /// Section settings that supply the per-layer-type colours used for the grid rows and the
        /// drawn layers.
        /// </summary>
        private CPSectionSettings settings = null;

        /// <summary>
        /// While true, GetValues returns at once, so programmatic control changes during Load and
        /// SetValues do not overwrite the working copy.
        /// </summary>
        bool loading = false;

        /// <summary>
        /// Set by New and cleared by the next GetValues that passes its guard. While it is true,
        /// closing without OK asks for confirmation even with no detected change. Answering No then
        /// removes the new pavement from the library.
        /// </summary>
        bool isNewPavement = false;

        #endregion 

        #region Construtores

        /// <summary>
        /// Only stores the library and the settings; combo items, grid columns and the document are
        /// built in Load. The working copy starts null so that the first selection has nothing to
        /// save.
        /// </summary>
        public DlgPavement(CPTemplateLib templateLibrary, CPSectionSettings settings)
        {
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();

            templateLib = templateLibrary;

            currentPavement = null;

            this.settings = settings;
        }

        #endregion

        /// <summary>
        /// Runs with loading set, so that selecting the first pavement fills the controls without
        /// GetValues writing them back. With an empty library the controls are disabled instead.
        /// </summary>
        private void DlgPavement_Load(object sender, EventArgs e)
        {
            loading = true;
            
            Janus.Windows.EditControls.UIComboBoxItem uiItem = null;

            graphDoc = new CPGraphDoc(null, DlgPavementStrings.String1, "", AppCfg.Instance.AppSettings, GraphDocType.Section,
                                      "", 0, true, true);

            CPPavement firstPave = null;
            // Each combo item carries the library pavement object as its value, which is what
            // SelectedValue returns later.
            foreach (CPPavement p in Pavements)
            {
                if (firstPave == null) firstPave = p;

                uiItem = new Janus.Windows.EditControls.UIComboBoxItem(p.Name, p);

                comboName.Items.Add(uiItem);
            }

            // Rendering is driven from the idle loop. The matching removal is in FormClosing and
            // runs only when the close is not cancelled.
            Application.Idle += new EventHandler(Application_Idle);

            // The column keys Type, Name, Height, Start and End must match the cell names written
            // in FillGridLayers.
            gridLayers.SetTextColumn("Type", DlgPavementStrings.String2, 0, 100, true, false);
            gridLayers.SetTextColumn("Name", DlgPavementStrings.String3, 1, 100, true, false);
            gridLayers.SetDimensionColumn("Height", DlgPavementStrings.String4, 2, 65, 2, true, false);
            gridLayers.SetDimensionColumn("Start", DlgPavementStrings.String5, 3, 65, 2, true, false);
            gridLayers.SetDimensionColumn("End", DlgPavementStrings.String6, 4, 65, 2, true, false);

            if (firstPave == null)
            {
                DisableControls();
            }
            else
            {
                // Setting the value raises comboName_SelectedValueChanged, which builds the
                // working copy, fills the controls and draws the first preview.
                comboName.SelectedValue = firstPave;
            }

            loading = false;
        }

        /// <summary>
        /// With OK, the values must validate before the working copy is saved; a failure cancels
        /// the close. Otherwise the user is asked only when the pavement is new or HasChanges finds
        /// a difference. Cancel keeps the dialog open, Yes validates and saves, and No leaves the
        /// library entry untouched. Because edits live only in the working copy, not saving is what
        /// discards them.
        /// </summary>
        private void DlgPavement_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (currentPavement != null)
            {
                if (this.DialogResult != DialogResult.OK)
                {
                    if (isNewPavement || HasChanges())
                    {
                        DialogResult confirmation = CPUserMessage.ShowQuestionCancel(DlgPavementStrings.CancelOption);

                        if (confirmation == DialogResult.Cancel)
                        {
                            e.Cancel = true;

                            return;
                        }
                        else
                        {
                            if (confirmation == DialogResult.Yes)
                            {
                                string text = CheckValues();

                                if (text != "")
                                {
                                    CPUserMessage.ShowError(text);

                                    e.Cancel = true;

                                    return;
                                }

                                GetValues();

                                SaveCurrentPavement();

                            }
                            else
                            {
                                if (isNewPavement)
                                {
                                    // The library entry is the combo's selected value, not the
                                    // working copy, so that object is the one removed.
                                    templateLib.Pavements.Remove(comboName.SelectedValue as CPPavement);
                                }
                            }
                        }
                    }
                }
                else
                {
                    string text = CheckValues();

                    if (text != "")
                    {
                        CPUserMessage.ShowError(text);

                        e.Cancel = true;

                        return;
                    }

                    GetValues();

                    SaveCurrentPavement();
                }
            }

            // A new delegate for the same method and instance compares equal, so this removes the
            // handler added in Load.
            if (!e.Cancel)
            {
                Application.Idle -= new EventHandler(Application_Idle);
            }
        }

        /// <summary>
        /// Rebuilds the grid from the working copy's layers. Each row's Tag cell holds the layer
        /// object itself, and GetValues rebuilds the layer list from those tags in row order. Row
        /// position and list index therefore stay aligned after each refill. Delete All is enabled
        /// only when there is at least one layer.
        /// </summary>
        private void FillGridLayers()
        {
            gridLayers.ClearItems();

            if (currentPavement != null && currentPavement.Layers.Count > 0)
            {
                deleteAllItem.Enabled = true;

                foreach (CPPavementLayer layer in currentPavement.Layers)
                {
                    Janus.Windows.GridEX.GridEXRow gridRow = gridLayers.AddItem();

                    gridRow.BeginEdit();

                    gridRow.Cells["Tag"].Value = layer;
                    gridRow.Cells["Type"].Value = GetLayerTypeString(layer.Type);
                    gridRow.Cells["Name"].Value = layer.Name;
                    gridRow.Cells["Height"].Value = layer.Height;
                    gridRow.Cells["Start"].Value = layer.Start;
                    gridRow.Cells["End"].Value = layer.End;

                    gridRow.EndEdit();
                }
            }
            else
            {
                deleteAllItem.Enabled = false;
            }

        }

        /// <summary>
        /// Maps a layer type to its display text. Any type not listed here gets an empty string.
        /// </summary>
        private string GetLayerTypeString(PavementLayerType type)
        {
            switch (type)
            {
                case PavementLayerType.Surface:
                    return DlgPavementStrings.Surface;

                case PavementLayerType.Base:
                    return DlgPavementStrings.Base;

                case PavementLayerType.SubBase:
                    return DlgPavementStrings.SubBase;

                case PavementLayerType.SubGrade:
                    return DlgPavementStrings.SubGrade;

                case PavementLayerType.Shoulder:
                    return DlgPavementStrings.Shoulder;
            }

            return "";
        }

        /// <summary>
        /// Colours each row by its layer type from the section settings and adds a tooltip to the
        /// Type cell. Rows whose Tag is null keep the default style.
        /// </summary>
        private void grid_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
        {
            Janus.Windows.GridEX.GridEXCell cell = e.Row.Cells["Tag"];

            CPPavementLayer layer = (CPPavementLayer)cell.Value;

            if (layer != null)
            {
                Janus.Windows.GridEX.GridEXFormatStyle style = new Janus.Windows.GridEX.GridEXFormatStyle();

                // White is replaced by black as the row's text colour; any other configured colour
                // is used as it is.
                if (settings.GetPavementColor(layer.Type) == System.Drawing.Color.White)
                    style.ForeColor = System.Drawing.Color.Black;
                else
                    style.ForeColor = settings.GetPavementColor(layer.Type);

                cell = e.Row.Cells["Type"];

                cell.ToolTipText = DlgPavementStrings.String7 + ": " + Convert.ToString(cell.Value);

                e.Row.RowStyle = style;
            }
        }

        /// <summary>
        /// Insert, Delete and Info in the context menu are available only while a row is selected.
        /// The first selected row is the one those actions act on.
        /// </summary>
        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            if (gridLayers.SelectedItems.Count > 0)
            {
                insertLineItem.Enabled = true;
                deleteLineItem.Enabled = true;
                infoToolItem.Enabled = true;

                Janus.Windows.GridEX.GridEXSelectedItem item = gridLayers.SelectedItems[0];

                CPPavementLayer layer = (CPPavementLayer)item.GetRow().Cells["Tag"].Value;

                engine.CalculateVectors();
            }
            else
            {
                insertLineItem.Enabled = false;
                deleteLineItem.Enabled = false;
                infoToolItem.Enabled = false;
            }

        }

        /// <summary>
        /// Renders the preview on every idle pass once the engine exists.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if (engine != null)
            {
                engine.Render();
            }
        }

        private void DlgTemplate_Paint(object sender, PaintEventArgs e)
        {
            if (engine != null)
            {
                engine.Render();
            }
        }

        /// <summary>
        /// Engine callback. It first registers the document's symbols with the engine, then returns
        /// the document's drawables that match the requested filter.
        /// </summary>
        private void engine_LoadDrawables(object o, CPEngineControl.Events.CPLoadDrawablesEventArgs e)
        {
            SendSymbolsToEngine();

            e.Drawables = graphDoc.GetDrawableCollection(e.ObjectFilter, false);
        }

        /// <summary>
        /// For each symbol, computes normal and mirrored vector lists at the document's current
        /// scale with the default pattern. It then registers both lists with the engine under the
        /// symbol's name.
        /// </summary>
        private void SendSymbolsToEngine()
        {
            List<CPSymbol> symbols = graphDoc.SymbolCollection.GetSymbolList();

            foreach (CPSymbol s in symbols)
            {
                List<List<CPPoint3D>> normal = new List<List<CPPoint3D>>();
                List<List<CPPoint3D>> mirrored = new List<List<CPPoint3D>>();

                s.GetGraphSymbol().PreCalculateSymbolVectors(graphDoc.CurrentScale, normal, mirrored, graphDoc.PatternCollection.GetDefaultPattern());

                engine.InsertSymbol(s.Name, normal, mirrored);
            }
        }

        /// <summary>
        /// Engine callback for a single object. A null object leaves the drawables unset; otherwise
        /// the object rebuilds its drawable collection and hands it back.
        /// </summary>
        private void engine_LoadObjectDrawables(object o, CPEngineControl.Events.CPLoadObjectDrawablesEventArgs e)
        {
            if (e.GraphicObject == null)
            {
                return;
            }

            CPGraphObject graphObject = (CPGraphObject)e.GraphicObject;

            graphObject.PopulateDrawableCollection(null, false);

            e.Drawables = graphObject.DrawableCollection;
        }

        /// <summary>
        /// Redraws the preview of the working copy, which must be non-null when this runs. It
        /// empties the preview layer, builds a sample platform from infoView and lets the pavement
        /// compute its points against that platform. The pavement and reference polylines are added
        /// only on success. On an error, one message is shown and the layer stays empty. The engine
        /// is still reloaded and fitted, so the preview goes blank instead of keeping a stale
        /// drawing.
        /// </summary>
        private void DrawPavement()
        {
            // The engine is built once and docked into panelView; later calls only refresh its
            // content.
            if (engine == null)
            {
                CPOpenGLConfig config = new CPOpenGLConfig(1000, 1000, CPPointOfView.Top,
                        CPProjectionType.Orthogonal, 1);

                engine = new CPOpenGLControl(config, System.Drawing.Color.Cyan, System.Drawing.Color.Black,
                                             System.Drawing.Color.Magenta, true);

                // A fresh Guid becomes the filter owner. The same Guid keys the preview layer
                // requested below, which ties the engine's filter to that layer.
                engine.Filter = new CPObjectFilter(ObjectTypeFilter.Section, null, Guid.NewGuid(), false);

                engine.Dock = System.Windows.Forms.DockStyle.Fill;
                engine.LoadDrawables += new CPEngineControl.Events.LoadDrawables(engine_LoadDrawables);
                engine.LoadObjectDrawables += new CPEngineControl.Events.LoadObjectDrawables(engine_LoadObjectDrawables);
                engine.OwnerPanel = panelView;

                engine.HandleMouseLeftClick = false;
                engine.HandleMouseRightClick = false;

                engine.BackColor = System.Drawing.Color.Black;

                engine.BlipColor = System.Drawing.Color.Yellow;
                engine.BlipSize = 10;

                panelView.Controls.Add(engine);
            }

            // The preview layer is looked up by the engine's owner Guid on each draw. Its old
            // objects are removed and every other layer is hidden, so only this drawing shows.
            CPLayer layer = graphDoc.GetLayerNew(engine.Filter.OwnerGuid, "Template", "", System.Drawing.Color.White, 0);

            layer.RemoveAllGraphObjects();

            graphDoc.LayerCollection.HideAllLayersButOne(layer);

            // Sample platform used only for the preview. Cut and fill widths are 7 and each
            // shoulder is 3 wide. Slope, turn, camber, shoulder use and shoulder slope come from
            // infoView.
            CPTemplateObject templateObject = new CPPlatform();

            (templateObject as CPPlatform).WidthCut = (templateObject as CPPlatform).WidthFill = 7;

            (templateObject as CPPlatform).Slope = (double)infoView.NaturalSlope;
            templateObject.Use = ObjectUse.CutAndFill;

            (templateObject as CPPlatform).PlatformTurn = infoView.PlatformTurn;

            (templateObject as CPPlatform).PlatformCamber = infoView.PlatformCamber;

            (templateObject as CPPlatform).LeftShoulder.UseIt = infoView.UseLeftShoulder;
            (templateObject as CPPlatform).LeftShoulder.Width = 3.0;
            (templateObject as CPPlatform).LeftShoulder.Slope = infoView.ShoulderSlope;

            (templateObject as CPPlatform).RightShoulder.UseIt = infoView.UseRightShoulder;
            (templateObject as CPPlatform).RightShoulder.Slope = infoView.ShoulderSlope;
            (templateObject as CPPlatform).RightShoulder.Width = 3.0;


            // These two points are passed by reference because CalculatePoints requires them. Only
            // the returned center is used, as the origin for the reference lines.
            CPPoint2D noUseLeft = new CPPoint2D();
            CPPoint2D noUseRight = new CPPoint2D();

            CPPoint2D center = (templateObject as CPPlatform).CalculatePoints(0, ref noUseLeft, ref noUseRight, infoView.LeftSuperElevation, infoView.RightSuperElevation, null, null, null, templateLib.ShoulderData, infoView.CurveSense, 0);

            // The pavement is fitted to the platform for both cut and fill. The returned code
            // selects one of six side-specific messages, and any other code that is not Success
            // shows nothing.
            CPTemplateObject.CodeError error = currentPavement.CalculatePoints(templateObject as CPPlatform, ObjectUse.Cut, ObjectUse.Fill);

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
            }

            if (error == CPTemplateObject.CodeError.Success)
            {
                CPStyle style = graphDoc.StyleCollection.GetCurrentStyle(StyleType.Section);

                CPGraphPavement graph = new CPGraphPavement(this.currentPavement);

                // Pavement polylines are added first, then the reference lines built from the
                // platform center in the current section style.
                List<CPGraphPolyline> polys = graph.GetGraphObjects(layer, settings, true);

                foreach (CPGraphPolyline poly in polys)
                {
                    layer.AddGraphObject(poly, true);
                }

                polys = graph.CreateReferenceLines(center, layer, style);

                foreach (CPGraphPolyline poly in polys)
                {
                    layer.AddGraphObject(poly, true);
                }
            }

            // Reloading, recalculating vectors, taking extents from the document translation,
            // fitting and rendering run on every call, including after an error.
            engine.ReloadObjects();

            engine.CalculateVectors();

            engine.MaxMin(graphDoc.PtTranslation);

            engine.FitToScreen();
            
            engine.Render();
        }

        /// <summary>
        /// Validates the current pavement before asking for a name, so an invalid pavement cannot
        /// be left behind. The working copy is saved only after the name dialog returns OK. It is
        /// then cleared, so the selection handler skips a second save and builds a fresh copy of
        /// the new, empty pavement already added to the library.
        /// </summary>
        private void commandNew_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            string text;

            if (currentPavement != null)
            {
                text = CheckValues();

                if (text != "")
                {
                    CPUserMessage.ShowError(text);

                    return;
                }
            }

            // The proposed name comes from NextName. The list of existing names is handed to the
            // name dialog.
            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Pavement, DlgTemplateName.Operation.New, NextName(), "", GetExistingNames());

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (currentPavement != null)
                {
                    GetValues();

                    SaveCurrentPavement();
                }

                currentPavement = null;

                CPPavement pavement = new CPPavement();

                pavement.Name = dlg.TemplateName;
                pavement.Description = dlg.Description;

                Pavements.Add(pavement);

                comboName.Items.Add(pavement.Name, pavement);
                comboName.SelectedValue = pavement;

                // Set after the selection change, whose handler runs with the working copy null,
                // so GetValues does not clear the flag there.
                isNewPavement = true;
            }
        }

        /// <summary>
        /// Refuses to delete a library pavement that any platform object in any template references
        /// by identity, and shows a warning instead. After confirmation, the pavement leaves both
        /// the library and the combo, and the working copy is dropped without saving.
        /// </summary>
        private void commandDelete_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            CPPavement pavement = comboName.SelectedValue as CPPavement;

            foreach (CPTemplate template in templateLib.Templates)
            {
                foreach (CPTemplateObject obj in template.Objects)
                {
                    if (obj.TemplateObjectType == TemplateObject.Platform)
                    {
                        if ((obj as CPPlatform).Pavement != null && (obj as CPPlatform).Pavement == pavement)
                        {
                            CPUserMessage.ShowWarning(DlgPavementStrings.String9);

                            return;
                        }
                    }
                }
            }

            if (CPUserMessage.ShowQuestion(DlgPavementStrings.String10) == DialogResult.Yes)
            {
                Pavements.Remove(pavement);

                comboName.Items.Remove(comboName.SelectedItem);

                currentPavement = null;

                // The new selection raises the selection handler. It loads the first remaining
                // pavement or, with none left, disables the controls.
                if (Pavements.Count > 0)
                {
                    comboName.SelectedValue = Pavements[0];
                }
                else
                {
                    comboName.SelectedValue = null;
                }

                isNewPavement = false;
            }
        }

        /// <summary>
        /// Copy takes its data from the saved working copy. The new pavement is given a fresh name
        /// and a new Guid after CopyPavement.
        /// </summary>
        private void commandCopy_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Validation comes first because the working copy is saved and then duplicated, so any
            // unsaved edits are carried into the copy.
            string text = CheckValues();

            if (text != "")
            {
                CPUserMessage.ShowError(text);

                return;
            }

            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Pavement, DlgTemplateName.Operation.Copy, NextName(),
                                                      currentPavement.Description, GetExistingNames());

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (currentPavement != null)
                {
                    GetValues();

                    SaveCurrentPavement();
                }

                CPPavement pavement = new CPPavement();

                CopyPavement(currentPavement, pavement);

                pavement.Guid = Guid.NewGuid();

                pavement.Name = dlg.TemplateName;
                pavement.Description = dlg.Description;

                Pavements.Add(pavement);

                // Dropping the working copy makes the selection handler skip saving and copy the
                // new pavement into a fresh working object.
                currentPavement = null;

                comboName.Items.Add(pavement.Name, pavement);
                comboName.SelectedValue = pavement;
            }
        }

        /// <summary>
        /// Renames the working copy and the combo item text only. The library entry keeps its old
        /// name until the next save, and HasChanges detects the difference by comparing the combo
        /// text with the saved name.
        /// </summary>
        private void commandEdit_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Pavement, DlgTemplateName.Operation.Edit,
                                                      currentPavement.Name, currentPavement.Description,
                                                      GetExistingNames());

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                currentPavement.Name = dlg.TemplateName;
                currentPavement.Description = dlg.Description;

                comboName.SelectedItem.Text = currentPavement.Name;
            }
        }

        /// <summary>
        /// Each navigation command stops at its boundary, validates the current values and then
        /// changes the combo index. The selection handler does the saving and the loading.
        /// </summary>
        private void commandFirst_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (comboName.SelectedIndex <= 0) return;

            string text = CheckValues();

            if (text != "")
            {
                CPUserMessage.ShowError(text);

                return;
            }

            comboName.SelectedIndex = 0;
        }

        private void commandPrevious_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // At index 0 or with no selection there is no earlier pavement, so the command returns
            // without validating.
            if (comboName.SelectedIndex <= 0) return;

            string text = CheckValues();

            if (text != "")
            {
                CPUserMessage.ShowError(text);

                return;
            }

            comboName.SelectedIndex = comboName.SelectedIndex - 1;
        }

        private void commandNext_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // With three pavements at index 2, 2 == 3 - 1 holds, so the command returns without
            // validating.
            if (comboName.SelectedIndex == Pavements.Count - 1) return;

            string text = CheckValues();

            if (text != "")
            {
                CPUserMessage.ShowError(text);

                return;
            }

            comboName.SelectedIndex = comboName.SelectedIndex + 1;
        }

        private void commandLast_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Jumps to index Count - 1. With three pavements, that is index 2.
            if (comboName.SelectedIndex == Pavements.Count - 1) return;

            string text = CheckValues();

            if (text != "")
            {
                CPUserMessage.ShowError(text);

                return;
            }

            comboName.SelectedIndex = Pavements.Count - 1;
        }

        /// <summary>
        /// Sets command availability from the combo index and the pavement count. With three
        /// pavements, index 0 disables First and Previous, and index 2 disables Next and Last. With
        /// no selection (-1), Delete, Copy and Edit are disabled. With an empty library, -1 &gt;=
        /// -1 also disables Next and Last.
        /// </summary>
        private void EnableCommandButtons()
        {
            if (comboName.SelectedIndex < 1)
            {
                commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }

            if (comboName.SelectedIndex >= Pavements.Count - 1)
            {
                commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }

            if (comboName.SelectedIndex != -1)
            {
                commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
        }

        /// <summary>
        /// Names of every library pavement, the current one included, for the name dialog.
        /// </summary>
        private List<string> GetExistingNames()
        {
            List<string> names = new List<string>();

            foreach (CPPavement p in templateLib.Pavements)
            {
                names.Add(p.Name);
            }

            return names;
        }

        /// <summary>
        /// GetValues runs first so that the layer list matches the grid rows. The new layer is then
        /// inserted at the selected row's position, the list is reorganized, and the grid and
        /// preview are rebuilt.
        /// </summary>
        private void InsertLayer()
        {
            if (gridLayers.SelectedItems.Count > 0)
            {
                DlgPavementLayer dlg = new DlgPavementLayer(null);

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GetValues();

                    Janus.Windows.GridEX.GridEXSelectedItem item = gridLayers.SelectedItems[0];

                    currentPavement.Layers.Insert(item.Position, dlg.Layer);

                    currentPavement.OrganizeLayer();

                    FillGridLayers();

                    DrawPavement();
                }
            }
        }

        /// <summary>
        /// After confirmation, syncs the list from the grid so that the selected row's position is
        /// a valid list index. It then removes that entry and refreshes the grid and preview.
        /// </summary>
        private void DeleteLayer()
        {
            if (gridLayers.SelectedItems.Count > 0)
            {
                if (CPUserMessage.ShowQuestion(DlgPavementStrings.String12) == System.Windows.Forms.DialogResult.Yes)
                {
                    GetValues();

                    Janus.Windows.GridEX.GridEXSelectedItem item = gridLayers.SelectedItems[0];

                    currentPavement.Layers.RemoveAt(item.Position);

                    FillGridLayers();

                    DrawPavement();
                }
            }
        }

        /// <summary>
        /// Appends the layer from the dialog after syncing from the grid, then reorganizes, refills
        /// and redraws. Unlike Insert, it needs no selected row.
        /// </summary>
        private void AddLayer()
        {
            DlgPavementLayer dlg = new DlgPavementLayer(null);

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                GetValues();

                currentPavement.Layers.Add(dlg.Layer);

                currentPavement.OrganizeLayer();

                FillGridLayers();

                DrawPavement();
            }
        }

        /// <summary>
        /// Opens the layer dialog on the object held in the selected row's Tag. This method writes
        /// nothing back itself. GetValues rebuilds the list from the row tags, which include that
        /// same object, and the grid and preview are then rebuilt from the result.
        /// </summary>
        private void InfoLayer()
        {
            if (gridLayers.SelectedItems.Count > 0)
            {
                Janus.Windows.GridEX.GridEXSelectedItem item = gridLayers.SelectedItems[0];

                CPPavementLayer layer = (CPPavementLayer)item.GetRow().Cells["Tag"].Value;

                DlgPavementLayer dlg = new DlgPavementLayer(layer);

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GetValues();

                    FillGridLayers();

                    DrawPavement();
                }
            }
        }

        /// <summary>
        /// Clears the list and refills the grid before GetValues runs. In the other order,
        /// GetValues would rebuild the list from the old rows and undo the clear.
        /// </summary>
        private void DeleteAllLayer()
        {
            if (CPUserMessage.ShowQuestion(DlgPavementStrings.String13) == System.Windows.Forms.DialogResult.Yes)
            {
                currentPavement.Layers.Clear();

                FillGridLayers();

                GetValues();

                DrawPavement();
            }
        }

        /// <summary>
        /// Pushes the working copy into the controls and redraws the preview; a null working copy
        /// clears the controls instead. Setting a numeric box's Value does not raise its Leave
        /// handler, so only the radios need the loading guard.
        /// </summary>
        private void SetValues()
        {
            if (currentPavement == null)
            {
                ClearControls();

                return;
            }

            FillGridLayers();

            // The radio handlers must not read the previous pavement's controls into this
            // working copy, so GetValues is held off while the radios change.
            bool wasLoading = loading;
            loading = true;

            if (!currentPavement.IsParallelToPlatform)
            {
                radioParallel.Checked = false;
                radioFormula.Checked = true;
            }
            else
            {
                radioParallel.Checked = true;
                radioFormula.Checked = false;
            }

            loading = wasLoading;

            // FormulaData slots 0, 1 and 2 map to the first platform, second platform and subgrade
            // boxes. GetValues reads them back in the same order.
            SetEditValue(editFormulaPlataform0, currentPavement.FormulaData[0]);
            SetEditValue(editFormulaPlataform1, currentPavement.FormulaData[1]);
            SetEditValue(editFormulaSubgrade, currentPavement.FormulaData[2]);

            checkEPoint.Checked = currentPavement.IsEPointMobile;

            SetEditValue(editLeftCutSlopeConcordance, currentPavement.LeftCutSlope);
            SetEditValue(editLeftCutWidth1Concordance, currentPavement.LeftCutWidth1);
            SetEditValue(editLeftCutWidth2Concordance, currentPavement.LeftCutWidth2);
            SetEditValue(editLeftCutHeightConcordance, currentPavement.LeftCutHeight);

            SetEditValue(editRightCutSlopeConcordance, currentPavement.RightCutSlope);
            SetEditValue(editRightCutWidth1Concordance, currentPavement.RightCutWidth1);
            SetEditValue(editRightCutWidth2Concordance, currentPavement.RightCutWidth2);
            SetEditValue(editRightCutHeightConcordance, currentPavement.RightCutHeight);

            SetEditValue(editLeftFillSlopeConcordance, currentPavement.LeftFillSlope);
            SetEditValue(editLeftFillWidth1Concordance, currentPavement.LeftFillWidth1);
            SetEditValue(editLeftFillWidth2Concordance, currentPavement.LeftFillWidth2);
            SetEditValue(editLeftFillHeightConcordance, currentPavement.LeftFillHeight);

            SetEditValue(editRightFillSlopeConcordance, currentPavement.RightFillSlope);
            SetEditValue(editRightFillWidth1Concordance, currentPavement.RightFillWidth1);
            SetEditValue(editRightFillWidth2Concordance, currentPavement.RightFillWidth2);
            SetEditValue(editRightFillHeightConcordance, currentPavement.RightFillHeight);

            SetEditValue(editLeftDistance, currentPavement.Distance[0]);
            SetEditValue(editRightDistance, currentPavement.Distance[1]);
            SetEditValue(editLeftVegetal, currentPavement.VegetalLayer[0]);
            SetEditValue(editRightVegetal, currentPavement.VegetalLayer[1]);

            // Resets the start/end choice to shoulder for every loaded pavement. If this changes
            // the radio, its handler reads the freshly set controls into the working copy and
            // draws once before the draw below.
            radioShoulder.Checked = true;

            DrawPavement();
        }

        /// <summary>
        /// A null value empties the box; any other value is assigned as it is.
        /// </summary>
        private void SetEditValue(Janus.Windows.GridEX.EditControls.NumericEditBox edit, double? value)
        {
            if (value == null)
            {
                edit.Value = null;
                return;
            }

            edit.Value = value;
        }

        /// <summary>
        /// Reads the controls into the working copy. It does nothing while loading, with no working
        /// copy, or with no combo selection. Each slope gates its two widths and its height, and
        /// each distance gates its vegetal value. When the gating box is empty, the dependent
        /// values are stored as null whatever their boxes show.
        /// </summary>
        private void GetValues()
        {
            if (loading || currentPavement == null || comboName.SelectedIndex < 0) return;

            // Any read that gets past the guard counts as an edit, so the pavement stops being
            // treated as new.
            isNewPavement = false;

            // The layer list is rebuilt from the grid's row tags in row order, which makes the
            // grid the source of layer order.
            Janus.Windows.GridEX.GridEXRow[] rows = gridLayers.GetRows();

            currentPavement.Layers.Clear();

            for (int i = 0; i < rows.Length; i++)
            {
                currentPavement.Layers.Add(rows[i].Cells["Tag"].Value as CPPavementLayer);
            }

            currentPavement.FormulaData[0] = GetEditValue(editFormulaPlataform0);
            currentPavement.FormulaData[1] = GetEditValue(editFormulaPlataform1);
            currentPavement.FormulaData[2] = GetEditValue(editFormulaSubgrade);

            currentPavement.IsParallelToPlatform = radioParallel.Checked;
            currentPavement.IsEPointMobile = checkEPoint.Checked;

            currentPavement.LeftCutSlope = GetEditValue(editLeftCutSlopeConcordance);

            if (currentPavement.LeftCutSlope == null)
            {
                currentPavement.LeftCutWidth1 = null;
                currentPavement.LeftCutWidth2 = null;
                currentPavement.LeftCutHeight = null;
            }
            else
            {
                currentPavement.LeftCutWidth1 = GetEditValue(editLeftCutWidth1Concordance);
                currentPavement.LeftCutWidth2 = GetEditValue(editLeftCutWidth2Concordance);
                currentPavement.LeftCutHeight = GetEditValue(editLeftCutHeightConcordance);
            }

            currentPavement.RightCutSlope = GetEditValue(editRightCutSlopeConcordance);

            if (currentPavement.RightCutSlope == null)
            {
                currentPavement.RightCutWidth1 = null;
                currentPavement.RightCutWidth2 = null;
                currentPavement.RightCutHeight = null;
            }
            else
            {
                currentPavement.RightCutWidth1 = GetEditValue(editRightCutWidth1Concordance);
                currentPavement.RightCutWidth2 = GetEditValue(editRightCutWidth2Concordance);
                currentPavement.RightCutHeight = GetEditValue(editRightCutHeightConcordance);
            }

            currentPavement.LeftFillSlope = GetEditValue(editLeftFillSlopeConcordance);

            if (currentPavement.LeftFillSlope == null)
            {
                currentPavement.LeftFillWidth1 = null;
                currentPavement.LeftFillWidth2 = null;
                currentPavement.LeftFillHeight = null;
            }
            else
            {
                currentPavement.LeftFillWidth1 = GetEditValue(editLeftFillWidth1Concordance);
                currentPavement.LeftFillWidth2 = GetEditValue(editLeftFillWidth2Concordance);
                currentPavement.LeftFillHeight = GetEditValue(editLeftFillHeightConcordance);
            }

            currentPavement.RightFillSlope = GetEditValue(editRightFillSlopeConcordance);

            if (currentPavement.RightFillSlope == null)
            {
                currentPavement.RightFillWidth1 = null;
                currentPavement.RightFillWidth2 = null;
                currentPavement.RightFillHeight = null;
            }
            else
            {
                currentPavement.RightFillWidth1 = GetEditValue(editRightFillWidth1Concordance);
                currentPavement.RightFillWidth2 = GetEditValue(editRightFillWidth2Concordance);
                currentPavement.RightFillHeight = GetEditValue(editRightFillHeightConcordance);
            }

            // For Distance and VegetalLayer, index 0 is the left side and index 1 the right side,
            // here and in SetValues.
            currentPavement.Distance[0] = GetEditValue(editLeftDistance);

            if (currentPavement.Distance[0] == null)
            {
                currentPavement.VegetalLayer[0] = null;
            }
            else
            {
                currentPavement.VegetalLayer[0] = GetEditValue(editLeftVegetal);
            }

            currentPavement.Distance[1] = GetEditValue(editRightDistance);

            if (currentPavement.Distance[1] == null)
            {
                currentPavement.VegetalLayer[1] = null;
            }
            else
            {
                currentPavement.VegetalLayer[1] = GetEditValue(editRightVegetal);
            }

            // StartEndFromShoulder is set true on every read, whichever start/end radio is
            // checked.
            currentPavement.StartEndFromShoulder = true;

        }

        /// <summary>
        /// Returns null for an empty box and the absolute value otherwise. A typed -2.5 is
        /// therefore stored and compared as 2.5.
        /// </summary>
        private double? GetEditValue(Janus.Windows.GridEX.EditControls.NumericEditBox edit)
        {
            if (edit.Value == null)
            {
                return null;
            }

            double v = Convert.ToDouble(edit.Value);

            return Math.Abs(v);
        }

        /// <summary>
        /// Compares the controls with the library entry (the combo's selected value), not with the
        /// working copy, because only the library entry holds what was last saved. All control
        /// values go through GetEditValue, so a sign change alone is not a difference.
        /// </summary>
        private bool HasChanges()
        {
            CPPavement pav = comboName.SelectedValue as CPPavement;

            // A rename through Edit changes the combo text but not the saved name, so it shows up
            // here.
            if (comboName.Text != pav.Name)
            {
                return true;
            }

            Janus.Windows.GridEX.GridEXRow[] rows = gridLayers.GetRows();

            // Layer lists must match first in count and then pairwise, by IsEqual, in row order.
            if (pav.Layers.Count != rows.Length)
            {
                return true;
            }

            for (int i = 0; i < rows.Length; i++)
            {
                if (!pav.Layers[i].IsEqual(rows[i].Cells["Tag"].Value as CPPavementLayer))
                {
                    return true;
                }
            }

            if ((pav.IsParallelToPlatform && radioParallel.Checked == false) ||
                (pav.IsParallelToPlatform == false && radioParallel.Checked == true) ||
                pav.IsEPointMobile != checkEPoint.Checked)
            {
                return true;
            }

            // Formula values count only when Formula is selected. In parallel mode, differences in
            // those boxes are ignored.
            if (radioFormula.Checked)
            {
                if (pav.FormulaData[0] != GetEditValue(editFormulaPlataform0) ||
                    pav.FormulaData[1] != GetEditValue(editFormulaPlataform1) ||
                    pav.FormulaData[2] != GetEditValue(editFormulaSubgrade))
                {
                    return true;
                }

            }

            if (pav.Distance[0] != GetEditValue(editLeftDistance))
            {
                return true;
            }

            // Dependent values are compared only when the saved gating value is non-null, matching
            // how GetValues nulls them otherwise.
            if (pav.Distance[0] != null)
            {
                if (pav.VegetalLayer[0] != GetEditValue(editLeftVegetal))
                {
                    return true;
                }
            }

            if (pav.Distance[1] != GetEditValue(editRightDistance))
            {
                return true;
            }

            if (pav.Distance[1] != null)
            {
                if (pav.VegetalLayer[1] != GetEditValue(editRightVegetal))
                {
                    return true;
                }
            }

            if (pav.LeftCutSlope != GetEditValue(editLeftCutSlopeConcordance))
            {
                return true;
            }

            if (pav.LeftCutSlope != null)
            {
                if (pav.LeftCutWidth1 != GetEditValue(editLeftCutWidth1Concordance) ||
                    pav.LeftCutWidth2 != GetEditValue(editLeftCutWidth2Concordance) ||
                    pav.LeftCutHeight != GetEditValue(editLeftCutHeightConcordance))
                {
                    return true;
                }
            }

            if (pav.RightCutSlope != GetEditValue(editRightCutSlopeConcordance))
            {
                return true;
            }

            if (pav.RightCutSlope != null)
            {
                if (pav.RightCutWidth1 != GetEditValue(editRightCutWidth1Concordance) ||
                    pav.RightCutWidth2 != GetEditValue(editRightCutWidth2Concordance) ||
                    pav.RightCutHeight != GetEditValue(editRightCutHeightConcordance))
                {
                    return true;
                }
            }

            if (pav.LeftFillSlope != GetEditValue(editLeftFillSlopeConcordance))
            {
                return true;
            }

            if (pav.LeftFillSlope != null)
            {
                if (pav.LeftFillWidth1 != GetEditValue(editLeftFillWidth1Concordance) ||
                    pav.LeftFillWidth2 != GetEditValue(editLeftFillWidth2Concordance) ||
                    pav.LeftFillHeight != GetEditValue(editLeftFillHeightConcordance))
                {
                    return true;
                }
            }

            if (pav.RightFillSlope != GetEditValue(editRightFillSlopeConcordance))
            {
                return true;
            }

            if (pav.RightFillSlope != null)
            {
                if (pav.RightFillWidth1 != GetEditValue(editRightFillWidth1Concordance) ||
                    pav.RightFillWidth2 != GetEditValue(editRightFillWidth2Concordance) ||
                    pav.RightFillHeight != GetEditValue(editRightFillHeightConcordance))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resets the working copy to no layers, parallel mode, IsEPointMobile false and every
        /// optional value empty. It then pushes the result to the controls through SetValues.
        /// </summary>
        private void ClearValues()
        {
            currentPavement.Layers.Clear();
            currentPavement.FormulaData[0] = null;
            currentPavement.FormulaData[1] = null;
            currentPavement.FormulaData[2] = null;
            currentPavement.IsParallelToPlatform = true;
            currentPavement.IsEPointMobile = false;

            currentPavement.LeftCutSlope = null;
            currentPavement.LeftCutWidth1 = null;
            currentPavement.LeftCutWidth2 = null;
            currentPavement.LeftCutHeight = null;

            currentPavement.RightCutSlope = null;
            currentPavement.RightCutWidth1 = null;
            currentPavement.RightCutWidth2 = null;
            currentPavement.RightCutHeight = null;

            currentPavement.LeftFillSlope = null;
            currentPavement.LeftFillWidth1 = null;
            currentPavement.LeftFillWidth2 = null;
            currentPavement.LeftFillHeight = null;

            currentPavement.RightFillSlope = null;
            currentPavement.RightFillWidth1 = null;
            currentPavement.RightFillWidth2 = null;
            currentPavement.RightFillHeight = null;

            currentPavement.Distance[0] = null;
            currentPavement.Distance[1] = null;
            currentPavement.VegetalLayer[0] = null;
            currentPavement.VegetalLayer[1] = null;

            SetValues();
        }

        /// <summary>
        /// Validates the controls, not the working copy, and returns the first message found, or an
        /// empty string when every rule holds. The rules run in order: at least one layer row, then
        /// all three formula values in Formula mode. Next, for each side of cut and fill, a slope
        /// requires both widths and the height. Last, a distance requires the matching vegetal
        /// value. Widths or heights without a slope pass, and GetValues then stores them as null.
        /// </summary>
        private string CheckValues()
        {
            Janus.Windows.GridEX.GridEXRow[] rows = gridLayers.GetRows();

            if (rows.Length < 1)
            {
                return DlgPavementStrings.String14;
            }

            if (radioFormula.Checked)
            {
                if (editFormulaPlataform0.Value == null || editFormulaPlataform1.Value == null ||
                    editFormulaSubgrade.Value == null)
                {
                    return DlgPavementStrings.String15;
                }
            }

            if (editLeftCutSlopeConcordance.Value != null)
            {
                if (editLeftCutWidth1Concordance.Value == null || editLeftCutWidth2Concordance.Value == null ||
                    editLeftCutHeightConcordance.Value == null)
                {
                    return DlgPavementLayerStrings.AllLeftCutValuesMustBeInformed;
                }
            }

            if (editRightCutSlopeConcordance.Value != null)
            {
                if (editRightCutWidth1Concordance.Value == null || editRightCutWidth2Concordance.Value == null ||
                    editRightCutHeightConcordance.Value == null)
                {
                    return DlgPavementLayerStrings.AllRightCutValuesMustBeInformed;
                }
            }

            if (editLeftFillSlopeConcordance.Value != null)
            {
                if (editLeftFillWidth1Concordance.Value == null || editLeftFillWidth2Concordance.Value == null ||
                    editLeftFillHeightConcordance.Value == null)
                {
                    return DlgPavementLayerStrings.AllLeftFillValuesMustBeInformed;
                }
            }

            if (editRightFillSlopeConcordance.Value != null)
            {
                if (editRightFillWidth1Concordance.Value == null || editRightFillWidth2Concordance.Value == null ||
                    editRightFillHeightConcordance.Value == null)
                {
                    return DlgPavementLayerStrings.AllRightFillValuesMustBeInformed;
                }
            }

            if (editLeftDistance.Value != null && editLeftVegetal.Value == null)
            {
                return DlgPavementLayerStrings.LeftVegetalMustBeInformed;
            }

            if (editRightDistance.Value != null && editRightVegetal.Value == null)
            {
                return DlgPavementLayerStrings.RightVegetalMustBeInformed;
            }

            return "";
        }

        /// <summary>
        /// Proposes the first free name made of the base string and a counter, comparing names
        /// case-insensitively. With "base 1" and "base 2" present, it tests 1, then 2, and returns
        /// "base 3". With an empty list it returns "base 1" at once.
        /// </summary>
        private string NextName()
        {
            int i = 1;

            string name = DlgPavementStrings.String1 + " 1";

            if (Pavements.Count > 0)
            {
                bool alreadyExists;

                while (true)
                {
                    alreadyExists = false;

                    foreach (CPPavement p in Pavements)
                    {
                        if (p.Name.ToLower().CompareTo(name.ToLower()) == 0)
                        {
                            alreadyExists = true;

                            break;
                        }
                    }

                    if (!alreadyExists)
                    {
                        return name;
                    }

                    name = DlgPavementStrings.String1 + " " + (++i).ToString();                    
                }
            }

            return name;
        }

        /// <summary>
        /// Central switch between pavements. The outgoing working copy is read from the controls
        /// that still show it and saved, and only then is the new selection copied in. These steps
        /// must stay in this order. A null selection only disables the controls.
        /// </summary>
        private void comboName_SelectedValueChanged(object sender, EventArgs e)
        {
            if (comboName.SelectedValue == null)
            {
                DisableControls();

                return;
            }

            if (currentPavement != null)
            {
                GetValues();

                SaveCurrentPavement();
            }

            SetCurrentPavement();

            EnableControls();
            SetValues();

            EnableCommandButtons();
        }

        /// <summary>
        /// Blocks opening the list while the current values are invalid, so switching through the
        /// combo is gated like the navigation commands.
        /// </summary>
        private void comboName_DroppingDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (currentPavement != null)
            {
                string text = CheckValues();

                if (text != "")
                {
                    CPUserMessage.ShowError(text);

                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Enables the formula boxes only in Formula mode. If the form validates, it mirrors the
        /// first platform value into the read-only second box, reads the controls and redraws. An
        /// invalid form leaves the working copy and the preview unchanged.
        /// </summary>
        private void radioParallel_CheckedChanged(object sender, EventArgs e)
        {
            if (radioParallel.Checked)
            {
                editFormulaPlataform0.Enabled = false;
                editFormulaPlataform1.Enabled = false;
                editFormulaSubgrade.Enabled = false;
            }
            else
            {
                editFormulaPlataform0.Enabled = true;
                editFormulaPlataform1.Enabled = true;
                editFormulaSubgrade.Enabled = true;
            }

            if (CheckValues() != "") return;

            editFormulaPlataform1.Value = editFormulaPlataform0.Value;

            GetValues();

            DrawPavement();
        }

        /// <summary>
        /// Keyed on radioParallel like the parallel handler, so either radio's change leaves the
        /// same enabled state and runs the same read and redraw.
        /// </summary>
        private void radioFormula_CheckedChanged(object sender, EventArgs e)
        {
            if (radioParallel.Checked)
            {
                editFormulaPlataform0.Enabled = false;
                editFormulaPlataform1.Enabled = false;
                editFormulaSubgrade.Enabled = false;
            }
            else
            {
                editFormulaPlataform0.Enabled = true;
                editFormulaPlataform1.Enabled = true;
                editFormulaSubgrade.Enabled = true;
            }

            if (CheckValues() != "") return;

            editFormulaPlataform1.Value = editFormulaPlataform0.Value;

            GetValues();

            DrawPavement();
        }

        /// <summary>
        /// Runs on both check and uncheck. It reads the controls and redraws with no validation
        /// step, although GetValues's own guards still apply.
        /// </summary>
        private void radioShoulder_CheckedChanged(object sender, EventArgs e)
        {
            GetValues();

            DrawPavement();
        }

        /// <summary>
        /// Empties every editing control and the grid, and clears the combo selection. If that
        /// changes the selection, the selection handler disables the controls.
        /// </summary>
        private void ClearControls()
        {
            comboName.SelectedValue = null;

            radioParallel.Checked = true;
            editFormulaPlataform0.Value = null;
            editFormulaPlataform1.Value = null;
            editFormulaSubgrade.Value = null;

            checkEPoint.Checked = false;

            editLeftDistance.Value = null;
            editLeftVegetal.Value = null;
            editRightDistance.Value = null;
            editRightVegetal.Value = null;

            editLeftCutSlopeConcordance.Value = null;
            editLeftCutWidth1Concordance.Value = null;
            editLeftCutWidth2Concordance.Value = null;
            editLeftCutHeightConcordance.Value = null;

            editLeftFillSlopeConcordance.Value = null;
            editLeftFillWidth1Concordance.Value = null;
            editLeftFillWidth2Concordance.Value = null;
            editLeftFillHeightConcordance.Value = null;

            editRightCutSlopeConcordance.Value = null;
            editRightCutWidth1Concordance.Value = null;
            editRightCutWidth2Concordance.Value = null;
            editRightCutHeightConcordance.Value = null;

            editRightFillSlopeConcordance.Value = null;
            editRightFillWidth1Concordance.Value = null;
            editRightFillWidth2Concordance.Value = null;
            editRightFillHeightConcordance.Value = null;

            gridLayers.ClearItems();
        }

        /// <summary>
        /// Disables every editing control, including the combo, and refreshes the command states.
        /// It is used when there is no pavement to edit.
        /// </summary>
        private void DisableControls()
        {
            comboName.Enabled = false;

            radioParallel.Enabled = false;
            radioFormula.Enabled = false;
            editFormulaPlataform0.Enabled = false;
            editFormulaPlataform1.Enabled = false;
            editFormulaSubgrade.Enabled = false;

            checkEPoint.Enabled = false;

            editLeftCutSlopeConcordance.Enabled = false;
            editLeftCutWidth1Concordance.Enabled = false;
            editLeftCutWidth2Concordance.Enabled = false;
            editLeftCutHeightConcordance.Enabled = false;

            editLeftFillSlopeConcordance.Enabled = false;
            editLeftFillWidth1Concordance.Enabled = false;
            editLeftFillWidth2Concordance.Enabled = false;
            editLeftFillHeightConcordance.Enabled = false;

            editRightCutSlopeConcordance.Enabled = false;
            editRightCutWidth1Concordance.Enabled = false;
            editRightCutWidth2Concordance.Enabled = false;
            editRightCutHeightConcordance.Enabled = false;

            editRightFillSlopeConcordance.Enabled = false;
            editRightFillWidth1Concordance.Enabled = false;
            editRightFillWidth2Concordance.Enabled = false;
            editRightFillHeightConcordance.Enabled = false;

            buttonCopy.Enabled = false;
            buttonClear.Enabled = false;

            editLeftDistance.Enabled = false;
            editLeftVegetal.Enabled = false;
            editRightDistance.Enabled = false;
            editRightVegetal.Enabled = false;

            gridLayers.Enabled = false;

            radioShoulder.Enabled = false;
            radioBorder.Enabled = false;

            EnableCommandButtons();
        }

        /// <summary>
        /// Enables the editing controls, but keeps the formula boxes disabled unless Formula is
        /// checked. It then refreshes the command states.
        /// </summary>
        private void EnableControls()
        {
            comboName.Enabled = true;

            radioParallel.Enabled = true;
            radioFormula.Enabled = true;

            if (radioFormula.Checked)
            {
                editFormulaPlataform0.Enabled = true;
                editFormulaPlataform1.Enabled = true;
                editFormulaSubgrade.Enabled = true;
            }
            else
            {
                editFormulaPlataform0.Enabled = false;
                editFormulaPlataform1.Enabled = false;
                editFormulaSubgrade.Enabled = false;
            }

            checkEPoint.Enabled = true;

            editLeftCutSlopeConcordance.Enabled = true;
            editLeftCutWidth1Concordance.Enabled = true;
            editLeftCutWidth2Concordance.Enabled = true;
            editLeftCutHeightConcordance.Enabled = true;

            editLeftFillSlopeConcordance.Enabled = true;
            editLeftFillWidth1Concordance.Enabled = true;
            editLeftFillWidth2Concordance.Enabled = true;
            editLeftFillHeightConcordance.Enabled = true;

            editRightCutSlopeConcordance.Enabled = true;
            editRightCutWidth1Concordance.Enabled = true;
            editRightCutWidth2Concordance.Enabled = true;
            editRightCutHeightConcordance.Enabled = true;

            editRightFillSlopeConcordance.Enabled = true;
            editRightFillWidth1Concordance.Enabled = true;
            editRightFillWidth2Concordance.Enabled = true;
            editRightFillHeightConcordance.Enabled = true;

            buttonCopy.Enabled = true;
            buttonClear.Enabled = true;

            editLeftDistance.Enabled = true;
            editLeftVegetal.Enabled = true;
            editRightDistance.Enabled = true;
            editRightVegetal.Enabled = true;

            gridLayers.Enabled = true;

            radioShoulder.Enabled = true;
            radioBorder.Enabled = true;

            EnableCommandButtons();
        }

        /// <summary>
        /// The context-menu items call the same layer actions as the keyboard shortcuts.
        /// </summary>
        private void addLineItem_Click(object sender, EventArgs e)
        {
            AddLayer();
        }

        private void insertLineItem_Click(object sender, EventArgs e)
        {
            InsertLayer();
        }

        private void deleteLineItem_Click(object sender, EventArgs e)
        {
            DeleteLayer();
        }

        private void deleteAllItem_Click(object sender, EventArgs e)
        {
            DeleteAllLayer();
        }

        private void infoToolItem_Click(object sender, EventArgs e)
        {
            InfoLayer();
        }

        /// <summary>
        /// A double click on the grid opens the layer dialog for the selected row.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            InfoLayer();
        }

        private void DlgPavement_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Add:
                    this.AddLayer();

                    break;

                case Keys.Insert:
                    this.InsertLayer();

                    break;

                case Keys.Delete:
                    this.DeleteLayer();

                    break;

                case Keys.I:
                    InfoLayer();

                    break;

                case Keys.F4:
                    if (engine != null)
                    {
                        engine.MaxMin(new CPPoint3D(0, 0, 0));

                        engine.FitToScreen();
                    }

                    break;
            }

        }

        /// <summary>
        /// Copies the cut concordance values to the fill boxes on each side. Only the boxes change;
        /// the working copy takes them up on the next GetValues, such as when a box loses focus.
        /// </summary>
        private void buttonCopy_Click(object sender, EventArgs e)
        {
            editLeftFillSlopeConcordance.Value = editLeftCutSlopeConcordance.Value;
            editLeftFillSlopeConcordance.Value = editLeftCutSlopeConcordance.Value;

            editLeftFillWidth1Concordance.Value = editLeftCutWidth1Concordance.Value;
            editLeftFillWidth2Concordance.Value = editLeftCutWidth2Concordance.Value;
            editLeftFillHeightConcordance.Value = editLeftCutHeightConcordance.Value;

            editRightFillSlopeConcordance.Value = editRightCutSlopeConcordance.Value;
            editRightFillWidth1Concordance.Value = editRightCutWidth1Concordance.Value;
            editRightFillWidth2Concordance.Value = editRightCutWidth2Concordance.Value;
            editRightFillHeightConcordance.Value = editRightCutHeightConcordance.Value;
        }

        /// <summary>
        /// Empties every cut and fill concordance box on both sides. As with Copy, the working copy
        /// changes only on the next read.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            editLeftFillSlopeConcordance.Value = null;
            editLeftCutSlopeConcordance.Value = null;

            editLeftFillSlopeConcordance.Value = null;
            editLeftCutSlopeConcordance.Value = null;

            editLeftFillWidth1Concordance.Value = null;
            editLeftCutWidth1Concordance.Value = null;

            editLeftFillWidth2Concordance.Value = null;
            editLeftCutWidth2Concordance.Value = null;

            editLeftFillHeightConcordance.Value = null;
            editLeftCutHeightConcordance.Value = null;

            editRightFillSlopeConcordance.Value = null;
            editRightCutSlopeConcordance.Value = null;

            editRightFillWidth1Concordance.Value = null;
            editRightCutWidth1Concordance.Value = null;

            editRightFillWidth2Concordance.Value = null;
            editRightCutWidth2Concordance.Value = null;

            editRightFillHeightConcordance.Value = null;
            editRightCutHeightConcordance.Value = null;

        }

        /// <summary>
        /// Shared Leave handler for the formula, concordance, distance and vegetal boxes. With a
        /// valid form, it mirrors the first platform formula value into the read-only second one,
        /// reads all controls into the working copy and redraws. An invalid form leaves both the
        /// working copy and the preview untouched.
        /// </summary>
        private void editLeftCutSlopeConcordance_Leave(object sender, EventArgs e)
        {
            if (CheckValues() != "") return;

            editFormulaPlataform1.Value = editFormulaPlataform0.Value;

            GetValues();

            DrawPavement();
        }

        /// <summary>
        /// Copies the working copy onto the library pavement with the same Guid. With no match,
        /// such as after a delete, nothing is written.
        /// </summary>
        private void SaveCurrentPavement()
        {
            if (currentPavement == null) return;

            // procura a antiga e atualiza...

            CPPavement saved = this.Pavements.FirstOrDefault(p => p.Guid == this.currentPavement.Guid);

            if (saved != null)
            {
                this.CopyPavement(currentPavement, saved);
            }
        }

        /// <summary>
        /// Copies the selected library pavement into the working copy, creating a new working
        /// object only when none exists. The caller has already saved the previous contents.
        /// </summary>
        private void SetCurrentPavement()
        {
            CPPavement source = comboName.SelectedValue as CPPavement;

            if (currentPavement == null) this.currentPavement = new CPPavement();

            this.CopyPavement(source, this.currentPavement);
        }

        /// <summary>
        /// Copies every field from source to destination. FormulaData, Distance and VegetalLayer
        /// are assigned by index, so the destination must already have those slots.
        /// </summary>
        private void CopyPavement(CPPavement source, CPPavement destination)
        {
            // Copying the Guid is what lets SaveCurrentPavement find the library entry again. Copy
            // gives the duplicate its own Guid afterwards.
            destination.Guid = source.Guid;
            destination.Name = source.Name;
            destination.Description = source.Description;
            destination.Use = source.Use;
            
            destination.Layers.Clear();

            // Each layer goes through the CPPavementLayer constructor that takes a layer, so the
            // destination list holds new layer objects, not the source's.
            foreach (CPPavementLayer l in source.Layers)
            {
                destination.Layers.Add(new CPPavementLayer(l));
            }

            destination.IsEPointMobile = source.IsEPointMobile;
            destination.IsParallelToPlatform = source.IsParallelToPlatform;

            destination.FormulaData[0] = source.FormulaData[0];
            destination.FormulaData[1] = source.FormulaData[1];
            destination.FormulaData[2] = source.FormulaData[2];

            destination.Distance[0] = source.Distance[0];
            destination.Distance[1] = source.Distance[1];
            destination.VegetalLayer[0] = source.VegetalLayer[0];
            destination.VegetalLayer[1] = source.VegetalLayer[1];

            destination.LeftCutSlope = source.LeftCutSlope;
            destination.LeftCutWidth1 = source.LeftCutWidth1;
            destination.LeftCutWidth2 = source.LeftCutWidth2;
            destination.LeftCutHeight = source.LeftCutHeight;

            destination.LeftFillSlope = source.LeftFillSlope;
            destination.LeftFillWidth1 = source.LeftFillWidth1;
            destination.LeftFillWidth2 = source.LeftFillWidth2;
            destination.LeftFillHeight = source.LeftFillHeight;

            destination.RightCutSlope = source.RightCutSlope;
            destination.RightCutWidth1 = source.RightCutWidth1;
            destination.RightCutWidth2 = source.RightCutWidth2;
            destination.RightCutHeight = source.RightCutHeight;

            destination.RightFillSlope = source.RightFillSlope;
            destination.RightFillWidth1 = source.RightFillWidth1;
            destination.RightFillWidth2 = source.RightFillWidth2;
            destination.RightFillHeight = source.RightFillHeight;

            destination.StartEndFromShoulder = source.StartEndFromShoulder;
        }

        /// <summary>
        /// Edits the preview's view parameters in infoView, then redraws whatever result the dialog
        /// returns.
        /// </summary>
        private void buttonView_Click(object sender, EventArgs e)
        {
            DlgInfoViewPavement dlg = new DlgInfoViewPavement(infoView);

            dlg.ShowDialog();

            DrawPavement();
        }

    }
}
