/*
 * Wizard dialog code that computes a surveying traverse from the field book. Settings gathered
 * into the collected* fields drive the work, and mean angular and linear readings are loaded into
 * traverseObj. InitializeTraverseCalculation must run first: it resets closure results, counts and
 * distribution flags, and it loads the readings that CalculateAzimuth later searches.
 * CalculateAllTraverseAzimuths carries an azimuth from the start reference line through each
 * station, then closes onto the finish reference through CalculateFinishReferenceLine.
 * DistributeAngularMisclosure and DistributeAltimetricalMisclosure spread the misclosures held in
 * ClosureError over the stations in place. Each sets a flag, so it takes effect at most once per
 * initialization.
 */
namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    using Bentley.Interop.MicroStationDGN;
    using SysaNix;
    using TortaTix.Surveying.Coordinates;
    using TortaTix.General;
    using TortaTix.Surveying;
    using TortaTix.Surveying.GeoDatum;
    using CPGraphic.Document;
    using Janus.Windows.CalendarCombo;
    using Janus.Windows.GridEX.EditControls;
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Bentley.MicroStation.Windowing;
    using TortaTix;
    using TortaTix.Surveying.Configurations;
    using CPControls;
    using Janus.Windows.GridEX;
    using Bentley.topoGRAPH.Dialogs.DlgBasic;
    using Bentley.topoGRAPH.Dialogs.Surveying;

    public partial class DlgTraverseWizard : DlgParent
    {
        #region Private Fields
        private double sigmaAbsDepartureDX = double.PositiveInfinity;
        private double sigmaAbsLatitudeDY = double.PositiveInfinity;

        private CPStationSummaryCollection stationSummaryArray = new CPStationSummaryCollection();

        private bool adjustmentPerformed = false;

        private bool isNewTraverse = true;
        private bool newTraverseAdded = false;
        /// <summary>
        /// Defaults to a closed traverse. Only a closed traverse refreshes its least-squares
        /// settings, distributes angular misclosure and computes the line onto a finish reference.
        /// </summary>
        private Traverse_Type traverseType = Traverse_Type.Closed;
        /// <summary>
        /// Stays null until it is assigned elsewhere. InitializeTraverseCalculation dereferences it
        /// for the equipment check and the reading means, so it must be set before that call.
        /// </summary>
        private CPGraphDocSurveyFieldBook fieldbookDoc = null;
        private bool deletingStation = false;
        /// <summary>
        /// Working traverse whose points are the stations. The methods below rewrite their Azimuth,
        /// PlanarAzimuth, angles and Z in place.
        /// </summary>
        private CPSurveyTraverse traverseObj = new CPSurveyTraverse();
        private CPSurveyTraverse traverseBackupObj;
        private CPSurveyTraverse rawTraverseObj;
        private CPDatumClass datumClass = null;


        private bool Forward = true;
        private string linearUnit = null;
        private string areaUnit = null;

        /// <summary>
        /// Input snapshots for the calculation. The reference data supplies the sequence points and
        /// the start/finish references. The tolerance data supplies the coordinate system and the
        /// ABNT switch. The LSM data is replaced during initialization only for closed traverses.
        /// </summary>
        private ReferenceData collectedRefData = new ReferenceData();
        private TolerancesData collectedToleranceData = new TolerancesData();
        private AbntData collectedAbntData = new AbntData();
        private GeoReferenceFrameData collectedGeoreferencingData = new GeoReferenceFrameData();
        private LSMData collectedLSMData = new LSMData();
        private DatumTag collectedDatumTag = new DatumTag();
        private CPDatum collectedDatum = new CPDatum();
        #endregion

        #region Controls
        /// <summary>
        /// The fields in this region are the wizard's controls. None of the calculation methods
        /// below reference them directly.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Janus.Windows.UI.Tab.UITab uiTabTraverse;
        private Janus.Windows.UI.Tab.UITabPage pageSequence;
        private Janus.Windows.UI.Tab.UITabPage pageTolerances;
        private Janus.Windows.EditControls.UICheckBox checkABNT;
        private System.Windows.Forms.Label labelCoordSystem;
        private Janus.Windows.EditControls.UIComboBox comboCoordinateSystem;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox8;
        private CPControls.CPNumericEditBox editRelativeLinear;
        private CPControls.CPNumericEditBox editAltimetricalTolerance;
        private CPControls.CPAngleEditBox editAngularTolerance;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblTolUnit;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private Janus.Windows.UI.Tab.UITabPage pageABNT;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private CPControls.CPNumericEditBox editCoefficientf;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label labelReferenceElevation;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelClass;
        private Janus.Windows.EditControls.UIComboBox comboType;
        private Janus.Windows.EditControls.UIComboBox comboClass;
        private Janus.Windows.UI.Tab.UITabPage pageDatum;
        private Janus.Windows.UI.Tab.UITabPage pageMethod;
        private Janus.Windows.EditControls.UIButton buttonPrevious;
        private Janus.Windows.EditControls.UIButton buttonNext;
        private Janus.Windows.EditControls.UIButton buttonFinish;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private CPControls.CPNumericEditBox editCoefficientc;
        private CPControls.CPNumericEditBox editCoefficientd;
        private CPControls.CPNumericEditBox editCoefficiente;
        private Janus.Windows.EditControls.UIRadioButton radioLeastSquare;
        private Janus.Windows.EditControls.UIRadioButton radioCoventional;
        private CPControls.CPAngleEditBox editCentralMeridian;
        private System.Windows.Forms.Label lebelHemisphere;
        private Janus.Windows.EditControls.UIComboBox comboHemisphere;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelDatum;
        private Janus.Windows.EditControls.UIComboBox comboDatum;
        private CPControls.CPNumericEditBox editReferenceElevation;
        private Janus.Windows.UI.Tab.UITabPage pageAltimetricalError;
        private CPControls.CPAngleEditBox editCoefficienta;
        private CPControls.CPAngleEditBox editCoefficientb;
        private Janus.Windows.UI.Tab.UITabPage pageABNTError;
        private System.Windows.Forms.Label lblBUnit;
        private System.Windows.Forms.Label lblAUnit;
        private Janus.Windows.UI.Tab.UITabPage pageAdjustment;
        private Janus.Windows.EditControls.UIComboBox comboEWHemisphere;
        private Janus.Windows.EditControls.UIGroupBox groupEquipment;
        private System.Windows.Forms.Label lblMm;
        private CPControls.CPNumericEditBox editMmSE;
        private System.Windows.Forms.Label lblDistance;
        private System.Windows.Forms.Label lblVertAngUnit;
        private System.Windows.Forms.Label lblHorizAngleUnit;
        private CPControls.CPNumericEditBox editVertAngleSE;
        private CPControls.CPNumericEditBox editHorizAngleSE;
        private System.Windows.Forms.Label lblVertAng;
        private System.Windows.Forms.Label lblHorizAng;
        private Janus.Windows.EditControls.UIGroupBox groupCriteria;
        private System.Windows.Forms.Label lblTimes;
        private CPControls.CPNumericEditBox editMaximumIteration;
        private System.Windows.Forms.Label lblMaxIteraion;
        private CPControls.CPNumericEditBox editMinorCorrection;
        private System.Windows.Forms.Label lblStops;
        private CPControls.CPNumericEditBox editNumberRepetitionSE;
        private System.Windows.Forms.Label lblRepetitionNumber;
        private Janus.Windows.EditControls.UICheckBox checkEquipSE;
        private System.Windows.Forms.Label lblPpm;
        private CPControls.CPNumericEditBox editPpmSE;
        private Janus.Windows.EditControls.UIGroupBox groupAltimetrical;
        private Janus.Windows.EditControls.UIGroupBox grouPlanimetric;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label lblAltUpperTail;
        private System.Windows.Forms.Label lblAltChiQuad;
        private System.Windows.Forms.Label lblAltLowerTail;
        private System.Windows.Forms.Label lblAltDegreeOfFreedon;
        private System.Windows.Forms.Label lblAltRefVariance;
        private System.Windows.Forms.Label lblAltPassed;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label lblPlanUpperTail;
        private System.Windows.Forms.Label lblPlanChiQuad;
        private System.Windows.Forms.Label lblPlanLowerTail;
        private System.Windows.Forms.Label lblPlanDegreeOfFreedon;
        private System.Windows.Forms.Label lblPlanRefVariance;
        private System.Windows.Forms.Label lblPlanPassed;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.NumericUpDown nUpDownAltAlpha;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.NumericUpDown nUpDownPlanAlpha;
        private Janus.Windows.UI.Tab.UITabPage pageName;
        private Janus.Windows.CalendarCombo.CalendarCombo calendarDate;
        private Janus.Windows.GridEX.EditControls.EditBox editDescription;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelAuthor;
        private Janus.Windows.GridEX.EditControls.EditBox editAuthor;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelSectionName;
        private Janus.Windows.GridEX.EditControls.EditBox editName;
        private Janus.Windows.UI.Tab.UITabPage pageErrors;
        private CPControls.CPGridEX gridResultsAdjusted;
        private CPControls.CPGridEX gridAreaPerimeterAdjusted;
        private CPControls.CPGridEX gridSequence;
        private Janus.Windows.UI.Tab.UITabPage pageStation;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private CPControls.CPNumericEditBox editElevationFinish;
        private CPControls.CPNumericEditBox editEYFinish;
        private CPControls.CPNumericEditBox editNXFinish;
        private CPControls.CPNumericEditBox editElevationFinishReference;
        private CPControls.CPNumericEditBox editEYFinishReference;
        private CPControls.CPNumericEditBox editNXFinishReference;
        private CPControls.CPAngleEditBox editAzimFinishReference;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label labelEYFinish;
        private System.Windows.Forms.Label labelNXFinish;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelEYFinishReference;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelNXFinishReference;
        private Janus.Windows.EditControls.UIButton buttonFindFinishReeference;
        private Janus.Windows.EditControls.UIComboBox comboFinishReference;
        private Janus.Windows.EditControls.UIButton buttonFindFinish;
        private Janus.Windows.EditControls.UIComboBox comboFinish;
        private Janus.Windows.EditControls.UIGroupBox referenceGroupBox;
        private CPControls.CPNumericEditBox editElevationStart;
        private CPControls.CPNumericEditBox editEYStart;
        private CPControls.CPNumericEditBox editNXStart;
        private CPControls.CPNumericEditBox editNXStartReference;
        private CPControls.CPNumericEditBox editEYStartReference;
        private CPControls.CPNumericEditBox editElevationStartReference;
        private CPControls.CPAngleEditBox editAzimStartReference;
        private System.Windows.Forms.Label labelElevStart;
        private System.Windows.Forms.Label labelEYStart;
        private System.Windows.Forms.Label labelNXStart;
        private System.Windows.Forms.Label labelAzStart;
        private System.Windows.Forms.Label labelElevStartReference;
        private System.Windows.Forms.Label labelEYStartReference;
        private System.Windows.Forms.Label labelNXStartReference;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private Janus.Windows.EditControls.UIButton buttonFindStartReeference;
        private Janus.Windows.EditControls.UIComboBox comboStartReference;
        private Janus.Windows.EditControls.UIButton buttonFindStart;
        private Janus.Windows.EditControls.UIComboBox comboStart;
        private System.Windows.Forms.Label label45;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox6;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox7;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox9;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertStation;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteStation;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UIContextMenu stationContextMenu;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertStation1;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteStation1;
        private Janus.Windows.UI.CommandBars.UICommand commandSelectAllStations;
        private Janus.Windows.UI.CommandBars.UICommand commandUnselectStations;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandSelectAllStations1;
        private Janus.Windows.UI.CommandBars.UICommand commandUnselectStations1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox11;
        private CPControls.CPNumericEditBox cpNumericEditBox1;
        private CPControls.CPNumericEditBox cpNumericEditBox2;
        private CPControls.CPNumericEditBox cpNumericEditBox3;
        private CPControls.CPNumericEditBox cpNumericEditBox4;
        private CPControls.CPNumericEditBox cpNumericEditBox5;
        private CPControls.CPNumericEditBox cpNumericEditBox6;
        private CPControls.CPAngleEditBox cpAngleEditBox1;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private Janus.Windows.EditControls.UIButton uiButton1;
        private Janus.Windows.EditControls.UIButton uiButton2;
        private Janus.Windows.EditControls.UIGroupBox groupAngularClosure;
        private Janus.Windows.EditControls.UICheckBox checkDistributeAngular;
        private System.Windows.Forms.Label labelTextAngularError;
        private System.Windows.Forms.Label labelTextAngularTolerance;
        private System.Windows.Forms.Label lblAngularMisclosure;
        private System.Windows.Forms.Label lblAngularTolerance;
        private System.Windows.Forms.Label lblAngleNotification;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label lblTransversalTolerance;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label lblLongitudinalTolerance;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label LongTransNotification;
        private System.Windows.Forms.Label lblLongitudinalMisclosure;
        private System.Windows.Forms.Label lblTransversalMisclosure;
        private Janus.Windows.EditControls.UIGroupBox groupElevationClosure;
        private Janus.Windows.EditControls.UICheckBox checkDistributeAltimetrical;
        private System.Windows.Forms.Label labelTextElevationError;
        private System.Windows.Forms.Label labelTextElevationTolerance;
        private System.Windows.Forms.Label lblAltimetricalMisclosure;
        private System.Windows.Forms.Label lblAltimetricalTolerance;
        private System.Windows.Forms.Label lblAltimetricalNotification;
        private Janus.Windows.UI.Tab.UITabPage pageLinearError;
        private Janus.Windows.EditControls.UIGroupBox groupLinearClosure;
        private System.Windows.Forms.Label labelTextErrorTotal;
        private System.Windows.Forms.Label lblLinearMisclosure;
        private System.Windows.Forms.Label labelTextErrorY;
        private System.Windows.Forms.Label lblYMisclosure;
        private System.Windows.Forms.Label labelTextErrorX;
        private System.Windows.Forms.Label lblXMisclosure;
        private Janus.Windows.EditControls.UICheckBox checkDistributeLinear;
        private System.Windows.Forms.Label labelTextRelativeError;
        private System.Windows.Forms.Label labelTextLinearTolerance;
        private System.Windows.Forms.Label lblRelativeMisclosure;
        private System.Windows.Forms.Label lblLinearTolerance;
        private System.Windows.Forms.Label lblLinearNotification;
        #endregion

        #region Private Properties
        /// <summary>
        /// Rebuilt on each InitializeTraverseCalculation from the field book. A null result from
        /// the field book aborts that call. CalculateAzimuth searches the angular collection by
        /// station names.
        /// </summary>
        private CPMeanAngularReadingCollection MeanAngularReadingArray { get; set; }
        private CPMeanLinearReadingCollection MeanLinearReadingArray { get; set; }
        /// <summary>
        /// Both objects are replaced by new instances on every initialization. The distribution
        /// methods skip their work while the angular error is invalid or the elevation error is
        /// positive infinity.
        /// </summary>
        private CPClosureError ClosureError { get; set; }
        private CPClosureTolerance ClosureTolerance { get; set; }
        /// <summary>
        /// Sign multiplier on the per-angle correction. Initialization sets it to 1, so the
        /// correction keeps the sign of the angular error unless it is changed afterwards.
        /// </summary>
        private int AngularMisclosureSignal { get; set; }
        /// <summary>
        /// NumberOfAngle divides the angular misclosure into equal shares. NumberOfStation bounds
        /// the correction loops over traverseObj.Points.
        /// </summary>
        private int NumberOfAngle { get; set; }
        private int NumberOfStation { get; set; }
        /// <summary>
        /// Initialization resets the perimeters to 0 and the areas to positive infinity. The
        /// altimetric distribution divides by ObservedPerimeter and refuses to run while it is
        /// positive infinity.
        /// </summary>
        private double ObservedPerimeter { get; set; }
        private double AdjustedPerimeter { get; set; }
        private double ObservedArea { get; set; }
        private double AdjustedArea { get; set; }
        /// <summary>
        /// One-shot guards for the two distributions. Only InitializeTraverseCalculation clears
        /// them, so corrections are never applied twice to the same readings.
        /// </summary>
        private bool AngularMisclosureDistributed { get; set; }
        private bool AltimetricalMisclosureDistributed { get; set; }

        /// <summary>
        /// Sum of squared angular corrections in arc-seconds squared. Only the non-ABNT branch of
        /// DistributeAngularMisclosure builds it.
        /// </summary>
        private double SigmaSquaredAngCorrection { get; set; }
        #endregion
        #region Private Methods
        public bool InitializeTraverseCalculation()
        {
            // Reset every per-run result so that a repeated calculation starts over and can
            // distribute the misclosures again.
            ClosureError = new CPClosureError();
            ClosureTolerance = new CPClosureTolerance();
            AngularMisclosureSignal = 1;
            ObservedPerimeter = 0d;
            AdjustedPerimeter = 0d;
            SigmaSquaredAngCorrection = 0d;
            SigmaSquaredProjCorrection = 0d;
            ObservedArea = double.PositiveInfinity;
            AdjustedArea = double.PositiveInfinity;
            AngularMisclosureDistributed = false;
            AltimetricalMisclosureDistributed = false;

            // The points must be set before counting, because CalculateNumberOfAngle and
            // NumberOfStation read traverseObj.Points.
            traverseObj.SetSequencePoints(collectedRefData.SequencePoints);

            NumberOfAngle = CalculateNumberOfAngle();
            NumberOfStation = traverseObj.Points.Count();

            // Open traverses keep whatever LSM settings were collected before. Those settings
            // still feed the mean calculations below.
            if (traverseType == Traverse_Type.Closed)
            {
                this.collectedLSMData = this.CollectLSMData();
            }
            // Least squares applies only to a closed traverse whose chosen adjustment method is
            // LeastSquare.
            var leastSquareTraverse = (traverseType == Traverse_Type.Closed &&
                this.collectedLSMData.AdjustmentMethod == MethodOfAdjustment.LeastSquare);

            // The equipment check always runs. A failed equipment validation stops the run only
            // when least squares is set to use equipment standard deviations; the user then sees
            // an error and the method returns false.
            fieldbookDoc.Fieldbook.CheckEquipments(AppCfg.Instance.EquipmentFilePath);
            if (leastSquareTraverse && this.collectedLSMData.ParameterLSM.UseEquipmentSD &&
                !fieldbookDoc.Fieldbook.ValidateForEquipments())
            {
                string msg = SurveyStringTable.EquipmentWithoutStandardError + "\n" +
                    SurveyStringTable.CannotContinue;

                CPUserMessage.ShowError(msg, "", null, MessageBoxButtons.OK);
                return false;
            }

            // Means are computed with the current LSM parameters. A null collection means the
            // field book could not produce them, and initialization fails.
            MeanAngularReadingArray = fieldbookDoc.Fieldbook.CalculateAngularMeans(collectedLSMData.ParameterLSM);
            if (MeanAngularReadingArray == null) return false;

            CPMeanLinearReadingCollection notFounded = null;
            // notFounded is passed by reference for the field book to fill. Its contents are not
            // used here.
            MeanLinearReadingArray = fieldbookDoc.Fieldbook.CalculateLinearMeans(collectedLSMData.ParameterLSM,
                ref notFounded, true);
            if (MeanLinearReadingArray == null) return false;

            // The three setters run left to right and stop at the first false. A failed angular
            // load therefore leaves the linear readings and start/finish unset on traverseObj, and
            // any false makes initialization fail.
            if (traverseObj.SetAngularReadings(MeanAngularReadingArray, collectedRefData.StartFinish) &&
                traverseObj.SetLinearReadings(MeanLinearReadingArray) &&
                traverseObj.SetStartFinish(collectedRefData.StartFinish))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts one angle per point, minus one when the second-to-last point is the finish
        /// reference. In that case the last station has no measured angle, and
        /// CalculateFinishReferenceLine sets it to zero. Example: 7 points with the finish
        /// reference at index 5 give 6 angles. Needs at least two points, since it reads
        /// Points[Count - 2].
        /// </summary>
        private int CalculateNumberOfAngle()
        {
            int result = this.traverseObj.Points.Count;
            if (collectedRefData.StartFinish.FinishRef.Name == this.traverseObj.Points[this.traverseObj.Points.Count - 2].Name)
            {
                result--;
            }
            return result;
        }

        public void DistributeAngularMisclosure()
        {
            if (traverseType == Traverse_Type.Closed)
            {
                // Returns without changes when the misclosure was already applied or the angular
                // error is not valid.
                if (AngularMisclosureDistributed || !ClosureError.AngularError.IsValid())   //CLM-003
                    return;

                // Equal share per angle in radians, signed by AngularMisclosureSignal. Example: an
                // error of 0.0002 rad over 4 angles gives 0.00005 rad per angle.
                double correction = ClosureError.AngularError.Radian / NumberOfAngle * AngularMisclosureSignal;

                // Both branches shift the azimuths identically. Only this non-ABNT branch resets
                // SigmaSquaredAngCorrection and builds it; with ABNT it keeps its previous value.
                if (!collectedToleranceData.UseAbnt)
                {
                    SigmaSquaredAngCorrection = 0d;
                    // Square of the correction in arc-seconds, since 648000/π converts radians to
                    // seconds of arc. Example: 0.00005 rad is about 10.31 seconds, so acr is about
                    // 106.4.
                    var acr = correction * 648000d / Math.PI * (correction * 648000d / Math.PI);
                    if (Math.Abs(correction) >= double.MinValue)
                    {
                        // Corrections accumulate along the traverse: point i receives (i + 1)
                        // shares. Example: with 0.00005 rad, the first four points move by
                        // 0.00005, 0.0001, 0.00015 and 0.0002 rad. The loop stops before the last
                        // point, which keeps its azimuth.
                        for (int i = 0; i < NumberOfStation - 1; i++)
                        {
                            var cs = traverseObj.Points[i];
                            // UTM adjusts the planar azimuth; every other coordinate system
                            // adjusts Azimuth.
                            if (collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM)
                                cs.PlanarAzimuth += correction * (i + 1);
                            else
                                cs.Azimuth += correction * (i + 1);
                            SigmaSquaredAngCorrection += acr;
                        }
                        // One extra term after the loop, so the sum holds NumberOfStation squared
                        // corrections: one more than the number of points shifted.
                        SigmaSquaredAngCorrection += acr;
                    }
                }
                else
                    if (Math.Abs(correction) >= double.MinValue)
                        for (int i = 0; i < NumberOfStation - 1; i++)
                        {
                            // Same cumulative shift as the branch above, without the variance
                            // accumulation.
                            var cs = traverseObj.Points[i];
                            if (collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM)
                                cs.PlanarAzimuth += correction * (i + 1);
                            else
                                cs.Azimuth += correction * (i + 1);
                        }

                // Marks the distribution as done, so later calls return at the guard until
                // InitializeTraverseCalculation clears the flag.
                AngularMisclosureDistributed = true;
            }
        }
        public void DistributeAltimetricalMisclosure()
        {
            // Unlike the angular step, this runs for any traverse type. It returns when the step
            // was already applied, or when the elevation error or the perimeter is still positive
            // infinity.
            if (AltimetricalMisclosureDistributed || ClosureError.AltimetricalError == double.PositiveInfinity ||
                ObservedPerimeter == double.PositiveInfinity)  //CLM-003
                return;

            // Elevation error per unit of horizontal distance travelled.
            double k = ClosureError.AltimetricalError / ObservedPerimeter;
            double II_ij = 0;
            // Each point from index 1 on is lowered by k times the distance run from the first
            // point, so point 0 stays fixed and the correction grows linearly. Example: an error
            // of 0.06 over a perimeter of 600 gives k = 0.0001. A point 250 along is lowered by
            // 0.025, and a point at 600 by the full 0.06.
            for (int i = 1; i < NumberOfStation; i++)
            {
                // The leg leading into point i is the horizontal distance stored on point i - 1.
                II_ij += (double)traverseObj.Points[i - 1].HorizontalDistance;
                var p = traverseObj.Points[i];
                p.Z = p.Z - k * II_ij;
            }

            AltimetricalMisclosureDistributed = true;
        }
        private bool CalculateAllTraverseAzimuths()
        {

            try
            {
                StringBuilder errorMsg = new StringBuilder();
                // Name of the station the current backsight comes from. It is used only in the
                // missing-angle message.
                string azimuthBase = collectedRefData.StartFinish.StartRef.Name;
                // Seeded with the reverse of the start-to-reference azimuth. The first
                // CounterAzimuth in the loop turns it back into start-to-reference, so the start
                // station's angle is turned from its reference line.
                CPAzimuth azimuthBacksight = collectedRefData.StartFinish.StartToRefAzimuth.CounterAzimuth();

                // Each pass gives point i - 1 its azimuth toward point i. The last point is left
                // to CalculateFinishReferenceLine.
                for (int i = 1; i < this.traverseObj.Points.Count; i++)
                {
                    var backStation = this.traverseObj.Points[i - 1];
                    var frontStation = this.traverseObj.Points[i];
                    if (backStation.HorizontalAngle.IsValid())
                    {
                        // Forward azimuth is the incoming azimuth reversed plus the station's
                        // angle. Example: an incoming azimuth of 30° is reversed to 210°, and an
                        // angle of 90° gives 300°.
                        backStation.Azimuth = azimuthBacksight.CounterAzimuth() + backStation.HorizontalAngle.Radian;

                        // Only a valid angle advances the backsight. After a missing angle the
                        // next station reuses the old backsight, but the collected error makes the
                        // method fail anyway.
                        azimuthBacksight = backStation.Azimuth;
                        azimuthBase = backStation.Name;
                    }
                    else
                    {
                        // Missing angles are collected instead of returning at once, so the user
                        // sees every gap in one message.
                        string msg = string.Format(SurveyStringTable.AngleNotFound, azimuthBase, backStation.Name, frontStation.Name);
                        errorMsg.Append(msg);
                        errorMsg.Append("\n");
                    }
                }

                // Any missing angle makes the whole calculation fail, after all of them are
                // reported.
                if (errorMsg.Length > 0)
                {
                    CPUserMessage.ShowError(errorMsg.ToString(), "Attention", null, MessageBoxButtons.OK);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown with the method name as caption and ends the calculation
                // with false.
                MessageBox.Show(ex.Message, "DlgTraverseWizard.Calculation - CalculateAllTraverseAzimuths()");
                return false;
            }

            // Reached only when every angle was found. The closing leg onto the finish reference
            // is computed last because it needs the previous station's azimuth.
            CalculateFinishReferenceLine();

            return true;
        }
        public void CalculateFinishReferenceLine()
        {
            if (traverseType == Traverse_Type.Closed)
            {
                // Runs only with a named finish reference and a valid finish point.
                if ((collectedRefData.StartFinish.FinishRef.Name.Length > 0) &&
                    (collectedRefData.StartFinish.Finish.PointIsValid()))
                {
                    // Needs at least two points. When the second-to-last point is not the finish
                    // reference, CalculateAzimuth looks up the angle turned at the last station
                    // from the previous station to the finish reference. Its false result is
                    // ignored, which leaves the last station unchanged when no such reading
                    // exists.
                    var lastStation = traverseObj.Points[traverseObj.Points.Count - 1];
                    var previousStation = traverseObj.Points[traverseObj.Points.Count - 2];
                    // When the second-to-last point is itself the finish reference, the last
                    // station sights back along the final leg. Its angle becomes zero and its
                    // azimuth the reverse of the previous one, matching the angle that
                    // CalculateNumberOfAngle drops in the same case.
                    if (previousStation.Name == collectedRefData.StartFinish.FinishRef.Name)
                    {
                        // UTM works on the planar angle and planar azimuth. Other systems use
                        // HorizontalAngle and Azimuth.
                        if (collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM)
                        {
                            lastStation.PlanarAngle.Radian = 0;
                            lastStation.PlanarAzimuth = previousStation.PlanarAzimuth.CounterAzimuth();
                        }
                        else
                        {
                            lastStation.HorizontalAngle.Radian = 0;
                            lastStation.Azimuth = previousStation.Azimuth.CounterAzimuth();
                        }
                    }
                    else
                        CalculateAzimuth(previousStation.Azimuth, previousStation.Name, lastStation,
                            collectedRefData.StartFinish.FinishRef.Name);
                }
            }
        }
        private bool CalculateAzimuth(CPAzimuth backsightAzimuth, string backSightName,
            CPSurveyTraversePoint station, string foresightName)
        {
            // Readings are found by the triple of backsight, station and foresight names, in that
            // order.
            var hzAng = MeanAngularReadingArray.Find(backSightName, station.Name, foresightName);
            if (hzAng != null)
            {
                // A reading found in this order is stored as its replementary at a
                // counter-clockwise station and used as is at a clockwise one.
                if (station.CounterClockwise)
                {
                    station.HorizontalAngle.Radian = hzAng.HorizontalAngle.GetReplementary();
                }
                else
                {
                    station.HorizontalAngle = hzAng.HorizontalAngle;
                }
            }
            else
            {
                // Fallback to the reading taken in the opposite sense, with foresight and
                // backsight swapped. The rule flips, so here the clockwise station takes the
                // replementary.
                hzAng = MeanAngularReadingArray.Find(foresightName, station.Name, backSightName);
                if (hzAng != null)
                {
                    if (!station.CounterClockwise)
                    {
                        station.HorizontalAngle.Radian = hzAng.HorizontalAngle.GetReplementary();
                    }
                    else
                    {
                        station.HorizontalAngle = hzAng.HorizontalAngle;
                    }
                }
            }

            // With either reading found, the azimuth is the backsight reversed plus the angle, as
            // in CalculateAllTraverseAzimuths. When neither exists, the station is untouched and
            // false is returned.
            if (hzAng != null)
            {
                station.Azimuth = backsightAzimuth.CounterAzimuth() + station.HorizontalAngle.Radian;
                return true;
            }
            return false;
        }

        #endregion
    }
}
