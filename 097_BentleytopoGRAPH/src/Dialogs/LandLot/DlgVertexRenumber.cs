/*
 * Builds a dialog that lists a traverse's point names and lets the user give each one a certifier
 * code, a vertex type and a new number, held as CPRenumberInfo rows in InfoBounds. The constructor
 * fills the combos and the row list first, and the Load handler then binds the grid to that list
 * and sets up its columns. Entering a row fills its empty fields from the row above, stepping the
 * number up or down as the radio buttons say, and formats its new name with the chosen separator.
 * OK checks that every row has a new name and asks before closing if some do not.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Surveying;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.LandLot
{
    public partial class DlgVertexRenumber : DlgParent
    {
        /// <summary>
        /// Point list passed in by the caller; FillVertexNames reads it to build the rows.
        /// </summary>
        public CPTopographicPointCollection traversePoints;
        /// <summary>
        /// Holds one entry per listed vertex, in traverse order; the grid is bound to it, so a
        /// row's grid position matches its index here.
        /// </summary>
        public CPRenumberInfoCollection InfoBounds { get; set; }

        /// <summary>
        /// Position of the grid's current row, updated by the grid and code handlers; stays -1
        /// until one of them runs.
        /// </summary>
        private int CurrentRowPosition = -1;

        public DlgVertexRenumber(CPTopographicPointCollection travPoints, string certifierCode)
        {
            InitializeComponent();

            // The combos are filled before SelectedValue is set below, so those values have an
            // item to select.
            PopulateComboVertexType();
            PopulateComboSeparator();

            // Must exist before FillVertexNames adds rows to it.
            InfoBounds = new CPRenumberInfoCollection();

            traversePoints = travPoints;

            this.editCode.Text = certifierCode;

            // Setting these raises the SelectedValueChanged handlers, which decide again whether
            // buttonAll is enabled.
            this.comboVertexType.SelectedValue = VertexType.M;
            this.comboSeparator.SelectedValue = SeparatorType.Space;

            FillVertexNames();
        }

        private void DlgVertexRenumber_Load(object sender, EventArgs e)
        {
            // Binding waits for Load, after the constructor has filled InfoBounds, so the grid
            // opens with one row per vertex; RetrieveStructure builds columns from the item
            // properties, and the calls below configure them by key.
            this.gridRenumber.SetDataBinding(InfoBounds, null);
            this.gridRenumber.RetrieveStructure();

            this.gridRenumber.SetTextColumn("VertexActualNumber", LandLotStrings.ActualVertex, 0, 100, true, false, EditType.NoEdit);
            this.gridRenumber.SetTextColumn("Code", LandLotStrings.CertifierCode, 1, 40, true, false, EditType.TextBox);

            Dictionary<VertexType, string> dict = CPRenumberInfo.GetVertexTypeNames();

            this.gridRenumber.SetDropDownListColumn("VType", LandLotStrings.VertexType, 2, 40,
                CPEnumHelper<VertexType>.DictionaryToObjects(dict), true, false);

            // VertexNewNumber shows the formatted result and cannot be edited; the number itself
            // is typed in the NewNumber column, set up in the loop below.
            this.gridRenumber.SetTextColumn("VertexNewNumber", LandLotStrings.Renumber, 4, 100, true, true, EditType.NoEdit);

            // NewNumber gets no helper call, so it is found by key to set its width and caption.
            foreach (GridEXColumn column in this.gridRenumber.RootTable.Columns)
            {
                if (column.Key == "NewNumber")
                {
                    column.Width = 60;
                    column.Caption = LandLotStrings.NewNumber;
                }
            }
        }

        /// <summary>
        /// Button click
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            // Because btOk carries DialogResult.OK, the form would close anyway; answering
            // anything but Yes sets None so it stays open.
            bool renumberedOk = this.ValidateRenumbered();

            if (renumberedOk == false)
            {
                DialogResult result = CPUserMessage.ShowQuestionCancel(LandLotStrings.NotAllWereRenumbered, "", null);
                if (result != DialogResult.Yes)
                {
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each item shows the dictionary's text and carries the enum as its value, which the
        /// SelectedValue casts elsewhere read back.
        /// </summary>
        private void PopulateComboVertexType()
        {
            Dictionary<VertexType, string> dict = CPRenumberInfo.GetVertexTypeNames();
            foreach (KeyValuePair<VertexType, string> item in dict)
            {
                this.comboVertexType.Items.Add(new UIComboBoxItem(item.Value, item.Key));
            }
        }

        private void PopulateComboSeparator()
        {
            Dictionary<SeparatorType, string> dict = CPRenumberInfo.GetSeparatorTypeNames();
            foreach (KeyValuePair<SeparatorType, string> item in dict)
            {
                this.comboSeparator.Items.Add(new UIComboBoxItem(item.Value, item.Key));
            }
        }

        /// <summary>
        /// Adds one row per point in list order, skipping points of type Line and skipping the last
        /// point when its name equals the first's, so points A, B, C, A give rows A, B and C.
        /// </summary>
        private void FillVertexNames()
        {
            if (traversePoints != null)
            {
                if (traversePoints.Count > 0)
                {
                    CPTopographicPoint firstPoint = traversePoints[0];

                    for (int cnt = 0; cnt < traversePoints.Count; cnt++)
                    {
                        CPTopographicPoint travPoint = traversePoints[cnt];

                        if (!((cnt == traversePoints.Count - 1) && (travPoint.Name == firstPoint.Name)))
                        {
                            if ((travPoint.Point.GeometricType != TortaTix.General.GeometricType.Line) &&
                                (travPoint.Point.GeometricType != TortaTix.General.GeometricType.Line))
                            {
                                CPRenumberInfo info = new CPRenumberInfo();
                                info.VertexActualNumber = travPoint.Name;
                                this.InfoBounds.Add(info);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables buttonAll only when the code has 3 or 4 characters and the type is not Unknown;
        /// with no selected type the button is left as it was.
        /// </summary>
        private void EnableButtonRecalculateAll()
        {
            UIComboBoxItem item = comboVertexType.SelectedItem;
            if (item != null)
            {
                bool enable = this.CertifierCodeIsValid() && ((VertexType)item.Value != VertexType.Unknown);
                this.buttonAll.Enabled = enable;
            }
        }

        /// <summary>
        /// A valid code is copied only into the current row and only while that row's Code is
        /// empty; rows that already have a code keep it.
        /// </summary>
        private void editCode_TextChanged(object sender, EventArgs e)
        {
            if (this.gridRenumber.CurrentRow != null)
            {
                this.CurrentRowPosition = this.gridRenumber.CurrentRow.Position;
                CPRenumberInfo info = (CPRenumberInfo)this.gridRenumber.CurrentRow.DataRow;

                if (info.Code == "")
                {
                    if (this.CertifierCodeIsValid())
                    {
                        info.Code = this.editCode.Text;
                        this.gridRenumber.Refresh();
                    }
                }
            }

            this.EnableButtonRecalculateAll();
        }

        private void comboVertexType_SelectedValueChanged(object sender, EventArgs e)
        {
            this.EnableButtonRecalculateAll();
        }

        private void comboSeparator_SelectedValueChanged(object sender, EventArgs e)
        {
            this.EnableButtonRecalculateAll();
        }

        private void buttonAll_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Length alone decides; editCode's MaxLength of 4 stops longer input.
        /// </summary>
        private bool CertifierCodeIsValid()
        {
            return (this.editCode.Text.Length == 3) || (this.editCode.Text.Length == 4);
        }

        private void gridRenumber_SelectionChanged(object sender, EventArgs e)
        {
            this.CurrentRowPosition = this.gridRenumber.CurrentRow.Position;
            CPRenumberInfo currentInfo = (CPRenumberInfo)this.gridRenumber.CurrentRow.DataRow;

            // The first row takes its code and type from the editors at the top of the dialog.
            if (this.CurrentRowPosition == 0)
            {
                if (currentInfo.Code == "")
                {
                    currentInfo.Code = this.editCode.Text;
                }
                if (currentInfo.VType == VertexType.Unknown)
                {
                    currentInfo.VType = (VertexType)this.comboVertexType.SelectedValue;
                }
            }
            else
            {
                // Other rows copy from the row above only when that row already has a NewNumber.
                CPRenumberInfo prevInfo = (CPRenumberInfo)this.gridRenumber.GetRow(this.CurrentRowPosition - 1).DataRow;

                if (prevInfo.NewNumber.HasValue)
                {
                    if (currentInfo.NewNumber.HasValue == false)
                    {
                        // Increment gives previous + 1, Decrement previous - 1, so a previous 5
                        // gives 6 or 4; with Decrement and a previous 0 the number stays empty.
                        if (this.radioIncrement.Checked == true)
                        {
                            currentInfo.NewNumber = prevInfo.NewNumber + 1;
                        }
                        else
                        {
                            if ((prevInfo.NewNumber > 0) && prevInfo.NewNumber.HasValue)
                            {
                                currentInfo.NewNumber = prevInfo.NewNumber - 1;
                            }
                        }
                    }
                    if (currentInfo.Code == "")
                    {
                        currentInfo.Code = prevInfo.Code;
                    }
                    if (currentInfo.VType == VertexType.Unknown)
                    {
                        currentInfo.VType = prevInfo.VType;
                    }                   
                }
            }

            // Runs on every branch, so the row's new name follows the separator selected at that
            // moment.
            currentInfo.FormatNewVertexNumber((SeparatorType)this.comboSeparator.SelectedValue);

            this.gridRenumber.Refresh();
        }

        private void gridRenumber_TextChanged(object sender, EventArgs e)
        {
            this.CurrentRowPosition = this.gridRenumber.CurrentRow.Position;
        }

        private void gridRenumber_CellEdited(object sender, ColumnActionEventArgs e)
        {
            this.CurrentRowPosition = this.gridRenumber.CurrentRow.Position;
            CPRenumberInfo info = (CPRenumberInfo)this.gridRenumber.CurrentRow.DataRow;

            // Reformats the edited row with the current separator and redraws the grid only when
            // the call returns true.
            if (info.FormatNewVertexNumber((SeparatorType)this.comboSeparator.SelectedValue))
            {
                this.gridRenumber.Refresh();
            }          
        }

        /// <summary>
        /// Stops at the first row whose VertexNewNumber is empty and returns false; an empty
        /// InfoBounds returns true.
        /// </summary>
        private bool ValidateRenumbered()
        {
            bool ok = true;
            foreach (CPRenumberInfo info in this.InfoBounds)
            {
                if (info.VertexNewNumber.Length == 0)
                {
                    ok = false;
                    break;
                }
            }

            return ok;
        }
    }
}
