/*
 * Converts the points of a UTM document into a topographic document whose local origin, elevation
 * and rotation the user enters. On load, the reference-point combo is filled with the source
 * points and the edit boxes are formatted from the source settings. On OK, ValidateData copies the
 * form values into fields and buttonOk_Click builds a datum object with the source's signed
 * central meridian and hemisphere. ExecuteUTMToTopographicTransformation then replaces the
 * destination's georeference, transformation parameters and point list. Invalid input keeps the
 * dialog open.
 */
using System;
using System.Windows.Forms;
using TortaTix.Surveying.GeoDatum;
using TortaTix.General;
using TortaTix.Surveying.Coordinates;
using SysaNix;
using TortaTix.Surveying.Configurations;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public class DlgUtmToTopographic : Dialogs.DlgBasic.DlgParent
    {
        /// <summary>
        /// Replaced by the selected combo item in ValidateData; its UTM X and Y become the origin
        /// of the local system.
        /// </summary>
        private TortaTix.Surveying.Coordinates.CPCoordinate referencePoint = new TortaTix.Surveying.Coordinates.CPCoordinate();
        private CPAngle rotationAngle = new CPAngle();
        private CPGraphDocUTM DocOrigin = null;

        private CPGraphDocTopographic DocDest = null;

        /// <summary>
        /// Filled from editNX. It is passed after topogY to the conversion, so the two values reach
        /// UTMToTopoGraphicalAbnt in swapped order.
        /// </summary>
        private double topogX = 0;

        private double topogY = 0;

        private double referenceElevation = 0;

        /// <summary>
        /// Created anew on each OK click and null before that, so
        /// ExecuteUTMToTopographicTransformation can only run after buttonOk_Click has configured
        /// it.
        /// </summary>
        private CPDatumClass datumClass = null;

        public DlgUtmToTopographic(CPGraphDocUTM docOrigin, CPGraphDocTopographic docDest)
        {
            InitializeComponent();
            this.DocOrigin = docOrigin;
            this.DocDest = docDest;
            // Lets the initial angle hold a negative value; ValidateData later replaces this
            // object with the edit box's value.
            this.rotationAngle.AcceptSign = true;
        }

        private string CoordPrecisionFormat { get; set; }
        private string ElevPrecisionFormat { get; set; }
        private string AngleFormatString { get; set; }

        #region Events

        private void DlgUtmToTopographic_Load(object sender, System.EventArgs e)
        {
            
            // Prefills a default local origin, which the user can change before pressing OK.
            this.editNX.Value = 150000.0d;
            this.editEY.Value = 250000.0d;
            // Builds a format from the precision: a precision of 3 gives "0.000". The elevation
            // format on the next line also uses the coordinate precision.
            this.CoordPrecisionFormat = "0." + new string('0', this.DocOrigin.Settings.CoordinatePrecision);
            this.ElevPrecisionFormat = "0." + new string('0', this.DocOrigin.Settings.CoordinatePrecision);
            this.editRotation.AngularUnit = this.DocOrigin.Settings.AngularUnits;
            this.editRotation.Decimals = this.DocOrigin.Settings.AngularPrecision;
            this.editRotation.SetValue(new TortaTix.General.CPAngle(0.0d));
            this.editNX.FormatString = this.editEY.FormatString = CoordPrecisionFormat;
            this.editElevation.FormatString = ElevPrecisionFormat;

            PopulateReferencePointCombo();
        }
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult to None keeps the form open after a failed check, so the user
            // can correct the input.
            if (!this.ValidateData())
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            this.datumClass = new CPDatumClass();
            this.datumClass.Datum = this.DocOrigin.Georreference.Datum;

            // Takes the absolute value first, so the stored sign doesn't matter. The hemisphere
            // sets the sign: a meridian of 45° in the West hemisphere becomes about -0.785 rad.
            double meridian = this.DocOrigin.Georreference.EWHemisphere == EWHemisphere.West ?
                Math.Abs(this.DocOrigin.Georreference.CentralMeridian.Radian) * -1.0d :
                Math.Abs(this.DocOrigin.Georreference.CentralMeridian.Radian);
            CPAngle angleMeridian = new CPAngle();
            angleMeridian.AcceptSign = true;
            angleMeridian.Radian = meridian;

            this.datumClass.SetMeridian(angleMeridian);
            this.datumClass.SetHemisphere(this.DocOrigin.Georreference.NSHemisphere);


            this.ExecuteUTMToTopographicTransformation();
            // Restores the datum object's meridian and hemisphere after the transformation has
            // run.
            this.datumClass.ResetMeridian();
            this.datumClass.ResetHemisphere();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region Methods

        private bool ValidateData()
        {
            bool valid = true;

            // The checks run in order, and the first failure shows its warning and returns false,
            // so later fields stay unread.
            Janus.Windows.EditControls.UIComboBoxItem combo2 = this.comboReferencePoint.SelectedItem;
            if (combo2 == null)
            {
                CPUserMessage.Show(DlgUtmToTopographicStrings.String1, MessageType.Warning);
                return false;
            }
            // The combo is bound to the source document's CoordinatePoints, so each item's DataRow
            // is a whole CPCoordinate.
            this.referencePoint = (CPCoordinate)combo2.DataRow;

            // The text is checked before Value is read. The designer sets NullBehavior to
            // ZeroValue, so an empty box could otherwise pass as zero.
            if (this.editRotation.Text.Length == 0)
            {
                CPUserMessage.Show(DlgUtmToTopographicStrings.String2, MessageType.Warning);
                return false;
            }

            this.rotationAngle = this.editRotation.Value;
            if (!this.rotationAngle.IsValid())
            {
                CPUserMessage.Show(DlgUtmToTopographicStrings.String3, MessageType.Warning);
                return false;
            }

            if (this.editNX.Text.Length == 0 || this.editEY.Text.Length == 0)
            {
                CPUserMessage.Show(DlgUtmToTopographicStrings.String4, MessageType.Warning);
                return false;
            }

            // The value in editNX goes into topogX and the value in editEY goes into topogY.
            this.topogX = Convert.ToDouble(this.editNX.Value);
            this.topogY = Convert.ToDouble(this.editEY.Value);

            if (this.editElevation.Text.Length == 0)
            {
                CPUserMessage.Show(DlgUtmToTopographicStrings.String5, MessageType.Warning);
                return false;
            }

            this.referenceElevation = Convert.ToDouble(this.editElevation.Value);

            return valid;
        }

        private void PopulateReferencePointCombo()
        {
            // DisplayMember and ValueMember drive only what the combo shows. ValidateData reads
            // the whole bound item through DataRow.
            this.comboReferencePoint.DataSource = this.DocOrigin.CoordinatePoints;
            this.comboReferencePoint.DisplayMember = "Name";
            this.comboReferencePoint.ValueMember = "Point";
        }

        private void ExecuteUTMToTopographicTransformation()
        {
            // Gives the destination its own copy of the source georeference and a separate copy of
            // the datum.
            this.DocDest.Georreference = new TortaTix.Surveying.Configurations.CPGeoReferenceFrame(this.DocOrigin.Georreference);
            this.DocDest.Georreference.Datum = new CPDatum(this.DocOrigin.Georreference.Datum);

            // Stores the pair of origins. The UTM reference point is paired with a copy that has
            // the same name, description and Z but has X and Y replaced by the entered local
            // coordinates.
            this.DocDest.UtmxTopogTransfParameter = new CPParametersUTMxTopographic(this.referencePoint, new CPCoordinate(
                this.referencePoint.Name, this.referencePoint.Description, this.topogX, this.topogY, this.referencePoint.Point.Z),
                this.referenceElevation, this.rotationAngle);


            CPAngle latp = new CPAngle();
            CPAngle longp = new CPAngle();
            // The reference point is converted to latitude and longitude once and used as the
            // origin for every point.
            this.datumClass.UTMToGeodetic(ref latp, ref longp, this.referencePoint.Point.X, this.referencePoint.Point.Y);

            // Existing destination points are dropped before conversion, so a failure part way
            // leaves only the points converted so far.
            this.DocDest.CoordinatePoints.Clear();
            double x, y, a, elev;
            CPAngle la = new CPAngle();
            CPAngle lo = new CPAngle();

            try
            {
                foreach (CPCoordinate coord in this.DocOrigin.CoordinatePoints)
                {
                    // The outputs start at infinity for each point, so a value the conversion
                    // doesn't set stays at infinity.
                    x = double.PositiveInfinity;
                    y = double.PositiveInfinity;
                    a = double.PositiveInfinity;
                    elev = double.PositiveInfinity;

                    la = new CPAngle();
                    lo = new CPAngle();
                    this.datumClass.UTMToGeodetic(ref la, ref lo, coord.Point.X, coord.Point.Y);

                    // Takes the angles in decimal degrees and the rotation in radians. The local
                    // easting (topogY) is passed before the northing (topogX).
                    this.datumClass.UTMToTopoGraphicalAbnt(latp.DecimalDegree, longp.DecimalDegree,
                        la.DecimalDegree, lo.DecimalDegree,
                        this.topogY, this.topogX, this.referenceElevation, this.rotationAngle.Radian,
                        ref x, ref y, ref a, ref elev);

                    try
                    {
                        // Builds the point as (y, x) from the outputs and keeps the source point's
                        // Z.
                        CPCoordinate pto = new CPCoordinate(
                            coord.Name,
                            coord.Description,
                            new TortaTix.Point.CPPoint3D(y, x, coord.Point.Z));
                        // The third output of the conversion is stored as the point's meridian
                        // convergence.
                        pto.MeridianConvergence = a;
                        this.DocDest.CoordinatePoints.Add(pto);
                    }
                    catch (InsufficientMemoryException InsMemEx)
                    {
                        // An error while building or adding a single point shows a warning and
                        // skips only that point.
                        CPUserMessage.Show(DlgUtmToTopographicStrings.String8 + " " + InsMemEx.Message, MessageType.Warning);
                        continue;
                    }
                    catch (Exception ex)
                    {
                        CPUserMessage.Show(DlgUtmToTopographicStrings.String9 + " " + ex.Message, MessageType.Warning);
                        continue;
                    }

                }
            }
            catch (Exception exc)
            {
                // An error in a geodetic or topographic conversion call ends the loop, and the
                // points added before it stay in the destination.
                CPUserMessage.Show(DlgUtmToTopographicStrings.String10 + " " + exc.Message, MessageType.Warning);
            }
        }

        #endregion

        #region Windows Code

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Método necessário para suporte do Designer - não se pode modificar
        /// o conteúdo do método com o editor de códigos.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgUtmToTopographic));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.labelReferencePoint = new System.Windows.Forms.Label();
            this.comboReferencePoint = new Janus.Windows.EditControls.UIComboBox();
            this.labelRotation = new System.Windows.Forms.Label();
            this.editRotation = new CPControls.CPAngleEditBox();
            this.groupTopographic = new Janus.Windows.EditControls.UIGroupBox();
            this.editEY = new CPControls.CPNumericEditBox();
            this.editNX = new CPControls.CPNumericEditBox();
            this.labelEY = new System.Windows.Forms.Label();
            this.labelNX = new System.Windows.Forms.Label();
            this.labelReferenceElevation = new System.Windows.Forms.Label();
            this.editElevation = new CPControls.CPNumericEditBox();
            ((System.ComponentModel.ISupportInitialize)(this.groupTopographic)).BeginInit();
            this.groupTopographic.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // labelReferencePoint
            // 
            resources.ApplyResources(this.labelReferencePoint, "labelReferencePoint");
            this.labelReferencePoint.Name = "labelReferencePoint";
            // 
            // comboReferencePoint
            // 
            resources.ApplyResources(this.comboReferencePoint, "comboReferencePoint");
            this.comboReferencePoint.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboReferencePoint.Name = "comboReferencePoint";
            this.comboReferencePoint.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.comboReferencePoint.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // labelRotation
            // 
            resources.ApplyResources(this.labelRotation, "labelRotation");
            this.labelRotation.Name = "labelRotation";
            // 
            // editRotation
            // 
            resources.ApplyResources(this.editRotation, "editRotation");
            this.editRotation.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editRotation.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRotation.Decimals = 0;
            this.editRotation.Name = "editRotation";
            this.editRotation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editRotation.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editRotation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // groupTopographic
            // 
            resources.ApplyResources(this.groupTopographic, "groupTopographic");
            this.groupTopographic.Controls.Add(this.editEY);
            this.groupTopographic.Controls.Add(this.editNX);
            this.groupTopographic.Controls.Add(this.labelEY);
            this.groupTopographic.Controls.Add(this.labelNX);
            this.groupTopographic.Name = "groupTopographic";
            this.groupTopographic.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.groupTopographic.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // editEY
            // 
            resources.ApplyResources(this.editEY, "editEY");
            this.editEY.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editEY.DecimalDigits = 3;
            this.editEY.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editEY.FormatString = "0.000 m";
            this.editEY.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEY.Name = "editEY";
            this.editEY.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editEY.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editEY.RealValue = double.PositiveInfinity;
            this.editEY.ShowUnit = true;
            this.editEY.Value = null;
            this.editEY.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEY.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // editNX
            // 
            resources.ApplyResources(this.editNX, "editNX");
            this.editNX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editNX.DecimalDigits = 3;
            this.editNX.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editNX.FormatString = "0.000 m";
            this.editNX.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editNX.Name = "editNX";
            this.editNX.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editNX.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editNX.RealValue = double.PositiveInfinity;
            this.editNX.ShowUnit = true;
            this.editNX.Value = null;
            this.editNX.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editNX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // labelEY
            // 
            resources.ApplyResources(this.labelEY, "labelEY");
            this.labelEY.Name = "labelEY";
            // 
            // labelNX
            // 
            resources.ApplyResources(this.labelNX, "labelNX");
            this.labelNX.Name = "labelNX";
            // 
            // labelReferenceElevation
            // 
            resources.ApplyResources(this.labelReferenceElevation, "labelReferenceElevation");
            this.labelReferenceElevation.Name = "labelReferenceElevation";
            // 
            // editElevation
            // 
            resources.ApplyResources(this.editElevation, "editElevation");
            this.editElevation.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editElevation.DecimalDigits = 3;
            this.editElevation.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editElevation.FormatString = "0.000 m";
            this.editElevation.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editElevation.Name = "editElevation";
            this.editElevation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editElevation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editElevation.RealValue = double.PositiveInfinity;
            this.editElevation.ShowUnit = true;
            this.editElevation.Value = null;
            this.editElevation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editElevation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // DlgUtmToTopographic
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.editElevation);
            this.Controls.Add(this.labelReferenceElevation);
            this.Controls.Add(this.groupTopographic);
            this.Controls.Add(this.editRotation);
            this.Controls.Add(this.labelRotation);
            this.Controls.Add(this.comboReferencePoint);
            this.Controls.Add(this.labelReferencePoint);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgUtmToTopographic";
            this.Load += new System.EventHandler(this.DlgUtmToTopographic_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupTopographic)).EndInit();
            this.groupTopographic.ResumeLayout(false);
            this.groupTopographic.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private System.Windows.Forms.Label labelReferencePoint;
        private Janus.Windows.EditControls.UIComboBox comboReferencePoint;
        private System.Windows.Forms.Label labelRotation;
        /// <summary>
        /// The designer sets degrees and zero decimals, but the Load handler replaces these with
        /// the source document's angular settings.
        /// </summary>
        private CPControls.CPAngleEditBox editRotation;
        private Janus.Windows.EditControls.UIGroupBox groupTopographic;
        /// <summary>
        /// The designer starts this box with a null value and a metric format, and the Load handler
        /// later overrides both.
        /// </summary>
        private CPControls.CPNumericEditBox editEY;
        private CPControls.CPNumericEditBox editNX;
        private System.Windows.Forms.Label labelEY;
        private System.Windows.Forms.Label labelNX;
        private System.Windows.Forms.Label labelReferenceElevation;
        private CPControls.CPNumericEditBox editElevation;

        #endregion


        #endregion
    }
}
