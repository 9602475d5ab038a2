/*
 * Dialog, built on EditSuper, for viewing, generating and editing the superelevation table of one
 * carriageway of a road alignment in a Janus grid. The constructor makes sure the viewed side has
 * a CPSuperCollection. Load then fills the distribution combos, binds each grid to a BindingList
 * of TagSuperelevation rows and copies the model's CPSuper entries into it. Grid and parameter
 * edits only raise the bGridEdited and bParametersEdited flags. Apply copies the grid rows back
 * into the model, clears the stakeout superelevation data and recalculates the distribution, while
 * Create rebuilds the table from the alignment's PIs before refilling the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.Windowing;
using SysaNix;
using CPControls;
using TortaTix;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.Super;
using CPGraphic;
using CPGraphic.Document;
using Janus.Windows.GridEX;

using Bentley.MicroStation.General;
using Bentley.Geometry;
using TortaTix.Roads.Sections.Template;

namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
	/// <summary>
	/// Only the carriageway chosen by VAlignment.ViewCarriagewaySide is saved or regenerated; on a
	/// dual carriageway the other side's tab is hidden at load.
	/// </summary>
	public class DlgTableSuperelevation : EditSuper
	{         
        #region Contructor

        /// <summary>
        /// The horizontal alignment and both platforms go to the base class. The vertical alignment
        /// is kept because its ViewCarriagewaySide decides which carriageway every later method
        /// reads and writes.
        /// </summary>
        public DlgTableSuperelevation(CPHAlignment hAlignment, CPVAlignment vAlignment, CPPlatform leftPlatform, CPPlatform rightPlatform)
			: base(hAlignment, leftPlatform, rightPlatform)
		{
			InitializeComponent();
            Name = "DlgTableSuperelevation";

            VAlignment = vAlignment;

            // An empty collection is created only for the viewed side and only when it is null, so
            // existing data is kept and later code that saves into it has a list; the other side's
            // collection is left as it is.
            if (VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                if (HAlignment.SuperElevWidening.LeftCWData.Superelevations == null)
                    HAlignment.SuperElevWidening.LeftCWData.Superelevations = new CPSuperCollection();
            }
            else
            {
                if (HAlignment.SuperElevWidening.RightCWData.Superelevations == null)
                    HAlignment.SuperElevWidening.RightCWData.Superelevations = new CPSuperCollection();
            }
        }

        #endregion Fim - Contructor

        #region Methods

        /// <summary>
        /// Returns at once in design mode, so the designer does not touch the alignment data. The
        /// order below matters: the combos are filled before their indexes are set, and the grids
        /// are created before they are filled.
        /// </summary>
        private void EditSuperelevationControl_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            // Obtém dados de curvatura para as fórmulas de recobrimento
            SuperElevWidening.GetPhiInfo();

            // Must run before the SelectedIndex assignments below, which index into the combo
            // items added here.
            PopulateComboBoxes();

            ShowHideControls();

            // Only a stored design speed is pushed into the base control; a null one leaves the
            // control unchanged.
            if (SuperElevWidening.DesignSpeed != null)
                SetDesignSpeed(SuperElevWidening.DesignSpeed.Value);

            // SelectedIndex is taken straight from the enum's numeric value, so it matches the
            // item order set in PopulateComboBoxes (Linear at 0, Parabolic at 1).
            comboLeftDistribution.SelectedIndex = (int)SuperElevWidening.LeftCWData.Distribution;
            editLeftLength.RealValue = SuperElevWidening.LeftCWData.ParabolaLength;

            // On a dual carriageway only the viewed side's tab stays visible. On a single
            // carriageway the left tab stands for the whole road, and the right tab and its
            // controls are never set up.
            if (DualCarriageway)
            {
                if (VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
                    pageRight.TabVisible = false;
                else
                    pageLeft.TabVisible = false;

                comboRightDistribution.SelectedIndex = (int)SuperElevWidening.RightCWData.Distribution;
                editRightLength.RealValue = SuperElevWidening.RightCWData.ParabolaLength;
            }
            else
            {
                pageRight.TabVisible = false;
                pageLeft.Text = EditSuperelevationControlStrings.SingleCarriageway;
            }      
              
            // The grids are bound and given their columns first, because FillGrids casts each
            // grid's DataSource to the list that is bound here.
            CreateGrids();

            FillGrids();

            // The combo and length assignments above fire handlers that set bParametersEdited, so
            // both flags are reset here and only later user actions count as edits.
            bParametersEdited = bGridEdited = false;
        }

        private void EditSuperelevationControl_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Thin wrapper used by Load. It must run before FillGrids, whose AddLeftTag calls need a
        /// bound BindingList on each grid.
        /// </summary>
        public void CreateGrids()
        {         
            CreateSuperelevationGrids();
        }

        /// <summary>
        /// 	 Preenche os grids com valores dos objetos. 
        /// </summary>
        public void FillGrids()
        {
            FillLeftGrid();

            // Verificação necessária pois pode haver desativado a aba direita. Com a aba desativada, o grid direito e DualCarriageway não estão alimentados.
            //  Na aba desativada, os objetos não foram preenchidos na etapa anterior.
            if (DualCarriageway)
                FillRightGrid();
        }

        /// <summary>
        /// Binds a fresh empty BindingList to each grid and lets RetrieveStructure build the
        /// columns from TagSuperelevation. It then reformats four columns: the stake as text, the
        /// progressive with the document's linear precision, and the left and right values with two
        /// decimals.
        /// </summary>
        public void CreateSuperelevationGrids()
        {
            // Aba da esquerda
            if (DualCarriageway == false)
            {
                pageLeft.Text = EditSuperelevationControlStrings.SingleCarriageway;
            }
            else
            {
                pageLeft.Text = EditSuperelevationControlStrings.LeftCarriageway;
                pageRight.Text = EditSuperelevationControlStrings.RightCarriageway;
            }

            // Binding comes first so that RetrieveStructure has a data source to build the columns
            // from.
            SetLeftDataBinding();

            gridLeft.RetrieveStructure();
            gridLeft.AllowAddNew = InheritableBoolean.True;
            gridLeft.AllowDelete = InheritableBoolean.True;
            gridLeft.AllowEdit = InheritableBoolean.True;

            // The "Stake" and "Progressive" keys are looked up by the CellValueChanged handlers,
            // so renaming a key here breaks the link from a typed stake to its progressive.
            gridLeft.SetTextColumn("Stake", EditSuperelevationControlStrings.Stake, 0, 120, true, false, EditType.TextBox);
            gridLeft.SetDimensionColumn("Progressive", EditSuperelevationControlStrings.Progressive, 1, 120, DocRoad.Settings.LinearPrecision, true, false, EditType.TextBox);
            gridLeft.SetDimensionColumn("Left", EditSuperelevationControlStrings.String5, 2, 90, 2, true, false, EditType.TextBox);
            gridLeft.SetDimensionColumn("Right", EditSuperelevationControlStrings.String6, 3, 90, 2, true, false, EditType.TextBox);
 
            // Aba da direita
            if (DualCarriageway)
            {
                // Without a dual carriageway gridRight stays unbound, which is why FillGrids skips
                // FillRightGrid in that case.
                SetRightDataBinding();

                gridRight.RetrieveStructure();
                gridRight.AllowAddNew = InheritableBoolean.True;
                gridRight.AllowDelete = InheritableBoolean.True;
                gridRight.AllowEdit = InheritableBoolean.True;

                gridRight.SetTextColumn("Stake", EditSuperelevationControlStrings.Stake, 0, 120, true, false, EditType.TextBox);
                gridRight.SetDimensionColumn("Progressive", EditSuperelevationControlStrings.Progressive, 1, 120, DocRoad.Settings.LinearPrecision, true, false, EditType.TextBox);
                gridRight.SetDimensionColumn("Left", EditSuperelevationControlStrings.String5, 2, 90, 2, true, false, EditType.TextBox);
                gridRight.SetDimensionColumn("Right", EditSuperelevationControlStrings.String6, 3, 90, 2, true, false, EditType.TextBox);
            }                                                                                                                    
        }

        /// <summary>
        /// Replaces the whole contents of elevations with one CPSuper per grid row, in grid order.
        /// A null cell is stored as Double.PositiveInfinity, the value this code uses elsewhere for
        /// "no value". The stake text is not stored; for example, a row with Progressive 120, Left
        /// 2 and an empty Right gives CPSuper {Progressive 120, Left 2, Right +∞}.
        /// </summary>
        public void SaveGridData(CPGridEX grid, CPSuperCollection elevations)
        {
            // The collection is cleared first, so a grid with no rows leaves it empty rather than
            // unchanged.
            elevations.Clear();

            foreach (GridEXRow row in grid.GetRows())
            {
                // Rows without a bound TagSuperelevation behind them add nothing.
                if (row != null)
                {
                    if (row.DataRow != null)
                    {
                        TagSuperelevation tagData = (TagSuperelevation)row.DataRow;

                        CPSuper data = new CPSuper();
                        data.Left = (tagData.Left == null) ? Double.PositiveInfinity : tagData.Left.Value;
                        data.Right = (tagData.Right == null) ? Double.PositiveInfinity : tagData.Right.Value;
                        data.Progressive = (tagData.Progressive == null) ? Double.PositiveInfinity : tagData.Progressive.Value;

                        elevations.Add(data);
                    }
                }
            }
        }

        #region Left Grid

        /// <summary>
        /// Preenche o grid esquerdo com as superelevações da pista esquerda.
        /// </summary>
        public void FillLeftGrid() 
        {
            // Appends one tag per CPSuper to gridLeft's bound list without clearing it first, so a
            // caller that refills the grid must clear the list, as CreateSuperelevationTable does.
            // A null collection leaves the grid as it is.
            if (SuperElevWidening.LeftCWData.Superelevations == null)
                return;

            TagSuperelevation tag;
            foreach (CPSuper superData in SuperElevWidening.LeftCWData.Superelevations)
            {
                tag = AddLeftTag(gridLeft);
                tag.Progressive = superData.Progressive;
                tag.Left = superData.Left;
                tag.Right = superData.Right;
            }
        }

        /// <summary>
        /// Seta o BindingList do objeto tag como o DataSource do grid.
        /// </summary>
        protected void SetLeftDataBinding()
        {
            // The designer leaves the grid Unbound; it is switched to Bound before the list is
            // attached.
            gridLeft.BoundMode = BoundMode.Bound;

            // A new list is made on every call, so calling this again drops every row shown so
            // far.
            BindingList<TagSuperelevation> dataSource = new BindingList<TagSuperelevation>();
            dataSource.RaiseListChangedEvents = true;

            gridLeft.SetDataBinding(dataSource, null);
        }

        /// <summary>
        /// Adiciona um objeto Tag à coleção de tags exibido na planilha.
        /// </summary>
        /// <param name="grid">Grid onde extrair a coleção onde acrescentar o tag.</param>
        /// <returns>Retorna o tag criado.</returns>
        private TagSuperelevation AddLeftTag(CPGridEX grid)
        {
            // This cast only works once the grid has been bound by SetLeftDataBinding or
            // SetRightDataBinding.
            BindingList<TagSuperelevation> dataSource = (BindingList<TagSuperelevation>)grid.DataSource;

            // Each tag gets the same staking notation and stakeout interval that the
            // CellValueChanged handlers use to parse stake text.
            TagSuperelevation num = new TagSuperelevation(DocRoad.Settings.RoadSettings.StakingNotation, VAlignment.Stakeout.StakeoutInterval);
            dataSource.Add(num);

            return num;
        }

        #endregion Fim - Left Grid

        #region Right Grid

        /// <summary>
        /// Preenche o grid direito com as superelevações da pista direita.
        /// </summary>
        public void FillRightGrid()
        {
            // Mirror of FillLeftGrid for gridRight. AddLeftTag works on whichever grid it is
            // given, so it serves here too.
            if (SuperElevWidening.RightCWData.Superelevations == null)
                return;

            TagSuperelevation tag;
            foreach (CPSuper superData in SuperElevWidening.RightCWData.Superelevations)
            {
                tag = AddLeftTag(gridRight);
                tag.Progressive = superData.Progressive;
                tag.Left = superData.Left;
                tag.Right = superData.Right;
            }
        }

        /// <summary>
        ///  Seta o BindingList do objeto tag como o DataSource do grid.
        /// </summary>
        protected void SetRightDataBinding()
        {
            this.gridRight.BoundMode = BoundMode.Bound;
            BindingList<TagSuperelevation> dataSource = new BindingList<TagSuperelevation>();
            dataSource.RaiseListChangedEvents = true;

            gridRight.SetDataBinding(dataSource, null);
        }

        /// <summary>
        /// Adiciona um objeto Tag à coleção de tags exibido na planilha.
        /// </summary>
        /// <param name="grid">Grid onde extrair a coleção onde acrescentar o tag.</param>
        /// <returns>Retorna o tag criado.</returns>
        private TagSuperelevation AddRightTag(CPGridEX grid)
        {
            BindingList<TagSuperelevation> dataSource = (BindingList<TagSuperelevation>)grid.DataSource;

            TagSuperelevation num = new TagSuperelevation(DocRoad.Settings.RoadSettings.StakingNotation, VAlignment.Stakeout.StakeoutInterval);
            dataSource.Add(num);

            return num;
        }

        #endregion Fim - Right Grid  

        #endregion Fim - Methods

        #region Events

        //== Cancel Button

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The user is asked about keeping changes only when the grid was edited. Answering Yes
            // runs the same save as Apply, without clearing the stakeout data or recalculating the
            // distribution.
            if (bGridEdited)
            {
                if (CPUserMessage.ShowQuestion(EditSuperelevationControlStrings.SuperElevationGridDataNotSaved, "", null) == DialogResult.Yes)
                {
                    SaveSuperelevationData();
                    bGridEdited = true;
                }
            }
        }

        //== Apply Button    

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Same early-exit test on the viewed carriageway as at the start of
            // SaveSuperelevationData.
            if (VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                if (HAlignment.SuperElevWidening.LeftCWData.Superelevations == null && !bGridEdited && HAlignment.SuperElevWidening.LeftCWData.Superelevations.Count == 0)
                    return;
            }
            else
            {
                if (HAlignment.SuperElevWidening.RightCWData.Superelevations == null && !bGridEdited && HAlignment.SuperElevWidening.RightCWData.Superelevations.Count == 0)
                    return;
            }

            // With no stored design speed the user is asked through GetDesignSpeed.
            // PositiveInfinity means none was given, so the speed is put back to null and nothing
            // is applied.
            if (SuperElevWidening.DesignSpeed == null)
            {
                if ((SuperElevWidening.DesignSpeed = GetDesignSpeed()) == Double.PositiveInfinity)
                {
                    SuperElevWidening.DesignSpeed = null;
                    return;
                }
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Saving first moves the grid rows, distribution type and parabola length into
            // SuperElevWidening. Only then is the stakeout's superelevation data cleared and the
            // distribution recalculated.
            SaveSuperelevationData();

            // Limpa todos os pontos de taq na stake que pode ter tags do poeriodo anteriror.
            VAlignment.Stakeout.ClearSuperElevationData(VAlignment);

            bGridEdited = true;

            // Recalcula a superelevação no alinhamento
            SuperElevWidening.CalculateSuperElevationDistribution(VAlignment);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        //== Create Superelevation Button

        private void buttonCreate_Click(object sender, EventArgs e)
        {
            // On success the grid holds a newly computed table, so it counts as edited.
            // ShowHideControls then decides again between the warning labels and the tabs.
            if (CreateSuperelevationTable())
            {
                bGridEdited = true;

                ShowHideControls();
            }
        }

        //== Parameters Button   

        private void buttonParameters_Click(object sender, EventArgs e)
        {
            // Opens the parameters editor modally on the same alignment and platforms. Its flags
            // are OR-ed in, so an edit made in either dialog keeps this one marked as changed.
            EditSuperelevationControl dlgParameters = new EditSuperelevationControl(HAlignment, LeftPlatform, RightPlatform);
            dlgParameters.ShowDialog();
            bParametersEdited |= dlgParameters.bParametersEdited;
            bGridEdited |= dlgParameters.bGridEdited;          
        }

        /// <summary>
        /// Writes the viewed carriageway's distribution type and parabola length from its combo and
        /// length box. The grid rows are written only when bGridEdited is set. It then clears both
        /// flags and asks the stakeout to insert the calculated superelevation stakes.
        /// </summary>
        private void SaveSuperelevationData()
        {
            // Se não houver nada para gravar no banco de dados, sai. Evitar colocar valores defautl para evitar re-calculo, etc.
            if (VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                if (HAlignment.SuperElevWidening.LeftCWData.Superelevations == null && !bGridEdited && HAlignment.SuperElevWidening.LeftCWData.Superelevations.Count == 0)
                    return;
            }
            else
            {
                if (HAlignment.SuperElevWidening.RightCWData.Superelevations == null && !bGridEdited && HAlignment.SuperElevWidening.RightCWData.Superelevations.Count == 0)
                    return;
            }

            if (VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                // SelectedItem.Value holds the DistributionType stored with each item by
                // PopulateComboBoxes.
                SuperElevWidening.LeftCWData.Distribution = (DistributionType)comboLeftDistribution.SelectedItem.Value;
                SuperElevWidening.LeftCWData.ParabolaLength = editLeftLength.RealValue;
                               
                if (bGridEdited)
                    SaveGridData(gridLeft, SuperElevWidening.LeftCWData.Superelevations);          
            }
            else
            {
                SuperElevWidening.RightCWData.Distribution = (DistributionType)comboRightDistribution.SelectedItem.Value;
                SuperElevWidening.RightCWData.ParabolaLength = editRightLength.RealValue;

                if (bGridEdited)
                    SaveGridData(gridRight, SuperElevWidening.RightCWData.Superelevations);    
            }

            bParametersEdited = bGridEdited = false;

            VAlignment.Stakeout.InsertCalculatedSuperelevationStakes(VAlignment);
        }

        //== Left Grid

        private void gridLeft_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            // Supplies the object behind the grid's add-new row. It is built the same way as in
            // AddLeftTag, so rows typed by the user get the same staking settings as loaded rows.
            e.NewRow = new TagSuperelevation(DocRoad.Settings.RoadSettings.StakingNotation, VAlignment.Stakeout.StakeoutInterval);
        }

        private void gridRight_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            e.NewRow = new TagSuperelevation(DocRoad.Settings.RoadSettings.StakingNotation, VAlignment.Stakeout.StakeoutInterval);
        }

        private void gridLeft_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            // Typing a stake fills the Progressive cell of the same row. The text is parsed with
            // the document's staking notation and stakeout interval, and a result of
            // PositiveInfinity (not parsed) leaves Progressive as it was.
            if (e.Column.Key == "Stake")
            {
                string stake = (string)this.gridLeft.GetValue(e.Column);
                double progressiva = CPStakeFormatter.Parse(stake, DocRoad.Settings.RoadSettings.StakingNotation, VAlignment.Stakeout.StakeoutInterval);

                if (progressiva != Double.PositiveInfinity)
                {
                    this.gridLeft.SetValue(this.gridLeft.RootTable.Columns["Progressive"], progressiva);
                }
            }

            // Any cell change, stake or not, marks the grid as edited.
            bGridEdited = true;
        }

        /// <summary>
        /// Same as gridLeft_CellValueChanged, for gridRight and its own columns.
        /// </summary>
        private void gridRight_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            if (e.Column.Key == "Stake")
            {
                string stake = (string)this.gridRight.GetValue(e.Column);
                double progressiva = CPStakeFormatter.Parse(stake, DocRoad.Settings.RoadSettings.StakingNotation, VAlignment.Stakeout.StakeoutInterval);

                if (progressiva != Double.PositiveInfinity)
                {
                    this.gridRight.SetValue(this.gridRight.RootTable.Columns["Progressive"], progressiva);
                }
            }

            bGridEdited = true;
        }

        /// <summary>
        /// Either this event or CellValueChanged is enough to mark the grid as changed.
        /// </summary>
        private void gridLeft_CellEdited(object sender, ColumnActionEventArgs e)
        {
            bGridEdited = true;
        }

        private void gridRight_CellEdited(object sender, ColumnActionEventArgs e)
        {
            bGridEdited = true;
        }

        //== Combo Boxes

        public void PopulateComboBoxes()
        {
            // Left
            comboLeftDistribution.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(EditSuperelevationControlStrings.LinearTypeDistribution, DistributionType.Linear));
            // Parabolic goes in at index 1 after Linear at 0. Load maps the DistributionType value
            // straight to SelectedIndex, and the SelectedIndexChanged handlers show the length
            // field only for index 1, so this order must stay.
            comboLeftDistribution.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(EditSuperelevationControlStrings.ParabolicTypeDistribution, DistributionType.Parabolic));

            // Right
            comboRightDistribution.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(EditSuperelevationControlStrings.LinearTypeDistribution, DistributionType.Linear));
            comboRightDistribution.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(EditSuperelevationControlStrings.ParabolicTypeDistribution, DistributionType.Parabolic));
        }

        /// <summary>
        /// The parabola length label and box are shown only for the parabolic distribution (index
        /// 1). Any change of type counts as a parameter edit.
        /// </summary>
        private void comboRightDistribution_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelRightLength.Visible = (comboRightDistribution.SelectedIndex == 1);
            editRightLength.Visible = labelRightLength.Visible;

            bParametersEdited = true;
        }

        /// <summary>
        /// Same rule as comboRightDistribution_SelectedIndexChanged, for the left tab.
        /// </summary>
        private void comboLeftDistribution_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelLeftLength.Visible = (comboLeftDistribution.SelectedIndex == 1);
            editLeftLength.Visible = labelLeftLength.Visible;

            bParametersEdited = true;
        }

        //== Dimension Controls     

        private void editLeftLength_ValueChanged(object sender, EventArgs e)
        {
            // This also fires for the value set in Load; Load clears the flag afterward.
            bParametersEdited = true;
        }

        private void editRightLength_ValueChanged(object sender, EventArgs e)
        {
            bParametersEdited = true;
        }

        #endregion Fim - Events

        #region Other Methods

        /// <summary>
        /// Checks the inputs, computes the viewed carriageway's table into the model and replaces
        /// the grid contents with it. It returns false with the grid untouched when CheckInfo fails
        /// or no design speed is set.
        /// </summary>
        private bool CreateSuperelevationTable()
        {
            // Check info
            if (!CheckInfo())
                return false;

            // Both a null speed and PositiveInfinity mean that no speed was chosen.
            if (SuperElevWidening.DesignSpeed == null || SuperElevWidening.DesignSpeed == Double.PositiveInfinity)
            {
                CPUserMessage.Show(EditSuperelevationControlStrings.DesignSpeedNotInformed, MessageType.Error);
                return false;
            }

            CheckSuperelevationInfo(false);

            // Get DNER design speed key
            foreach (KeyValuePair<string, double> kV in DNER_DesignSpeed)
            {
                // The values are compared exactly. If no entry equals the chosen speed,
                // designSpeedKey keeps its previous value, which CalculateSuperelevationTable then
                // uses to look up the run-out distance.
                if (kV.Value == SuperElevWidening.DesignSpeed)
                {
                    designSpeedKey = kV.Key;
                    break;
                }
            }

            // Assign parameters and gridded values to units variables         
            if (VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
                SuperElevWidening.LeftCWData.Distribution = (DistributionType)(comboLeftDistribution.SelectedItem.Value);
            else
                SuperElevWidening.RightCWData.Distribution = (DistributionType)(comboRightDistribution.SelectedItem.Value);
                       
            finalProgressive = SuperElevWidening.GetFinalProgressive(HAlignment.InitialProgressive);

            // Cálculo da tabela de superelevação
            firstSuperelevationData = true;

            if (VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
                CalculateSuperelevationTable(SuperElevWidening.LeftCWData);
            else
                CalculateSuperelevationTable(SuperElevWidening.RightCWData);
            
            BindingList<TagSuperelevation> dataSource;                   
            // Populate grid
            if (VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                // The bound list is cleared first because FillLeftGrid and FillRightGrid only
                // append.
                dataSource = (BindingList<TagSuperelevation>)gridLeft.DataSource;
                dataSource.Clear();
                FillLeftGrid();
            }
            else
            {
                dataSource = (BindingList<TagSuperelevation>)gridRight.DataSource;
                dataSource.Clear();
                FillRightGrid();
            }

            // Both flags are set, so Apply writes the new table and Cancel offers to save it.
            bParametersEdited = bGridEdited = true;

            System.Threading.Thread.Sleep(500);

            return true;
        }

        /// <summary>
        /// Calcula as stakes de superelevacão de um alinhamento horizonatl.
        /// </summary>
        /// <param name="data">Dados de superelevação da pista a calcular.</param>
        private void CalculateSuperelevationTable(CPSuperElevWideningData data)
        {          
            // The run-out distance is read under designSpeedKey, so CreateSuperelevationTable must
            // set that key first.
            TransitionRunOutDistance = DNER_RunoutDistance[designSpeedKey];

            // Replaces data.Superelevations with a new collection, then walks pairs of PIs
            // (initialPhi, Phis[i]) and builds one section per pair, merging each result with
            // AppendIfNotExistRange. For example, with 4 PIs: i=1 gives InitialSection(Phi0,
            // Phi1), i=2 gives IntermediateSections(Phi1, Phi2) and i=3 gives FinalSection(Phi2,
            // Phi3). With only 2 PIs the single pair goes to InitialSection, because i == 1 is
            // tested first.
            int numberOfPhis = HAlignment.Phis.Count;

            // As quatro primeira estacas do alinhamento são tratadas separadamente          
            CPPhi initialPhi = HAlignment.Phis[0];
            CPPhi finalPhi = null;
            bool isIndeterminedInitial = (initialPhi.PihType == PihType.Undefined);            

            // Cria uma lista com colecções de superelevação para cada PI de acordo com a regra (para evitar que a estaca do PI tenha 3 pontos)
            // Se não for um PI indefinido e não for o último PI ou é a primeira recria a lista.
            CPSuperCollection initialList = new CPSuperCollection();
            CPSuperCollection finalList = new CPSuperCollection();
            CPSuperCollection intermediateList = new CPSuperCollection();

            // Recria as listas de superelevações para todos os PIs
            data.Superelevations = new CPSuperCollection();
          
            // Calcula a superelevação para cada intervalo de PIs. Intervalo = [PI1 ; FinalTangent]
            bool isIndeterminedFinal;
            for (int i = 1; i < numberOfPhis; i++)
            {
                finalPhi = HAlignment.Phis[i];
                isIndeterminedFinal = (finalPhi.PihType == PihType.Undefined);

                // Leading pairs where both PIs are Undefined are skipped. The continue also skips
                // the update of initialPhi, so if Phi0 and Phi1 are Undefined and Phi2 is not, the
                // next section is built from (Phi0, Phi2). After the first section is built the
                // flag stays false, so later Undefined pairs are not skipped.
                if (isIndeterminedInitial && isIndeterminedFinal)
                    continue;

                isIndeterminedInitial = false;

                // Cria superelevation data para o intervalo correspondente
                if (i == 1)
                {
                    initialList = InitialSection(initialPhi, finalPhi, true, data);
                    data.Superelevations.AppendIfNotExistRange(initialList);
                }
                else if (i == numberOfPhis - 1)
                {
                    finalList = FinalSection(initialPhi, finalPhi, true, data);
                    data.Superelevations.AppendIfNotExistRange(finalList);
                }
                else
                {
                    intermediateList = IntermediateSections(initialPhi, finalPhi, true, data);
                    data.Superelevations.AppendIfNotExistRange(intermediateList);
                }

                initialPhi = finalPhi;
            }
          
            // Acerta os valores inválidos da tabela de superelevação (limites das curvas horizontais)

            // No início da tabela de superelevação, remove os valores menores que a 1ª estaca (stakeInitialProgressive)
            if(data.Superelevations[0].Progressive < stakeInitialProgressive)
            {
                // If the table starts before stakeInitialProgressive, a point interpolated at that
                // progressive takes the place of the last point before it, and earlier points are
                // removed. For example, progressives [0, 10, 20, 30] with a start of 15: the loop
                // stops at i=2 (20 > 15), index 1 becomes 15, and RemoveRange(0, 1) drops 0,
                // giving [15, 20, 30].
                CPSuper interpolateSuper = Interpolate(data.Superelevations, stakeInitialProgressive);

                int i;
                for (i = 0; i < data.Superelevations.Count; i++)
                {
                    if (data.Superelevations[i].Progressive == interpolateSuper.Progressive)
                        break;
                    
                    if (data.Superelevations[i].Progressive > interpolateSuper.Progressive)
                    {
                        // Como não há uma estaca exatamente na progressiva da interpolação, insere a interpolação para substituir a superelevação anterior
                        data.Superelevations[i - 1] = interpolateSuper;
                        break;
                    }
                }

                // Remove as elevações menores que a interpolação
                if (i > 0)
                    data.Superelevations.RemoveRange(0, i - 1);
            }

            // No fim o mesmo procedimento anterior é feito  
            if(data.Superelevations[data.Superelevations.Count - 1].Progressive - stakeFinalProgressive > 0.00015)
            {
                // For example, [10, 20, 30, 40] with an end of 25: the loop stops at i=1 (20 <
                // 25), index 2 becomes 25, and RemoveRange(3, 1) drops 40, giving [10, 20, 25].
                CPSuper interpolateSuper = Interpolate(data.Superelevations, stakeFinalProgressive);

                int i;
                for (i = data.Superelevations.Count - 1; i >= 0; i--)
                {
                    if (data.Superelevations[i].Progressive == interpolateSuper.Progressive)
                        break;
                    
                    if (data.Superelevations[i].Progressive < interpolateSuper.Progressive)
                    {
                        data.Superelevations[i + 1] = interpolateSuper;
                        break;
                    }
                }

                data.Superelevations.RemoveRange(i + 2, data.Superelevations.Count - (i + 2));
            }
        }

        /// <summary>
        /// Verifica se o label de aviso deve aparecer e se os grids devem estar visíveis.
        /// </summary>
        private void ShowHideControls() 
        {
            // The warning labels are shown, and the tabs hidden, while the viewed carriageway's
            // collection is null.
            if ((VAlignment.ViewCarriagewaySide == CarriagewaySide.Left ? SuperElevWidening.LeftCWData.Superelevations : SuperElevWidening.RightCWData.Superelevations) != null)
            {
                labelWarning1.Visible = false;
                labelWarning2.Visible = false;
                tabControl.Visible = true;
            }
            else
            {
                labelWarning1.Visible = true;
                labelWarning2.Visible = true;
                tabControl.Visible = false;
            }            
        }

        #endregion Other Methods

        #region Menu Events

        private void meniItemSELeftExportCSV_Click(object sender, EventArgs e)
        {
            // Exports gridLeft's rows as CSV. fileName starts as null and is passed by reference,
            // so the export may set it.
            string fileName = null;
            gridLeft.ExportToCSV(ref fileName);
        }

        private void meniItemSERightExportSCV_Click(object sender, EventArgs e)
        {
            // Same as the left export, for gridRight.
            string fileName = null;
            gridRight.ExportToCSV(ref fileName);
        }

        #endregion Fim - Menu Events

        #region Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Releases the designer-created components, such as the two context menus, before the
			// base class disposes the form.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}		

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTableSuperelevation));
            this.buttonCreate = new Janus.Windows.EditControls.UIButton();
            this.comboRightDistribution = new Janus.Windows.EditControls.UIComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboLeftDistribution = new Janus.Windows.EditControls.UIComboBox();
            this.labelLeftDistribution = new System.Windows.Forms.Label();
            this.tabControl = new Janus.Windows.UI.Tab.UITab();
            this.pageLeft = new Janus.Windows.UI.Tab.UITabPage();
            this.editLeftLength = new CPControls.CPNumericEditBox();
            this.labelLeftLength = new System.Windows.Forms.Label();
            this.gridLeft = new CPControls.CPGridEX();
            this.contextMenuGridSELeft = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.meniItemSELeftExportCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.pageRight = new Janus.Windows.UI.Tab.UITabPage();
            this.editRightLength = new CPControls.CPNumericEditBox();
            this.labelRightLength = new System.Windows.Forms.Label();
            this.gridRight = new CPControls.CPGridEX();
            this.contextMenuGridSERight = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.meniItemSERightExportSCV = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonParameters = new Janus.Windows.EditControls.UIButton();
            this.labelWarning2 = new System.Windows.Forms.Label();
            this.labelWarning1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pageLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLeft)).BeginInit();
            this.contextMenuGridSELeft.SuspendLayout();
            this.pageRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRight)).BeginInit();
            this.contextMenuGridSERight.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboDesignSpeed
            // 
            resources.ApplyResources(this.comboDesignSpeed, "comboDesignSpeed");
            // 
            // labelDesignSpeed
            // 
            resources.ApplyResources(this.labelDesignSpeed, "labelDesignSpeed");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCreate
            // 
            resources.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.buttonCreate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // comboRightDistribution
            // 
            resources.ApplyResources(this.comboRightDistribution, "comboRightDistribution");
            this.comboRightDistribution.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboRightDistribution.Name = "comboRightDistribution";
            this.comboRightDistribution.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.comboRightDistribution.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboRightDistribution.SelectedIndexChanged += new System.EventHandler(this.comboRightDistribution_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // comboLeftDistribution
            // 
            resources.ApplyResources(this.comboLeftDistribution, "comboLeftDistribution");
            this.comboLeftDistribution.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboLeftDistribution.Name = "comboLeftDistribution";
            this.comboLeftDistribution.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.comboLeftDistribution.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboLeftDistribution.SelectedIndexChanged += new System.EventHandler(this.comboLeftDistribution_SelectedIndexChanged);
            // 
            // labelLeftDistribution
            // 
            resources.ApplyResources(this.labelLeftDistribution, "labelLeftDistribution");
            this.labelLeftDistribution.BackColor = System.Drawing.Color.Transparent;
            this.labelLeftDistribution.Name = "labelLeftDistribution";
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.BackColor = System.Drawing.Color.Transparent;
            this.tabControl.Name = "tabControl";
            this.tabControl.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.tabControl.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pageLeft,
            this.pageRight});
            this.tabControl.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2007;
            // 
            // pageLeft
            // 
            resources.ApplyResources(this.pageLeft, "pageLeft");
            this.pageLeft.Controls.Add(this.editLeftLength);
            this.pageLeft.Controls.Add(this.labelLeftLength);
            this.pageLeft.Controls.Add(this.gridLeft);
            this.pageLeft.Controls.Add(this.comboLeftDistribution);
            this.pageLeft.Controls.Add(this.labelLeftDistribution);
            this.pageLeft.Key = "LeftCarriageWay";
            this.pageLeft.Name = "pageLeft";
            this.pageLeft.TabStop = true;
            // 
            // editLeftLength
            // 
            resources.ApplyResources(this.editLeftLength, "editLeftLength");
            this.editLeftLength.DecimalDigits = 0;
            this.editLeftLength.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editLeftLength.FormatString = "0 m";
            this.editLeftLength.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editLeftLength.Name = "editLeftLength";
            this.editLeftLength.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editLeftLength.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editLeftLength.RealValue = Double.PositiveInfinity;
            this.editLeftLength.ShowUnit = true;
            this.editLeftLength.Value = null;
            this.editLeftLength.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editLeftLength.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftLength.ValueChanged += new System.EventHandler(this.editLeftLength_ValueChanged);
            // 
            // labelLeftLength
            // 
            resources.ApplyResources(this.labelLeftLength, "labelLeftLength");
            this.labelLeftLength.BackColor = System.Drawing.Color.Transparent;
            this.labelLeftLength.Name = "labelLeftLength";
            // 
            // gridLeft
            // 
            resources.ApplyResources(this.gridLeft, "gridLeft");
            this.gridLeft.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLeft.AllowCardSizing = false;
            this.gridLeft.AllowColumnDrag = false;
            this.gridLeft.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLeft.AlternatingColors = true;
            this.gridLeft.AutoEdit = true;
            this.gridLeft.AutomaticSort = false;
            this.gridLeft.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridLeft.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridLeft.ConfigName = null;
            this.gridLeft.ContextMenuStrip = this.contextMenuGridSELeft;
            this.gridLeft.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridLeft.GroupByBoxVisible = false;
            this.gridLeft.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridLeft.KeepRowSettings = true;
            this.gridLeft.Name = "gridLeft";
            this.gridLeft.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridLeft.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.gridLeft.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.SelectorAndMarker;
            this.gridLeft.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLeft.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridLeft.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridLeft_CellValueChanged);
            this.gridLeft.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridLeft_GetNewRow);
            this.gridLeft.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridLeft_CellEdited);
            // 
            // contextMenuGridSELeft
            // 
            resources.ApplyResources(this.contextMenuGridSELeft, "contextMenuGridSELeft");
            this.contextMenuGridSELeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.meniItemSELeftExportCSV});
            this.contextMenuGridSELeft.Name = "contextMenuGridSELeft";
            // 
            // meniItemSELeftExportCSV
            // 
            resources.ApplyResources(this.meniItemSELeftExportCSV, "meniItemSELeftExportCSV");
            this.meniItemSELeftExportCSV.Name = "meniItemSELeftExportCSV";
            this.meniItemSELeftExportCSV.Click += new System.EventHandler(this.meniItemSELeftExportCSV_Click);
            // 
            // pageRight
            // 
            resources.ApplyResources(this.pageRight, "pageRight");
            this.pageRight.Controls.Add(this.editRightLength);
            this.pageRight.Controls.Add(this.labelRightLength);
            this.pageRight.Controls.Add(this.gridRight);
            this.pageRight.Controls.Add(this.comboRightDistribution);
            this.pageRight.Controls.Add(this.label1);
            this.pageRight.Key = "RightCarriageWay";
            this.pageRight.Name = "pageRight";
            this.pageRight.TabStop = true;
            // 
            // editRightLength
            // 
            resources.ApplyResources(this.editRightLength, "editRightLength");
            this.editRightLength.DecimalDigits = 0;
            this.editRightLength.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editRightLength.FormatString = "0m";
            this.editRightLength.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editRightLength.Name = "editRightLength";
            this.editRightLength.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editRightLength.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editRightLength.RealValue = Double.PositiveInfinity;
            this.editRightLength.ShowUnit = true;
            this.editRightLength.Value = null;
            this.editRightLength.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editRightLength.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightLength.ValueChanged += new System.EventHandler(this.editRightLength_ValueChanged);
            // 
            // labelRightLength
            // 
            resources.ApplyResources(this.labelRightLength, "labelRightLength");
            this.labelRightLength.BackColor = System.Drawing.Color.Transparent;
            this.labelRightLength.Name = "labelRightLength";
            // 
            // gridRight
            // 
            resources.ApplyResources(this.gridRight, "gridRight");
            this.gridRight.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRight.AllowCardSizing = false;
            this.gridRight.AllowColumnDrag = false;
            this.gridRight.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRight.AlternatingColors = true;
            this.gridRight.AutoEdit = true;
            this.gridRight.AutomaticSort = false;
            this.gridRight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridRight.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridRight.ConfigName = null;
            this.gridRight.ContextMenuStrip = this.contextMenuGridSERight;
            this.gridRight.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridRight.GroupByBoxVisible = false;
            this.gridRight.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridRight.KeepRowSettings = true;
            this.gridRight.Name = "gridRight";
            this.gridRight.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridRight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.gridRight.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.SelectorAndMarker;
            this.gridRight.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridRight.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridRight_CellValueChanged);
            this.gridRight.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridRight_GetNewRow);
            this.gridRight.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridRight_CellEdited);
            // 
            // contextMenuGridSERight
            // 
            resources.ApplyResources(this.contextMenuGridSERight, "contextMenuGridSERight");
            this.contextMenuGridSERight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.meniItemSERightExportSCV});
            this.contextMenuGridSERight.Name = "contextMenuGridSERight";
            // 
            // meniItemSERightExportSCV
            // 
            resources.ApplyResources(this.meniItemSERightExportSCV, "meniItemSERightExportSCV");
            this.meniItemSERightExportSCV.Name = "meniItemSERightExportSCV";
            this.meniItemSERightExportSCV.Click += new System.EventHandler(this.meniItemSERightExportSCV_Click);
            // 
            // buttonParameters
            // 
            resources.ApplyResources(this.buttonParameters, "buttonParameters");
            this.buttonParameters.Name = "buttonParameters";
            this.buttonParameters.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.buttonParameters.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonParameters.Click += new System.EventHandler(this.buttonParameters_Click);
            // 
            // labelWarning2
            // 
            resources.ApplyResources(this.labelWarning2, "labelWarning2");
            this.labelWarning2.BackColor = System.Drawing.Color.White;
            this.labelWarning2.Name = "labelWarning2";
            // 
            // labelWarning1
            // 
            resources.ApplyResources(this.labelWarning1, "labelWarning1");
            this.labelWarning1.BackColor = System.Drawing.Color.White;
            this.labelWarning1.Name = "labelWarning1";
            // 
            // @$this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelWarning2);
            this.Controls.Add(this.labelWarning1);
            this.Controls.Add(this.buttonParameters);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonCreate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DlgTableSuperelevation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditSuperelevationControl_FormClosing);
            this.Load += new System.EventHandler(this.EditSuperelevationControl_Load);
            this.Controls.SetChildIndex(this.comboDesignSpeed, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.labelDesignSpeed, 0);
            this.Controls.SetChildIndex(this.buttonCreate, 0);
            this.Controls.SetChildIndex(this.buttonApply, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.buttonParameters, 0);
            this.Controls.SetChildIndex(this.labelWarning1, 0);
            this.Controls.SetChildIndex(this.labelWarning2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pageLeft.ResumeLayout(false);
            this.pageLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLeft)).EndInit();
            this.contextMenuGridSELeft.ResumeLayout(false);
            this.pageRight.ResumeLayout(false);
            this.pageRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRight)).EndInit();
            this.contextMenuGridSERight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hidden when the road has a single carriageway or when the left side is the one being
        /// viewed.
        /// </summary>
        private Janus.Windows.UI.Tab.UITabPage pageRight;
        private Janus.Windows.UI.Tab.UITabPage pageLeft;
        private Janus.Windows.UI.Tab.UITab tabControl;
        private Janus.Windows.EditControls.UIComboBox comboLeftDistribution;
        private System.Windows.Forms.Label labelLeftDistribution;
        private Janus.Windows.EditControls.UIButton buttonCreate;
        private Janus.Windows.EditControls.UIComboBox comboRightDistribution;
        /// <summary>
        /// Caption beside comboRightDistribution on the right tab, the counterpart of
        /// labelLeftDistribution.
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The designer creates both grids Unbound; at run time they are bound to a BindingList of
        /// TagSuperelevation by SetLeftDataBinding and SetRightDataBinding.
        /// </summary>
        private CPControls.CPGridEX gridLeft;
        private CPControls.CPGridEX gridRight;
        private Janus.Windows.EditControls.UIButton buttonParameters;
        /// <summary>
        /// ShowHideControls shows both warning labels instead of tabControl, so they never appear
        /// together with the grids.
        /// </summary>
        private System.Windows.Forms.Label labelWarning2;
        private System.Windows.Forms.Label labelWarning1;
        private System.Windows.Forms.Label labelLeftLength;
        /// <summary>
        /// Parabola length, shown with no decimals and a metre suffix. It starts with a null value
        /// and is visible only for the parabolic distribution.
        /// </summary>
        private CPControls.CPNumericEditBox editLeftLength;
        private CPControls.CPNumericEditBox editRightLength;
        private System.Windows.Forms.Label labelRightLength;
        private System.Windows.Forms.ContextMenuStrip contextMenuGridSELeft;
        private System.Windows.Forms.ToolStripMenuItem meniItemSELeftExportCSV;
        private System.Windows.Forms.ContextMenuStrip contextMenuGridSERight;
        private System.Windows.Forms.ToolStripMenuItem meniItemSERightExportSCV;

        #endregion
	}
}
