/*
 * Shows one CPVolumes calculation as a read-only stake grid with summary labels above it. On Load
 * it has the volumes object set its current values, binds StakeAreas to the grid, and fills and
 * arranges the labels by calculation type. It then restores a saved column layout keyed by the
 * volume's Guid. Resizing a column marks the layout dirty, and leaving the grid writes it back to
 * the project document. Toolbar commands open modal report previews built from the grid or the
 * whole control. DlgVolumeStrings at the end is a resource-string accessor for the same namespace.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.UI.CommandBars;
using TortaTix.Roads.Sections.Volumes;
using Janus.Windows.GridEX;
using TortaTix.Roads.Sections;
using SysaNix;
using CPControls;
using CPGraphic.Document;
using Bentley.topoGRAPH.Reporting;

namespace Bentley.topoGRAPH.Dialogs.Sections {
    public partial class EditVolumesControl : Bentley.topoGRAPH.Dialogs.DlgBasic.EditControlParent {
        //The grid CPGridStakes column properties have been changed
        private Boolean cpGridStakesChanged;
        /// <summary>
        /// Backing field for Volumes. Load and every derived property dereference it without a null
        /// check, so it must be assigned before the control loads outside design mode.
        /// </summary>
        private CPVolumes volumes;
        public CPVolumes Volumes {
            get {
                return this.volumes;
            }
            set {
                this.volumes = value;
            }
        }
        /// <summary>
        /// Every settings, project and report lookup starts from this path, so all of them need a
        /// non-null Volumes with Sections set.
        /// </summary>
        private CPSections Sections {
            get { return volumes.Sections; }
        }
        /// <summary>
        /// Reaches the project settings through the horizontal alignment's parent. The "as" cast
        /// gives null when that parent is not a CPGraphDoc, and the next member access then throws
        /// a NullReferenceException.
        /// </summary>
        private CPGraphic.Document.Settings.CPSettings Settings {
            get { return (this.Sections.Stakeout.HAlignment.Parent as CPGraphDoc).CurrentProjectDoc.Settings; }
        }
        private CPProjectDoc CurrentProjectDoc {
            get { return (this.Sections.Stakeout.HAlignment.Parent as CPGraphDoc).CurrentProjectDoc; }
        }

        /// <summary>
        /// Handed to the section print preview as the only control to print.
        /// </summary>
        public CPGridEX GridStakes {
            get { return cpGridStakes; }
        }
        /// <summary>
        /// Text and visibility accessors for each label, read-only, reflecting whatever SetLabel
        /// last assigned, so other code can read the summary without touching the controls.
        /// </summary>
        public String VolumeDescription {
            get { return labelVolumeDescription.Text; }
        }
        public String LabelFillFirst {
            get { return labelFillFirst.Text; }
        }
        public Boolean LabelFillFirstVisible {
            get { return labelFillFirst.Visible; }
        }
        public String LabelFillFirstValue {
            get { return labelFillFirstValue.Text; }
        }
        public Boolean LabelFillFirstValueVisible {
            get { return labelFillFirstValue.Visible; }
        }
        public String LabelThird {
            get { return labelThird.Text; }
        }
        public Boolean LabelThirdVisible {
            get { return labelThird.Visible; }
        }
        public String LabelThirdValue {
            get { return labelThirdValue.Text; }
        }
        public Boolean LabelThirdValueVisible {
            get { return labelThirdValue.Visible; }
        }
        public String LabelFill {
            get { return labelFill.Text; }
        }
        public Boolean LabelFillVisible {
            get { return labelFill.Visible; }
        }
        public String LabelFillValue {
            get { return labelFillValue.Text; }
        }
        public Boolean LabelFillValueVisible {
            get { return labelFillValue.Visible; }
        }
        public String LabelCut {
            get { return labelCut.Text; }
        }
        public Boolean LabelCutVisible {
            get { return labelCut.Visible; }
        }
        public String LabelCutValue {
            get { return labelCutValue.Text; }
        }
        public Boolean LabelCutValueVisible {
            get { return labelCutValue.Visible; }
        }
        private Boolean loading { get; set; }
        /// <summary>
        /// Parameterless form, as the WinForms designer needs. It leaves Volumes null, which Load
        /// tolerates only in design mode.
        /// </summary>
        public EditVolumesControl()  {
            InitializeComponent();
            this.Volumes = null;
            this.loading = true;
        }
        /// <summary>
        /// Normal runtime entry point. The volumes are stored but nothing is read until Load.
        /// </summary>
        public EditVolumesControl(CPVolumes volumes) {
            InitializeComponent();
            this.Volumes = volumes;
            this.loading = true;
        }
        /// <summary>
        /// Load order matters: current values are set first, then the grid is bound and its
        /// structure retrieved, labels are filled, columns are formatted, and finally the saved
        /// layout overrides the defaults.
        /// </summary>
        private void EditVolumesControl_Load(object sender, EventArgs e) {
            if(this.DesignMode) {
                return;
            }
            // Only the Contains type passes 4; every other type passes 0. SetLabel's Contains
            // branch reads index 4 of VolumeCut and VolumeFill.
            Int32 calculationType=0;
            if (this.Volumes.Type == CalculationType.Contains) {
                calculationType = 4;
            }
            // Runs before binding and SetLabel, which read StakeAreas and the VolumeCut/VolumeFill
            // arrays.
            this.Volumes.SetCurrentValues(calculationType);
            //Grid Stakes
            this.cpGridStakes.SetDataBinding(this.Volumes.StakeAreas, null);
            // Janus builds the grid columns from the bound data here, so the Set*Column calls
            // below can address columns by field name.
            this.cpGridStakes.RetrieveStructure();
            // Fixed three decimals for the progressive and distance columns, while area and volume
            // columns take their precision from project settings.
            Int32 dimDigits = 3;    //distance
            this.SetLabel();
            // Positions 0 to 6 fix the column order. Every column is EditType.NoEdit, matching the
            // grid's AllowEdit of False.
            cpGridStakes.SetTextColumn("StakeName", EditEarthworkControlStrings.Stake, 0, 50, true, false, EditType.NoEdit);
            cpGridStakes.SetDimensionColumn("Progressive", EditEarthworkControlStrings.Progressive, 1, 100, dimDigits, true, false, EditType.NoEdit);
            cpGridStakes.SetDimensionColumn("AreaCut", EditEarthworkControlStrings.Area_cut, 2, 100, this.Settings.AreaPrecision, true, false, EditType.NoEdit);
            cpGridStakes.SetDimensionColumn("AreaFill", EditEarthworkControlStrings.Area_fill, 3, 100, this.Settings.AreaPrecision, true, false, EditType.NoEdit);
            cpGridStakes.SetDimensionColumn("Distance", EditEarthworkControlStrings.Distance, 4, 100,dimDigits, true, false, EditType.NoEdit);
            cpGridStakes.SetDimensionColumn("VolumeCut", EditEarthworkControlStrings.Volume_cut, 5, 100, this.Settings.VolumePrecision, true, false, EditType.NoEdit);
            cpGridStakes.SetDimensionColumn("VolumeFill", EditEarthworkControlStrings.Volume_fill, 6, 100, this.Settings.VolumePrecision, true, false, EditType.NoEdit);
            //
            //Grid Stakes columns properties
            //
            this.cpGridStakes.SetGridColumnsProperties( this.CurrentProjectDoc.LoadGridExColumnsProperties(this.Volumes.Guid.ToString() + "_" + cpGridStakes.Name));
        }
        /// <summary>
        /// Chooses which summary labels show and what they say for the four handled calculation
        /// types. It then moves the grid 38 pixels below the lowest visible label, keeping its X.
        /// Any other type leaves the designer's texts, visibility and grid position unchanged.
        /// </summary>
        private void SetLabel()
        {
            if (this.Volumes.Type == CalculationType.Volume)
            {
                this.labelVolumeDescription.Text = EditEarthworkControlStrings.Volume_calculation_of_the_Soil_Categories;
                // Soil categories use VolumeCut indexes 1, 2 and 3 for the three visible values.
                // VolumeFill[0] is written to labelFillFirstValue, which is hidden just below.
                this.labelCutValue.Text = CPFormatter.FormatValue(this.Volumes.VolumeCut[1], this.Settings.VolumePrecision) + " m³";
                this.labelFillValue.Text = CPFormatter.FormatValue(this.Volumes.VolumeCut[2], this.Settings.VolumePrecision) + " m³";
                this.labelThirdValue.Text = CPFormatter.FormatValue(this.Volumes.VolumeCut[3], this.Settings.VolumePrecision) + " m³";
                this.labelFillFirstValue.Text = CPFormatter.FormatValue(this.Volumes.VolumeFill[0], this.Settings.VolumePrecision) + " m³";

                this.labelCut.Text = EditEarthworkControlStrings.First;
                this.labelCut.Visible = true;
                this.labelCutValue.Visible = true;

                this.labelFill.Text = EditEarthworkControlStrings.Second;
                this.labelFill.Visible = true;
                this.labelFillValue.Visible = true;

                this.labelThird.Visible = true;
                this.labelThirdValue.Visible = true;
                this.labelFillFirst.Visible = false;
                this.labelFillFirstValue.Visible = false;
                // Three rows are visible, so the grid is placed under the third. If labelThird
                // sits at Y 100, the grid moves to Y 138.
                this.cpGridStakes.Location = new System.Drawing.Point(this.cpGridStakes.Location.X, labelThird.Location.Y + 38);
            }
            else if (this.Volumes.Type == CalculationType.Pavement)
            {
                this.labelVolumeDescription.Text = EditEarthworkControlStrings.Volume_calculation_of_the_Pavement_Layers;
                // Pavement shows a single total taken from VolumeFill[0], placed in the cut label
                // slot and relabelled Total.
                this.labelCutValue.Text = CPFormatter.FormatValue(this.Volumes.VolumeFill[0], this.Settings.VolumePrecision) + " m³";
                this.labelCut.Text = EditEarthworkControlStrings.Total;
                this.labelCut.Visible = true;
                this.labelCutValue.Visible = true;
                this.labelFill.Visible = false;
                this.labelFillValue.Visible = false;
                this.labelThird.Visible = false;
                this.labelThirdValue.Visible = false;
                this.labelFillFirst.Visible = false;
                this.labelFillFirstValue.Visible = false;
                this.cpGridStakes.Location = new System.Drawing.Point(this.cpGridStakes.Location.X, labelCut.Location.Y + 38);
            }
            else if (this.Volumes.Type == CalculationType.Standard)
            {
                // Builds text of the form "<between><first profile> X <second profile>". A profile
                // type outside the five handled cases adds nothing on its side, leaving the " X "
                // separator with an empty side.
                this.labelVolumeDescription.Text = EditEarthworkControlStrings.Volume_calculation_between;

                if (this.Volumes.FirstProfile == ProfileType.Generic)
                {
                    this.labelVolumeDescription.Text += EditEarthworkControlStrings.Generic;
                }
                else if (this.Volumes.FirstProfile == ProfileType.GeologicalLevel)
                {
                    // Geological layer and measurement profiles append their identifier after a
                    // space. Measurement uses ToString on the value.
                    this.labelVolumeDescription.Text += EditEarthworkControlStrings.Geological_Layer + " " + this.Volumes.FirstGeoLayer;
                }
                else if (this.Volumes.FirstProfile == ProfileType.Measurement)
                {
                    this.labelVolumeDescription.Text += EditEarthworkControlStrings.Measurement + " " + this.Volumes.FirstMeasurement.ToString();
                }
                else if (this.Volumes.FirstProfile == ProfileType.NaturalTerrain)
                {
                    this.labelVolumeDescription.Text += EditEarthworkControlStrings.Natural_Terrain;
                }
                else if (this.Volumes.FirstProfile == ProfileType.Pavement)
                {
                    this.labelVolumeDescription.Text += EditEarthworkControlStrings.Project;
                }

                this.labelVolumeDescription.Text += " X ";

                if (this.Volumes.SecondProfile == ProfileType.Generic)
                {
                    this.labelVolumeDescription.Text += EditEarthworkControlStrings.Generic;
                }
                else if (this.Volumes.SecondProfile == ProfileType.GeologicalLevel)
                {
                    this.labelVolumeDescription.Text += EditEarthworkControlStrings.Geological_Layer + " " + this.Volumes.SecondGeoLayer;
                }
                else if (this.Volumes.SecondProfile == ProfileType.Measurement)
                {
                    this.labelVolumeDescription.Text += EditEarthworkControlStrings.Measurement + " " + this.Volumes.SecondMeasurement.ToString();
                }
                else if (this.Volumes.SecondProfile == ProfileType.NaturalTerrain)
                {
                    this.labelVolumeDescription.Text += EditEarthworkControlStrings.Natural_Terrain;
                }
                else if (this.Volumes.SecondProfile == ProfileType.Pavement)
                {
                    this.labelVolumeDescription.Text += EditEarthworkControlStrings.Project;
                }

                // Standard comparison reads index 0 of both arrays, showing cut and fill as two
                // separate rows.
                this.labelCutValue.Text = CPFormatter.FormatValue(this.Volumes.VolumeCut[0], this.Settings.VolumePrecision) + " m³";
                this.labelFillValue.Text = CPFormatter.FormatValue(this.Volumes.VolumeFill[0], this.Settings.VolumePrecision) + " m³";

                this.labelCut.Text = EditEarthworkControlStrings.Cut;
                this.labelCut.Visible = true;
                this.labelCutValue.Visible = true;

                this.labelFill.Text = EditEarthworkControlStrings.Fill;
                this.labelFill.Visible = true;
                this.labelFillValue.Visible = true;

                this.labelThird.Visible = false;
                this.labelThirdValue.Visible = false;
                this.labelFillFirst.Visible = false;
                this.labelFillFirstValue.Visible = false;
                // Two rows are visible, so the grid is anchored 38 pixels below the fill label.
                this.cpGridStakes.Location = new System.Drawing.Point(this.cpGridStakes.Location.X, labelFill.Location.Y + 38);
            }
            else if (this.Volumes.Type == CalculationType.Contains)
            {

                this.labelVolumeDescription.Text = EditEarthworkControlStrings.Volume_calculation_of_the_Vegetal_Layer;
                // The vegetal layer total adds cut and fill at index 4 before formatting. For
                // example, 120.5 plus 30.25 gives 150.75, formatted with VolumePrecision and
                // suffixed " m³".
                this.labelCutValue.Text = CPFormatter.FormatValue(this.Volumes.VolumeCut[4] + this.Volumes.VolumeFill[4], this.Settings.VolumePrecision) + " m³";
                this.labelCut.Text = EditEarthworkControlStrings.Total;
                this.labelCut.Visible = true;
                this.labelCutValue.Visible = true;
                this.labelFill.Visible = false;
                this.labelFillValue.Visible = false;
                this.labelThird.Visible = false;
                this.labelThirdValue.Visible = false;
                this.labelFillFirst.Visible = false;
                this.labelFillFirstValue.Visible = false;
                this.cpGridStakes.Location = new System.Drawing.Point(this.cpGridStakes.Location.X, labelCut.Location.Y + 38);
            }
        }
        /// <summary>
        /// Builds a Section report from the stake grid alone and shows it modally. The document is
        /// reached through the vertical alignment's stakeout, a different path from Settings.
        /// </summary>
        private void commandPrintPreview_Click(object sender, CommandEventArgs e) {
            CPGraphDoc cpGraph = (this.Sections.VAlignment.Stakeout.HAlignment.Parent as CPGraphDoc);
            CPReportType type = CPReportType.Section;
            List<System.Windows.Forms.Control> controls= new List<Control>();
            controls.Add(this.GridStakes);
            DlgReportingPreview preview = new Bentley.topoGRAPH.Reporting.DlgReportingPreview(cpGraph, null, type, controls);
            preview.ShowDialog();
        }
        /// <summary>
        /// The Volume report receives the whole control rather than a control list, so it can read
        /// the label and grid accessors above.
        /// </summary>
        private void commandReportVolumes_Click(object sender, CommandEventArgs e) {
            CPGraphDoc cpGraph = (this.Sections.VAlignment.Stakeout.HAlignment.Parent as CPGraphDoc);
            Bentley.topoGRAPH.Reporting.DlgReportingPreview preview = new Bentley.topoGRAPH.Reporting.DlgReportingPreview(cpGraph,
                                                                                                        null,Bentley.topoGRAPH.Reporting.CPReportType.Volume,this);
            preview.ShowDialog();
        }
        /// <summary>
        /// Writes only when a column was resized since the last save, then clears the flag.
        /// Repeated focus loss with no resize therefore does not rewrite the layout.
        /// </summary>
        private void SaveGridStakesColumnsProperties()
        {
            if (this.cpGridStakesChanged)
            {
                this.CurrentProjectDoc.SaveGridExColumnsProperties(this.Volumes.Guid.ToString() + "_cpGridStakes", this.cpGridStakes.GetGridColumnsProperties());
                this.cpGridStakesChanged = false;
            }
        }
        /// <summary>
        /// Any column resize marks the layout dirty. Nothing is saved until the grid loses focus.
        /// </summary>
        private void cpGridStakes_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            this.cpGridStakesChanged = true;
        }
        /// <summary>
        /// Focus leaving the grid is the only trigger shown for persisting the column layout.
        /// </summary>
        private void cpGridStakes_Leave(object sender, EventArgs e)
        {
            this.SaveGridStakesColumnsProperties();
        }
    }

    /// <summary>
    /// Strongly typed accessor over the DlgVolumeStrings resources in this assembly. Each string
    /// property looks up its own key in the chosen culture.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class DlgVolumeStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DlgVolumeStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The ResourceManager is created on first access and cached in the static field
                // for later calls.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Sections.DlgVolumeStrings", typeof(DlgVolumeStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Returns null if the resource set has no entry for the key.
        /// </summary>
        internal static string CurveProblem {
            get {
                return ResourceManager.GetString("CurveProblem", resourceCulture);
            }
        }
        
        internal static string Generic_profile_0_not_found {
            get {
                return ResourceManager.GetString("Generic_profile_0_not_found", resourceCulture);
            }
        }
        
        internal static string Generic_profile_not_found {
            get {
                return ResourceManager.GetString("Generic_profile_not_found", resourceCulture);
            }
        }
    }
}
