/*
 * Lists the styles in a drawing's style collection in a grid, filtered by a type combo, and hosts
 * an editor for the selected style. On load the combo is filled with an All entry plus five style
 * kinds. Choosing one calls InitGridManual, which rebuilds the rows, and each selection change
 * calls SetPropertyGrid, which replaces the editor in groupBox. New switches the dialog into a
 * locked mode through SetControls and opens an editor on a blank style. Apply validates that
 * editor's style and adds it to the collection. The fields applyOperation, stylePropertyGrid and
 * selectedType carry this state between handlers, and OK saves the whole document.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Janus.Windows.GridEX;
using Janus.Windows.EditControls;

using SysaNix;
using CPGraphic;
using CPGraphic.Style;
using CPGraphic.Document;
using CPGraphic.Document.Settings;

using Bentley.topoGRAPH.PropertyGrids.Styles;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs
{
    public partial class DlgStyle : DlgParent
    {
        /// <summary>
        /// Mode of the dialog, stored in applyOperation by SetControls; ValidateStyle and
        /// btApply_Click only act differently for New.
        /// </summary>
        enum ApplyOperation
        { None, New, Edit };

        /// <summary>
        /// Document whose settings supply DrawingSettings, whose name goes into the title and which
        /// OK saves.
        /// </summary>
        private CPGraphDoc currentGraphDoc = null;
        private ApplyOperation applyOperation = ApplyOperation.None;

        /// <summary>
        /// Editor now placed in groupBox; it is removed and disposed before another is built.
        /// </summary>
        private PGStyle stylePropertyGrid = null;

        /// <summary>
        /// Type filter currently shown in the grid; gridStyles_MouseClick reuses it when rebuilding
        /// the rows.
        /// </summary>
        private StyleType selectedType = StyleType.All;
        /// <summary>
        /// When true and the initial type has a combo entry, the combo is fixed to that type and
        /// disabled.
        /// </summary>
        private bool lockStyleType = false;

        #region Public methods and properties

        /// <summary>
        /// Settings of the document; every style lookup, add, remove and current-style change goes
        /// through its StyleCollection.
        /// </summary>
        public CPDrawingSettings DrawingSettings
        {
            set;
            get;
        }

        /// <summary>
        /// Rewrites the grid cells of any row showing the given style, so outside edits become
        /// visible without a rebuild.
        /// </summary>
        public void RefreshStyle(CPStyle style)
        {
            GridEXRow[] rows = gridStyles.GetRows();
            foreach (GridEXRow row in rows)
            {
                // The cell value is typed as object, so == compares references and only the same
                // instance matches, not an equal copy.
                if (row.Cells["Style"].Value == style)
                {
                    UpdateGridItem(row, style);
                }
            }
        }
        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Opens on all style types with the combo left free.
        /// </summary>
        public DlgStyle(string title, CPGraphDoc currentGraphDoc)
            : this(title, currentGraphDoc, CPGraphic.Style.StyleType.All, false)
        {
        }

        /// <summary>
        /// currentGraphDoc must not be null, because its Settings are read here to set
        /// DrawingSettings.
        /// </summary>
        private DlgStyle( string title, CPGraphDoc currentGraphDoc, CPGraphic.Style.StyleType initialStyleType, bool lockStyleType):base()
        {
            InitializeComponent();

            this.currentGraphDoc = currentGraphDoc;

            this.DrawingSettings = currentGraphDoc.Settings.DrawingSettings;
            this.Text = title;

            this.stylePropertyGrid = null;
            this.selectedType = initialStyleType;
            this.lockStyleType = lockStyleType;
        }
        #endregion

        private void DlgStyle_Load(object sender, EventArgs e)
        {
            // Replaces the title given to the constructor with one built from the document name.
            this.Text = DlgStyleStrings.DocumentString + currentGraphDoc.Name + DlgStyleStrings.StylesString;

            UIComboBoxItem allItem = null;
            UIComboBoxItem selectedItem = null;

            // Without a style collection the combo stays empty, and both allItem and selectedItem
            // remain null.
            if (this.DrawingSettings.StyleCollection != null)
            {
                UIComboBoxItem item = new UIComboBoxItem(DlgStyleStrings.AllString);
                item.Value = (int)StyleType.All;
                comboType.Items.Add(item);
                allItem = item;

                // All enum values are walked, but only the five style kinds below get a combo
                // entry; other types are skipped.
                StyleType[] types =(StyleType[])System.Enum.GetValues(typeof(CPGraphic.Style.StyleType));

                foreach (CPGraphic.Style.StyleType type in types)
                {
                    switch (type)
                    {
                        case StyleType.RampStyle:
                        case StyleType.GraphicScaleStyle:
                        case StyleType.SheetStyle:
                        case StyleType.PointStyle:
                        case StyleType.TableStyle:
                        {
                            string itemString = GetItemString(type);
                            item = new UIComboBoxItem(itemString);
                            item.Value = (int)type;
                            // The image index is the enum's numeric value minus one, which relies
                            // on the enum order matching imageListIcons; a type whose value is 1
                            // would get image 0, keyed Sheet.
                            item.ImageIndex = (int)type-1;
                            comboType.Items.Add(item);
                            if (this.selectedType == type)
                                selectedItem = item;
                            break;
                        }
                        default:
                            break;
                    }
                }
            }

            // A missing document or one that is not a drawing gets no New or Delete button.
            if (currentGraphDoc == null || currentGraphDoc.GraphDocType != GraphDocType.Drawing)
            {
                this.buttonNew.Visible = false;
                this.buttonDelete.Visible = false;
                this.buttonApply.Visible = false;
                this.buttonCancel.Visible = false;
            }

            // Starts in browsing mode with no pending creation.
            SetControls(ApplyOperation.None);

            // The lock only holds if the requested type produced a combo entry; otherwise the
            // dialog falls back to All. The grid itself is filled by
            // comboType_SelectedItemChanged.
            if (lockStyleType && (selectedItem != null))
            {
                comboType.SelectedItem = selectedItem;
                comboType.Enabled = false;
            }
            else
            {
                comboType.SelectedItem = allItem;
            }
        }

        /// <summary>
        /// Maps a type to its display label; the plain object types and their matching style types
        /// share the same label, and unlisted types keep the initial value of ret.
        /// </summary>
        private string GetItemString(StyleType item)
        {
            string ret = "";
            switch (item)
            {
                case StyleType.Line:
                    ret = DlgStyleStrings.LineString;
                    break;
                case StyleType.Point:
                    ret = DlgStyleStrings.PointString;
                    break;
                case StyleType.Sheet:
                    ret = DlgStyleStrings.SheetString;
                    break;
                case StyleType.Label:
                    ret = DlgStyleStrings.LabelString;
                    break;
                case StyleType.Crosshatch:
                    ret = DlgStyleStrings.CrosshatchString;
                    break;
                case StyleType.Table:
                    ret = DlgStyleStrings.TableString;
                    break;
                case StyleType.GraphicScale:
                    ret = DlgStyleStrings.GraphicScaleString;
                    break;
                case StyleType.Ramp:
                    ret = DlgStyleStrings.RampString;
                    break;
                case StyleType.Spline:
                    ret = DlgStyleStrings.SplineString;
                    break;
                case StyleType.Image:
                    ret = DlgStyleStrings.ImageString;
                    break;
                case StyleType.PointStyle:
                    ret = DlgStyleStrings.PointString;
                    break;
                case StyleType.RampStyle:
                    ret = DlgStyleStrings.RampString;
                    break;
                case StyleType.SheetStyle:
                    ret = DlgStyleStrings.SheetString;
                    break;
                case StyleType.GraphicScaleStyle:
                    ret = DlgStyleStrings.GraphicScaleString;
                    break;
                case StyleType.TableStyle:
                    ret = DlgStyleStrings.TableString;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Rebuilds every grid row for the given filter, disposes the current editor, sets Delete
        /// by row count, and selects row selectIndex if it exists; that selection change builds the
        /// new editor.
        /// </summary>
        private void InitGridManual(int selectIndex, StyleType type)
        {
            this.gridStyles.ClearItems();

            // For All, the rows come in a fixed order: ramp, graphic scale, sheet, point and table
            // styles, each group in collection order.
            if (type == StyleType.All)
            {
                List<StyleType> types = new List<StyleType>();
                types.Add(StyleType.RampStyle);
                types.Add(StyleType.GraphicScaleStyle);
                types.Add(StyleType.SheetStyle);
                types.Add(StyleType.PointStyle);
                types.Add(StyleType.TableStyle);

                foreach (StyleType itemType in types)
                {
                    List<CPStyle> typeCollection = this.DrawingSettings.StyleCollection.GetStyleCollection(itemType);
                    foreach (CPStyle style in typeCollection)
                    {
                        GridEXRow row = gridStyles.AddItem();
                        UpdateGridItem(row, style);
                    }
                }
            }
            else
            {
                List<CPStyle> typeCollection = this.DrawingSettings.StyleCollection.GetStyleCollection(type);
                foreach (CPStyle style in typeCollection)
                {
                    GridEXRow row = gridStyles.AddItem();
                    UpdateGridItem(row, style);
                }
            }

            // The old editor is taken out here because it may belong to a style that is no longer
            // shown.
            if (stylePropertyGrid != null)
            {
                this.groupBox.Controls.Remove(stylePropertyGrid);
                stylePropertyGrid.Dispose();
            }

            // Delete is only enabled when there is at least one row to delete.
            if (this.gridStyles.RecordCount > 0)
            {
                this.buttonDelete.Enabled = true;
            }
            else
            {
                this.buttonDelete.Enabled = false;
            }

            // With selectIndex 0 and three rows, row 0 is selected; with no rows nothing is
            // selected and no editor appears.
            if (gridStyles.RecordCount > selectIndex)
            {
                gridStyles.SelectedItems.Clear();
                gridStyles.SelectedItems.Add(selectIndex);
            }
        }

        /// <summary>
        /// Writes one style into a row between BeginEdit and EndEdit. The Style cell holds the
        /// style object itself, which the other handlers cast back, and the Type cell keeps the
        /// enum value while showing its label and icon.
        /// </summary>
        private void UpdateGridItem(GridEXRow newRow, CPStyle style)
        {
            newRow.BeginEdit();

            newRow.Cells["Num"].Value = gridStyles.GetRows().Length + 1;
            newRow.Cells["Name"].Value = style.Name;
            newRow.Cells["Description"].Value = style.Description.Trim();
            newRow.Cells["Type"].Value = style.StyleType;
            newRow.Cells["Type"].Text = GetItemString(style.StyleType);
            newRow.Cells["Type"].ImageIndex = (int)style.StyleType - 1;
            newRow.Cells["Style"].Value = style;
            newRow.Cells["IsCurrent"].Value = style.IsCurrentStyle;

            // The current style of each type is shown in bold and all others in regular weight, so
            // a row's font must be reset whenever its current flag changes.
            if (style.IsCurrentStyle)
            {
                GridEXFormatStyle f = new GridEXFormatStyle();
                f.Font = new System.Drawing.Font("Segoe UI", 9f,FontStyle.Bold);
                newRow.RowStyle = f;
            }
            else
            {
                GridEXFormatStyle f = new GridEXFormatStyle();
                f.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular );
                newRow.RowStyle = f;
            }

            newRow.EndEdit();
        }

        /// <summary>
        /// Passes the selected row's position, or -1 when nothing is selected, in which case
        /// SetPropertyGrid only removes the old editor.
        /// </summary>
        private void gridStyles_SelectionChanged(object sender, EventArgs e)
        {
            if (gridStyles.SelectedItems.Count > 0)
            {
                SetPropertyGrid(gridStyles.SelectedItems[0].Position);
            }
            else
            {
                SetPropertyGrid(-1);
            }
        }

        /// <summary>
        /// Cancels an in-place edit of the IsCurrent box when the event value is true, so the
        /// current flag is not cleared by editing the cell; gridStyles_MouseClick makes a style
        /// current instead.
        /// </summary>
        private void gridStyles_EditingCell(object sender, EditingCellEventArgs e)
        {
            if (e.Column.Key.CompareTo("IsCurrent") == 0)
            {
                bool value = (bool)e.Value;
                if (value)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Makes the clicked row's style current when the IsCurrent column is clicked. Clicks
        /// outside a column or row, or on a style that is already current, do nothing.
        /// </summary>
        private void gridStyles_MouseClick(object sender, MouseEventArgs e)
        {
            GridEXColumn column = this.gridStyles.ColumnFromPoint(e.X, e.Y);
            if (column == null)
                return;

            int position = this.gridStyles.RowPositionFromPoint(e.X, e.Y);
            if (position < 0)
                return;

            GridEXRow[] rows = gridStyles.GetRows();
            // The row position from the hit test is used directly as an index into GetRows, so
            // positions are taken to follow the row array order.
            GridEXRow row = rows[position];
            CPStyle style = (CPStyle)row.Cells["Style"].Value;

            if (column.Key.CompareTo("IsCurrent") == 0)
            {
                if (style.IsCurrentStyle) return;

                style.IsCurrentStyle = true;

                // Looks among the shown rows for another current style of the same type. When one
                // is found, its flag is cleared, the grid is rebuilt with the clicked position
                // selected, and the collection records the new current style.
                foreach (GridEXRow itemRow in rows)
                {
                    CPStyle itemStyle = (CPStyle)itemRow.Cells["Style"].Value;
                    if (itemStyle != style && itemStyle.IsCurrentStyle && itemStyle.StyleType == style.StyleType)
                    {
                        itemStyle.IsCurrentStyle = false;
                        InitGridManual(position, selectedType);
                        this.DrawingSettings.StyleCollection.SetCurrentStyle(style.StyleType, style);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The item Value holds the StyleType as an int. Changing the filter always reselects the
        /// first row, or nothing if the new list is empty.
        /// </summary>
        private void comboType_SelectedItemChanged(object sender, EventArgs e)
        {
            UIComboBoxItem item = this.comboType.SelectedItem;
            StyleType type = (StyleType)item.Value;
            this.selectedType = type;
            InitGridManual(0, selectedType);
        }

        /// <summary>
        /// A row must be selected because SetPropertyGrid takes the new style's type from the
        /// selected row's Type cell.
        /// </summary>
        private void btNew_Click(object sender, EventArgs e)
        {
            if (this.gridStyles.SelectedItems.Count < 1)
            {
                CPUserMessage.ShowWarning(DlgStyleStrings.SelectOneStyleTypeString, "");
                return;
            }

            SetControls(ApplyOperation.New);
        }

        /// <summary>
        /// Saves the whole document and closes the dialog with OK, so changes already made to the
        /// collection are kept.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.currentGraphDoc.Save();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Default and current styles are refused before asking; a successful deletion rebuilds the
        /// grid for the combo's type and selects the first row.
        /// </summary>
        private void btDelete_Click(object sender, EventArgs e)
        {
            if (gridStyles.SelectedItems.Count > 0)
            {
                CPStyle style = (CPStyle)gridStyles.SelectedItems[0].GetRow().Cells["Style"].Value;

                if (style.IsDefaultStyle)
                {
                    CPUserMessage.ShowWarning(DlgStyleStrings.DefaultCannotBeDeleted,"");
                    return;
                }

                if (style.IsCurrentStyle)
                {
                    CPUserMessage.ShowWarning(DlgStyleStrings.CurrentCannotBeDeleted, "");
                    return;
                }

                if (DeleteStyle(style))
                {
                    InitGridManual(0, (StyleType)comboType.SelectedValue);
                }
            }
            else
            {
                CPUserMessage.ShowWarning(DlgStyleStrings.SelectOneStyle, "");
            }
        }
        
        /// <summary>
        /// Nothing happens until the editor's style passes ValidateStyle. In New mode the style is
        /// added and row 0 is selected; in every case the dialog then returns to browsing mode.
        /// </summary>
        private void btApply_Click(object sender, EventArgs e)
        {
            if (ValidateStyle())
            {
                if (applyOperation == ApplyOperation.New)
                {
                    CreateStyle();
                    gridStyles.SelectedItems.Clear();
                    gridStyles.SelectedItems.Add(0);
                }

                SetControls(ApplyOperation.None);
            }
        }

        /// <summary>
        /// Leaves any pending creation and rebuilds the editor for the selected row, discarding the
        /// blank style that was being filled in.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            SetControls(ApplyOperation.None);
            if (this.gridStyles.SelectedItems.Count > 0)
                SetPropertyGrid(gridStyles.SelectedItems[0].Position);
        }

        /// <summary>
        /// Disposes the previous editor, then builds a new one for the selected row's type. With a
        /// position of 0 or more it edits that row's style; with -1 it edits a fresh blank style of
        /// the same type, which is how New gets its editor.
        /// </summary>
        private void SetPropertyGrid(int itemPosition)
        {
            if (this.stylePropertyGrid != null)
            {
                this.groupBox.Controls.Remove(this.stylePropertyGrid);
                stylePropertyGrid.Dispose();
                this.imgIconeStyle.Visible = false;
                this.lbStyle.Visible = false;
            }

            // With no selected row the icon and label stay hidden and no editor is shown.
            if (this.gridStyles.SelectedItems.Count < 1)
                return;

            this.imgIconeStyle.Visible = true;
            this.lbStyle.Visible = true;

            // The type always comes from the selected row, even when a blank style is built, so a
            // new style takes the kind of the row selected when New was pressed.
            StyleType type = (StyleType)(this.gridStyles.SelectedItems[0].GetRow().Cells["Type"].Value);

            CPGraphic.Pattern.CPPatternLine defaultPattern = this.DrawingSettings.PatternCollection.Get(new System.Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));

            switch (type)
            {
                // Each case below follows the same order: the editor is created hidden at the
                // origin, added to groupBox, given the style as DefaultObject, and only then
                // docked to fill and made visible.
                case StyleType.PointStyle:
                {
                    CPStylePointStyle style = null;
                    if (itemPosition >= 0)
                    {
                        style = (CPStylePointStyle)this.gridStyles.SelectedItems[0].GetRow().Cells["Style"].Value;
                    }
                    else
                    {
                        style = new CPStylePointStyle("", "", this.DrawingSettings);
                    }

                    this.imgIconeStyle.Image = this.imageListIcons.Images[4];
                    this.lbStyle.Text = DlgStyleStrings.pointStyle;

                    PGStylePointStyle poit = new PGStylePointStyle(AppCfg.Instance.AppSettings, style, this);
                    poit.Visible = false;
                    poit.Location = new Point(0, 0);
                    poit.Size = new Size(1000, 1000);
                    stylePropertyGrid = poit;
                    this.groupBox.Controls.Add(this.stylePropertyGrid);
                    stylePropertyGrid.DefaultObject = style;

                    poit.Dock = DockStyle.Fill;
                    poit.Visible = true;

                    break;
                }
                case StyleType.SheetStyle:
                {
                    CPStyleSheetStyle style = null;
                    if (itemPosition >= 0)
                    {
                        style = (CPStyleSheetStyle)this.gridStyles.SelectedItems[0].GetRow().Cells["Style"].Value;
                    }
                    else
                    {
                        // A blank sheet style needs two extra size arguments; the values passed
                        // here are the ones every new sheet style starts with.
                        style = new CPStyleSheetStyle("", "", this.DrawingSettings, 1.144, 0.821);
                    }

                    this.imgIconeStyle.Image = this.imageListIcons.Images[0];
                    this.lbStyle.Text = DlgStyleStrings.sheetStyle;

                    PGStyleSheetStyle sheet = new PGStyleSheetStyle(AppCfg.Instance.AppSettings, style, this);
                    sheet.Visible = false;
                    sheet.Location = new Point(0, 0);
                    this.stylePropertyGrid = sheet;
                    this.groupBox.Controls.Add(this.stylePropertyGrid);
                    stylePropertyGrid.DefaultObject = style;

                    sheet.Dock = DockStyle.Fill;
                    sheet.Visible = true;

                    break;
                }
                case StyleType.TableStyle:
                {
                    CPStyleTableStyle style = null;
                    if (itemPosition >= 0)
                    {
                        style = (CPStyleTableStyle)this.gridStyles.SelectedItems[0].GetRow().Cells["Style"].Value;
                    }
                    else
                    {
                        style = new CPStyleTableStyle("", "", this.DrawingSettings);
                    }

                    this.imgIconeStyle.Image = this.imageListIcons.Images[1];
                    this.lbStyle.Text = DlgStyleStrings.tableStyle;

                    PGStyleTableStyle table = new PGStyleTableStyle(AppCfg.Instance.AppSettings, style, this);
                    table.Visible = false;
                    table.Location = new Point(0, 0);
                    table.Size = new Size(1000, 1000);
                    this.stylePropertyGrid = table;
                    this.groupBox.Controls.Add(this.stylePropertyGrid);
                    stylePropertyGrid.DefaultObject = style;

                    table.Dock = DockStyle.Fill;
                    table.Visible = true;

                    break;
                }
                case StyleType.GraphicScaleStyle:
                {
                    CPStyleGraphicScaleStyle style = null;
                    if (itemPosition >= 0)
                    {
                        style = (CPStyleGraphicScaleStyle)this.gridStyles.SelectedItems[0].GetRow().Cells["Style"].Value;
                    }
                    else
                    {
                        style = new CPStyleGraphicScaleStyle("", "", this.DrawingSettings);
                    }

                    this.imgIconeStyle.Image = this.imageListIcons.Images[2];
                    this.lbStyle.Text = DlgStyleStrings.graphicScaleStyle;

                    PGStyleGraphicScaleStyle scale = new PGStyleGraphicScaleStyle(AppCfg.Instance.AppSettings, style, this);
                    scale.Visible = false;
                    scale.Location = new Point(0, 0);
                    this.stylePropertyGrid = scale;
                    this.groupBox.Controls.Add(this.stylePropertyGrid);
                    stylePropertyGrid.DefaultObject = style;

                    scale.Dock = DockStyle.Fill;
                    scale.Visible = true;

                    break;
                }
                case StyleType.RampStyle:
                {
                    CPStyleRampStyle style = null;
                    if (itemPosition >= 0)
                    {
                        style = (CPStyleRampStyle)this.gridStyles.SelectedItems[0].GetRow().Cells["Style"].Value;
                    }
                    else
                    {
                        style = new CPStyleRampStyle("", "", DrawingSettings);
                    }

                    this.imgIconeStyle.Image = this.imageListIcons.Images[3];
                    this.lbStyle.Text = DlgStyleStrings.rampStyle;

                    PGStyleRampStyle ramp = new PGStyleRampStyle(AppCfg.Instance.AppSettings, style, this);
                    ramp.Visible = false;
                    ramp.Location = new Point(0, 0);
                    this.stylePropertyGrid = ramp;
                    this.groupBox.Controls.Add(this.stylePropertyGrid);
                    stylePropertyGrid.DefaultObject = style;

                    ramp.Dock = DockStyle.Fill;
                    ramp.Visible = true;

                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Records the mode and sets the controls for it. In browsing mode everything is enabled.
        /// In New mode the grid, combo, Delete, OK and New are disabled so only Apply or Cancel can
        /// end it, and an editor on a blank style is opened.
        /// </summary>
        private void SetControls(ApplyOperation applyOp)
        {
            this.applyOperation = applyOp;
            if (applyOp == ApplyOperation.None)
            {
                this.buttonApply.Visible = true;
                this.buttonCancel.Visible = true;
                this.buttonDelete.Enabled = true;
                this.buttonOK.Enabled = true;
                this.gridStyles.Enabled = true;
                this.comboType.Enabled = true;
                this.buttonNew.Enabled = true;
            }
            else
            {
                this.buttonApply.Visible = true;
                this.buttonCancel.Visible = true;
                this.buttonDelete.Enabled = false;
                this.buttonOK.Enabled = false;
                this.gridStyles.Enabled = false;
                this.comboType.Enabled = false;

                SetPropertyGrid(-1);

                this.buttonNew.Enabled = false;
            }
        }

        /// <summary>
        /// Needs an editor to exist. The trimmed name must not be empty, and in New mode no style
        /// of the same type may already have that trimmed name; any failure shows an error and
        /// returns false.
        /// </summary>
        private bool ValidateStyle()
        {
            string name = stylePropertyGrid.Style.Name.Trim();
            if ( name.Length <= 0)
            {
                CPUserMessage.ShowError(DlgStyleStrings.CannotBeEmpty, "");
                return false;
            }

            if (applyOperation == ApplyOperation.New)
            {
                if (DrawingSettings.StyleCollection.GetStyle(stylePropertyGrid.Style.StyleType, name) != null)
                {
                    CPUserMessage.ShowError(DlgStyleStrings.MustBeUnique, "");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the editor's style to the collection and makes it current there if the editor
        /// marked it so, then appends a grid row for it.
        /// </summary>
        private void CreateStyle()
        {
            this.DrawingSettings.StyleCollection.Add(stylePropertyGrid.Style);
            if (stylePropertyGrid.Style.IsCurrentStyle)
            {
                this.DrawingSettings.StyleCollection.SetCurrentStyle(stylePropertyGrid.Style.StyleType, stylePropertyGrid.Style);
            }

            GridEXRow row = this.gridStyles.AddItem();
            UpdateGridItem(row, stylePropertyGrid.Style);
        }

        /// <summary>
        /// Reapplies the current-style setting of the edited style to the collection and refreshes
        /// the selected row, which is taken to be the row being edited.
        /// </summary>
        private void UpdateStyle(int position)
        {
            if (stylePropertyGrid.Style.IsCurrentStyle)
            {
                this.DrawingSettings.StyleCollection.SetCurrentStyle(stylePropertyGrid.Style.StyleType, stylePropertyGrid.Style);
            }

            GridEXRow row =this.gridStyles.SelectedItems[0].GetRow();
            UpdateGridItem(row, stylePropertyGrid.Style);
        }

        /// <summary>
        /// Returns true only when the style is not null, the user answers Yes, and the collection
        /// removes it; if Remove fails the user is told and false is returned.
        /// </summary>
        private bool DeleteStyle(CPStyle style)
        {
            if (style == null)
            {
                CPUserMessage.ShowError(DlgStyleStrings.InvaliInvalidStyleString, "");
                return false;
            }

            DialogResult res = CPUserMessage.ShowQuestion(DlgStyleStrings.TheStyleString + style.Name + DlgStyleStrings.WillBeDeletedString, "");

            if (res == DialogResult.Yes)
            {
                if (this.DrawingSettings.StyleCollection.Remove(style))
                {
                    return true;
                }
                else
                {
                    CPUserMessage.ShowQuestion(DlgStyleStrings.NotPossibleToDeleteString, "");
                }
            }

            return false;
        }

        /// <summary>
        /// Row fonts are set per row in UpdateGridItem; this handler adds no formatting.
        /// </summary>
        private void gridStyles_FormattingRow(object sender, RowLoadEventArgs e)
        {

        }
    }
}
