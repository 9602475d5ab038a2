/*
 * Runs preliminary checks on a survey field book. The user picks horizontal angles, distances with
 * elevation differences, or both, and may ask for equipment standard errors instead of a minimum
 * reading count. buttonCalculate_Click copies these choices into fields and builds paramLSM when
 * equipment errors are used. It then calls VerifyAngles and VerifyDistanceElevationDiff, which get
 * mean readings from the field book and fill calcAngles, calcDistances and calcElevDiffs with rows
 * that break the document's tolerances. The filled collections go to DlgPreliminaryCalculation, or
 * a message is shown when all three stay empty; the CheckedChanged handlers keep the Calculate
 * button and count spinner in step with the checkboxes.
 */
using System;
using System.Linq;
using SysaNix;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Preliminary;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using System.Globalization;
using TortaTix.Surveying.Configurations;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Preliminary
{
    public partial class DlgPreliminary : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
    {
        /// <summary>
        /// Marker meaning "no minimum count". When the spinner is disabled, minimumObsToSD takes
        /// this value, and each standard-deviation test accepts it outright, so the deviation is
        /// shown whatever the number of readings.
        /// </summary>
        private const int NoMinimumObsToSD = 1000000;

        /// <summary>
        /// Set only by the constructor that takes a document. Settings and both Verify methods
        /// dereference it, so the parameterless constructor leaves a dialog that cannot calculate.
        /// </summary>
        private CPGraphDocSurveyFieldBook fieldBookDoc;
        private bool bCheckAngles;
        private bool bCheckDistancesElevations;
        private bool useEquipmentSD;
        /// <summary>
        /// Smallest number of readings a mean needs before its standard deviation is written to a
        /// row. It is 2 by default, matching the spinner's Minimum and Value.
        /// </summary>
        private int minimumObsToSD;

        /// <summary>
        /// Rebuilt on every Calculate click, so results never pile up across clicks. The Verify
        /// methods append to them only rows that exceed a tolerance.
        /// </summary>
        private CPPreCalcAngleCollection calcAngles;
        private CPPreCalcDistanceCollection calcDistances;
        private CPPreCalcElevationCollection calcElevDiffs;
        /// <summary>
        /// Stays null unless equipment standard errors are chosen. VerifyDistanceElevationDiff
        /// derives its equipment flag from it, and both Verify methods pass it to the field book's
        /// mean calculations.
        /// </summary>
        private CPParametersLSM paramLSM;

        /// <summary>
        /// Get the document's settings.
        /// </summary>
        public CPSettings Settings
        {
            get
            {
                // Reads through to the field book document, so every precision, unit and tolerance
                // used in the checks comes from that document.
                return fieldBookDoc.Settings;
            }
        }
        
        /// <summary>
        /// Create a new DlgPreliminary.
        /// </summary>
        public DlgPreliminary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Create a new DlgPreliminary.        
        /// </summary>
        /// <param name="doc">Document containing the field book document.</param>
        public DlgPreliminary(CPGraphDocSurveyFieldBook doc)
        {
            InitializeComponent();

            fieldBookDoc = doc;

            bCheckAngles = true;
            bCheckDistancesElevations = true;
            useEquipmentSD = false;
            // These defaults are overwritten from the controls on each Calculate click; they only
            // matter before the first click.
            minimumObsToSD = 2;
        }

        private void DlgPreliminary_Load(object sender, EventArgs e)
        {
            // Both boxes start unchecked, so setting them here raises their CheckedChanged
            // handlers, which enable the Calculate button.
            checkAngles.Checked = true;
            checkDistancesElevations.Checked = true;
        }

        /// <summary>
        /// Evento gerado pelo clique do botão Calcular.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            // The checkbox state is copied on each click, so the Verify methods read these fields
            // rather than the controls.
            bCheckAngles = checkAngles.Checked;
            bCheckDistancesElevations = checkDistancesElevations.Checked;
            useEquipmentSD = checkSDEquipment.Checked;

            // With neither check chosen there is nothing to compute. The CheckedChanged handlers
            // normally disable the button in this case, so this is a second guard.
            if (!bCheckAngles && !bCheckDistancesElevations)
            {
                return;
            }
            else
            {
                // The spinner is disabled only while checkSDEquipment is checked. The marker then
                // lifts the count requirement, because standard errors come from the equipment
                // instead.
                if (upDown.Enabled == true)
                {
                    minimumObsToSD = (int)upDown.Value;
                }
                else
                {
                    minimumObsToSD = NoMinimumObsToSD;
                }

                // Cleared so parameters from an earlier click with equipment errors do not leak
                // into a run without them.
                paramLSM = null;

                if (useEquipmentSD)
                {
                    // create CPParametersLSM with informations about standard errors of all equipments
                    paramLSM = new CPParametersLSM("no name", "no description");
                    paramLSM.UseEquipmentSD = useEquipmentSD;
                    // Given checkSDEquipment_CheckedChanged, the spinner is disabled whenever this
                    // branch runs, so the value here is NoMinimumObsToSD.
                    paramLSM.MinimumReadingForSD = minimumObsToSD;
                    foreach (CPSurveySession session in fieldBookDoc.SurveySessions)
                    {
                        // Every session's equipment needs all three standard errors. The first
                        // session missing any of them stops the whole calculation with a message,
                        // before any check runs or any collection is rebuilt.
                        if ((session.Equipment.HorizontalAngleSD == null) || (session.Equipment.DistanceSDMm == null) || (session.Equipment.DistanceSDPpm == null))
                        {
                            CPUserMessage.Show(PreliminaryCalcStrings.EquipmentWithoutStandardError, MessageType.Message);
                            return;
                        }
                    }
                }

                // Recreated before the checks so each run starts empty. The emptiness test below
                // relies on this.
                calcAngles = new CPPreCalcAngleCollection();
                calcDistances = new CPPreCalcDistanceCollection();
                calcElevDiffs = new CPPreCalcElevationCollection();
                
                if (bCheckAngles)
                {
                    VerifyAngles();
                }

                if (bCheckDistancesElevations)
                {
                    VerifyDistanceElevationDiff();
                }

                // Empty collections mean no angle, distance pair or elevation pair went over its
                // tolerance, or the chosen checks produced no means at all.
                if (calcAngles.Count == 0 && calcDistances.Count == 0 && calcElevDiffs.Count == 0)
                {
                    CPUserMessage.Show(PreliminaryCalcStrings.AllInsideTolerance, MessageType.Message);
                }
                else
                {
                    // Settings is passed along so the results dialog can use the same document
                    // settings.
                    DlgPreliminaryCalculation dlg = new DlgPreliminaryCalculation(this.Settings, calcAngles, calcDistances, calcElevDiffs);
                    dlg.ShowDialog();
                }
            }
        }

        private void checkSDEquipment_CheckedChanged(object sender, EventArgs e)
        {
            // Equipment errors replace the minimum-count rule. The spinner is reset to its minimum
            // of 2 and locked, and Calculate then substitutes NoMinimumObsToSD for it.
            if (checkSDEquipment.Checked == true)
            {
                upDown.Value = 2;
                upDown.Enabled = false;
            }
            else
            {
                upDown.Enabled = true;
            }
        }

        private void checkAngles_CheckedChanged(object sender, EventArgs e)
        {

            // Calculate is enabled exactly when at least one of the two check boxes is ticked. The
            // handler below repeats the same rule for the other box.
            if (((checkAngles.Checked == false) && (checkDistancesElevations.Checked == false)))
            {
                this.buttonCalculate.Enabled = false;
            }
            else
            {
                this.buttonCalculate.Enabled = true;
            }
        }

        private void checkDistancesElevations_CheckedChanged(object sender, EventArgs e)
        {

            if (((checkAngles.Checked == false) && (checkDistancesElevations.Checked == false)))
            {
                this.buttonCalculate.Enabled = false;
            }
            else
            {
                this.buttonCalculate.Enabled = true;
            }
        }
        
        /// <summary>
        /// Encontra ângulos que apresentem algum problema
        /// e salva suas informações no atributo calcAngles.
        /// </summary>
        private void VerifyAngles()
        {
            // The field book groups horizontal readings into means per backsight, station and
            // foresight, using paramLSM (null without equipment errors). A null result adds no
            // angle rows.
            CPMeanAngularReadingCollection angMeanCollection = fieldBookDoc.Fieldbook.CalculateAngularMeans(paramLSM);

            if (angMeanCollection == null)
            {
                return;
            }
            else
            {
                foreach (CPMeanAngularReading angMean in angMeanCollection)
                {
                    if (angMean.HorizontalAngles.Count > 0)
                    {
                        // One row is built per reading. Only the first row of a set carries the
                        // names, mean and standard deviation; the later rows get "-" so the table
                        // shows them as belonging to the row above.
                        for (int i = 0; i < angMean.HorizontalAngles.Count; i++)
                        {
                            CPPreCalcAngle item = new CPPreCalcAngle();

                            double currentAngle = angMean.HorizontalAngles[i];

                            if (i == 0)
                            {
                                item.AngleBackSight = angMean.BackSightName;
                                item.AngleStation = angMean.StationName;
                                item.AngleForeSight = angMean.ForeSightName;
                                item.MeanAngle = angMean.HorizontalAngle.ToString(this.Settings.AngularPrecision, this.Settings.AngularUnits);
                                // PositiveInfinity stands for "no error estimate", so it is never
                                // printed. Example: with minimumObsToSD 3, a set of two readings
                                // leaves the deviation blank, while under NoMinimumObsToSD it is
                                // shown.
                                if ((angMean.StandardError != double.PositiveInfinity) && ((angMean.HorizontalAngles.Count >= minimumObsToSD) || minimumObsToSD == NoMinimumObsToSD))
                                {
                                    item.AngleStdDeviation = (new CPAngle(angMean.StandardError)).ToString(this.Settings.AngularPrecision, this.Settings.AngularUnits);
                                }
                            }
                            else
                            {
                                item.AngleBackSight = item.AngleStation = item.AngleForeSight = "-";
                                item.MeanAngle = "-";
                                item.AngleStdDeviation = "-";
                            }

                            item.ReadAngle = new CPAngle(currentAngle);
                            item.DiffAngle = new CPAngle();
                            item.DiffAngle.AcceptSign = true;
                            // Signed difference in radians, reading minus mean. Example: mean
                            // 0.5000 rad and reading 0.5003 rad give +0.0003.
                            item.DiffAngle.Radian = currentAngle - angMean.HorizontalAngle.Radian;

                            // Rows are filtered one by one. If only the second reading of a set
                            // breaks the tolerance, only its "-" row is added, without the named
                            // first row.
                            if (Math.Abs(item.DiffAngle.Radian) > Settings.SurveyingSettings.FieldbookSettings.HorizontalAngleTolerance.Radian)
                            {
                                calcAngles.Add(item);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Calcula as médias das distâncias horizontais e dos desníveis de toda a
        /// caderneta e os compara com as leituras para achar os desvios. As leituras
        /// de ré e vante são acrescentadas à tabela quando a diferença entre elas
        /// excede a tolerância.
        /// </summary>
        private void VerifyDistanceElevationDiff()
        {
            // Filled through the ref argument and used to drive the loop. The returned linearMeans
            // is only searched by FindPartialMean for back/fore pair data.
            CPMeanLinearReadingCollection stdDevLinearMeans = null;

            // True only when Calculate built paramLSM with UseEquipmentSD, which happens only when
            // the equipment box was checked.
            bool equipmentStd = paramLSM != null && paramLSM.UseEquipmentSD;

            // An exception anywhere in the loop ends the whole check. Rows already copied to
            // calcDistances and calcElevDiffs stay and are still shown.
            try
            {
                CPMeanLinearReadingCollection linearMeans = fieldBookDoc.Fieldbook.CalculateLinearMeans(paramLSM, ref stdDevLinearMeans, equipmentStd);

                if (linearMeans == null)
                {
                    return;
                }
                else
                {
                    // Builds a composite format. Example: LinearPrecision 2 gives width 9+2 = 11
                    // and two decimal zeros, so string.Format("{0}:0.{1}", 11, "00") yields
                    // "11:0.00", wrapped into "{0,11:0.00}": right-aligned in 11 characters with
                    // two decimals.
                    string distanceFormatString = "{0," + string.Format("{0}:0.{1}", 9 + Settings.LinearPrecision, new string('0', Settings.LinearPrecision)) + "}";
                    string deltaElevationFormatString = "{0," + string.Format("{0}:0.{1}", 6 + Settings.ElevationPrecision, new string('0', Settings.ElevationPrecision)) + "}";

                    // Narrower widths are used for differences from the mean and back/fore
                    // differences, which are small numbers; the smallest are used for standard
                    // deviations.
                    string smallerDistanceFormatString = "{0," + string.Format("{0}:0.{1}", 5 + Settings.LinearPrecision, new string('0', Settings.LinearPrecision)) + "}";
                    string smallerDeltaElevationFormatString = "{0," + string.Format("{0}:0.{1}", 4 + Settings.ElevationPrecision, new string('0', Settings.ElevationPrecision)) + "}";

                    string smallestDistanceFormatString = "{0," + string.Format("{0}:0.{1}", 4 + Settings.LinearPrecision, new string('0', Settings.LinearPrecision)) + "}";
                    string smallestDeltaElevationFormatString = "{0," + string.Format("{0}:0.{1}", 4 + Settings.ElevationPrecision, new string('0', Settings.ElevationPrecision)) + "}";

                    // PositiveInfinity marks "this sight not yet seen". The pair comparison below
                    // runs only after both the backsight and the foresight have replaced it.
                    double distanceBackSight = double.PositiveInfinity;
                    double distanceForeSight = double.PositiveInfinity;

                    double deltaElevationBackSight = double.PositiveInfinity;
                    double deltaElevationForeSight = double.PositiveInfinity;

                    // Rows of the current back/fore pair are held here. They reach calcDistances
                    // and calcElevDiffs only if the pair as a whole breaks its tolerance.
                    CPPreCalcDistanceCollection linearDiffs = new CPPreCalcDistanceCollection();
                    CPPreCalcElevationCollection levelDiffs = new CPPreCalcElevationCollection();
                    // Counts entries of the current pair. The loop treats every two consecutive
                    // means as one backsight/foresight pair and resets at 2.
                    int readingCount = 0;

                    foreach (CPMeanLinearReading linearMean in stdDevLinearMeans)
                    {
                        readingCount = readingCount + 1;

                        // When equipment errors are used, the equipment is passed on so
                        // FindPartialMean also matches by serial number.
                        CPEquipment equipment = paramLSM != null && paramLSM.UseEquipmentSD ? linearMean.Equipment : null;

                        CPMeanLinearReading partialMean = FindPartialMean(linearMeans, linearMean.StationName, linearMean.ForeSightName, equipment);

                        if (linearMean.HorizontalDistances.Count > 0)
                        {
                            #region Distances

                            CPPreCalcDistance item = new CPPreCalcDistance();
                            item.DistStation = linearMean.StationName;
                            item.DistForeSight = linearMean.ForeSightName;
                            // The first row shows the first reading, and the station name appears
                            // on this row only.
                            item.Distance = string.Format(CultureInfo.InvariantCulture.NumberFormat, distanceFormatString, linearMean.HorizontalDistances[0]);

                            // Keeps this sight's mean distance for the pair comparison. Sight
                            // types other than back or fore throw, which ends the check.
                            if (linearMean.TypeOfSight == SightType.BackSight)
                            {
                                distanceBackSight = linearMean.HorizontalDistance;
                            }
                            else if (linearMean.TypeOfSight == SightType.ForeSight)
                            {
                                distanceForeSight = linearMean.HorizontalDistance;
                            }
                            else
                            {
                                throw new Exception("Type of sight not defined");
                            }

                            // A single reading leaves partial mean, difference and pair columns
                            // unset. Example: readings 100.012 and 100.008 give a mean of 100.010
                            // and differences of +0.002 and -0.002.
                            if (linearMean.HorizontalDistances.Count > 1)
                            {
                                item.DistPartialMean = string.Format(CultureInfo.InvariantCulture.NumberFormat, distanceFormatString, linearMean.HorizontalDistance);
                                item.DistDiffFromMean = string.Format(CultureInfo.InvariantCulture.NumberFormat, smallerDistanceFormatString, linearMean.HorizontalDistances[0] - linearMean.HorizontalDistance);
                                if (partialMean != null)
                                {
                                    item.DistBackForeSightMean = string.Format(CultureInfo.InvariantCulture.NumberFormat, distanceFormatString, partialMean.HorizontalDistance);
                                    // Takes the first two readings of the matched mean as the back
                                    // and fore values and compares their magnitudes, so the sign
                                    // of either reading does not matter.
                                    item.DistBackForeSightDiff = string.Format(CultureInfo.InvariantCulture.NumberFormat, smallerDistanceFormatString, Math.Abs(Math.Abs(partialMean.HorizontalDistances[0]) - Math.Abs(partialMean.HorizontalDistances[1])));
                                    if (partialMean.DistanceStandardError != double.PositiveInfinity)
                                    {
                                        // Same rule as for angles: a finite error, and either
                                        // enough readings or the no-minimum marker.
                                        if ((linearMean.HorizontalDistances.Count >= minimumObsToSD) || minimumObsToSD == NoMinimumObsToSD)
                                        {
                                            item.DistStdDeviation = string.Format(CultureInfo.InvariantCulture.NumberFormat, smallestDistanceFormatString, partialMean.DistanceStandardError);
                                        }
                                    }
                                }
                            }

                            linearDiffs.Add(item);

                            // Each further reading gets its own row with "-" in the shared columns
                            // and its own difference from the mean.
                            for (int i = 1; i < linearMean.HorizontalDistances.Count; i++)
                            {
                                item = new CPPreCalcDistance();

                                item.DistStation = "-";
                                item.DistForeSight = linearMean.ForeSightName;
                                item.Distance = string.Format(CultureInfo.InvariantCulture.NumberFormat, distanceFormatString, linearMean.HorizontalDistances[i]);
                                item.DistPartialMean = "-";
                                item.DistDiffFromMean = string.Format(CultureInfo.InvariantCulture.NumberFormat, smallerDistanceFormatString, linearMean.HorizontalDistances[i] - linearMean.HorizontalDistance);
                                item.DistBackForeSightMean = "-";
                                item.DistBackForeSightDiff = "-";
                                item.DistStdDeviation = "-";

                                linearDiffs.Add(item);
                            }
                        }

                        // Evaluated on the second entry of a pair. Example: back mean 100.010,
                        // fore mean 100.030 and tolerance 0.015 give 0.020 > 0.015, so every
                        // distance row of the pair is shown.
                        if (readingCount == 2 && distanceBackSight != double.PositiveInfinity && distanceForeSight != double.PositiveInfinity)
                        {
                            double distanceDiff = Math.Abs(distanceBackSight - distanceForeSight);

                            if (distanceDiff > this.Settings.SurveyingSettings.FieldbookSettings.BackForeDistanceTolerance)
                            {
                                foreach (var item in linearDiffs)
                                {
                                    calcDistances.Add(item);
                                }
                            }
                        }

                        #endregion

                        #region Elevation Difference

                        // Elevation differences follow the same pattern as distances, with
                        // ElevationPrecision and their own tolerance.
                        if (linearMean.DeltaElevations.Count > 0)
                        {
                            CPPreCalcElevation item = new CPPreCalcElevation();
                            item.ElevDiffStation = linearMean.StationName;
                            item.ElevDiffForeSight = linearMean.ForeSightName;
                            item.ElevDiff = string.Format(CultureInfo.InvariantCulture.NumberFormat, deltaElevationFormatString, linearMean.DeltaElevations[0]);

                            // Keeps this sight's mean elevation difference for the pair
                            // comparison; sight types other than back or fore throw.
                            if (linearMean.TypeOfSight == SightType.BackSight)
                            {
                                deltaElevationBackSight = linearMean.DeltaElevation;
                            }
                            else if (linearMean.TypeOfSight == SightType.ForeSight)
                            {
                                deltaElevationForeSight = linearMean.DeltaElevation;
                            }
                            else
                            {
                                throw new Exception("Type of sight not defined");
                            }

                            if (linearMean.DeltaElevations.Count > 1)
                            {
                                item.ElevDiffPartialMean = string.Format(CultureInfo.InvariantCulture.NumberFormat, deltaElevationFormatString, linearMean.DeltaElevation);
                                item.ElevDiffDiffFromMean = string.Format(CultureInfo.InvariantCulture.NumberFormat, smallerDeltaElevationFormatString, linearMean.DeltaElevations[0] - linearMean.DeltaElevation);
                                if (partialMean != null)
                                {
                                    item.ElevDiffBackForeSightMean = string.Format(CultureInfo.InvariantCulture.NumberFormat, deltaElevationFormatString, partialMean.DeltaElevation);
                                    // Magnitudes are compared because back and fore elevation
                                    // differences normally have opposite signs.
                                    item.ElevDiffBackForeSightDiff = string.Format(CultureInfo.InvariantCulture.NumberFormat, smallerDeltaElevationFormatString, Math.Abs(Math.Abs(partialMean.DeltaElevations[0]) - Math.Abs(partialMean.DeltaElevations[1])));
                                    if (partialMean.DeltaElevStandardError != double.PositiveInfinity)
                                    {
                                        if ((linearMean.DeltaElevations.Count >= minimumObsToSD) || minimumObsToSD == NoMinimumObsToSD)
                                        {
                                            item.ElevDiffStdDeviation = string.Format(CultureInfo.InvariantCulture.NumberFormat, smallestDeltaElevationFormatString, partialMean.DeltaElevStandardError);
                                        }
                                    }
                                }
                            }

                            levelDiffs.Add(item);

                            for (int i = 1; i < linearMean.DeltaElevations.Count; i++)
                            {
                                item = new CPPreCalcElevation();

                                item.ElevDiffStation = "-";
                                item.ElevDiffForeSight = linearMean.ForeSightName;
                                item.ElevDiff = string.Format(CultureInfo.InvariantCulture.NumberFormat, deltaElevationFormatString, linearMean.DeltaElevations[i]);
                                item.ElevDiffPartialMean = "-";
                                item.ElevDiffDiffFromMean = string.Format(CultureInfo.InvariantCulture.NumberFormat, smallerDeltaElevationFormatString, linearMean.DeltaElevations[i] - linearMean.DeltaElevation);
                                item.ElevDiffBackForeSightMean = "-";
                                item.ElevDiffBackForeSightDiff = "-";
                                item.ElevDiffStdDeviation = "-";

                                levelDiffs.Add(item);
                            }
                        }

                        if (readingCount == 2 && deltaElevationBackSight != double.PositiveInfinity && deltaElevationForeSight != double.PositiveInfinity)
                        {
                            // Example: back +1.234 and fore -1.236 give |1.234 - 1.236| = 0.002,
                            // which is then checked against BackForeLevelTolerance.
                            double deltaElevationDiff = Math.Abs(Math.Abs(deltaElevationBackSight) - Math.Abs(deltaElevationForeSight));

                            if (deltaElevationDiff > this.Settings.SurveyingSettings.FieldbookSettings.BackForeLevelTolerance)
                            {
                                foreach (var item in levelDiffs)
                                {
                                    calcElevDiffs.Add(item);
                                }
                            }
                        }

                        #endregion

                        #region Reset Sight Data After BackSight and ForeSight Book
                        //Reset the sight count every time it gets to 2.
                        if (readingCount == 2)
                        {
                            // The reset comes after both pair comparisons so they still see the
                            // pair's rows. New collections are made instead of clearing, so rows
                            // already copied to the result collections are not touched.
                            readingCount = 0;
                            linearDiffs = new CPPreCalcDistanceCollection();
                            levelDiffs = new CPPreCalcElevationCollection();
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                string a = ex.Message;
            }
        }

        /// <summary>
        /// Returns the first entry of linearMeans with the same station and foresight, and with the
        /// same equipment serial number when equipment is given. Returns null when nothing matches,
        /// which leaves the pair columns of a row unset.
        /// </summary>
        private CPMeanLinearReading FindPartialMean(CPMeanLinearReadingCollection linearMeans, string station, string foreSightName, CPEquipment equipment)
        {
            CPMeanLinearReading partialMean = null;

            if (equipment != null)
            {
                partialMean = linearMeans.Where(linearMean =>
                    linearMean.StationName == station &&
                    linearMean.ForeSightName == foreSightName &&
                    linearMean.Equipment.SerialNumber == equipment.SerialNumber)
                    .FirstOrDefault();
            }
            else
            {
                partialMean = linearMeans.Where(linearMean =>
                    linearMean.StationName == station &&
                    linearMean.ForeSightName == foreSightName)
                    .FirstOrDefault();
            }

            return partialMean;
        }
    }
}
