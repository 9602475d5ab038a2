/*
 * Fills the traverse wizard's controls and reads them back into the data objects for each wizard
 * page. Point X/Y values are mapped to the N/X and E/Y edit boxes according to
 * Settings.AxisNotation, and the same mapping is undone when the reference page is read.
 * double.PositiveInfinity stands for "no value" on the data side and null on the control side, in
 * both directions. The station sequence grid is bound to a BindingList of TagGridTraverseSequence.
 * CreateSequenceGrid fills stationsArray, which the combo fillers read, and ReadSequencePoints
 * later turns the grid rows back into a linked chain of stations. Deleting and inserting rows edit
 * that same BindingList directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SysaNix;
using CPControls;
using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Janus.Windows.GridEX;
using System.Collections.Generic;
namespace Bentley.topoGRAPH.Dialogs.Surveying {
	public partial class DlgTraverseWizard : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent {

        // sets the coordinates according to its origin axis notation
        private void FillPointCoordinates(CPPoint3D point, int buttonId) {
            // Under NEC notation X goes to the N/X box and Y to the E/Y box; otherwise they are
            // swapped. For example, point X=500, Y=1200 gives editNXStart=500 and editEYStart=1200
            // under NEC, and 1200 and 500 otherwise. Elevation always takes Z. buttonId 0 to 3
            // selects start, start reference, finish and finish reference; any other id changes
            // nothing.
            if (Settings.AxisNotation == AxisNotation.NEC) {
                if (buttonId == 0) {
                    // An infinite coordinate clears the box by setting its Value to null, so an
                    // unknown point shows as empty.
                    editNXStart.Value = point.X == double.PositiveInfinity ? null : point.X;
                    editEYStart.Value = point.Y == double.PositiveInfinity ? null : point.Y;
                    editElevationStart.Value = point.Z == double.PositiveInfinity ? null : point.Z;
	        
                } else if (buttonId == 1) {
                    editNXStartReference.Value = point.X == double.PositiveInfinity ? null : point.X;
                    editEYStartReference.Value = point.Y == double.PositiveInfinity ? null : point.Y;
                    editElevationStartReference.Value = point.Z == double.PositiveInfinity ? null : point.Z;
	        
                } else if (buttonId == 2) {
                    editNXFinish.Value = point.X == double.PositiveInfinity ? null : point.X;
                    editEYFinish.Value = point.Y == double.PositiveInfinity ? null : point.Y;
                    editElevationFinish.Value = point.Z == double.PositiveInfinity ? null : point.Z;
	        
                } else if (buttonId == 3) {
                    editNXFinishReference.Value = point.X == double.PositiveInfinity ? null : point.X;
                    editEYFinishReference.Value = point.Y == double.PositiveInfinity ? null : point.Y;
                    editElevationFinishReference.Value = point.Z == double.PositiveInfinity ? null : point.Z;
                }
            } else {
                // Swapped branch: Y fills the N/X box and X the E/Y box, the inverse of what
                // CollectReferencePageData reads back in its non-NEC branch.
                if (buttonId == 0) {
                    editNXStart.Value = point.Y == double.PositiveInfinity ? null : point.Y;
                    editEYStart.Value = point.X == double.PositiveInfinity ? null : point.X;
                    editElevationStart.Value = point.Z == double.PositiveInfinity ? null : point.Z;
	        
                } else if (buttonId == 1) {
                    editNXStartReference.Value = point.Y == double.PositiveInfinity ? null : point.Y;
                    editEYStartReference.Value = point.X == double.PositiveInfinity ? null : point.X;
                    editElevationStartReference.Value = point.Z == double.PositiveInfinity ? null : point.Z;
	        
                } else if (buttonId == 2) {
                    editNXFinish.Value = point.Y == double.PositiveInfinity ? null : point.Y;
                    editEYFinish.Value = point.X == double.PositiveInfinity ? null : point.X;
                    editElevationFinish.Value = point.Z == double.PositiveInfinity ? null : point.Z;
	        
                } else if (buttonId == 3) {
                    editNXFinishReference.Value = point.Y == double.PositiveInfinity ? null : point.Y;
                    editEYFinishReference.Value = point.X == double.PositiveInfinity ? null : point.X;
                    editElevationFinishReference.Value = point.Z == double.PositiveInfinity ? null : point.Z;
                }
            }
        }

        /// <summary>
        /// Rebuilds stationsArray from every summary in stationSummaryArray. The grid is then
        /// seeded with one row, taken from stationsArray[0], so at least one summary must have been
        /// added.
        /// </summary>
        private void CreateSequenceGrid() {
            // populates the Collection that holds the sequence points names and their Foressight and Backsight
            stationsArray = new CPStationInfoCollection();
            foreach (CPStationSummary summary in stationSummaryArray)
                stationsArray.AddSequence(summary);

            // A fresh BindingList replaces any earlier data source, so rows added before this call
            // are discarded.
            BindingList<TagGridTraverseSequence> dataSource = new BindingList<TagGridTraverseSequence>();
            dataSource.RaiseListChangedEvents = true;
            TagGridTraverseSequence tag = new TagGridTraverseSequence();
            tag.StationName   = stationsArray[0].StationSummary.Occupied;
            tag.BackSightName = stationsArray[0].StationSummary.Backsight;
            tag.ForeSightName = stationsArray[0].StationSummary.Foresight;
            dataSource.Add(tag);
            dataSource.RaiseListChangedEvents = true;
            gridSequence.SetDataBinding(dataSource, null);
            // Any error from RetrieveStructure is ignored. The column setup below then assumes a
            // StationName column exists on the root table.
            try {
                gridSequence.RetrieveStructure();
            } catch (Exception) {}
			
            gridSequence.RootTable.Columns["StationName"].Position               = 0;
            gridSequence.RootTable.Columns["StationName"].Caption                = SurveyStringTable.StationName;
            gridSequence.RootTable.Columns["StationName"].Width                  = 200;
            gridSequence.RootTable.Columns["StationName"].Visible                = true;
            // The StationName column edits through a multi-column combo whose value list is filled
            // by PopulateComboGrid and compared by its text.
            gridSequence.RootTable.Columns["StationName"].HasValueList           = true;
            gridSequence.RootTable.Columns["StationName"].CompareTarget          =  ColumnCompareTarget.Text;
            gridSequence.RootTable.Columns["StationName"].ColumnType             =  Janus.Windows.GridEX.ColumnType.Text;
            gridSequence.RootTable.Columns["StationName"].EditType               =  EditType.MultiColumnCombo;
            gridSequence.RootTable.Columns["StationName"].TextAlignment          =  Janus.Windows.GridEX.TextAlignment.Near;
            gridSequence.RootTable.Columns["StationName"].AllowRemove            =  Janus.Windows.GridEX.InheritableBoolean.False;

            // Every station in stationsArray becomes a choice in the StationName drop-down.
            PopulateComboGrid(stationsArray, gridSequence.RootTable.Columns["StationName"]);
        }
		
        /// <summary>
        /// The coordinate-system combo starts on its first entry. CollectTolerancePageData casts
        /// SelectedIndex to CoordinateSystem, so the list order must follow that enum.
        /// </summary>
        private void PopulateCoodinateSystemCombo() {
            comboCoordinateSystem.DataSource = CoordinateSystemTag.GetCoordianteSystemList();
            comboCoordinateSystem.DisplayMember = "SystemName";
            comboCoordinateSystem.ValueMember = "Val";
            comboCoordinateSystem.SelectedIndex = 0;
        }

        /// <summary>
        /// ABNT class choices. CollectAbntPageData casts SelectedIndex to ABNTTraverseClass, so
        /// index 0, selected here, maps to the enum's first value.
        /// </summary>
        private void PopulateTraverseClassCombo() {
            TraverseClassTag tag = new TraverseClassTag();
            comboClass.DataSource = tag.TagList;
            comboClass.DisplayMember = "ClassName";
            comboClass.ValueMember = "Val";
            comboClass.SelectedIndex = 0;
        }

        /// <summary>
        /// ABNT type choices, read back by index as ABNTTraverseType.
        /// </summary>
        private void PopulateTraverseTypeCombo() {
            TraverseTypeTag tag = new TraverseTypeTag();
            comboType.DataSource = tag.TagList;
            comboType.DisplayMember = "TypeName";
            comboType.ValueMember = "Val";
            comboType.SelectedIndex = 0;
        }

        /// <summary>
        /// Datum list loaded from the configured datum file. No default selection is set here, yet
        /// CollectGeorreferencePageData reads SelectedItem.
        /// </summary>
        private void PopulateComboDatum() {
            comboDatum.DataSource = DatumTag.GetDatumList(AppCfg.Instance.DatumFilePath);
            comboDatum.DisplayMember = "DatumName";
            comboDatum.ValueMember = "Val";
        }

        /// <summary>
        /// North/south combo defaults to index 1, which CollectGeorreferencePageData casts straight
        /// to GeoDatum.Hemisphere.
        /// </summary>
        private void PopulateComboHemisphere() {
            comboHemisphere.DataSource = NSHemisphereTag.GetNSHemisphereList();
            comboHemisphere.DisplayMember = "HemisphereName";
            comboHemisphere.ValueMember = "Val";
            comboHemisphere.SelectedIndex = 1;
        }

        /// <summary>
        /// East/west combo defaults to index 0, which CollectGeorreferencePageData treats as west
        /// and uses to make the central meridian negative.
        /// </summary>
        private void PopulateEWComboHemisphere() {
            comboEWHemisphere.DataSource        = EWHemisphereTag.GetEWHemisphereList();
            comboEWHemisphere.DisplayMember     = "HemisphereName";
            comboEWHemisphere.ValueMember       = "Val";
            comboEWHemisphere.SelectedIndex     = 0;
        }

        /// <summary>
        /// Clears the combo, then lists each station that GetAllReference returns for the given
        /// station. Each item shows the occupied name and carries the CPStationInfo itself.
        /// </summary>
        private void PopulateReferenceCombobox(Janus.Windows.EditControls.UIComboBox comboReference, string station) {
            CPStationInfoCollection referenceList = GetAllReference(station);
            comboReference.Items.Clear();
            foreach (CPStationInfo info in referenceList) {
                Janus.Windows.EditControls.UIComboBoxItem item = new Janus.Windows.EditControls.UIComboBoxItem(info.Occupied, info);
                comboReference.Items.Add(item);
            }
        }

        /// <summary>
        /// Appends every station in stationsArray to both the start and the finish combo, each with
        /// its own item instance. Items are not cleared first, so another call adds the stations
        /// again.
        /// </summary>
        private void PopulateStartFinishCombo() {
            foreach (CPStationInfo info in stationsArray) {
                Janus.Windows.EditControls.UIComboBoxItem startItem = new Janus.Windows.EditControls.UIComboBoxItem(info.Occupied, info);
                Janus.Windows.EditControls.UIComboBoxItem finishItem = new Janus.Windows.EditControls.UIComboBoxItem(info.Occupied, info);
                comboStart.Items.Add(startItem);	
                comboFinish.Items.Add(finishItem);	
            }
        }

        /// <summary>
        /// Appends an empty tag to the grid's bound list and returns it so the caller can fill it.
        /// The cast requires the grid to be bound to a BindingList&lt;TagGridTraverseSequence&gt;,
        /// as CreateSequenceGrid does.
        /// </summary>
        private TagGridTraverseSequence AddTag(CPGridEX grid) {
            BindingList<TagGridTraverseSequence> dataSource = (BindingList<TagGridTraverseSequence>) grid.DataSource;
            TagGridTraverseSequence tag = new TagGridTraverseSequence();
            dataSource.Add(tag);
            return tag;
        }

        /// <summary>
        /// Replaces the column's value list with one entry per station: the stored value is the
        /// station's Value and the shown text is its occupied name.
        /// </summary>
        private void PopulateComboGrid(CPStationInfoCollection foreList, GridEXColumn gridColumn) {
	
            gridColumn.ValueList.Clear();
            try {
                for (int i=0; i < foreList.Count; i++) {
                    GridEXValueListItem item = new GridEXValueListItem();
                    item.Value = foreList[i].Value;
                    item.Text = foreList[i].StationSummary.Occupied;
                    gridColumn.ValueList.Add(item);
                }
            } catch (Exception excep) {
                // An error shows a message box, and the value list keeps whatever items were added
                // before the failure.
                System.Windows.Forms.MessageBox.Show(excep.Message, "DlvTraverseWizard - PopulateComboGrid()");
            }
        }

        /// <summary>
        /// Gathers the reference page. Names come from the combo texts, and coordinates undo the
        /// axis mapping used in FillPointCoordinates. SequencePoints is null when fewer than two
        /// stations are named.
        /// </summary>
        private ReferenceData CollectReferencePageData() {
            ReferenceData referenceData        = new ReferenceData();

            referenceData.SequencePoints       = ReadSequencePoints();

            referenceData.StartFinish.Start.Name        =  comboStart.Text;
            referenceData.StartFinish.StartRef.Name     =  comboStartReference.Text;
            referenceData.StartFinish.Finish.Name       =  comboFinish.Text;
            referenceData.StartFinish.FinishRef.Name    =  comboFinishReference.Text;
	  
            if (Settings.AxisNotation == AxisNotation.NEC) {
                // An empty box (null Value) becomes PositiveInfinity; otherwise RealValue is used.
                referenceData.StartFinish.Start.Point.X      =  editNXStart.Value == null ? double.PositiveInfinity : editNXStart.RealValue;
                referenceData.StartFinish.Start.Point.Y      =  editEYStart.Value == null ? double.PositiveInfinity : editEYStart.RealValue;
                referenceData.StartFinish.StartRef.Point.X   =  editNXStartReference.Value == null ? double.PositiveInfinity : editNXStartReference.RealValue;
                referenceData.StartFinish.StartRef.Point.Y   =  editEYStartReference.Value == null ? double.PositiveInfinity : editEYStartReference.RealValue;
                referenceData.StartFinish.Finish.Point.X     =  editNXFinish.Value == null ? double.PositiveInfinity : editNXFinish.RealValue;
                referenceData.StartFinish.Finish.Point.Y     =  editEYFinish.Value == null ? double.PositiveInfinity : editEYFinish.RealValue;
                referenceData.StartFinish.FinishRef.Point.X  =  editNXFinishReference.Value == null ? double.PositiveInfinity : editNXFinishReference.RealValue;
                referenceData.StartFinish.FinishRef.Point.Y  =  editEYFinishReference.Value == null ? double.PositiveInfinity : editEYFinishReference.RealValue;
            } else {
                referenceData.StartFinish.Start.Point.X      =  editEYStart.Value == null ? double.PositiveInfinity : editEYStart.RealValue;
                referenceData.StartFinish.Start.Point.Y      =  editNXStart.Value == null ? double.PositiveInfinity : editNXStart.RealValue;
                referenceData.StartFinish.StartRef.Point.X   =  editEYStartReference.Value == null ? double.PositiveInfinity : editEYStartReference.RealValue;
                referenceData.StartFinish.StartRef.Point.Y   =  editNXStartReference.Value == null ? double.PositiveInfinity : editNXStartReference.RealValue;
                referenceData.StartFinish.Finish.Point.X     =  editEYFinish.Value == null ? double.PositiveInfinity : editEYFinish.RealValue;
                referenceData.StartFinish.Finish.Point.Y     =  editNXFinish.Value == null ? double.PositiveInfinity : editNXFinish.RealValue;
                referenceData.StartFinish.FinishRef.Point.X  =  editEYFinishReference.Value == null ? double.PositiveInfinity : editEYFinishReference.RealValue;
                referenceData.StartFinish.FinishRef.Point.Y  =  editNXFinishReference.Value == null ? double.PositiveInfinity : editNXFinishReference.RealValue;
            }

            // Azimuths are read without the null check the coordinate boxes get.
            referenceData.StartFinish.StartRef.Azimuth       =  new TortaTix.General.CPAzimuth(editAzimStartReference.Value.Radian);
            referenceData.StartFinish.FinishRef.Azimuth      =  new TortaTix.General.CPAzimuth(editAzimFinishReference.Value.Radian);

            // Elevations do not depend on axis notation and always come from the elevation boxes.
            referenceData.StartFinish.Start.Point.Z          =  editElevationStart.Value == null ? double.PositiveInfinity : editElevationStart.RealValue;
            referenceData.StartFinish.StartRef.Point.Z       =  editElevationStartReference.Value == null ? double.PositiveInfinity : editElevationStartReference.RealValue;
            referenceData.StartFinish.Finish.Point.Z         =  editElevationFinish.Value == null ? double.PositiveInfinity : editElevationFinish.RealValue;
            referenceData.StartFinish.FinishRef.Point.Z      =  editElevationFinishReference.Value == null ? double.PositiveInfinity : editElevationFinishReference.RealValue;

            return referenceData;
        }

        /// <summary>
        /// Angular tolerance is taken as is, while empty altimetric and relative linear tolerances
        /// become PositiveInfinity. The coordinate system and the ABNT flag come from the combo
        /// index and the checkbox.
        /// </summary>
        private TolerancesData CollectTolerancePageData() {
            return new TolerancesData() { Tolerances = { AngularTolerance = editAngularTolerance.Value,
                                                         AltimetricalTolerance = (editAltimetricalTolerance.Value == null ? double.PositiveInfinity : editAltimetricalTolerance.RealValue),
                                                         RelativeLinearTolerance = (editRelativeLinear.Value == null ? double.PositiveInfinity : editRelativeLinear.RealValue) },
                                          CoordinateSystem  = (CoordinateSystem) comboCoordinateSystem.SelectedIndex,
                                          UseAbnt          = checkABNT.Checked };
        }

        /// <summary>
        /// Class and type come from the combo indices. Coefficients a and b are passed as their
        /// control Values, while the reference elevation and c through f are passed as RealValue.
        /// </summary>
        private AbntData CollectAbntPageData() {
	  
            return new AbntData() {
                Abnt = {
                    TraverseClass            =       (ABNTTraverseClass)comboClass.SelectedIndex,
                    TraverseType             =       (ABNTTraverseType)comboType.SelectedIndex,
                    ReferenceElevation       = editReferenceElevation.RealValue,
                    A                        = editCoefficienta.Value,
                    B                        = editCoefficientb.Value,
                    C                        = editCoefficientc.RealValue,
                    D                        = editCoefficientd.RealValue,
                    E                        = editCoefficiente.RealValue,
                    F                        = editCoefficientf.RealValue
                }
            };
        }

        /// <summary>
        /// The datum is the DatumTag behind the selected item, so a null selection fails at the
        /// cast line.
        /// </summary>
        private GeoReferenceFrameData CollectGeorreferencePageData() {
            GeoReferenceFrameData referenceFrame = new GeoReferenceFrameData();
            Janus.Windows.EditControls.UIComboBoxItem item = comboDatum.SelectedItem;
            referenceFrame.Georreferencing.Datum = ((DatumTag) item.DataRow).Datum;
            // The sign typed by the user is dropped and replaced by the east/west combo. For
            // example, 0.785 rad with index 0 gives -0.785 and West, and with index 1 gives 0.785
            // and East. An infinite meridian leaves CentralMeridian and EWHemisphere as the new
            // object set them.
            double meridian = Math.Abs(editCentralMeridian.Value.Radian);
            if (meridian != double.PositiveInfinity) {
                referenceFrame.Georreferencing.CentralMeridian.Radian = comboEWHemisphere.SelectedIndex == 0 ? meridian * -1 : meridian;
                referenceFrame.Georreferencing.EWHemisphere = referenceFrame.Georreferencing.CentralMeridian.Radian < 0 ? TortaTix.Surveying.Configurations.EWHemisphere.West : TortaTix.Surveying.Configurations.EWHemisphere.East;
            }
            // The north/south hemisphere is the combo index cast to the enum.
            referenceFrame.Georreferencing.NSHemisphere = (TortaTix.Surveying.GeoDatum.Hemisphere)this.comboHemisphere.SelectedIndex;
            return referenceFrame;
        }
		
        /// <summary>
        /// The conventional radio selects method 0, anything else method 1. The conventional method
        /// drops ParameterLSM to null; the other method fills the ParameterLSM object that LSMData
        /// already created.
        /// </summary>
        private LSMData CollectLSMData() {
            LSMData lsmData = new LSMData();
            lsmData.AdjustmentMethod = (MethodOfAdjustment) (radioCoventional.Checked ? 0 : 1);
            if (lsmData.AdjustmentMethod == MethodOfAdjustment.Conventional)
                lsmData.ParameterLSM = null;
            else {
                lsmData.ParameterLSM.HorizontalAngleSD = editHorizAngleSE.RealValue;
                lsmData.ParameterLSM.VerticalAngleSD   = editVertAngleSE.RealValue;
                lsmData.ParameterLSM.DistanceSDMm      = editMmSE.RealValue;
                lsmData.ParameterLSM.DistanceSDPpm     = editPpmSE.RealValue;
                lsmData.ParameterLSM.UseEquipmentSD    = checkEquipSE.Checked;
                // An empty count (PositiveInfinity) becomes 999999; otherwise the value is
                // truncated by the int cast, for example 3.7 gives 3.
                lsmData.ParameterLSM.MinimumReadingForSD  = editNumberRepetitionSE.RealValue == double.PositiveInfinity ? 999999 : (int) editNumberRepetitionSE.RealValue;
                lsmData.ParameterLSM.MaximumIteration     =  editMaximumIteration.RealValue == double.PositiveInfinity ? 999999 : (int) editMaximumIteration.RealValue;
                lsmData.ParameterLSM.MinimumCorrection    =  editMinorCorrection.RealValue;
            }

            return lsmData;
        }

        /// <summary>
        /// Collects the non-blank StationName texts in grid order, skipping rows without a DataRow.
        /// It then builds one station per name, each linked to its neighbours.
        /// </summary>
        public CPStationInfoCollection ReadSequencePoints() {
            List<string> lstPointName = new List<string>();
            foreach (GridEXRow row in gridSequence.GetRows()) {
                if (row != null && row.DataRow != null) {
                    string value = row.Cells["StationName"].Text;
                    if (value.Trim().Length > 0)
                        lstPointName.Add(value);
                }
            }
            // One name or none gives null instead of an empty collection.
            if (lstPointName.Count <= 1)
                return null;

            // This local hides the field of the same name, so the field is left unchanged.
            CPStationInfoCollection stationSummaryArray = new CPStationInfoCollection();
            // The first station has no backsight and uses the second name as its foresight.
            CPStationSummary station = new CPStationSummary(null, lstPointName[0], lstPointName[1], SightType.RadialShot);
            CPStationInfo info = new CPStationInfo(station, -1);
            stationSummaryArray.Add(info);
            // Each later station uses the previous name as backsight and the next name as
            // foresight, and the last station has a null foresight. For example, names A, B, C
            // give (null, A, B), (A, B, C), (B, C, null). Every station is a RadialShot with index
            // -1.
            for (int i = 1; i < lstPointName.Count; i++) {
                string backsight = lstPointName[i - 1];
                string occupied = lstPointName[i];
                string foresight = null; 
                if (i < (lstPointName.Count - 1))
                    foresight = lstPointName[i + 1];
                station = new CPStationSummary(backsight, occupied, foresight, SightType.RadialShot);
                info = new CPStationInfo(station, -1);
                stationSummaryArray.Add(info);
            }

            return stationSummaryArray;
        }

        /// <summary>
        /// Acts only when the grid has focus and a selection. Several rows get one generic
        /// confirmation. A single row is confirmed by name, but a blank-named row is deleted
        /// without asking.
        /// </summary>
        private void DeleteStations() {
            if (gridSequence.SelectedItems.Count < 1 || !gridSequence.Focused)
                return;
	  
            BindingList<TagGridTraverseSequence> dataSource = (BindingList<TagGridTraverseSequence>)gridSequence.DataSource;
            if (gridSequence.SelectedItems.Count > 1) {
                if (CPUserMessage.ShowQuestion(SurveyStringTable.String6, "", null) == DialogResult.No)
                    return;
            } else {
                if (dataSource.Count == 0)
                    return;
                string stationName = gridSequence.SelectedItems[0].GetRow().Cells["StationName"].Text;
                if (stationName.Length > 0 && CPUserMessage.ShowQuestion(SurveyStringTable.String7 + " " + stationName + "?", "", null) == DialogResult.No)
                    return;
            }
            // deletingStation stays true while the rows are removed and the start/finish combos
            // are updated, and is reset at the end.
            deletingStation = true;
            gridSequence.Delete();
            gridSequence.SelectedItems.Clear();
            // After deletion the start station follows row 0, and the finish follows the row
            // before the last. Combos with no matching row are cleared to index -1.
            if (gridSequence.RowCount > 0) {
                if (gridSequence.GetRow(0).DataRow != null)
                    SetStartFinishStation(gridSequence.GetRow(0));
                else
                    comboStart.SelectedIndex = -1;
                if (gridSequence.RowCount > 1) {
                    if (gridSequence.GetRow(gridSequence.RowCount - 2).DataRow != null)
                        SetStartFinishStation(gridSequence.GetRow(gridSequence.RowCount - 2));
                } else
                    comboFinish.SelectedIndex = -1;
            } else {
                comboStart.SelectedIndex = -1;
                comboFinish.SelectedIndex = -1;
            }
            // If the current row ended up on the last row, and more than one row remains, the
            // cursor moves up one row.
            if (gridSequence.Row == gridSequence.RowCount - 1 && gridSequence.RowCount > 1)
                gridSequence.Row = gridSequence.Row - 1;
            deletingStation = false;
        }

        /// <summary>
        /// Does nothing on an empty new-record row, when the pending edit cannot be committed by
        /// UpdateData, or when the grid lacks focus.
        /// </summary>
        private void InsertStation() {
            if (gridSequence.CurrentRow.RowType == RowType.NewRecord && gridSequence.CurrentRow.DataRow == null)
                return;

            if (!gridSequence.UpdateData() || (!gridSequence.Focused))
                return;

            BindingList<TagGridTraverseSequence> dataSource = (BindingList<TagGridTraverseSequence>)gridSequence.DataSource;
            int position = gridSequence.CurrentRow.Position;
            TagGridTraverseSequence tag = new TagGridTraverseSequence();
            // The empty tag goes in at the current row index, which pushes the current station
            // down one place.
            dataSource.Insert(gridSequence.Row, tag);
        }
	}
}
