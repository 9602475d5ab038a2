/*
 * Lets the user edit a road stakeout's list of insertion stakes in a grid, check them against the
 * stakeout's chainage range and apply them. The constructor records the progressives of the first
 * and last stakes and the road document. Load binds the stakeout's insertion list, or a new one,
 * to the grid. Cell edits turn typed stake names into progressives, and btInsert_Click checks
 * every row, asks before removing earlier inserted stakes that are no longer listed, and then asks
 * the stakeout to insert stakes. Edits, menu actions and buttons all work on the same
 * InsertionList, and changes are flagged in bChanged and docRoad.Changed.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using SysaNix;
using CPControls;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.HorizontalAlignment;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    public partial class DlgInsertion : Dialogs.DlgBasic.DlgParent
    {
        #region Properties

        /// <summary>
        /// Null after the parameterless constructor, and then Load returns at once and nothing is
        /// bound.
        /// </summary>
        public CPStakeout Stakeout { get; set; }

        /// <summary>
        /// Set by cell edits and by the context-menu line operations, then copied into DocChanged
        /// and reset when the dialog is closed.
        /// </summary>
        bool bChanged = false;

        /// <summary>
        /// The list bound to the grid. In Load it wraps Stakeout.Insertions, so grid edits go
        /// straight to the stakeout's own list.
        /// </summary>
        BindingList<CPInsertion> InsertionList { get; set; }

        /// <summary>
        /// Filled in Load with the same insertion objects as InsertionList, as references rather
        /// than copies.
        /// </summary>
        BindingList<CPInsertion> InsertionListBak { get; set; }

        /// <summary>
        /// Requires the horizontal alignment's parent to be a CPGraphDocRoad; any other parent
        /// makes the cast yield null and the property access throws.
        /// </summary>
        private CPSettings Settings
        {
            get { return (Stakeout.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad).Settings; }
        }
        private CPRoadSettings RoadSettings
        {
            get { return Settings.RoadSettings; }
        }
        CPGraphic.Document.CPGraphDocRoad docRoad;

        public bool DocChanged { get; set; }

        /// <summary>
        /// Range limits taken from the first and last stake in the constructor; both stay 0 with
        /// the parameterless constructor.
        /// </summary>
        private double startProgressive = 0;
        private double endProgressive = 0;

        #endregion

        #region constructor

        public DlgInsertion()
        {
            InitializeComponent();
            Stakeout = null;
        }

        /// <summary>
        /// Requires GetStakes to return at least one stake, because items 0 and Count - 1 are read
        /// as the range limits.
        /// </summary>
        public DlgInsertion(CPStakeout stakeout)
        {
            InitializeComponent();
            Stakeout = stakeout;
            CPStakeCollection stakes = Stakeout.GetStakes();
            startProgressive = stakes[0].Progressive.Value;
            endProgressive = stakes[stakes.Count - 1].Progressive.Value;

            docRoad = (Stakeout.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad);
        }

        #endregion

        # region Methods

        private void DlgInsertion_Load(object sender, EventArgs e)
        {
            // Skips binding in the designer and when no stakeout was supplied.
            if (DesignMode || Stakeout == null) return;

            DocChanged = false;

            // Existing insertions are refreshed with the current staking notation and interval, so
            // their names and progressives follow the present road settings.
            if (Stakeout.Insertions != null)
            {

                InsertionList = new BindingList<CPInsertion>(Stakeout.Insertions);
                foreach (CPInsertion insertion in InsertionList)
                {
                    insertion.SetStakeProperties(Settings.RoadSettings.StakingNotation, Stakeout.StakeoutInterval);
                }

                InsertionListBak = new BindingList<CPInsertion>();

                foreach (CPInsertion i in InsertionList)
                {
                    InsertionListBak.Add(i);
                }
            }
            else
            {
                // The new list is assigned to the stakeout too, so rows added in the grid belong
                // to it.
                InsertionListBak = new BindingList<CPInsertion>();

                InsertionList = Stakeout.Insertions = new BindingList<CPInsertion>();
            }
            RefreshGrid();
        }

        /// <summary>
        /// RetrieveStructure rebuilds the columns from the bound items, so SetColumns has to run
        /// afterwards or its headers, widths and edit modes would be lost.
        /// </summary>
        private void RefreshGrid()
        {
            gridInsertion.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            InsertionList.RaiseListChangedEvents = true;
            gridInsertion.SetDataBinding(InsertionList, null);
            gridInsertion.RetrieveStructure();
            gridInsertion.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            gridInsertion.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            gridInsertion.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
            gridInsertion.SelectedItems.Clear();
            SetColumns();
        }

        /// <summary>
        /// Set the column's Header, sice and positions
        /// </summary>
        private void SetColumns()
        {
            gridInsertion.SetTextColumn("StakeName", DlgInsertionStrings.StakeName, 0, 100, true, false, Janus.Windows.GridEX.EditType.TextBox);
            // Progressive cannot be edited; it is filled only by parsing the stake name in
            // gridInsertion_CellValueChanged.
            gridInsertion.SetDimensionColumn("Progressive", DlgInsertionStrings.Progressive, 1, 100, Settings.LinearPrecision, true, false, Janus.Windows.GridEX.EditType.NoEdit);
        }

        /// <summary>
        /// The typed name is parsed with the road's notation and interval, and PositiveInfinity is
        /// treated as unparsable and ignored. The range test is strict: with stakes from 0 to 500,
        /// a name parsing to 500 gives a warning and Progressive keeps its old value. Any non-blank
        /// name marks the document changed, even a rejected one.
        /// </summary>
        private void gridInsertion_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (e.Column.Key == "StakeName")
            {
                string stakeName = (string)gridInsertion.GetValue(e.Column);

                if (stakeName.Trim().Length > 0)
                {
                    double chainage = CPStakeFormatter.Parse(stakeName, Settings.RoadSettings.StakingNotation, Stakeout.StakeoutInterval);

                    if (chainage != double.PositiveInfinity)
                    {
                        if (chainage > startProgressive && chainage < endProgressive)
                        {
                            gridInsertion.SetValue(gridInsertion.RootTable.Columns["Progressive"], chainage);

                        }
                        else
                        {
                            CPUserMessage.ShowWarning(DlgInsertionStrings.NewStakeProgressive);
                        }
                    }

                    docRoad.Changed = true;
                }

            }

        }

        /// <summary>
        /// New grid rows are built with the current notation and interval, so that parsing and
        /// formatting match the rest of the list.
        /// </summary>
        private void gridInsertion_GetNewRow(object sender, Janus.Windows.GridEX.GetNewRowEventArgs e)
        {
            e.NewRow = new CPInsertion(Settings.RoadSettings.StakingNotation, Stakeout.StakeoutInterval);
        }

        private void gridInsertion_CellEdited(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            bChanged = true;

            docRoad.Changed = true;
        }

        /// <summary>
        /// A No answer keeps the list; any other answer empties it and refetches the grid.
        /// </summary>
        private void btClear_Click(object sender, EventArgs e)
        {
            DialogResult resp = CPUserMessage.ShowQuestion(DialogsStringTable.DeleteAll);

            if (resp == DialogResult.No)
            {
                return;
            }

            InsertionList.Clear();
            gridInsertion.Refetch();
        }

        /// <summary>
        /// ReadGrid rejects the close if any list entry is null. DialogResult is set to OK just
        /// before the check, so the branch always runs and DocChanged always ends true here.
        /// Stakeout.Insertions is then replaced by a new BindingList wrapping InsertionList.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (!ReadGrid())
            {
                return;
            }

            DialogResult = DialogResult.OK;

            this.DocChanged = bChanged;
            bChanged = false;

            if (DialogResult == DialogResult.OK)
            {
                Stakeout.Insertions = new BindingList<CPInsertion>(InsertionList);

                DocChanged = true;
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns false at the first null entry and true for an empty list.
        /// </summary>
        private bool ReadGrid()
        {
            for (int i = 0; i < InsertionList.Count; i++)
            {

                CPInsertion insertion = InsertionList[i];
                if (insertion == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// stakes holds the stakes already inserted for this stakeout, selected by type and Guid.
        /// With no insertions and no such stakes the dialog simply closes with OK.
        /// </summary>
        private void btInsert_Click(object sender, EventArgs e)
        {
            CPStakeCollection stakes = Stakeout.GetStakes().Get(StakeType.Insertion, Stakeout.Guid);

            if (Stakeout.Insertions.Count == 0 && stakes.Count == 0)
            {

                DialogResult = System.Windows.Forms.DialogResult.OK;
                return;
            }

            // The grid's data source is InsertionList, bound in RefreshGrid.
            BindingList<CPInsertion> data = (BindingList<CPInsertion>)gridInsertion.DataSource;

            for (int i = 0; i < data.Count; i++)
            {

                string stakeName = data[i].StakeName;

                double chainage = CPStakeFormatter.Parse(stakeName, Settings.RoadSettings.StakingNotation, Stakeout.StakeoutInterval);


                // This check includes both limits, unlike the strict test made while editing: with
                // a range of 0 to 500, 500 passes here. An unparsable name parses to
                // PositiveInfinity and fails. The warning gives the row as 1-based, and
                // DialogResult None keeps the dialog open.
                if (chainage < startProgressive || chainage > endProgressive)
                {
                    CPUserMessage.ShowWarning(string.Format(DlgInsertionStrings.InconsistentProgressive, i + 1));
                    DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }
            }

            Stakeout.GetStakes();

            CPStakeCollection insertedStakesToRemove = new CPStakeCollection(Stakeout);

            // Existing stakes are matched to insertions only by exact equality of progressive. For
            // example, with stakes at 120 and 240 and one insertion at 120, only the stake at 240
            // is queued for removal.
            if (stakes.Count > 0)
            {
                foreach (CPStake s in stakes)
                {
                    bool found = false;
                    foreach (CPInsertion i in InsertionList)
                    {
                        if (s.Progressive.Value == i.Progressive.Value)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        insertedStakesToRemove.Add(s);
                    }
                }
            }
            if (insertedStakesToRemove.Count > 0)
            {
                // The names of the stakes to remove are formatted with the current notation and
                // joined with " ; " for the confirmation message.
                string stakeNames = "";
                bool first = true;
                foreach (CPStake s in insertedStakesToRemove)
                {
                    if (!first) stakeNames += " ; ";

                    string text = CPStakeFormatter.ToString(s.Progressive.Value, Settings.RoadSettings.StakingNotation, Stakeout.StakeoutInterval);
                    stakeNames += text;
                    first = false;
                }
                string msg = DlgInsertionStrings.DeleteMsg + stakeNames + "\r\n\r\n" + DlgInsertionStrings.Confirm;

                // Cancel leaves the dialog open. No closes it with OK and neither removes nor
                // inserts stakes. Yes removes the queued stakes and continues to the insertion.
                DialogResult answer = CPUserMessage.ShowQuestionCancel(msg);

                if (answer == DialogResult.Cancel)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }
                else if (answer == DialogResult.No)
                {
                    this.DialogResult = DialogResult.OK;
                    return;
                }
                else
                {
                    if (Stakeout.ClearInsertionData(insertedStakesToRemove))
                    {
                        docRoad.Changed = true;
                    }
                }
            }
            // Runs after any removal, so the stakes are inserted against the updated stake set.
            Stakeout.InsertStakes();

            // Once set, the changed flag is never cleared here; it is also set whenever any
            // insertion exists.
            docRoad.Changed = docRoad.Changed || Stakeout.Insertions.Count > 0;

            DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// Insert a new stake line at the current row of the grid
        /// </summary>
        private void InsertLine()
        {
            // If the Current Row os the Grid is the new empty row (by the Greed) - Return without cretion a new row

            if (gridInsertion.CurrentRow.RowType == Janus.Windows.GridEX.RowType.NewRecord &&
                gridInsertion.CurrentRow.DataRow == null)
                return;

            // If have a row in edit mode try to commit changes and return if it is no possible

            if (!gridInsertion.UpdateData())
                return;

            // Save the current line index in the grid
            int Line = gridInsertion.CurrentRow.Position;

            // Captura a lista de variáveis da inserção
            BindingList<CPInsertion> data = (BindingList<CPInsertion>)gridInsertion.DataSource;

            // Cria uma nova variável da inserção
            CPInsertion insertion = new CPInsertion(RoadSettings.StakingNotation, Stakeout.StakeoutInterval);

            // Insere a nova variável da inserção na lista
            data.Insert(gridInsertion.Row, insertion);

            // Atualiza a tabela
            gridInsertion.Refetch();

            // Restore the last selected line
            gridInsertion.Row = Line;

            // Altera o indicador de modificação de dados
            bChanged = true;
        }

        /// <summary>
        /// Remove the selected stake line from the grid
        /// </summary>
        private void DeleteLine()
        {
            // Only ordinary record rows are removed; the new-record row and other row types are
            // ignored.
            BindingList<CPInsertion> data = (BindingList<CPInsertion>)gridInsertion.DataSource;

            if (gridInsertion.CurrentRow.RowType != Janus.Windows.GridEX.RowType.Record)
                return;

            CPInsertion stake = data[gridInsertion.Row];

            int Line = gridInsertion.CurrentRow.Position;

            // Exclui a variável referente à linha selecionada
            data.RemoveAt(gridInsertion.Row);

            // Atualiza a tabela
            gridInsertion.Refetch();

            // Altera o indicador de modificação de dados
            bChanged = true;
        }

        /// <summary>
        /// The list is cleared only on Yes, but bChanged is set whatever the answer.
        /// </summary>
        private void DeleteAllLines()
        {
            DialogResult resp = CPUserMessage.ShowQuestion(DlgInsertionStrings.DeleteAll);

            if (resp == DialogResult.Yes)
            {
                InsertionList.Clear();
                gridInsertion.Refetch();
            }

            // Altera o indicador de modificação de dados
            bChanged = true;
        }


        /// <summary>
        /// The three context-menu items hand off to InsertLine, DeleteLine and DeleteAllLines.
        /// </summary>
        private void insertStakeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertLine();
        }

        private void deleteStakeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteLine();
        }

        private void deleteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteAllLines();
        }

        /// <summary>
        /// The menu is opened only on a right click, at the click point in grid coordinates.
        /// </summary>
        private void gridInsertion_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Mostra o menu
                contextMenu.Show(gridInsertion, e.Location);
            }
        }

        #endregion
    }
}
