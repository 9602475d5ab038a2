/*
 * Shows the closure results of one surveying traverse: a grid of observed and adjusted area and
 * perimeter, a grid of errors against tolerances with an "X" in the Out column when a check fails,
 * and, for UTM traverses only, a read-only georeference property grid. The two-argument
 * constructor captures the field book, the traverse and the format strings from the document
 * settings. OnLoad then fills the grids, and the reload handler clears and refills them. Each
 * grid's column layout is stored in the project document under the traverse Guid plus the grid
 * name. It is restored after filling and saved when a grid loses focus after one of its columns
 * was resized, tracked by two dirty flags.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using VisualHint.SmartPropertyGrid;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using CPGraphic.Document;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public partial class EditTraverseInfoControl : EditControlParent
    {
        #region -= Properties =-

        /// <summary>
        /// Source of Settings and of CurrentProjectDoc, where column layouts are loaded and saved.
        /// </summary>
        private CPGraphDocSurveyFieldBook FieldbookDoc { get; set; }
        /// <summary>
        /// The traverse whose areas, errors, tolerances and georeference are displayed; every fill
        /// method reads it, so it must be set before OnLoad.
        /// </summary>
        private CPSurveyTraverse Traverse { get; set; }
        private CPSettings Settings { get; set; }
        private string AngleFormatString { get; set; }
        private string LinearFormatString { get; set; }

        #endregion

        #region -= Constructors =-

        /// <summary>
        /// Builds the child controls only; FieldbookDoc, Traverse, Settings and the format strings
        /// stay unset.
        /// </summary>
        public EditTraverseInfoControl()
        {
            InitializeComponent();
        }

        public EditTraverseInfoControl(CPGraphDocSurveyFieldBook fieldbook, CPSurveyTraverse trav)
        {
            InitializeComponent();
            FieldbookDoc = fieldbook;
            Traverse = trav;

            // Settings are read once here, so the format strings keep the precisions in effect at
            // construction time.
            Settings = FieldbookDoc.Settings;
            // Builds "D" plus the angular precision, e.g. precision 2 gives "D2"; it is passed to
            // the angle values' ToString when the grids are filled.
            AngleFormatString = String.Format("D{0}", Settings.AngularPrecision);
            // LinearPrecision must be non-negative, since the string constructor throws on a
            // negative count; precision 3 gives "000".
            var tempStr = new string('0', Settings.LinearPrecision);
            // With precision 3 the pattern becomes "#,###,###0.000"; with precision 0 it ends in a
            // bare decimal point.
            LinearFormatString = String.Format("#,###,###0.{0}", tempStr);
        }

        #endregion

        #region -= Override Methods =-

        /// <summary>
        /// Base loading runs first, and the grids are filled once the control is loading, not in
        /// the constructor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FillGrids();
            // The georeference grid is only meaningful for UTM traverses; for others it is hidden
            // instead of left empty.
            if (Traverse.IsUTM)
            {
                FillStationProperties();
            }
            else
            {
                georrefSmartPG.Visible = false;
            }
        }

        #endregion

        #region -= Methods =-

        /// <summary>
        /// Called when the traverse is recalculated; it clears both grids and rebuilds them from
        /// the FieldbookDoc and Traverse held by this control.
        /// </summary>
        public void editTraverseInfo_TraverseReloaded(CPGraphDocSurveyFieldBook fieldbook, CPSurveyTraverse trav)
        {
            gridAreaPerimeter.ClearItems();
            gridTraverseInfo.ClearItems();

            this.FillGrids();
        }

        /// <summary>
        /// Area/perimeter rows first, then the error/tolerance rows; each part clears its own grid
        /// before adding rows.
        /// </summary>
        public void FillGrids()
        {
            FillAreaPerimeterItens();
            FillAreaErrorTolerancesItens();
        }

        /// <summary>
        /// Adds exactly two rows, Area and Perimeter, to the unbound grid; the cell keys "Title1",
        /// "Observed" and "Adjusted" must match the column keys of the design-time layout stored in
        /// resources.
        /// </summary>
        private void FillAreaPerimeterItens()
        {
            gridAreaPerimeter.ClearItems();
            GridEXRow row = gridAreaPerimeter.AddItem();
            row.BeginEdit();
            row.Cells["Title1"].Value = SurveyStringTable.Area;
            string areaText;
            // Zero or positive infinity means no area is available, so the value cells stay empty;
            // a finite area of 1234.5678 is shown as "1234.57".
            if ((Traverse.Area != 0) && (Traverse.Area != Double.PositiveInfinity))
            {
                areaText = string.Format("{0:0.00}", Traverse.Area);
                row.Cells["Observed"].Value = areaText;
                areaText = "";
                // The adjusted area is only considered when an observed area was shown, and it
                // follows the same zero/infinity rule.
                if ((Traverse.AdjustedArea != 0) && (Traverse.AdjustedArea != Double.PositiveInfinity))
                {
                    areaText = string.Format("{0:0.00}", Traverse.AdjustedArea);
                    row.Cells["Adjusted"].Value = areaText;
                }
            }
            row.EndEdit();
            
            row = gridAreaPerimeter.AddItem();
            row.BeginEdit();
            row.Cells["Title1"].Value = SurveyStringTable.Perimeter;
            string perimeterText = "";
            // Perimeters use three decimals, e.g. 812.34567 becomes "812.346".
            if (Traverse.Perimeter != 0 && Traverse.Perimeter != Double.PositiveInfinity)
            {
                perimeterText = string.Format("{0:0.000}", Traverse.Perimeter);
                row.Cells["Observed"].Value = perimeterText;
            }
            // The adjusted perimeter is written whenever the observed perimeter and the adjusted
            // perimeter are both non-zero; infinity is not tested in this check.
            if (Traverse.Perimeter != 0)
            {
                perimeterText = "";
                if (Traverse.AdjustedPerimeter != 0)
                {
                    perimeterText = string.Format("{0:0.000}", Traverse.AdjustedPerimeter);
                    row.Cells["Adjusted"].Value = perimeterText;
                }
            }
            row.EndEdit();

            // The layout is applied after the rows exist, using the same key that
            // SaveFieldBookGridExColumnsProperties writes, so column widths persist per traverse.
            gridAreaPerimeter.SetGridColumnsProperties(FieldbookDoc.CurrentProjectDoc.LoadGridExColumnsProperties(Traverse.Guid.ToString() + "_gridAreaPerimeter"));

        }

        /// <summary>
        /// Builds the error/tolerance grid: six fixed rows (angular, linear, two axis rows,
        /// relative linear, altimetrical), plus two rows for ABNT transversal traverses. Titles are
        /// always written; the Errors, Tolerances and Out cells are filled only when
        /// TraverseCalculated is set, and an error equal to positive infinity is treated as
        /// unavailable.
        /// </summary>
        private void FillAreaErrorTolerancesItens()
        {

            gridTraverseInfo.ClearItems();
            GridEXRow row = gridTraverseInfo.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.Angular;
            if (Traverse.TraverseCalculated)
            {
                if (Traverse.Errors.AngularError.IsValid())
                {
                    row.Cells["Errors"].Value = Traverse.Errors.AngularError.ToString(AngleFormatString);
                }
                // The tolerance text comes back empty unless both the tolerance and the error are
                // valid angles.
                row.Cells["Tolerances"].Value = FormatAngularErrorTolerance();
                if (Traverse.Errors.AngularError.IsValid())
                {
                    // Compared in radians so the result does not depend on the display format; "X"
                    // marks an angular error above tolerance.
                    row.Cells["Out"].Value = (Traverse.Errors.AngularError.Radian > Traverse.Tolerances.AngularTolerance.Radian ? "X" : "");
                }
                
            }
            row.EndEdit();

            row = gridTraverseInfo.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.Linear;
            if (Traverse.TraverseCalculated)
            {
                if (Traverse.Errors.TotalLinearError != Double.PositiveInfinity)
                {
                    row.Cells["Errors"].Value = CPMath.Fix(Traverse.Errors.TotalLinearError, Settings.LinearPrecision).ToString();
                }
                // Linear tolerance and the Out flag exist only for ABNT traverses that are not
                // transversal; transversal traverses get their own transversal and longitudinal
                // rows further down.
                if (Traverse.IsABNT && Traverse.ABNTParameters.TraverseType != ABNTTraverseType.transversal)
                {
                    row.Cells["Tolerances"].Value = FormatLinearErrorTolerance();
                    row.Cells["Out"].Value = (Traverse.Errors.TotalLinearError > Traverse.Tolerances.AbntLinearErrorTolerance ? "X" : "");
                }

            }
            row.EndEdit();

            row = gridTraverseInfo.AddItem();
            row.BeginEdit();
            // With NEC notation this row is labelled Northing and paired with the Y error;
            // otherwise it is the X axis row with the X error.
            row.Cells["Title2"].Value = (Settings.AxisNotation == AxisNotation.NEC) ? SurveyStringTable.Northing : SurveyStringTable.XAxis ;
            var linError = (Settings.AxisNotation == AxisNotation.NEC) ? Traverse.Errors.YLinearError : Traverse.Errors.XLinearError;
            if (Traverse.TraverseCalculated)
            {
                if (linError != Double.PositiveInfinity)
                {
                    // Unlike the other rows, the axis rows store the fixed number itself rather
                    // than its string.
                    row.Cells["Errors"].Value = CPMath.Fix(linError,Settings.CoordinatePrecision);
                }
                row.Cells["Tolerances"].Value = "";
                row.Cells["Out"].Value = "";
            }
            row.EndEdit();

            row = gridTraverseInfo.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = (Settings.AxisNotation == AxisNotation.NEC) ? SurveyStringTable.Easting : SurveyStringTable.YAxis;
            // The second axis row swaps the pairing, so Easting shows the X error under NEC
            // notation and the Y axis row shows the Y error otherwise.
            linError = (Settings.AxisNotation == AxisNotation.NEC) ? Traverse.Errors.XLinearError : Traverse.Errors.YLinearError;
            if (Traverse.TraverseCalculated)
            {
                if (linError != Double.PositiveInfinity)
                {
                    row.Cells["Errors"].Value = CPMath.Fix(linError, Settings.CoordinatePrecision);
                }
                row.Cells["Tolerances"].Value = "";
                row.Cells["Out"].Value = "";
            }
            row.EndEdit();

            row = gridTraverseInfo.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.RelativeLinear;
            if (Traverse.TraverseCalculated)
            {
                if (Traverse.Errors.RelativeLinearError != Double.PositiveInfinity)
                {
                    // Relative errors are ratios 1:N, shown as "1:" followed by N fixed to zero
                    // decimals.
                    row.Cells["Errors"].Value = "1:" + CPMath.Fix(Traverse.Errors.RelativeLinearError, 0).ToString();
                }
                if (Traverse.Tolerances.RelativeLinearTolerance != Double.PositiveInfinity)
                {
                    row.Cells["Tolerances"].Value = "1:" + CPMath.Fix(Traverse.Tolerances.RelativeLinearTolerance, 0).ToString();
                }
                if (Traverse.Errors.RelativeLinearError != Double.PositiveInfinity && Traverse.Tolerances.RelativeLinearTolerance != Double.PositiveInfinity)
                {
                    // The comparison is reversed because a smaller N is a worse ratio: an error of
                    // 1:2000 against a tolerance of 1:5000 gives 2000 < 5000, so the row is marked
                    // "X".
                    row.Cells["Out"].Value = (Traverse.Errors.RelativeLinearError < Traverse.Tolerances.RelativeLinearTolerance ? "X" : "");
                }
            }
            row.EndEdit();

            row = gridTraverseInfo.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.Altimetrical;
            if (Traverse.TraverseCalculated)
            {
                if (Traverse.Errors.AltimetricalError != Double.PositiveInfinity)
                {
                    row.Cells["Errors"].Value = CPMath.Fix(Traverse.Errors.AltimetricalError, Settings.ElevationPrecision).ToString();
                }
                row.Cells["Tolerances"].Value = FormatAltimetricalErrorTolerance();
                // Out is only set when the error is finite; the tolerance itself is not tested for
                // infinity here.
                if (Traverse.Errors.AltimetricalError != Double.PositiveInfinity)
                {
                    row.Cells["Out"].Value = (Traverse.Errors.AltimetricalError > Traverse.Tolerances.AltimetricalTolerance ? "X" : "");
                }
            }
            row.EndEdit();

            // Transversal ABNT traverses get transversal and longitudinal error rows in place of
            // the linear tolerance check.
            if (Traverse.IsABNT && Traverse.ABNTParameters.TraverseType == ABNTTraverseType.transversal)
            {
                row = gridTraverseInfo.AddItem();
                row.BeginEdit();
                row.Cells["Title2"].Value = SurveyStringTable.Transversal;
                if (Traverse.TraverseCalculated)
                {
                    if (Traverse.Errors.AbntTransversalError != Double.PositiveInfinity)
                    {
                        row.Cells["Errors"].Value = CPMath.Fix(Traverse.Errors.AbntTransversalError, Settings.LinearPrecision).ToString();
                    }
                    if (Traverse.Tolerances.AbntTransversalErrorTolerance != Double.PositiveInfinity)
                    {
                        row.Cells["Tolerances"].Value = CPMath.Fix(Traverse.Tolerances.AbntTransversalErrorTolerance, Settings.LinearPrecision).ToString();
                    }
                    if (Traverse.Errors.AbntTransversalError != Double.PositiveInfinity)
                    {
                        row.Cells["Out"].Value = (Traverse.Errors.AbntTransversalError > Traverse.Tolerances.AbntTransversalErrorTolerance ? "X" : "");
                    }
                }
                row.EndEdit();

                row = gridTraverseInfo.AddItem();
                row.BeginEdit();
                row.Cells["Title2"].Value = SurveyStringTable.Longitudinal;
                if (Traverse.TraverseCalculated)
                {
                    if (Traverse.Errors.AbntLongitudinalError != Double.PositiveInfinity)
                    {
                        row.Cells["Errors"].Value = CPMath.Fix(Traverse.Errors.AbntLongitudinalError, Settings.LinearPrecision).ToString();
                    }
                    if (Traverse.Tolerances.AbntLongitudinalErrorTolerance != Double.PositiveInfinity)
                    {
                        row.Cells["Tolerances"].Value = CPMath.Fix(Traverse.Tolerances.AbntLongitudinalErrorTolerance, Settings.LinearPrecision).ToString();
                    }
                    if (Traverse.Errors.AbntLongitudinalError != Double.PositiveInfinity)
                    {
                        row.Cells["Out"].Value = (Traverse.Errors.AbntLongitudinalError > Traverse.Tolerances.AbntLongitudinalErrorTolerance ? "X" : "");
                    }
                }
                row.EndEdit();
            }

            // Restores the saved column layout for this traverse once all rows have been added.
            gridTraverseInfo.SetGridColumnsProperties(FieldbookDoc.CurrentProjectDoc.LoadGridExColumnsProperties(Traverse.Guid.ToString() + "_gridTraverseInfo"));

        }

        /// <summary>
        /// Appends mean relative, mean coordinate and mean azimuth rows after whatever rows the
        /// grid already holds; it does not clear the grid first.
        /// </summary>
        private void ShowAbntErrors()
        {
            var row = gridTraverseInfo.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.ErDMax;
            if (Traverse.TraverseCalculated)
            {
                row.Cells["Errors"].Value = CPMath.Fix(Traverse.Errors.AbntMeanRelativeError, Settings.LinearPrecision).ToString();
                row.Cells["Tolerances"].Value = CPMath.Fix(Traverse.Tolerances.AbntMeanRelativeErrorTolerance, Settings.LinearPrecision).ToString();
                row.Cells["Out"].Value = (Traverse.Errors.AbntMeanRelativeError > Traverse.Tolerances.AbntMeanRelativeErrorTolerance ? "X" : "");
            }
            row.EndEdit();
            row = gridTraverseInfo.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.eV;
            if (Traverse.TraverseCalculated)
            {
                row.Cells["Errors"].Value = CPMath.Fix(Traverse.Errors.AbntMeanCoordinatesError, Settings.CoordinatePrecision).ToString();
                row.Cells["Tolerances"].Value = CPMath.Fix(Traverse.Tolerances.AbntMeanCoordinatesErrorTolerance, Settings.CoordinatePrecision).ToString();
                row.Cells["Out"].Value = (Traverse.Errors.AbntMeanCoordinatesError > Traverse.Tolerances.AbntMeanCoordinatesErrorTolerance ? "X" : "");
            }
            row.EndEdit();

            Traverse.Errors.AngularError.ToString(AngleFormatString);

            row = gridTraverseInfo.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.eAzimuth;
            if (Traverse.TraverseCalculated)
            {
                row.Cells["Errors"].Value = Traverse.Errors.AbntMeanAzimuthError.ToString(AngleFormatString);
                row.Cells["Tolerances"].Value = Traverse.Tolerances.AbntMeanAzimuthErrorTolerance.ToString(AngleFormatString);
                // As in the angular row, azimuth error and tolerance are compared in radians.
                row.Cells["Out"].Value = (Traverse.Errors.AbntMeanAzimuthError.Radian > Traverse.Tolerances.AbntMeanAzimuthErrorTolerance.Radian ? "X" : "");
            }
            row.EndEdit();
        }

        /// <summary>
        /// Returns the angular tolerance followed by how it was formed: the ABNT formula text, or
        /// the informed tolerance times N½ for other traverses.
        /// </summary>
        private string FormatAngularErrorTolerance()
        {
            var errTol = "";
            if (Traverse.Tolerances.AngularTolerance.IsValid() && Traverse.Errors.AngularError.IsValid())
            {
                if (Traverse.IsABNT)
                {
                    errTol = Traverse.Tolerances.AngularTolerance.ToString(AngleFormatString) + " (= a + b × N½)";
                }
                else
                {
                    errTol = Traverse.Tolerances.AngularTolerance.ToString(AngleFormatString) +
                             " (= " + Traverse.Tolerances.InformedAngularTolerance.ToString(AngleFormatString) + " × N½)";
                }
            }
            return errTol;
        }

        /// <summary>
        /// Repeats the ABNT, non-transversal condition used by the caller, so the result is empty
        /// for any other traverse.
        /// </summary>
        private string FormatLinearErrorTolerance()
        {
            string errTol = "";
            if (Traverse.IsABNT && Traverse.ABNTParameters.TraverseType != ABNTTraverseType.transversal)
            {
                errTol = CPMath.Fix(Traverse.Tolerances.AbntLinearErrorTolerance, Settings.LinearPrecision).ToString();
                errTol = errTol + @"(= c + d × L½)";
            }
            return errTol;
        }

        /// <summary>
        /// Returns an empty string when the altimetrical tolerance is positive infinity; otherwise
        /// it returns the tolerance with the measurement system name as its unit, followed by the
        /// informed tolerance (zero decimals, in its own unit) times K½.
        /// </summary>
        private string FormatAltimetricalErrorTolerance()
        {
            string errTol = "";
            if (Traverse.Tolerances.AltimetricalTolerance != Double.PositiveInfinity)
            {
                var altUnit = (Settings.MeasurementSystem).ToString();
                var altInformedUnit = Traverse.Tolerances.InformedAltimToleranceUnit;
                errTol = CPMath.Fix(Traverse.Tolerances.AltimetricalTolerance, Settings.ElevationPrecision) + " " +altUnit +
                         " (= " + CPMath.Fix(Traverse.Tolerances.InformedAltimetricalTolerance, 0) + altInformedUnit + " × K½)";
            }
            return errTol;
        }

        /// <summary>
        /// Reapplies the property grid appearance and clears it before appending, so repeated calls
        /// do not duplicate entries.
        /// </summary>
        private void FillStationProperties()
        {
            georrefSmartPG.ToolbarVisibility = true;
            georrefSmartPG.CommentsVisibility = false;
            georrefSmartPG.ShowAdditionalIndentation = false;
            georrefSmartPG.ReadOnlyForeColor = System.Drawing.Color.LightGray;
            georrefSmartPG.DisplayMode = VisualHint.SmartPropertyGrid.PropertyGrid.DisplayModes.Categorized;
            georrefSmartPG.BorderStyle = System.Windows.Forms.BorderStyle.None;
            georrefSmartPG.DrawingManager = VisualHint.SmartPropertyGrid.PropertyGrid.DrawManagers.Office2007;
            georrefSmartPG.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            georrefSmartPG.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            georrefSmartPG.Clear();

            var cm = Traverse.Georreference.CentralMeridian.Degree;
            // The central meridian is shown as an absolute degree value with a W suffix when
            // negative and E otherwise (including zero), e.g. -45 gives "45° W".
            string cmS = Math.Abs(cm).ToString() + "° ";
            cmS += (cm < 0) ? "W" : "E";
            string hem = (Traverse.Georreference.NSHemisphere == TortaTix.Surveying.GeoDatum.Hemisphere.Northern) ? SurveyStringTable.Northern : SurveyStringTable.Southern;
            // One root category (id 1) holds three read-only string properties with ids 2 to 4, so
            // none of them can be edited.
            PropertyEnumerator root1 = georrefSmartPG.AppendRootCategory(1, SurveyStringTable.Georreference);
            georrefSmartPG.AppendManagedProperty(root1, 2, SurveyStringTable.Datum, typeof(string), Traverse.Georreference.Datum.Name, "", new ReadOnlyAttribute(true));
            georrefSmartPG.AppendManagedProperty(root1, 3, SurveyStringTable.CentralMeridian, typeof(string), cmS, "", new ReadOnlyAttribute(true));
            georrefSmartPG.AppendManagedProperty(root1, 4, SurveyStringTable.Hemisphere, typeof(string), hem, "", new ReadOnlyAttribute(true));
            
        }

        /// <summary>
        /// Writes a grid's column layout only when its dirty flag is set, then clears the flag so
        /// leaving again without resizing does not save again.
        /// </summary>
        private void SaveFieldBookGridExColumnsProperties()
        {
            if (gridAreaPerimeterChanged)
            {
                FieldbookDoc.CurrentProjectDoc.SaveGridExColumnsProperties(Traverse.Guid.ToString() + "_gridAreaPerimeter", gridAreaPerimeter.GetGridColumnsProperties());
                gridAreaPerimeterChanged = false;
            }
            if (gridTraverseInfoChanged)
            {
                FieldbookDoc.CurrentProjectDoc.SaveGridExColumnsProperties(Traverse.Guid.ToString() + "_gridTraverseInfo", gridTraverseInfo.GetGridColumnsProperties());
                gridTraverseInfoChanged = false;
            }
        }

        /// <summary>
        /// Any column resize in the area/perimeter grid marks its layout for saving on the next
        /// Leave.
        /// </summary>
        private void gridAreaPerimeter_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            gridAreaPerimeterChanged = true;
        }

        private void gridTraverseInfo_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            gridTraverseInfoChanged = true;
        }

        /// <summary>
        /// Either grid's Leave saves both grids' pending layouts, so a resize is persisted even if
        /// the focus leaves the other grid.
        /// </summary>
        private void gridAreaPerimeter_Leave(object sender, EventArgs e)
        {
            SaveFieldBookGridExColumnsProperties();
        }

        private void gridTraverseInfo_Leave(object sender, EventArgs e)
        {
            SaveFieldBookGridExColumnsProperties();
        }

        #endregion

        #region -= Grid Event Methods =-

        /// <summary>
        /// Dirty flags set by the SizingColumn handlers and cleared after each save; both start
        /// false, so a layout that was never resized is never written.
        /// </summary>
        private bool gridAreaPerimeterChanged;
        private bool gridTraverseInfoChanged;


        #endregion

    }
}
