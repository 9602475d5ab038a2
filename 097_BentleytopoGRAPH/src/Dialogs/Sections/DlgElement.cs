/*
 * Windows Forms dialog for browsing and editing template elements, with an OpenGL preview of the
 * current element. Each element is stored as a flat list of x/y offset pairs plus one integer per
 * point. The dialog runs in one of two modes. In library mode, a name combo, a command bar and
 * navigation buttons pick, create, copy, rename and delete elements. In single-element mode, one
 * element is passed in and the library commands stay disabled. The grid is the working copy:
 * GetValues writes its rows back into currentElement, while SetValues and RefreshGrid rebuild the
 * grid and the drawing from it. Element switches and point inserts or deletes run GetValues before
 * the element is replaced or the grid rebuilt, and CheckValues gates navigation, copying and
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MicroStation.WinForms;
using CPEngineControl;
using CPEngineControl.Events;
using CPEngineControl.OpenGL;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.Sections;
using CPGraphic.Layer;
using CPGraphic.Style;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.Roads.Sections.Template;
using SysaNix;
using Janus.Windows.GridEX;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    /// Edits one CPTemplateElement at a time. Values shown in the combos and grid are copied into
    /// the element only by GetValues and grid_CellEdited.
    /// </summary>
    public class DlgElement : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
    #region VARIABLES
    {
        #region DECLARATIONS

        #region OPENGL
        /// <summary>
        /// Preview control, created lazily by the first DrawElement call and then reused for every
        /// later redraw.
        /// </summary>
        private CPOpenGLControl engine;
        #endregion

        #region LIBRARY
        /// <summary>
        /// Library whose Elements list is browsed and edited; stays null when the dialog is built
        /// from a single element.
        /// </summary>
        private CPTemplateLib templateLib = null;
        /// <summary>
        /// Element currently shown. Switching elements, creating or deleting replaces this
        /// reference, so pending grid edits must be saved with GetValues before it changes.
        /// </summary>
        private CPTemplateElement currentElement;
        #endregion

        /// <summary>
        /// Scratch graphic document created on Load; it holds only the preview layer, styles and
        /// symbols for the OpenGL view.
        /// </summary>
        private CPGraphDoc graphDoc = null;
        /// <summary>
        /// Generated once per Load; it ties the preview layer to the engine's object filter, so
        /// both must use the same value.
        /// </summary>
        private Guid guid;
        private Color objectColor;
        /// <summary>
        /// True only while DlgElement_Load fills the controls; GetValues returns early meanwhile so
        /// selection events raised during setup do not overwrite element data.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Set after New creates an element. Cleared by any GetValues save, so the closing logic
        /// knows whether an unsaved new element must be removed again.
        /// </summary>
        private bool isNewElement;
        #endregion
        #endregion
        #region PROPERTIES
        #region DataBinder
        /// <summary>
        /// Null-safe access to the library list: returns null in single-element mode, which
        /// EnableCommandButtons uses to disable all library commands.
        /// </summary>
        private List<CPTemplateElement> Elements
        {
            get
            {
                if (templateLib == null)
                {
                    return null;
                }
                else
                {
                    return templateLib.Elements;
                }
            }
        }
        #endregion
        #endregion
        #region DESIGN
        #region CONSTRUCTORS
        /// <summary>
        /// Library mode: the name combo is filled with every element of the library on Load.
        /// </summary>
        public DlgElement(CPTemplateLib templateLibrary, Color color)
        {
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();

            templateLib = templateLibrary;
            objectColor = color;
        }

        /// <summary>
        /// Single-element mode: templateLib stays null, so Elements is null and only this element
        /// appears in the name combo.
        /// </summary>
        public DlgElement(CPTemplateElement element, bool allowEdit, Color color)
        {
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();

            currentElement = element;
            objectColor = color;

            Cursor.Current = Cursors.Arrow;
        }
        #endregion
        #endregion
        #region EVENT HANDLING
        /// <summary>
        /// Builds the document, fills the combos and grid columns, hooks idle rendering and selects
        /// the first element. The selection raises comboName_SelectedValueChanged, which loads and
        /// draws it.
        /// </summary>
        private void DlgElement_Load(Object sender, EventArgs e)
        {
            loading = true;

            // A fresh id per load keeps this dialog's layer separate in the engine filter used by
            // DrawElement.
            guid = Guid.NewGuid();

            //graphDoc
            graphDoc = new CPGraphDoc(null, DlgElementStrings.String1, "", AppCfg.Instance.AppSettings,
                                      GraphDocType.GDT_Template, "", 0, true, true);

            //Name
            if (currentElement == null)
            {
                // Library mode lists every element; each combo item carries the element object
                // itself as its value, so SelectedValue yields the element directly.
                foreach (CPTemplateElement item in Elements)
                {
                    Janus.Windows.EditControls.UIComboBoxItem comboItem =
                        new Janus.Windows.EditControls.UIComboBoxItem(item.Name, item);
                    comboName.Items.Add(comboItem);
                }
            }
            else
            {
                // Single-element mode shows just the passed element.
                Janus.Windows.EditControls.UIComboBoxItem comboItem =
                    new Janus.Windows.EditControls.UIComboBoxItem(currentElement.Name, currentElement);
                comboName.Items.Add(comboItem);
            }

            //Dependence
            comboDependence.Items.Add(DlgElementStrings.String2, ObjectUse.OU_Role);
            // Combo values are enum members, so SetValues, GetValues and HasChanges can assign and
            // compare SelectedValue directly against the element's Use and Follow.
            comboDependence.Items.Add(DlgElementStrings.String3, ObjectUse.OU_Independent);
            comboDependence.Items.Add(DlgElementStrings.String6, ObjectUse.CutAndFill);

            //Follow
            comboFollow.Items.Add(DlgElementStrings.String4, ElementFollow.Platform);
            comboFollow.Items.Add(DlgElementStrings.String5, ElementFollow.Pavement);

            // Renders the preview on every idle pass; the matching unsubscribe happens in
            // FormClosing only when the close is not cancelled.
            Application.Idle += new EventHandler(Application_Idle);

            // Grid
            gridPoints.SetDimensionColumn("Dx", "Dx", 0, 100, 2, true, false, EditType.NoEdit);
            // Columns are created by key so code can address cells as "Dx", "Dy" and "Number"; the
            // row "Tag" cell is read the same way.
            gridPoints.SetDimensionColumn("Dy", "Dy", 1, 100, 2, true, false, EditType.NoEdit);
            gridPoints.SetDimensionColumn("Number", DlgElementStrings.String7, 2, 100, 0, true, false, EditType.NoEdit);

            // Selects the first entry when there is anything to show (a passed element, or a
            // non-empty library); otherwise the editing controls are disabled.
            if (((currentElement == null) && (Elements.Count > 0))
                || (currentElement != null))
            {
                //Join point
                comboName.SelectedIndex = 0;
            }
            else
            {
                // Reached in library mode with an empty library; nothing is selected and only New
                // stays usable.
                DisableControls();
            }

            // From here on GetValues is active again, so later selection changes save the previous
            // element.
            loading = false;
        }

        /// <summary>
        /// Decides whether pending edits are saved, discarded or block the close. Nothing is
        /// checked when no element is current.
        /// </summary>
        private void DlgElement_FormClosing(Object sender, FormClosingEventArgs e)
        {
            if (currentElement != null)
            {
                // Cancel button or window close. Prompts only when the element is new or the grid
                // and combos differ from its stored values.
                if (DialogResult != DialogResult.OK)
                {
                    if ((isNewElement == true) ||
                        (HasChanges() == true))
                    {
                        DialogResult result;

                        // Three-way answer: Cancel keeps the dialog open, Yes validates and saves,
                        // and any other answer discards the edits.
                        result = CPUserMessage.ShowQuestionCancel(DlgElementStrings.CancelOption, "", null);

                        if (result == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                        }
                        else if (result == DialogResult.Yes)
                        {
                            // Saving on close still requires valid values; a failed check keeps
                            // the dialog open so the user can fix them.
                            if (CheckValues() == false)
                            {
                                e.Cancel = true;
                            }
                            else
                            {
                                GetValues();
                            }
                        }
                        else if (isNewElement == true)
                        {
                            // Discarding an element created in this session removes it from the
                            // library, so an unsaved new element does not survive the close.
                            templateLib.Elements.Remove(currentElement);
                        }
                    }
                }
                else
                {
                    // OK button: values are validated and written to the element, or the close is
                    // cancelled.
                    if (CheckValues() == false)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        GetValues();
                    }
                }
            }

            if (e.Cancel == false)
            {
                // Removing a newly created delegate works because delegate equality compares
                // target and method, so this detaches the handler added in Load.
                Application.Idle -= new EventHandler(Application_Idle);
            }
        }
        #region GRID
        /// <summary>
        /// Rebuilds the grid from the element, one row per x/y pair. With six Deltas entries the
        /// loop visits 0, 2 and 4, producing three rows.
        /// </summary>
        private void RefreshGrid()
        {
            gridPoints.ClearItems();

            // The step of 2 walks the pair start indexes; Deltas.Count is expected to be twice
            // Numbers.Count.
            for (int idx = 0; idx < currentElement.Deltas.Count; idx = idx + 2)
            {
                GridEXRow gridRow = gridPoints.AddItem();

                UpdateGridItem(gridRow, currentElement, idx);
            }
        }

        /// <summary>
        /// Fills one row from the pair starting at idx. The Tag cell stores idx itself: for idx 4
        /// it shows Deltas[4], Deltas[5] and Numbers[2].
        /// </summary>
        private void UpdateGridItem(GridEXRow newRow, CPTemplateElement element, int idx)
        {
            Double dx;
            Double dy;
            Int32 number;
            dx = element.Deltas[idx];
            dy = element.Deltas[idx + 1];
            // Numbers holds one entry per pair, so the pair start index is halved.
            number = element.Numbers[idx / 2];

            newRow.BeginEdit();
            newRow.Cells["Tag"].Value = idx;
            newRow.Cells["Dx"].Value = dx;
            newRow.Cells["Dy"].Value = dy;
            newRow.Cells["Number"].Value = number;
            newRow.EndEdit();
        }

        /// <summary>
        /// Insert and delete in the context menu act on the selected row, so they are enabled only
        /// while a row is selected.
        /// </summary>
        private void grid_SelectionChanged(Object sender, EventArgs e)
        {
            if (gridPoints.SelectedItems.Count > 0)
            {
                insertLineItem.Enabled = true;
                deleteLineItem.Enabled = true;

                GridEXSelectedItem selectedItem = gridPoints.SelectedItems[0];
                Int32 idx = Convert.ToInt32(selectedItem.GetRow().Cells["Tag"].Value);
                engine.CalculateVectors();
            }
            else
            {
                insertLineItem.Enabled = false;
                deleteLineItem.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the edited row's Dx and Dy straight into the element at the pair index held in
        /// Tag, then redraws so the preview follows the edit.
        /// </summary>
        private void grid_CellEdited(Object sender, ColumnActionEventArgs e)
        {
            Int32 currentRowPos = gridPoints.CurrentRow.Position;
            Int32 idx = Convert.ToInt32(gridPoints.GetRow(currentRowPos).Cells["Tag"].Value);

            currentElement.Deltas[idx] = Convert.ToDouble(gridPoints.GetRow(currentRowPos).Cells["Dx"].Value);
            currentElement.Deltas[idx + 1] = Convert.ToDouble(gridPoints.GetRow(currentRowPos).Cells["Dy"].Value);

            DrawElement();
        }
        #endregion

        #region OPENGL

        /// <summary>
        /// Re-renders whenever the message loop goes idle; it does nothing until DrawElement has
        /// created the engine.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if (engine != null)
            {
                engine.Render();
            }
        }
        /// <summary>
        /// Engine callback for a full load. Symbols are pushed first, then the document's drawables
        /// matching the engine filter are handed back.
        /// </summary>
        private void engine_LoadDrawables(object o, CPLoadDrawablesEventArgs e)
        {
            SendSymbolsToEngine();
            e.Drawables = graphDoc.GetDrawableCollection(e.ObjectFilter, false);
        }
        /// <summary>
        /// Precomputes every document symbol's closed and normal vector lists at the current scale
        /// and default pattern, and registers them with the engine by symbol name.
        /// </summary>
        private void SendSymbolsToEngine()
        {
            List<CPGraphic.Symbol.CPSymbol> symbols;
            List<List<CPPoint3D>> closedVectors;
            List<List<CPPoint3D>> normalVectors;

            symbols = graphDoc.SymbolCollection.GetSymbolList();

            foreach (CPGraphic.Symbol.CPSymbol symbol in symbols)
            {
                // Fresh lists per symbol, because PreCalculateSymbolVectors fills the lists passed
                // in and each symbol is inserted with its own.
                closedVectors = new List<List<CPPoint3D>>();
                normalVectors = new List<List<CPPoint3D>>();

                symbol.GetGraphSymbol().PreCalculateSymbolVectors(graphDoc.CurrentScale, closedVectors, normalVectors, graphDoc.PatternCollection.GetDefaultPattern());

                engine.InsertSymbol(symbol.Name, closedVectors, normalVectors);
            }
        }
        /// <summary>
        /// Engine callback for a single object: rebuilds that graph object's drawables and returns
        /// them; a null object is ignored.
        /// </summary>
        private void engine_LoadObjectDrawables(object o, CPLoadObjectDrawablesEventArgs e)
        {
            if (e.GraphicObject == null)
                return;

            CPGraphObject graphObj;

            graphObj = (CPGraphObject)e.GraphicObject;

            graphObj.PopulateDrawableCollection(null, false);

            e.Drawables = graphObj.DrawableCollection;
        }
        /// <summary>
        /// Redraws the preview for currentElement. It clears the template layer, rebuilds the
        /// element's polylines, adds a frame around the element's extent, then reloads the engine
        /// and fits the view. It requires currentElement to be non-null.
        /// </summary>
        private void DrawElement()
        {
            // First call only: creates the engine, filters it to this dialog's id, docks it in
            // panelView and wires the drawable callbacks.
            if (engine == null)
            {
                CPOpenGLConfig config;
                config = new CPOpenGLConfig(1000, 1000, CPPointOfView.Top, CPProjectionType.Orthogonal, 1);
                engine = new CPOpenGLControl(config, Color.Cyan, Color.Black, Color.Magenta, true, null, true);
                engine.Filter = new CPObjectFilter((ObjectTypeFilter.All), null, guid, false);
                engine.Dock = DockStyle.Fill;
                engine.LoadDrawables += new LoadDrawables(engine_LoadDrawables);
                engine.LoadObjectDrawables += new LoadObjectDrawables(engine_LoadObjectDrawables);
                engine.OwnerPanel = panelView;
                engine.HandleMouseLeftClick = false;
                engine.HandleMouseRightClick = false;

                engine.BackColor = Color.Black;
                engine.BlipColor = Color.Yellow;
                engine.BlipSize = 10;

                panelView.Controls.Add(engine);
            }

            // Fetches or creates the layer keyed by guid; emptying it first keeps earlier drawings
            // of this or another element from piling up.
            CPLayer layer = graphDoc.GetLayerNew(guid, "Template", "", System.Drawing.Color.White, 0);

            layer.RemoveAllGraphObjects();

            //Hide the other layers
            graphDoc.LayerCollection.HideAllLayersButOne(layer);

            CPPoint2D pt = new CPPoint2D(0, 0, TortaTix.General.GeometricType.Point3D);
            // Points are calculated from the origin (0,0), which is passed by reference.
            currentElement.CalculatePoints(1, ref pt);
            // The element is wrapped in a graphic object so its geometry can be emitted as
            // polylines on the layer using the document's section settings.
            CPGraphTemplateElement graphSection = new CPGraphTemplateElement(currentElement);

            List<CPGraphPolyline> polylines = graphSection.GetGraphObjects(layer, graphDoc.Settings.RoadSettings.SectionSettings);

            foreach (CPGraphPolyline polyline in polylines)
            {
                layer.AddGraphObject(polyline, true);
            }

            // Refreshes Min and Max, which the frame below is built from.
            currentElement.MaxMin();

            //Calculate rectangle position
            CPPolyline polygon = new CPPolyline();

            // Frame is the extent grown by 0.25 on every side, closed by repeating the first
            // corner. With Min (0,-2) and Max (5,1) the corners run (-0.25,-2.25), (5.25,-2.25),
            // (5.25,1.25), (-0.25,1.25) and back.
            polygon.Points.Add(new CPPoint3D(currentElement.Min.X - 0.25, currentElement.Min.Y - 0.25, 0));
            polygon.Points.Add(new CPPoint3D(currentElement.Max.X + 0.25, currentElement.Min.Y - 0.25, 0));
            polygon.Points.Add(new CPPoint3D(currentElement.Max.X + 0.25, currentElement.Max.Y + 0.25, 0));
            polygon.Points.Add(new CPPoint3D(currentElement.Min.X - 0.25, currentElement.Max.Y + 0.25, 0));
            polygon.Points.Add(new CPPoint3D(currentElement.Min.X - 0.25, currentElement.Min.Y - 0.25, 0));

            // The "square" line style is looked up first and created only when missing, so
            // repeated redraws do not add duplicate styles to the document.
            CPStyleLine style = (CPStyleLine)graphDoc.GetStyle(StyleType.Line, "square");
            if (style == null)
            {
                style = new CPStyleLine("square", "", graphDoc.Settings.DrawingSettings);
                style.LineColor = Color.Black;
                graphDoc.StyleCollection.Add(style);
            }

            new CPGraphPolyline(layer, style, polygon, TortaTix.PolylineType.Polyline, true);

            // Order matters: objects are reloaded, vectors and extents recalculated, and only then
            // is the view fitted and rendered.
            engine.ReloadObjects();
            engine.CalculateVectors();
            engine.MaxMin(graphDoc.PtTranslation, true);
            engine.FitToScreen();
            engine.Render();
        }
        #endregion

        // COMMAND BAR
        #region COMMON
        private void commandNew_Click(Object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Saves the current element before creating another. An invalid current element blocks
            // New entirely.
            if (currentElement != null)
            {
                if (CheckValues() == false)
                {
                    return;
                }
                else
                {
                    GetValues();
                }
            }

            // Proposes the next free default name; the existing names go along with it to the
            // naming dialog.
            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Element, DlgTemplateName.Operation.New,
                                                  NextName(), "", GetExistingNames());

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                currentElement = new CPTemplateElement();
                // ClearValues runs while the new element is current, so the combos get their
                // defaults and the grid and preview show the empty element.
                ClearValues();

                currentElement.Name = dlg.TemplateName;
                Elements.Add(currentElement);

                comboName.Items.Clear();

                foreach (CPTemplateElement item in Elements)
                {
                    comboName.Items.Add(item.Name, item);
                }

                // Selecting the new element fires the change handler, whose GetValues clears
                // isNewElement. The flag is therefore set only after this line.
                comboName.SelectedValue = currentElement;
                isNewElement = true;
            }
        }

        /// <summary>
        /// Refuses to delete an element used by any template, then confirms and removes it,
        /// rebuilding the combo from the library list.
        /// </summary>
        private void commandDelete_Click(Object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // First Check if is being used in template
            foreach (CPTemplate template in templateLib.Templates)
            {
                foreach (CPTemplateObject obj in template.Objects)
                {
                    if (obj.TemplateObjectType == TemplateObject.Element)
                    {
                        // The check compares each Element-type template object with the current
                        // element using ==.
                        if (obj == currentElement)
                        {
                            CPUserMessage.ShowWarning(DlgElementStrings.String8, "", null, MessageBoxButtons.OK);
                            return;
                        }
                    }
                }
            }

            if (CPUserMessage.ShowQuestion(DlgElementStrings.String9, "", null) == DialogResult.Yes)
            {
                Elements.Remove(currentElement);
                comboName.Items.Clear();

                foreach (CPTemplateElement item in Elements)
                {
                    comboName.Items.Add(item.Name, item);
                }

                // With elements left the first is selected, which loads it; otherwise the
                // selection is cleared, the grid emptied and the controls disabled.
                if (Elements.Count > 0)
                {
                    comboName.SelectedIndex = 0;
                }
                else
                {
                    comboName.SelectedIndex = -1;
                    comboName.Text = "";
                    currentElement = null;
                    ClearValues();
                    DisableControls();
                }

                // A deleted element can no longer be discarded on close, so the new-element flag
                // is cleared.
                isNewElement = false;
            }
        }

        /// <summary>
        /// Validates and saves the current element, then adds a copy built with the copy
        /// constructor under a name and description from the naming dialog.
        /// </summary>
        private void commandCopy_Click(Object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (CheckValues() == false)
            {
                return;
            }
            else
            {
                GetValues();
            }

            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Element, DlgTemplateName.Operation.Copy,
                                                      NextName(), "", GetExistingNames());

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // currentElement now points at the copy. The original stays in the library
                // unchanged, holding the values saved just above.
                currentElement = new CPTemplateElement(currentElement);

                currentElement.Name = dlg.TemplateName;
                currentElement.Description = dlg.Description;
                Elements.Add(currentElement);
                comboName.Items.Clear();

                foreach (CPTemplateElement item in Elements)
                {
                    comboName.Items.Add(item.Name, item);
                }

                comboName.SelectedValue = currentElement;
            }
        }

        /// <summary>
        /// Renames the current element or changes its description, then rebuilds the combo so the
        /// new name is shown.
        /// </summary>
        private void commandEdit_Click(Object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgTemplateName dlg = new DlgTemplateName(TemplateObject.Element, DlgTemplateName.Operation.Edit,
                                                      currentElement.Name, currentElement.Description,
                                                      GetExistingNames());

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                currentElement.Name = dlg.TemplateName;
                currentElement.Description = dlg.Description;
                // Refresh drop down
                CPTemplateElement tempItem = currentElement;
                comboName.SelectedValue = null;

                comboName.Items.Clear();

                foreach (CPTemplateElement item in templateLib.Elements)
                {
                    comboName.Items.Add(item.Name, item);
                }

                comboName.SelectedValue = tempItem;
            }
        }
        #endregion

        #region NAVIGATION
        /// <summary>
        /// Navigation moves only when the current values pass CheckValues. The selection change
        /// then saves them through GetValues before loading the target element.
        /// </summary>
        private void commandFirst_Click(Object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (Elements.Count > 0)
            {
                if (CheckValues() == true)
                {
                    comboName.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Guarded by SelectedIndex &gt;= 0 and moves one step down.
        /// </summary>
        private void commandPrevious_Click(Object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (comboName.SelectedIndex >= 0)
            {
                if (CheckValues() == true)
                {
                    comboName.SelectedIndex = comboName.SelectedIndex - 1;
                }
            }
        }

        /// <summary>
        /// Moves one step up while the selection is below the last index.
        /// </summary>
        private void commandNext_Click(Object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (comboName.SelectedIndex < (Elements.Count - 1))
            {
                if (CheckValues() == true)
                {
                    comboName.SelectedIndex = comboName.SelectedIndex + 1;
                }
            }
        }

        private void commandLast_Click(Object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (Elements.Count > 0)
            {
                if (CheckValues() == true)
                {
                    comboName.SelectedIndex = Elements.Count - 1;
                }
            }
        }

        /// <summary>
        /// Derives command states from the selection. With three elements, index 0 disables First
        /// and Previous, and index 2 disables Next and Last. Index -1 disables Delete, Copy and
        /// Edit.
        /// </summary>
        private void EnableCommandButtons()
        {
            // Single-element mode: there is no library to navigate or modify, so every library
            // command is off.
            if (Elements == null)
            {
                commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandDelete.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandNew.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandCopy.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandEdit.Enabled = Janus.Windows.UI.InheritableBoolean.False;

                return;
            }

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

            // With an empty list and index -1 this compares -1 >= -1, so Next and Last stay off
            // too.
            if (comboName.SelectedIndex >= Elements.Count - 1)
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
        /// Collects every element name in library order for the naming dialog. It reads templateLib
        /// directly, so it expects library mode.
        /// </summary>
        private List<string> GetExistingNames()
        {
            List<string> names = new List<string>();

            foreach (CPTemplateElement item in templateLib.Elements)
            {
                names.Add(item.Name);
            }

            return names;
        }
        #endregion
        #region CONTEXT MENU
        // context menu
        private void addLineItem_Click(Object sender, EventArgs e)
        {
            AddPoint();
        }

        private void insertLineItem_Click(Object sender, EventArgs e)
        {
            InsertPoint();
        }

        private void deleteLineItem_Click(Object sender, EventArgs e)
        {
            DeletePoint();
        }

        private void deleteAllItem_Click(Object sender, EventArgs e)
        {
            DeleteAllPoints();
        }

        /// <summary>
        /// Right click opens the point context menu at the mouse position within the grid.
        /// </summary>
        private void grid_MouseClick(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenu.Show(gridPoints, e.Location);
            }
        }
        #endregion

        #region INPUT
        /// <summary>
        /// Loads the current element into the grid and combos, then draws it; it does nothing when
        /// no element is current.
        /// </summary>
        private void SetValues()
        {
            if (currentElement == null)
            {
                return;
            }
            RefreshGrid();
            comboDependence.SelectedValue = currentElement.Use;
            comboFollow.SelectedValue = currentElement.Follow;

            DrawElement();
        }

        /// <summary>
        /// Rebuilds the element's Deltas and Numbers from the grid rows in row order. Two rows
        /// (1.5, 0.2, 3) and (2, -1, 4) give Deltas [1.5, 0.2, 2, -1] and Numbers [3, 4].
        /// </summary>
        private void GetValues()
        {
            // Skipped during Load, with no element, or with no selection, so setup and emptied
            // combos never write into an element.
            if ((loading == true) ||
                (currentElement == null) ||
                (comboName.SelectedIndex < 0))
            {
                return;
            }

            // Any save means the element now holds user values, so it is no longer treated as new
            // when the dialog closes.
            isNewElement = false;
            currentElement.Use = (ObjectUse)comboDependence.SelectedValue;
            currentElement.Follow = (ElementFollow)comboFollow.SelectedValue;

            // The lists are cleared and refilled rather than patched, so rows removed from the
            // grid also disappear from the element.
            currentElement.Deltas.Clear();
            currentElement.Numbers.Clear();

            GridEXRow[] rowsCollection = gridPoints.GetRows();

            for (int idx = 0; idx < rowsCollection.Length; idx++)
            {
                Double dx;
                Double dy;
                Int32 number;
                dx = Convert.ToDouble(rowsCollection[idx].Cells["Dx"].Value);
                dy = Convert.ToDouble(rowsCollection[idx].Cells["Dy"].Value);
                number = Convert.ToInt32(rowsCollection[idx].Cells["Number"].Value);

                currentElement.Deltas.Add(dx);
                currentElement.Deltas.Add(dy);
                currentElement.Numbers.Add(number);
            }
        }

        /// <summary>
        /// Resets the combos to CutAndFill and Platform, then reloads from the current element. The
        /// grid and preview therefore reflect the element while the combos keep these defaults.
        /// </summary>
        private void ClearValues()
        {
            comboDependence.SelectedValue = ObjectUse.CutAndFill;
            comboFollow.SelectedValue = ElementFollow.Platform;

            SetValues();
        }

        /// <summary>
        /// Returns false on the first problem after showing its error: a missing Use selection, a
        /// missing Follow selection, or an empty grid.
        /// </summary>
        private Boolean CheckValues()
        {
            if (comboDependence.SelectedValue == null)
            {
                CPUserMessage.ShowError(DlgElementStrings.String14, "", null, MessageBoxButtons.OK);
                return false;
            }

            if (comboFollow.SelectedValue == null)
            {
                CPUserMessage.ShowError(DlgElementStrings.String15, "", null, MessageBoxButtons.OK);
                return false;
            }

            GridEXRow[] rowsCollection = gridPoints.GetRows();

            // An element must have at least one point row to be accepted.
            if (rowsCollection.Length < 1)
            {
                CPUserMessage.ShowError(DlgElementStrings.String11, "", null, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the displayed values with the stored element and returns true at the first
        /// difference in name, combos, row count or any row's values.
        /// </summary>
        private Boolean HasChanges()
        {
            if (comboName.Text != currentElement.Name)
            {
                return true;
            }

            if ((comboDependence.SelectedValue == null) ||
                (currentElement.Use != (ObjectUse)comboDependence.SelectedValue))
            {
                return true;
            }
            if ((comboFollow.SelectedValue == null) ||
                (currentElement.Follow != (ElementFollow)comboFollow.SelectedValue))
            {
                return true;
            }

            GridEXRow[] rowsCollection = gridPoints.GetRows();

            // Row count against Numbers.Count catches added or removed points before the per-row
            // comparison indexes the lists.
            if (rowsCollection.Length != currentElement.Numbers.Count)
            {
                return true;
            }

            for (int idx = 0; idx < rowsCollection.Length; idx++)
            {
                Double dx;
                Double dy;
                Int32 number;
                dx = Convert.ToDouble(rowsCollection[idx].Cells["Dx"].Value);
                dy = Convert.ToDouble(rowsCollection[idx].Cells["Dy"].Value);
                number = Convert.ToInt32(rowsCollection[idx].Cells["Number"].Value);

                // Row i maps to Deltas[2i], Deltas[2i+1] and Numbers[i]; doubles are compared
                // exactly.
                if ((dx != currentElement.Deltas[idx * 2]) ||
                     (dy != currentElement.Deltas[idx * 2 + 1]) ||
                     (number != currentElement.Numbers[idx]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the lowest unused default name String1 + " n", starting at 1 and compared
        /// case-insensitively. If "… 1" and "… 2" exist, the result is "… 3"; a gap such as an
        /// unused "… 1" is taken first.
        /// </summary>
        private string NextName()
        {
            Int32 idx = 1;
            string name = DlgElementStrings.String1 + " 1";

            if (Elements.Count > 0)
            {
                // Each pass scans the whole list for the candidate and stops at the first name
                // nobody uses.
                while (true)
                {
                    Boolean found = false;

                    foreach (CPTemplateElement ele in Elements)
                    {
                        if (ele.Name.ToLower().CompareTo(name.ToLower()) == 0)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        break;
                    }
                    else
                    {
                        name = DlgElementStrings.String1 + " " + (++idx).ToString();
                    }
                }
            }

            return name;
        }
        #endregion

        #region DROPDOWNS
        // Drop downs
        private void comboName_SelectedValueChanged(Object sender, EventArgs e)
        {
            // Saves the grid into the element that was selected until now, before currentElement
            // is switched; reversing the order would lose those edits.
            GetValues();

            // A non-element value, including null, leaves currentElement null, and SetValues then
            // does nothing.
            currentElement = comboName.SelectedValue as CPTemplateElement;
            EnableControls();

            SetValues();

            EnableCommandButtons();
        }

        /// <summary>
        /// Keeps the list from opening while the current values are invalid, so the user cannot
        /// switch away from an element that would fail validation.
        /// </summary>
        private void comboName_DroppingDown(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (currentElement != null)
            {
                if (CheckValues() == false)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Declared with new, so it hides an inherited DisableControls; calls made through this
        /// class reach this version, which also refreshes the command buttons.
        /// </summary>
        private new void DisableControls()
        {
            comboName.Enabled = false;
            comboFollow.Enabled = false;
            comboDependence.Enabled = false;
            gridPoints.Enabled = false;

            EnableCommandButtons();
        }

        private void EnableControls()
        {
            comboName.Enabled = true;
            comboFollow.Enabled = true;
            comboDependence.Enabled = true;
            gridPoints.Enabled = true;

            EnableCommandButtons();
        }
        #endregion

        #region DATA
        // Grid items
        private void InsertPoint()
        {
            if (gridPoints.SelectedItems.Count > 0)
            {
                CPTemplatePoint obj = new CPTemplatePoint();
                DlgNewTemplateObject dlg = new DlgNewTemplateObject(obj, true);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    GetValues();
                    GridEXSelectedItem selectedItem = gridPoints.SelectedItems[0];

                    // Row position p maps to Deltas indexes 2p and 2p+1 and Numbers index p. With
                    // p 1 and Deltas [a, b, c, d], the result is [a, b, dx, dy, c, d].
                    currentElement.Deltas.Insert(selectedItem.Position * 2, ((CPTemplatePoint)dlg.Obj).Dx);
                    currentElement.Deltas.Insert(selectedItem.Position * 2 + 1, ((CPTemplatePoint)dlg.Obj).Dy);
                    currentElement.Numbers.Insert(selectedItem.Position, ((CPTemplatePoint)dlg.Obj).Number);
                    RefreshGrid();
                    DrawElement();
                }
            }
        }

        /// <summary>
        /// Deletes the selected point after confirmation, saving grid edits first so the removal
        /// works on current data.
        /// </summary>
        private void DeletePoint()
        {
            if (gridPoints.SelectedItems.Count > 0)
            {
                if (CPUserMessage.ShowQuestion(DlgElementStrings.String12, "", null) == DialogResult.Yes)
                {
                    GetValues();
                    GridEXSelectedItem selectedItem = gridPoints.SelectedItems[0];

                    // Removing index 2p twice drops dx and then dy, because dy shifts down into
                    // 2p. With p 1, [a, b, c, d, e, f] becomes [a, b, e, f].
                    currentElement.Deltas.RemoveAt(selectedItem.Position * 2);
                    currentElement.Deltas.RemoveAt(selectedItem.Position * 2);
                    currentElement.Numbers.RemoveAt(selectedItem.Position);
                    RefreshGrid();
                    DrawElement();
                }
            }
        }

        /// <summary>
        /// Appends the dialog's point after the last row, keeping the two lists in step: two Deltas
        /// entries and one Numbers entry.
        /// </summary>
        private void AddPoint()
        {
            CPTemplatePoint obj = new CPTemplatePoint();
            DlgNewTemplateObject dlg = new DlgNewTemplateObject(obj, true);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                GetValues();

                currentElement.Deltas.Add(((CPTemplatePoint)dlg.Obj).Dx);
                currentElement.Deltas.Add(((CPTemplatePoint)dlg.Obj).Dy);
                currentElement.Numbers.Add(((CPTemplatePoint)dlg.Obj).Number);
                RefreshGrid();
                DrawElement();
            }
        }

        /// <summary>
        /// Empties the element's points after confirmation; the grid then has no rows, so
        /// CheckValues fails until a point is added.
        /// </summary>
        private void DeleteAllPoints()
        {
            if (CPUserMessage.ShowQuestion(DlgElementStrings.String13, "", null) == DialogResult.Yes)
            {
                currentElement.Deltas.Clear();
                currentElement.Deltas.Clear();
                currentElement.Numbers.Clear();
                RefreshGrid();
                DrawElement();
            }
        }
        #endregion
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIComboBox comboName;
        private Janus.Windows.EditControls.UIButton buttonApply;
        private Janus.Windows.EditControls.UIComboBox comboFollow;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private Janus.Windows.EditControls.UIComboBox comboDependence;
        /// <summary>
        /// Unbound grid whose rows mirror the element's point pairs; cells are addressed by the
        /// keys Tag, Dx, Dy and Number.
        /// </summary>
        private CPControls.CPGridEX gridPoints;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UICommandBar commandBar;
        private Janus.Windows.UI.CommandBars.UICommand commandNew1;
        private Janus.Windows.UI.CommandBars.UICommand commandDelete1;
        private Janus.Windows.UI.CommandBars.UICommand commandCopy1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandFirst1;
        private Janus.Windows.UI.CommandBars.UICommand commandPrevious1;
        private Janus.Windows.UI.CommandBars.UICommand commandNext1;
        private Janus.Windows.UI.CommandBars.UICommand commandLast1;
        private Janus.Windows.UI.CommandBars.UICommand commandNew;
        private Janus.Windows.UI.CommandBars.UICommand commandDelete;
        private Janus.Windows.UI.CommandBars.UICommand commandCopy;
        private Janus.Windows.UI.CommandBars.UICommand commandFirst;
        private Janus.Windows.UI.CommandBars.UICommand commandPrevious;
        private Janus.Windows.UI.CommandBars.UICommand commandNext;
        private Janus.Windows.UI.CommandBars.UICommand commandLast;
        private System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Host for the OpenGL control, which DrawElement docks to fill it.
        /// </summary>
        private System.Windows.Forms.Panel panelView;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem addLineItem;
        private System.Windows.Forms.ToolStripMenuItem insertLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllItem;
        private Janus.Windows.UI.CommandBars.UICommand commandEdit1;
        private Janus.Windows.UI.CommandBars.UICommand commandEdit;
        private Janus.Windows.EditControls.UIButton buttonCancel;

        /// <summary>
        /// Releases the designer components container along with the form.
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
        /// Designer layout. buttonApply closes with DialogResult.OK and is the accept button, while
        /// buttonCancel closes with Cancel and is the cancel button, so both pass through
        /// DlgElement_FormClosing. The navigation commands start disabled until
        /// EnableCommandButtons runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgElement));
            Janus.Windows.GridEX.GridEXLayout gridPoints_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.gridPoints = new CPControls.CPGridEX();
            this.label3 = new System.Windows.Forms.Label();
            this.panelView = new System.Windows.Forms.Panel();
            this.comboDependence = new Janus.Windows.EditControls.UIComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboFollow = new Janus.Windows.EditControls.UIComboBox();
            this.comboName = new Janus.Windows.EditControls.UIComboBox();
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.commandBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandNew1 = new Janus.Windows.UI.CommandBars.UICommand("commandNew");
            this.commandDelete1 = new Janus.Windows.UI.CommandBars.UICommand("commandDelete");
            this.commandCopy1 = new Janus.Windows.UI.CommandBars.UICommand("commandCopy");
            this.commandEdit1 = new Janus.Windows.UI.CommandBars.UICommand("commandEdit");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandFirst1 = new Janus.Windows.UI.CommandBars.UICommand("commandFirst");
            this.commandPrevious1 = new Janus.Windows.UI.CommandBars.UICommand("commandPrevious");
            this.commandNext1 = new Janus.Windows.UI.CommandBars.UICommand("commandNext");
            this.commandLast1 = new Janus.Windows.UI.CommandBars.UICommand("commandLast");
            this.commandNew = new Janus.Windows.UI.CommandBars.UICommand("commandNew");
            this.commandDelete = new Janus.Windows.UI.CommandBars.UICommand("commandDelete");
            this.commandCopy = new Janus.Windows.UI.CommandBars.UICommand("commandCopy");
            this.commandEdit = new Janus.Windows.UI.CommandBars.UICommand("commandEdit");
            this.commandFirst = new Janus.Windows.UI.CommandBars.UICommand("commandFirst");
            this.commandPrevious = new Janus.Windows.UI.CommandBars.UICommand("commandPrevious");
            this.commandNext = new Janus.Windows.UI.CommandBars.UICommand("commandNext");
            this.commandLast = new Janus.Windows.UI.CommandBars.UICommand("commandLast");
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "package.png");
            this.imageList.Images.SetKeyName(1, "45.png");
            this.imageList.Images.SetKeyName(2, "39.png");
            this.imageList.Images.SetKeyName(3, "first_record16.ico");
            this.imageList.Images.SetKeyName(4, "last_record16.ico");
            this.imageList.Images.SetKeyName(5, "next16.ico");
            this.imageList.Images.SetKeyName(6, "previous16.ico");
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addLineItem,
            this.insertLineItem,
            this.deleteLineItem,
            this.deleteAllItem});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // addLineItem
            // 
            this.addLineItem.Name = "addLineItem";
            resources.ApplyResources(this.addLineItem, "addLineItem");
            this.addLineItem.Click += new System.EventHandler(this.addLineItem_Click);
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
            this.deleteAllItem.Click += new System.EventHandler(this.deleteAllItem_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // gridPoints
            // 
            this.gridPoints.AlternatingColors = true;
            resources.ApplyResources(this.gridPoints, "gridPoints");
            this.gridPoints.AutomaticSort = false;
            this.gridPoints.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridPoints.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridPoints.ConfigName = null;
            resources.ApplyResources(gridPoints_DesignTimeLayout, "gridPoints_DesignTimeLayout");
            this.gridPoints.DesignTimeLayout = gridPoints_DesignTimeLayout;
            this.gridPoints.GroupByBoxVisible = false;
            this.gridPoints.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridPoints.Name = "gridPoints";
            this.gridPoints.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridPoints.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridPoints.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridPoints.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridPoints.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridPoints.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grid_CellEdited);
            this.gridPoints.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            this.gridPoints.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseClick);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panelView
            // 
            resources.ApplyResources(this.panelView, "panelView");
            this.panelView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelView.Name = "panelView";
            // 
            // comboDependence
            // 
            resources.ApplyResources(this.comboDependence, "comboDependence");
            this.comboDependence.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboDependence.Name = "comboDependence";
            this.comboDependence.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboDependence.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboFollow
            // 
            resources.ApplyResources(this.comboFollow, "comboFollow");
            this.comboFollow.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboFollow.Name = "comboFollow";
            this.comboFollow.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboFollow.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // comboName
            // 
            resources.ApplyResources(this.comboName, "comboName");
            this.comboName.CausesValidation = false;
            this.comboName.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboName.Name = "comboName";
            this.comboName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboName.SelectedValueChanged += new System.EventHandler(this.comboName_SelectedValueChanged);
            this.comboName.DroppingDown += new System.ComponentModel.CancelEventHandler(this.comboName_DroppingDown);
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // commandManager
            // 
            this.commandManager.BottomRebar = this.BottomRebar1;
            this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.commandBar});
            this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandNew,
            this.commandDelete,
            this.commandCopy,
            this.commandEdit,
            this.commandFirst,
            this.commandPrevious,
            this.commandNext,
            this.commandLast});
            this.commandManager.ContainerControl = this;
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.Id = new System.Guid("76f4cf0a-521b-4719-9463-84567f4b588a");
            this.commandManager.ImageList = this.imageList;
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // commandBar
            // 
            this.commandBar.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.AllowMerge = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.CommandManager = this.commandManager;
            this.commandBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandNew1,
            this.commandDelete1,
            this.commandCopy1,
            this.commandEdit1,
            this.Separator1,
            this.commandFirst1,
            this.commandPrevious1,
            this.commandNext1,
            this.commandLast1});
            this.commandBar.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            resources.ApplyResources(this.commandBar, "commandBar");
            this.commandBar.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.commandBar.Name = "commandBar";
            // 
            // commandNew1
            // 
            this.commandNew1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandNew1, "commandNew1");
            this.commandNew1.Name = "commandNew1";
            // 
            // commandDelete1
            // 
            this.commandDelete1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandDelete1, "commandDelete1");
            this.commandDelete1.Name = "commandDelete1";
            // 
            // commandCopy1
            // 
            this.commandCopy1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandCopy1, "commandCopy1");
            this.commandCopy1.Name = "commandCopy1";
            // 
            // commandEdit1
            // 
            resources.ApplyResources(this.commandEdit1, "commandEdit1");
            this.commandEdit1.Name = "commandEdit1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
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
            // commandNew
            // 
            resources.ApplyResources(this.commandNew, "commandNew");
            this.commandNew.Name = "commandNew";
            this.commandNew.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNew_Click);
            // 
            // commandDelete
            // 
            resources.ApplyResources(this.commandDelete, "commandDelete");
            this.commandDelete.Name = "commandDelete";
            this.commandDelete.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDelete_Click);
            // 
            // commandCopy
            // 
            resources.ApplyResources(this.commandCopy, "commandCopy");
            this.commandCopy.Name = "commandCopy";
            this.commandCopy.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCopy_Click);
            // 
            // commandEdit
            // 
            this.commandEdit.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandEdit, "commandEdit");
            this.commandEdit.Name = "commandEdit";
            this.commandEdit.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandEdit_Click);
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
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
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
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgElement
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.gridPoints);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panelView);
            this.Controls.Add(this.comboDependence);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.comboFollow);
            this.Controls.Add(this.comboName);
            this.Controls.Add(this.LeftRebar1);
            this.Controls.Add(this.RightRebar1);
            this.Controls.Add(this.TopRebar1);
            this.Controls.Add(this.BottomRebar1);
            this.MinimizeBox = false;
            this.Name = "DlgElement";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgElement_FormClosing);
            this.Load += new System.EventHandler(this.DlgElement_Load);
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
