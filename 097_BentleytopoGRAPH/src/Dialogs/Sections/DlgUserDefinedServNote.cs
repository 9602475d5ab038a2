/*
 * Edits a file of user-defined service-note layouts. Each layout is a list of lines, and each line
 * is a list of columns. Every line carries column titles and widths, and the last line also
 * carries the data settings: content, alignment, point type, point number and specification. The
 * collection is loaded from the path given to the constructor and listed in the list box, and it
 * is written back when the form closes. Spinners choose a line and a column, and the
 * previous-value fields let their handlers write the editor contents back into the column being
 * left before loading the next one. Apply copies the editors into the current layout, validates it
 * and adds a new layout to the collection.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using SysaNix;
using CPGraphic.Document.Settings.ServicingNotes;
using TortaTix.Roads.Sections.ServicingNotes;
using UDSNContents = TortaTix.Roads.Sections.ServicingNotes.UDSNContents;
using UDSNHorizAlign = TortaTix.Roads.Sections.ServicingNotes.UDSNHorizAlign;
using UDSNPointType = TortaTix.Roads.Sections.ServicingNotes.UDSNPointType;
using Janus.Windows.EditControls;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Janus.Windows.GridEX.EditControls;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgUserDefinedServNote : DlgParent
    {
        /// <summary>
        /// The layout being edited. Every spinner handler indexes into its ColumnsList, so it must
        /// hold at least one line with at least one column whenever those handlers run.
        /// </summary>
        public CPUserDefServiceNote UserDefinedServNote { get; set; }

        /// <summary>
        /// Path of the layout file, used by both Load and Save.
        /// </summary>
        private string filePath = "";
        /// <summary>
        /// The layouts shown in the list box. Delete and Apply change this in memory, and it
        /// reaches disk only through SaveUserDefinedServNote on closing.
        /// </summary>
        private CPUserDefServiceNoteCollection userDefSNCollection = new CPUserDefServiceNoteCollection();
        /// <summary>
        /// Width copied from the data column width box when "same size" is checked, then stamped
        /// onto each data column that is saved while the box stays checked.
        /// </summary>
        private int sizeForSameSize;
        /// <summary>
        /// 1-based title column number last shown in the editors, so the handlers know which column
        /// should receive the typed title and width before they switch.
        /// </summary>
        private int NumberOfColumn_prevValue = 1;
        /// <summary>
        /// 1-based data column number last shown in the data editors.
        /// nudNumberOfDataColumn_ValueChanged stores the editor contents into this column before it
        /// loads the next one.
        /// </summary>
        private int NumberOfDataCol_prevValue = 1;
         /// <summary>
         /// 1-based title line number last shown. nudChangeNumberOfLine_ValueChanged uses it to
         /// write pending edits back to the line being left.
         /// </summary>
         private int NumberOfLine_prevValue = 1;
         /// <summary>
         /// True while the layout is not yet in the collection. It turns off the confirmation
         /// prompts for resizing, makes Apply add the layout, and turns on the duplicate-name
         /// check.
         /// </summary>
         private bool bNewUserDefinedSN;

        /// <summary>
        /// Builds the dialog for a layout file path and starts on a fresh, unsaved layout.
        /// </summary>
        public DlgUserDefinedServNote(string serviceNotePath)
        {
            InitializeComponent();

            filePath = serviceNotePath;
            this.bNewUserDefinedSN = true;
            this.NumberOfColumn_prevValue = 1;
            this.NumberOfDataCol_prevValue = 1;
            this.UserDefinedServNote = new CPUserDefServiceNote();
            // Gives the fresh layout one line of one column, so that index 0 is valid for the
            // spinner handlers.
            AddOneEmptyLineOfColumns();
            // With one line, the line selector can only be 1.
            nudChangeNumberOfLine.Maximum = this.UserDefinedServNote.ColumnsList.Count;
            this.userDefSNCollection = CreateExamples();
            this.userDefSNCollection = CPUserDefServiceNoteCollection.Load(filePath);
            // The combo boxes have to hold their items before anything sets SelectedValue on them.
            PopulateComboBoxes();
            nudChangeNumberOfColumn.Maximum = 1;
            this.nudNumberOfDataColumn.Maximum = 1;
        }
        #region General Procedures

        /// <summary>
        /// Rebuilds the list box from the collection. The items are the layout objects themselves,
        /// so selecting one edits that object in place.
        /// </summary>
        private void FillUserDefSNListControl()
        {
            listBoxUseDefSN.Items.Clear();
            foreach (CPUserDefServiceNote userDefSN in this.userDefSNCollection)
            {
                listBoxUseDefSN.Items.Add(userDefSN);
            }
        }

        /// <summary>
        /// Reloads the collection from the file when the form is shown and lists its layouts.
        /// </summary>
        private void DlgUserDefinedServNote_Load(object sender, EventArgs e)
        {
            this.userDefSNCollection = CPUserDefServiceNoteCollection.Load(filePath);
            this.FillUserDefSNListControl();
        }

        /// <summary>
        /// Writes the whole collection to the file. When Save reports failure it shows an error and
        /// returns false.
        /// </summary>
        private bool SaveUserDefinedServNote()
        {
            if (!userDefSNCollection.Save(this.filePath))
            {
                CPUserMessage.ShowError(DlgUserDefinedSNStrings.ErrorSavingUDSNFile);
                return false;
            }
            return true;
        }

        #endregion


        #region ComboBox Procedures

        /// <summary>
        /// Fills the content, alignment and point type combos. The point specification combo is
        /// filled later, for each point type, by comboPointType_SelectedIndexChanged.
        /// </summary>
        private void PopulateComboBoxes()
        {
            PopulateComboContent();
            PopulateComboHorizAlignment();
            PopulateComboPointType();
        }
        /// <summary>
        /// Each item pairs a display string with an enum value, so handlers can cast SelectedValue
        /// back to UDSNContents. The blank first item stands for None.
        /// </summary>
        private void PopulateComboContent()
        {
            comboContent.Items.Add(new UIComboBoxItem(string.Empty, UDSNContents.None));
            comboContent.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.UDSNContentsPoint, UDSNContents.Point));
            comboContent.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.UDSNContentsStakeName, UDSNContents.StakeName));
            comboContent.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.UDSNContentEmptyCol, UDSNContents.EmptyCol));
            comboContent.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.UDSNContentsFixedText, UDSNContents.FixedText));
            comboContent.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.UDSNContentsStakeDesc, UDSNContents.StakeDesc));
            comboContent.SelectedValue = UDSNContents.None;
        }
        /// <summary>
        /// Alignment choices, with a blank item for None that stays selected until the user picks
        /// one.
        /// </summary>
        private void PopulateComboHorizAlignment()
        {
            comboHorizAlignment.Items.Add(new UIComboBoxItem(string.Empty, UDSNHorizAlign.None));
            comboHorizAlignment.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.AlignLeft, UDSNHorizAlign.Left));
            comboHorizAlignment.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.AlignCenter, UDSNHorizAlign.Center));
            comboHorizAlignment.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.AlignRight, UDSNHorizAlign.Right));
            comboHorizAlignment.SelectedValue = UDSNHorizAlign.None;
        }
        /// <summary>
        /// Point types. Choosing one rebuilds the specification list through
        /// comboPointType_SelectedIndexChanged.
        /// </summary>
        private void PopulateComboPointType()
        {
            comboPointType.Items.Add(new UIComboBoxItem(string.Empty, UDSNPointType.None));
            comboPointType.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.UDSNPointTypeProject, UDSNPointType.Project));
            comboPointType.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.UDSNPointTypeTerrain, UDSNPointType.Terrain));
            comboPointType.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.UDSNPointTypeBaseLine, UDSNPointType.BaseLine));
            comboPointType.SelectedValue = UDSNPointType.None;
        }

        /// <summary>
        /// Loads a layout into the controls. It returns without changes for a null layout or one
        /// with no lines. Assigning spinner values here raises their ValueChanged handlers, and the
        /// Focused checks in those handlers keep prompts and resizing from running.
        /// </summary>
        private void FillControls(CPUserDefServiceNote userDef)
        {
            if (userDef == null || userDef.ColumnsList.Count == 0)
            {
                return;
            }

            this.editUDSNName.Text = userDef.Name;
            // The number of lines sets both the title line count and the upper limit of the line
            // selector.
            int numLines = userDef.ColumnsList.Count;
            int numCol = 1; //first Column
            int changeLines = numLines;
            this.nudDefNumberOfTitleLines.Value = numLines;
            this.nudChangeNumberOfLine.Maximum = numLines;

            // The column count shown is taken from the first line.
            this.nudDefNumberOfColumn.Value = userDef.ColumnsList[numCol - 1].Count;
            this.nudChangeNumberOfColumn.Maximum = userDef.ColumnsList[numCol - 1].Count;
            // Selects the last line, which is the data line, so nudChangeNumberOfLine_ValueChanged
            // loads its first column.
            this.nudChangeNumberOfLine.Value = changeLines;

            // Setting Value to Maximum and then back to 1 forces
            // nudNumberOfDataColumn_ValueChanged to run and fill the data editors from the data
            // line. When Maximum is 1 neither assignment changes the value, no event fires, and
            // the branch below fills the editors directly.
            int temp = (int)nudNumberOfDataColumn.Maximum;
            this.nudNumberOfDataColumn.Value = this.nudNumberOfDataColumn.Maximum;
            this.nudNumberOfDataColumn.Value = 1;

            NumberOfDataCol_prevValue = 1;

            if (temp == 1)
            {
                CPUserDefSNColumn colData = UserDefinedServNote.ColumnsList[numLines - 1][0];
                FillDataColumsControls(colData);
            }

            // Shows the title and width of the column now chosen by the two selector spinners.
            int indexLine = (int)nudChangeNumberOfLine.Value - 1;
            int indexCol = (int)nudChangeNumberOfColumn.Value - 1;
            
            CPUserDefSNColumn col = UserDefinedServNote.ColumnsList[indexLine][indexCol];

            editColumnTitle.Text = col.TitleText;
            numEditColumnWidth.Value = col.Width;
        }

        /// <summary>
        /// Sets which data editors are usable for the chosen content. It first resets the point
        /// combos and hides the fixed-text box, then re-enables only what the content needs: all
        /// three combos for Point, the text box for FixedText. EmptyCol also clears and disables
        /// alignment.
        /// </summary>
        private void comboContent_SelectedIndexChanged(object sender, EventArgs e)
        {
            UDSNContents contentType = (UDSNContents)comboContent.SelectedValue;
            comboHorizAlignment.Enabled = true;
            EnableDisableComboBox(comboPointType, false);
            EnableDisableComboBox(comboPointSpecification, false);
            editFixedText.Visible = false;
            if (contentType == UDSNContents.Point)
            {
                comboPointType.Enabled = true;
                comboHorizAlignment.Enabled = true;
                comboPointSpecification.Enabled = true;
            }
            else if (contentType == UDSNContents.EmptyCol)
            {
                EnableDisableComboBox(comboHorizAlignment, false);
                EnableDisableComboBox(comboPointSpecification, false);
            }
            else if (contentType == UDSNContents.FixedText)
            {
                editFixedText.Visible = true;
            }
        }
        /// <summary>
        /// Disabling a combo first assigns 0 to its SelectedValue, so it does not keep showing a
        /// choice that no longer applies.
        /// </summary>
        private void EnableDisableComboBox(UIComboBox combo, bool bEnable)
        {
            if (!bEnable)
                combo.SelectedValue = 0;
            combo.Enabled = bEnable;

        }

        private void comboHorizAlignment_SelectedIndexChanged(object sender, EventArgs e)
        {
            UDSNHorizAlign horizAlign = (UDSNHorizAlign)comboHorizAlignment.SelectedValue;
        }

        /// <summary>
        /// Rebuilds the specification list for the chosen point type. Project adds eight entries
        /// and shows the point number editor, and Terrain adds two. Any other type, None included,
        /// gets the five base-line entries. The selection then returns to the blank None item.
        /// </summary>
        private void comboPointType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UDSNPointType pointType = (UDSNPointType)comboPointType.SelectedValue;

            comboPointSpecification.Items.Clear();
            comboPointSpecification.Items.Add(new UIComboBoxItem(string.Empty, UDSNContentInfo.None));
            // The point number editor is hidden unless the type is Project.
            this.labelPtNumber.Visible = this.editPtNumber.Visible = false;
            if (pointType == UDSNPointType.Project)
            {
                this.labelPtNumber.Visible = this.editPtNumber.Visible = true;

                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.ProjPointNYCoordinate, UDSNContentInfo.ProjPointNYCoordinate));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.ProjPointEXCoordinate, UDSNContentInfo.ProjPointEXCoordinate));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.ProjPointElevation, UDSNContentInfo.ProjPointElevation));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.ProjPointHeight, UDSNContentInfo.ProjPointHeight));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.ProjPointCutFillHeight, UDSNContentInfo.ProjPointCutFillHeight));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.ProjPointPointNumber, UDSNContentInfo.ProjPointPointNumber));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.ProjPointDistToBL, UDSNContentInfo.ProjPointDistToBL));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.ProjPointSlopeToAxis, UDSNContentInfo.ProjPointSlopeToAxis));
            }
            else if (pointType == UDSNPointType.Terrain)
            {
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.TerrPointSingleOrLeftAxisElev, UDSNContentInfo.TerrPointSingleOrLeftAxisElev));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.TerrPointRightAxisElev, UDSNContentInfo.TerrPointRightAxisElev));
            }
            else
            {
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.BLPointProjectElevation, UDSNContentInfo.BLPointProjectElevation));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.BLPointTerrainElevation, UDSNContentInfo.BLPointTerrainElevation));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.BLPointCutFillHeight, UDSNContentInfo.BLPointCutFillHeight));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.BLPointNYCoorAxis, UDSNContentInfo.BLPointNYCoorAxis));
                comboPointSpecification.Items.Add(new UIComboBoxItem(DlgUserDefinedSNStrings.BLPointEXCoorAxis, UDSNContentInfo.BLPointEXCoorAxis));
            }

            comboPointSpecification.SelectedValue = UDSNContentInfo.None;
        }


        #endregion ComboBox Procedures
        #region Event Handles

        private void listBoxUseDefSN_SelectedIndexChanged(object sender, EventArgs e)
        { 
        }

        /// <summary>
        /// Loads the selected layout. The previous-value trackers are reset to 1 because
        /// ClearControls puts every selector back to 1. When nothing is selected, the cast gives
        /// null and FillControls leaves the cleared controls as they are.
        /// </summary>
        private void listBoxUseDefSN_SelectedValueChanged(object sender, EventArgs e)
        {
            this.NumberOfColumn_prevValue = 1;
            this.NumberOfDataCol_prevValue = 1;
            this.NumberOfLine_prevValue = 1;

            ClearControls();
            this.UserDefinedServNote = listBoxUseDefSN.SelectedItem as CPUserDefServiceNote;
            this.FillControls(UserDefinedServNote);

            // Cleared only after loading, so the prompts in the count handlers stay quiet while
            // FillControls assigns values.
            this.bNewUserDefinedSN = false;
        }

        /// <summary>
        /// Resizes the layout to the requested number of title lines. For a stored layout the
        /// change only counts when the user edits this spinner, and it must be confirmed.
        /// </summary>
        private void nudDefNumberOfTitleLines_ValueChanged(object sender, EventArgs e)
        {
            if (!this.bNewUserDefinedSN)
            {
                // Programmatic assignments from FillControls and ClearControls leave this spinner
                // unfocused, so they do not prompt and do not resize.
                if (!nudDefNumberOfTitleLines.Focused)
                    return;

                if( CPUserMessage.ShowQuestion( DlgUserDefinedSNStrings1.UDSNWantToChangeNumberOfLines, "")
                    != DialogResult.Yes)
                {
                    // Moving focus away first makes the reset below re-enter this handler
                    // unfocused, so it returns at once instead of asking again.
                    this.nudChangeNumberOfLine.Focus();
                    nudDefNumberOfTitleLines.Value = this.UserDefinedServNote.ColumnsList.Count;
                    return;
                }
            }

            if (this.UserDefinedServNote != null)
            {
                // The difference between requested and current line counts. For example, 4 lines
                // reduced to 2 gives numChange 2.
                int numChange = Math.Abs( (int)nudDefNumberOfTitleLines.Value - this.UserDefinedServNote.ColumnsList.Count);

                if (nudDefNumberOfTitleLines.Value > this.UserDefinedServNote.ColumnsList.Count)
                {
                    // New lines are appended at the end, each with one empty column. The previous
                    // last line stops being the data line.
                    for (int i = 0; i < numChange; i++)
                        AddOneEmptyLineOfColumns();

                }
                else if (nudDefNumberOfTitleLines.Value < this.UserDefinedServNote.ColumnsList.Count)
                {
                    int iDefault = this.UserDefinedServNote.ColumnsList.Count - 1;

                    for (int iPos = this.UserDefinedServNote.ColumnsList.Count - numChange, i = iDefault; i >= iPos; i--)
                    {
                        this.UserDefinedServNote.ColumnsList.RemoveAt(i);
                    }
                }

                // The line selector is bounded by the new count and moved to the first line.
                this.nudChangeNumberOfLine.Maximum = this.UserDefinedServNote.ColumnsList.Count;
                this.nudChangeNumberOfLine.Value = 1;
            }

        }

        /// <summary>
        /// Resizes the columns of the line chosen by nudChangeNumberOfLine. The old size is read
        /// first, so a declined prompt can restore the spinner to it.
        /// </summary>
        private void nudDefNumberOfColumn_ValueChanged(object sender, EventArgs e)
        {

            int indexLine = (int)nudChangeNumberOfLine.Value - 1;
            int oldSize = this.UserDefinedServNote.ColumnsList[indexLine].Count;
           
            if (!this.bNewUserDefinedSN)
            {
                // As with the line count, a stored layout only resizes on a focused user edit,
                // after confirmation.
                if (!nudDefNumberOfColumn.Focused)
                    return;

                if( CPUserMessage.ShowQuestion( DlgUserDefinedSNStrings1.UDSNWantToChangeNumberOfColumns, "")
                != DialogResult.Yes)
                {
                    // Focus moves first so that restoring oldSize re-enters this handler unfocused
                    // and returns without prompting.
                    this.nudChangeNumberOfColumn.Focus();
                    nudDefNumberOfColumn.Value = oldSize;
                    return;
                }
            }

            // The column selector cannot go past the new count.
            this.nudChangeNumberOfColumn.Maximum = nudDefNumberOfColumn.Value;

            int numChange = Math.Abs((int)nudDefNumberOfColumn.Value - oldSize);
            if (nudDefNumberOfColumn.Value > oldSize)
            {
                // Growing appends default columns at the end of the line, for example 2 to 4 adds
                // two.
                for (int i = 0; i < numChange; i++)
                {
                    this.UserDefinedServNote.ColumnsList[indexLine].Add(new CPUserDefSNColumn());

                }
            }
            else if (nudDefNumberOfColumn.Value < oldSize)
            {
                // Shrinking removes columns from the end, for example 4 to 2 removes indexes 3 and
                // 2.
                int iDefault = oldSize - 1;

                for (int iPos = oldSize - numChange, i = iDefault; i >= iPos; i--)
                {
                    this.UserDefinedServNote.ColumnsList[indexLine].RemoveAt(i);
                }
            }
            // When the chosen line is the last one, its columns are also the data columns, so the
            // data column spinners follow the new count.
            if (nudChangeNumberOfLine.Maximum == nudChangeNumberOfLine.Value)
            {
                nudTotalNumberOfDataColumn.Value = nudDefNumberOfColumn.Value;
                nudNumberOfDataColumn.Maximum = nudDefNumberOfColumn.Value;
            }
        }

        /// <summary>
        /// Switches the title editors to another line. It first saves the title and width typed for
        /// the previously shown line and column, then shows the column chosen on the new line. It
        /// also runs when FillControls, ClearControls or the title-line handler assign this
        /// spinner.
        /// </summary>
        private void nudChangeNumberOfLine_ValueChanged(object sender, EventArgs e)
        {
            if (this.UserDefinedServNote != null)
            {
                int prevIndexLine = this.NumberOfLine_prevValue -1;
                int indexLine = (int)nudChangeNumberOfLine.Value - 1;
                // Guards against a selector value above the current line count, which can happen
                // while lines are being removed.
                if (indexLine >= this.UserDefinedServNote.ColumnsList.Count)
                    return;

                // Assigning the column count raises nudDefNumberOfColumn_ValueChanged. Because the
                // value matches the line's real size, that handler adds or removes nothing.
                this.nudChangeNumberOfColumn.Maximum = this.UserDefinedServNote.ColumnsList[indexLine].Count;
                this.nudDefNumberOfColumn.Value = this.UserDefinedServNote.ColumnsList[indexLine].Count;

                int prevIndexCol = NumberOfColumn_prevValue - 1;

                // The previous line may have been removed by a shrink. It is then skipped rather
                // than indexed.
                CPUserDefSNColumn prevCol = (prevIndexLine < this.UserDefinedServNote.ColumnsList.Count)
                    ? this.UserDefinedServNote.ColumnsList[prevIndexLine][prevIndexCol] : null;
                // An empty title box leaves the stored title as it is, and a trimmed non-empty one
                // replaces it.
                if (prevCol != null && this.editColumnTitle.Text.Length > 0)
                {
                    prevCol.TitleText = this.editColumnTitle.Text.Trim();
                }

                if (prevCol != null && this.numEditColumnWidth.Value != null)
                {
                    prevCol.Width = Convert.ToInt32(this.numEditColumnWidth.Value);
                }

                bool bChange = true;
                CPUserDefSNColumn col;
                // A line with only one column shows that column directly, and the general branch
                // below is skipped.
                if (this.nudChangeNumberOfColumn.Value == 1 && this.nudChangeNumberOfColumn.Maximum == 1)
                {
                    col = this.UserDefinedServNote.ColumnsList[indexLine][0];
                    this.editColumnTitle.Text = col.TitleText;
                    this.numEditColumnWidth.Value = col.Width;
                    bChange = false;
                }

                int indexCol = (int)nudChangeNumberOfColumn.Value - 1;
                if (bChange)
                {
                    CPUserDefSNColumn col2 = this.UserDefinedServNote.ColumnsList[indexLine][indexCol];

                    this.editColumnTitle.Text = col2.TitleText;
                    this.numEditColumnWidth.Value = col2.Width;

                }

                // Records which column is now shown, so the next switch saves into it.
                NumberOfColumn_prevValue = (int)nudChangeNumberOfColumn.Value;
            }
            NumberOfLine_prevValue = (int)nudChangeNumberOfLine.Value;
        }

        /// <summary>
        /// Moves the title editors to another column of the current line. The handler acts only on
        /// user edits: programmatic changes return at the Focused check and leave
        /// NumberOfColumn_prevValue as it was.
        /// </summary>
        private void nudChangeNumberOfColumn_ValueChanged(object sender, EventArgs e)
        {
            if (this.UserDefinedServNote != null)
            {

                if (!nudChangeNumberOfColumn.Focused)
                    return;

                // Pulls the selector back to the line's column count. Focus moves first so the
                // re-entrant call returns at the Focused check.
                if (nudChangeNumberOfColumn.Value > this.nudDefNumberOfColumn.Value)
                {
                    editColumnTitle.Focus();
                    nudChangeNumberOfColumn.Value = nudDefNumberOfColumn.Value;
                }
                int indexLine = (int)nudChangeNumberOfLine.Value - 1;
                int indexCol = (int)nudChangeNumberOfColumn.Value - 1;
                int prevCol = NumberOfColumn_prevValue - 1;

                // When the previously shown column no longer exists, for example after the line
                // shrank, nothing is saved and only the tracker moves.
                if (indexLine >= this.UserDefinedServNote.ColumnsList.Count || prevCol >= this.UserDefinedServNote.ColumnsList[indexLine].Count)
                {
                    NumberOfColumn_prevValue = (int)nudChangeNumberOfColumn.Value;
                    return;
                }

                CPUserDefSNColumn col = this.UserDefinedServNote.ColumnsList[indexLine][prevCol];
                // Saves the editors into the column being left. An empty width box converts from
                // null to 0, which ValidateData later reports as a column without width.
                col.TitleText = this.editColumnTitle.Text.Trim();
                col.Width = Convert.ToInt32(this.numEditColumnWidth.Value);


                // The new column is loaded only if it exists on this line.
                if (this.UserDefinedServNote.ColumnsList[indexLine].Count > indexCol)
                {
                    CPUserDefSNColumn col2 = this.UserDefinedServNote.ColumnsList[indexLine][indexCol];

                    this.editColumnTitle.Text = col2.TitleText;
                    this.numEditColumnWidth.Value = col2.Width;
                }

            }
            NumberOfColumn_prevValue = (int)nudChangeNumberOfColumn.Value;
        }

        /// <summary>
        /// Moves the data editors between columns of the last line. It shows the new column's
        /// width, saves the editor contents into the column being left when some content is chosen,
        /// and then fills the editors from the new column. It also runs on programmatic changes,
        /// such as the Maximum-then-1 step in FillControls.
        /// </summary>
        private void nudNumberOfDataColumn_ValueChanged(object sender, EventArgs e)
        {
            if (this.UserDefinedServNote != null)
            {

                // Data columns always live on the last line of ColumnsList.
                int lastLine = this.UserDefinedServNote.ColumnsList.Count - 1;
                

                int indexNewCol = (int)nudNumberOfDataColumn.Value - 1;
                int prevCol = NumberOfDataCol_prevValue - 1;

                // Clamps the target to the last existing column. For example, value 5 on a
                // 3-column line reads index 2.
                if (this.UserDefinedServNote.ColumnsList[lastLine].Count <= indexNewCol)
                    indexNewCol = this.UserDefinedServNote.ColumnsList[lastLine].Count-1;

                // When the column being left was removed, its edits are dropped and only the
                // tracker is updated.
                if (prevCol > this.UserDefinedServNote.ColumnsList[lastLine].Count - 1)
                {
                    NumberOfDataCol_prevValue = (int)nudNumberOfDataColumn.Value;
                    return;
                }

                editDataColumnWidth.Value = this.UserDefinedServNote.ColumnsList[lastLine][indexNewCol].Width;
                
                // With no content chosen, the column being left keeps its stored data settings, so
                // a blank editor never erases them.
                if ((UDSNContents)comboContent.SelectedValue != UDSNContents.None)
                {
                    CPUserDefSNColumn col = this.UserDefinedServNote.ColumnsList[lastLine][prevCol];
                    col.Contents = (UDSNContents)comboContent.SelectedValue;
                    col.FixedText = editFixedText.Text;
                    col.Align = (UDSNHorizAlign)comboHorizAlignment.SelectedValue;
                    col.PointType = (UDSNPointType)comboPointType.SelectedValue;
                    // An empty point number is stored as -1. ValidateData rejects -1 for Project
                    // points.
                    col.PointNumber = (editPtNumber.Value == null ? -1 : Convert.ToInt32(editPtNumber.Value));
                    col.ContentInfo = (UDSNContentInfo)comboPointSpecification.SelectedValue;
                    // With "same size" checked, every saved data column takes the width captured
                    // by chkSameSize_CheckedChanged.
                    if (chkSameSize.Checked)
                    {
                        col.Width = sizeForSameSize;
                        editDataColumnWidth.Value = sizeForSameSize;
                    }
                }


                CPUserDefSNColumn col2 = this.UserDefinedServNote.ColumnsList[lastLine][indexNewCol];

                FillDataColumsControls(col2);
            }
            NumberOfDataCol_prevValue = (int)nudNumberOfDataColumn.Value;
        }

        /// <summary>
        /// Copies every editor into the layout before validation. The title editors go to the
        /// selected line and column, and the data editors go to the selected column of the last
        /// line. Unlike the switch handler, it stores the data settings even when the content is
        /// None.
        /// </summary>
        private void SaveDataColumnsData()
        {
            int indexLine = (int)nudChangeNumberOfLine.Value - 1;
            int indexCol = (int)nudChangeNumberOfColumn.Value - 1;
            CPUserDefSNColumn colTitle = this.UserDefinedServNote.ColumnsList[indexLine][indexCol];
            // An empty title or width box keeps the stored value instead of clearing it.
            if (this.editColumnTitle.Text.Length > 0)
            {
                colTitle.TitleText = this.editColumnTitle.Text.Trim();
            }

            if (this.numEditColumnWidth.Value != null)
            {
                colTitle.Width = Convert.ToInt32(this.numEditColumnWidth.Value);
            }

            int lastLine = this.UserDefinedServNote.ColumnsList.Count - 1;
            int lastCol = (int)nudNumberOfDataColumn.Value - 1;
            CPUserDefSNColumn col = this.UserDefinedServNote.ColumnsList[lastLine][lastCol];
            col.Contents = (UDSNContents)comboContent.SelectedValue;
            col.FixedText = editFixedText.Text;
            col.Align = (UDSNHorizAlign)comboHorizAlignment.SelectedValue;
            col.PointType = (UDSNPointType)comboPointType.SelectedValue;
            col.PointNumber = (editPtNumber.Value == null ? -1 : Convert.ToInt32(editPtNumber.Value));
            col.ContentInfo = (UDSNContentInfo)comboPointSpecification.SelectedValue;
            if (chkSameSize.Checked)
            {
                col.Width = sizeForSameSize;
                editDataColumnWidth.Value = sizeForSameSize;
            }
        }

        /// <summary>
        /// Shows a data column in the data editors. Content is assigned first because its change
        /// handler resets and disables the point and alignment combos. The per-content fillers then
        /// set only what that content uses. The total and the data column limit are refreshed from
        /// the last line's column count.
        /// </summary>
        private void FillDataColumsControls(CPUserDefSNColumn column)
        {
            comboContent.SelectedValue = column.Contents;
            int lastLine = this.UserDefinedServNote.ColumnsList.Count - 1;
            nudTotalNumberOfDataColumn.Value = this.UserDefinedServNote.ColumnsList[lastLine].Count;

            nudNumberOfDataColumn.Maximum = nudTotalNumberOfDataColumn.Value;

            if (column.Contents == UDSNContents.Point)
            {
                FillControlsContentPoint(column);
            }
            else if (column.Contents == UDSNContents.FixedText)
            {
                FillControlsContentFixedText(column);
            }
            else if (column.Contents == UDSNContents.StakeName || column.Contents == UDSNContents.StakeDesc)
            {
                FillControlsContentStakeNameDesc(column);
            }
        }

        /// <summary>
        /// The point type is set before the specification because the type's change handler
        /// rebuilds the specification list and resets it to None. Setting the specification first
        /// would lose it. A stored point number of -1 leaves the editor as it is.
        /// </summary>
        private void FillControlsContentPoint(CPUserDefSNColumn column)
        {
            comboHorizAlignment.SelectedValue = column.Align;
            comboPointType.SelectedValue = column.PointType;
            if ((column.PointType == UDSNPointType.Project) && (column.PointNumber != -1))
                editPtNumber.Value = column.PointNumber;
            comboPointSpecification.SelectedValue = column.ContentInfo;
        }

        /// <summary>
        /// Stake name and stake description only carry an alignment.
        /// </summary>
        private void FillControlsContentStakeNameDesc(CPUserDefSNColumn column)
        {
            comboHorizAlignment.SelectedValue = column.Align;
        }

        private void FillControlsContentFixedText(CPUserDefSNColumn column)
        {
            // The fixed-text box is filled from FixedText, the same field SaveDataColumnsData
            // stores that box into.
            editFixedText.Text = column.FixedText;
            comboHorizAlignment.SelectedValue = column.Align;
        }

        /// <summary>
        /// Checking the box captures the current data column width for later saves. With no width
        /// yet, it shows a message and nothing is captured. Unchecking changes nothing stored.
        /// </summary>
        private void chkSameSize_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSameSize.Checked)
            {
                if (this.editDataColumnWidth.Value != null)
                {
                    this.sizeForSameSize = (int)this.editDataColumnWidth.Value;
                }
                else
                    CPUserMessage.Show(DlgUserDefinedSNStrings1.UDSNCompleteLeftGroup);
            }
        }

        #endregion Event Handles

        /// <summary>
        /// Starts a new unsaved layout with one line of one column. The layout is replaced before
        /// ClearControls, so the ValueChanged handlers that ClearControls raises work on the new
        /// one-line layout.
        /// </summary>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            NumberOfColumn_prevValue = 1;
            NumberOfDataCol_prevValue = 1;
            NumberOfLine_prevValue = 1;
            this.UserDefinedServNote = new CPUserDefServiceNote();
            AddOneEmptyLineOfColumns();
            this.ClearControls();
            this.bNewUserDefinedSN = true;
        }

        #region Validation Procedures

        /// <summary>
        /// Resets every editor to its empty or 1 state, then pins both column selectors' limits to
        /// 1 to match a one-column layout. It leaves the layout object untouched.
        /// </summary>
        public void ClearControls()
        {
            this.editUDSNName.Text = string.Empty;
            this.nudDefNumberOfTitleLines.Value = 1;
            this.nudChangeNumberOfLine.Value = 1;
            this.nudDefNumberOfColumn.Value = 1;
            this.nudChangeNumberOfColumn.Value = 1;
            this.nudTotalNumberOfDataColumn.Value = 1;
            this.nudNumberOfDataColumn.Value = 1;
            this.editColumnTitle.Text = string.Empty;
            this.numEditColumnWidth.Text = string.Empty;
            this.editDataColumnWidth.Text = string.Empty;
            this.comboContent.SelectedValue = UDSNContents.None;
            this.comboHorizAlignment.SelectedValue = UDSNHorizAlign.None;
            this.comboPointType.SelectedValue = UDSNPointType.None;
            this.comboPointSpecification.SelectedValue = UDSNContentInfo.None;
            this.editFixedText.Text = string.Empty;
            this.editPtNumber.Text = string.Empty;
            nudChangeNumberOfColumn.Maximum = 1;
            this.nudNumberOfDataColumn.Maximum = 1;


        }

        /// <summary>
        /// After confirmation, removes the selected layout from the collection and refreshes the
        /// list. The file changes only when the form closes.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            CPUserDefServiceNote userDefService = listBoxUseDefSN.SelectedItem as CPUserDefServiceNote;
            if (userDefService == null)
                return;
            string messageInterp = DlgUserDefinedSNStrings.SureRemove + " " + userDefService.Name + " ?";
            DialogResult result = CPUserMessage.ShowQuestion(messageInterp);
            if (result == DialogResult.Yes)
            {
                this.userDefSNCollection.Remove(userDefService);
                FillUserDefSNListControl();
            }
        }

        /// <summary>
        /// Copies the name and the editor contents into the current layout and validates it. A new
        /// layout is added to the collection and stops counting as new, and the list is rebuilt
        /// from the collection. If validation fails, the model keeps the copied edits but the
        /// collection is not changed.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            UserDefinedServNote.Name = editUDSNName.Text;
            SaveDataColumnsData();
            if (this.ValidateData())
            {
                if (this.bNewUserDefinedSN)
                {
                    userDefSNCollection.Add(UserDefinedServNote);    
                    this.listBoxUseDefSN.Items.Add(UserDefinedServNote);
                    this.bNewUserDefinedSN = false;
                }

                FillUserDefSNListControl();
            }

        }

        /// <summary>
        /// Every close writes the collection to disk, including closes through the Close button. A
        /// failed save shows an error but does not cancel the close.
        /// </summary>
        private void DlgUserDefinedServNote_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.SaveUserDefinedServNote();
        }

        /// <summary>
        /// Checks the layout before Apply stores it. Most problems are gathered into one message.
        /// An empty name for a new layout, a duplicate name and unequal line widths stop the check
        /// at once.
        /// </summary>
        private bool ValidateData()
        {

            StringBuilder errorMsg = new StringBuilder();
            string carriageReturn = "\r\n";

            if (UserDefinedServNote.Name.Length == 0)
                errorMsg.Append(DlgUserDefinedSNStrings.MustBeNamed);
            else if (this.bNewUserDefinedSN)
            {
                // Only new layouts are checked for an existing name, so renaming a stored layout
                // is not compared against the others.
                if (ServiceNoteNameExists(UserDefinedServNote.Name))
                {
                    CPUserMessage.Show(DlgUserDefinedSNStrings.UDSNNameExists);
                    return false;
                }
            }
            // Every line's column widths must add up to the same total. In the first built-in
            // example 240, 120+120, 4×60 and 12×20 all give 240, while a line of 120+100=220 would
            // fail. A line summing to zero leaves the reference at 0, so the next line sets it.
            int firstTotalWidth = 0;
            for (int line = 0; line < this.UserDefinedServNote.ColumnsList.Count; line++)
            {
                int totalWidthLine = 0;
                for (int col = 0; col < this.UserDefinedServNote.ColumnsList[line].Count; col++)
                {
                    CPUserDefSNColumn column = this.UserDefinedServNote.ColumnsList[line][col];
                    totalWidthLine += column.Width;
                }

                if (firstTotalWidth == 0)
                    firstTotalWidth = totalWidthLine;

                else if (totalWidthLine != firstTotalWidth)
                {
                    errorMsg.Append(DlgUserDefinedSNStrings1.TotalWidthError);
                    CPUserMessage.Show(errorMsg.ToString());
                    return false;
                }
            }

            for (int line = 0; line < this.UserDefinedServNote.ColumnsList.Count; line++)
            {
                for (int col = 0; col < this.UserDefinedServNote.ColumnsList[line].Count; col++)
                {
                    // Prefix naming the 1-based cell, for example "Lin: 2 Col: 3-".
                    string position = "Lin: " + (line + 1).ToString() + " Col: " + (col + 1).ToString() + "-";
                    CPUserDefSNColumn column = this.UserDefinedServNote.ColumnsList[line][col];

                    if (column.Width == 0)
                        errorMsg.Append(position + DlgUserDefinedSNStrings.ColumnWithoutWidth + carriageReturn);

                    if (column.TitleText.Length == 0)
                        errorMsg.Append(position + DlgUserDefinedSNStrings.ColumnWithoutTitle + carriageReturn);

                    // Content rules apply only to the last line, the only line whose data settings
                    // the editors write.
                    if (line == this.UserDefinedServNote.ColumnsList.Count - 1)
                    {
                        if (column.Contents == UDSNContents.FixedText && column.FixedText.Length == 0)
                            errorMsg.Append(position + DlgUserDefinedSNStrings.ColumnWithoutTitle + carriageReturn);

                        // A Project point needs a point number, and -1 means the editor was left
                        // empty.
                        if (column.Contents == UDSNContents.Point
                            && column.PointType == UDSNPointType.Project
                            && column.PointNumber == -1)
                            errorMsg.Append(position + DlgUserDefinedSNStrings.PointNumberNotInformed + carriageReturn);
                    }

                }
            }

            if (errorMsg.Length > 0)
            {
                CPUserMessage.Show(errorMsg.ToString());
                return false;
            }
            return true;
        }

        #endregion Validation Procedures

        /// <summary>
        /// Compares names ordinally, ignoring case, so "Road" and "ROAD" clash. The loop stops at
        /// the first match.
        /// </summary>
        private bool ServiceNoteNameExists(string newName)
        {
            bool nameExists = false;

            foreach (CPUserDefServiceNote userDefVserviceNote in this.userDefSNCollection)
            {
                if (string.Equals(userDefVserviceNote.Name, newName, StringComparison.OrdinalIgnoreCase))
                { nameExists = true; break; }
            }
            return nameExists;

        }
        #region Create Example

        /// <summary>
        /// Builds two sample layouts in code. In both, every line adds up to the same total width,
        /// as ValidateData requires. Example1 has three title lines and a data line of 12 columns
        /// of width 20, each line totalling 240. Example2 has two title lines and a data line of 6
        /// columns of width 30, each line totalling 180.
        /// </summary>
        private CPUserDefServiceNoteCollection CreateExamples()
        {
            CPUserDefServiceNoteCollection collSN = new CPUserDefServiceNoteCollection();
            CPUserDefServiceNote sn;
            #region Example1
            sn = new CPUserDefServiceNote();
            sn.Name = "Example1";
            sn.ShowGrid = true;
            sn.ColumnsList = new CPUserDefSNColumnsList();

            //Title Line 1 - Obs
            CPUserDefSNColumnCollection listTitle1 = new CPUserDefSNColumnCollection();
            CPUserDefSNColumn col2 = new CPUserDefSNColumn(
                UDSNContents.None,
                UDSNHorizAlign.None,
                UDSNPointType.None,
                UDSNContentInfo.None,
                240, //width,
                "Angle", //title,
                -1,
                ""); //fixedText
            listTitle1.Add(col2);

            //Title Line 2 - 
            CPUserDefSNColumnCollection listTitle2 = new CPUserDefSNColumnCollection();
            CPUserDefSNColumn col2Line2_1 = new CPUserDefSNColumn(
                UDSNContents.None,
                UDSNHorizAlign.None,
                UDSNPointType.None,
                UDSNContentInfo.None,
                120, //width,
                "Line 1", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Line2_2 = new CPUserDefSNColumn(
                UDSNContents.None,
                UDSNHorizAlign.None,
                UDSNPointType.None,
                UDSNContentInfo.None,
                120, //width,
                "Line 2", //title,
                -1,
                ""); //fixedText

            listTitle2.Add(col2Line2_1);
            listTitle2.Add(col2Line2_2);

            //Title Line 3 - 
            CPUserDefSNColumnCollection listTitle3 = new CPUserDefSNColumnCollection();
            CPUserDefSNColumn col2Line3_1 = new CPUserDefSNColumn(
                UDSNContents.None,
                UDSNHorizAlign.None,
                UDSNPointType.None,
                UDSNContentInfo.None,
                60, //width,
                "Begin", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Line3_2 = new CPUserDefSNColumn(
                UDSNContents.None,
                UDSNHorizAlign.None,
                UDSNPointType.None,
                UDSNContentInfo.None,
                60, //width,
                "End", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Line3_3 = new CPUserDefSNColumn(
                UDSNContents.None,
                UDSNHorizAlign.None,
                UDSNPointType.None,
                UDSNContentInfo.None,
                60, //width,
                "Begin", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Line3_4 = new CPUserDefSNColumn(
                UDSNContents.None,
                UDSNHorizAlign.None,
                UDSNPointType.None,
                UDSNContentInfo.None,
                60, //width,
                "End", //title,
                -1,
                ""); //fixedText
            listTitle3.Add(col2Line3_1);
            listTitle3.Add(col2Line3_2);
            listTitle3.Add(col2Line3_3);
            listTitle3.Add(col2Line3_4);

            //Data Line - 
            CPUserDefSNColumnCollection listData = new CPUserDefSNColumnCollection();

            CPUserDefSNColumn col2Data_1 = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Project,
                UDSNContentInfo.ProjPointNYCoordinate,
                20, //width,
                "X", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_2 = new CPUserDefSNColumn(
                UDSNContents.StakeName,
                UDSNHorizAlign.Right,
                UDSNPointType.Project,
                UDSNContentInfo.ProjPointEXCoordinate,
                20, //width,
                "Y", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_3 = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Project,
                UDSNContentInfo.ProjPointElevation,
                20, //width,
                "Z", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_4 = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Project,
                UDSNContentInfo.ProjPointHeight,
                20, //width,
                "X", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_5 = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Project,
                UDSNContentInfo.ProjPointCutFillHeight,
                20, //width,
                "Y", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_6 = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Project,
                UDSNContentInfo.ProjPointDistToBL,
                20, //width,
                "Z", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_7 = new CPUserDefSNColumn(
                UDSNContents.StakeDesc,
                UDSNHorizAlign.Left,
                UDSNPointType.Project,
                UDSNContentInfo.ProjPointSlopeToAxis,
                20, //width,
                "X", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_8 = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Left,
                UDSNPointType.Terrain,
                UDSNContentInfo.TerrPointSingleOrLeftAxisElev,
                20, //width,
                "Y", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_9 = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Left,
                UDSNPointType.Terrain,
                UDSNContentInfo.TerrPointRightAxisElev,
                20, //width,
                "Z", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_10 = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Left,
                UDSNPointType.BaseLine,
                UDSNContentInfo.BLPointCutFillHeight,
                20, //width,
                "X", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2NDataLine_11 = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Left,
                UDSNPointType.BaseLine,
                UDSNContentInfo.BLPointNYCoorAxis,
                20, //width,
                "Y", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2NDataLine_12 = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Left,
                UDSNPointType.BaseLine,
                UDSNContentInfo.BLPointEXCoorAxis,
                20, //width,
                "Z", //title,
                -1,
                ""); //fixedText


            listData.Add(col2Data_1);
            listData.Add(col2Data_2);
            listData.Add(col2Data_3);
            listData.Add(col2Data_4);
            listData.Add(col2Data_5);
            listData.Add(col2Data_6);
            listData.Add(col2Data_7);
            listData.Add(col2Data_8);
            listData.Add(col2Data_9);
            listData.Add(col2Data_10);
            listData.Add(col2NDataLine_11);
            listData.Add(col2NDataLine_12);

            // Lines are added in display order, so the data line comes last, where the dialog
            // looks for it.
            sn.ColumnsList.Add(listTitle1);
            sn.ColumnsList.Add(listTitle2);
            sn.ColumnsList.Add(listTitle3);
            sn.ColumnsList.Add(listData);

            collSN.Add(sn);
            #endregion

            #region Example 2
            // ColumnsList is replaced just below, so Example2 gets its own lines instead of using
            // the ones passed to the constructor.
            CPUserDefServiceNote sn2 = new CPUserDefServiceNote(sn); ;
            sn2.Name = "Example2";
            sn2.ShowGrid = true;
            sn2.ColumnsList = new CPUserDefSNColumnsList();

            //Title Line 1 - Obs
            CPUserDefSNColumnCollection listTitle1_ = new CPUserDefSNColumnCollection();
            CPUserDefSNColumn col2_ = new CPUserDefSNColumn(
                UDSNContents.None,
                UDSNHorizAlign.None,
                UDSNPointType.None,
                UDSNContentInfo.None,
                180, //width,
                "Points", //title,
                -1,
                ""); //fixedText
            listTitle1_.Add(col2_);

            //Title Line 2 - 
            CPUserDefSNColumnCollection listTitle2_ = new CPUserDefSNColumnCollection();
            CPUserDefSNColumn col2Line2_1_ = new CPUserDefSNColumn(
                UDSNContents.None,
                UDSNHorizAlign.None,
                UDSNPointType.None,
                UDSNContentInfo.None,
                90, //width,
                "Left", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Line2_2_ = new CPUserDefSNColumn(
                UDSNContents.None,
                UDSNHorizAlign.None,
                UDSNPointType.None,
                UDSNContentInfo.None,
                90, //width,
                "Right", //title,
                -1,
                ""); //fixedText

            listTitle2_.Add(col2Line2_1_);
            listTitle2_.Add(col2Line2_2_);

            //Data Line - 
            CPUserDefSNColumnCollection listData_ = new CPUserDefSNColumnCollection();

            CPUserDefSNColumn col2Data_1_ = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Project,
                UDSNContentInfo.ProjPointEXCoordinate,
                30, //width,
                "X", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_2_ = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Project,
                UDSNContentInfo.ProjPointNYCoordinate,
                30, //width,
                "Y", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_3_ = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Project,
                UDSNContentInfo.ProjPointElevation,
                30, //width,
                "Z", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_4_ = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Terrain,
                UDSNContentInfo.ProjPointEXCoordinate,
                30, //width,
                "X", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_5_ = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Terrain,
                UDSNContentInfo.ProjPointNYCoordinate,
                30, //width,
                "Y", //title,
                -1,
                ""); //fixedText

            CPUserDefSNColumn col2Data_6_ = new CPUserDefSNColumn(
                UDSNContents.Point,
                UDSNHorizAlign.Right,
                UDSNPointType.Terrain,
                UDSNContentInfo.ProjPointElevation,
                30, //width,
                "Z", //title,
                -1,
                ""); //fixedText

            listData_.Add(col2Data_1_);
            listData_.Add(col2Data_2_);
            listData_.Add(col2Data_3_);
            listData_.Add(col2Data_4_);
            listData_.Add(col2Data_5_);
            listData_.Add(col2Data_6_);


            sn2.ColumnsList.Add(listTitle1_);
            sn2.ColumnsList.Add(listTitle2_);
            sn2.ColumnsList.Add(listData_);

            collSN.Add(sn2);


            #endregion

            return collSN;
        }
        #endregion


        /// <summary>
        /// Appends a line holding one default column. Adding it as a whole keeps every line with at
        /// least one column, so index 0 is always valid.
        /// </summary>
        private void AddOneEmptyLineOfColumns()
        {
            CPUserDefSNColumnCollection emptyLine = new CPUserDefSNColumnCollection();
            CPUserDefSNColumn emptyCol = new CPUserDefSNColumn();
            emptyLine.Add(emptyCol);
            this.UserDefinedServNote.ColumnsList.Add(emptyLine);
        }

        /// <summary>
        /// Mirrors the typed title width into the read-only data column width box, but only while
        /// the last line is selected and its chosen title column number matches the chosen data
        /// column number. An empty width shows as -1.
        /// </summary>
        private void numEditColumnWidth_TextChanged(object sender, EventArgs e)
        {
            int width = (this.numEditColumnWidth.Value != null) ? Convert.ToInt32(this.numEditColumnWidth.Value) : -1;
            int indexDataCol = (int)nudChangeNumberOfColumn.Value;
            if (nudChangeNumberOfLine.Maximum == nudChangeNumberOfLine.Value
                && nudNumberOfDataColumn.Value == indexDataCol)
            {
                editDataColumnWidth.Value = width;
            }

        }

    }
}
