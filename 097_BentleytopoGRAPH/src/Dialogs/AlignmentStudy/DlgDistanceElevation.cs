/*
 * Shows a modal dialog that collects a distance and an elevation. The boxes are filled from the
 * constructor's arguments, and the values are handed back through the public Distance and
 * Elevation fields once OK passes its checks. Positive infinity marks a value as unset: such a
 * value leaves its box empty on load, and an empty box reads back as infinity and is refused on
 * OK.
 */
namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
    using System;
    using System.Windows.Forms;
    using SysaNix;
    using Bentley.Interop.MicroStationDGN;
    using topoGRAPH.Dialogs.DlgBasic;
    using CPGraphic.Document.Settings;

    /// <summary>
    /// Dialog for entering a distance and an elevation.
    /// </summary>
    public partial class DlgDistanceElevation : DlgParent
    {
        CPSettings settings;      // appliction settings

        /// <summary>
        /// Both fields start as positive infinity, the unset marker, and the constructor overwrites
        /// them.
        /// </summary>
        public double Distance = double.PositiveInfinity;
        public double Elevation = double.PositiveInfinity;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DlgDistanceElevation(double dist, double elev, CPSettings settings)
        {
            InitializeComponent();

            Distance = dist;
            Elevation = elev;
            this.settings = settings;
        }

        /// <summary>
        /// Init the dialog fields.
        /// </summary>
        private void DlgDistanceElevation_Load(object sender, EventArgs e)
        {
            // Both boxes use the coordinate precision, e.g. precision 2 gives "0.00".
            string prec = "0." + new string('0', settings.CoordinatePrecision);

            editDistance.FormatString = prec;
            editElevation.FormatString = prec;

            string warning = "";

            // A negative incoming distance is set to zero before it is shown.
            if (Distance < 0)
            {
                warning = "";
                Distance = 0;

            }
            if (Distance != double.PositiveInfinity)
            {
                editDistance.Value = Distance;
            }

            if (Elevation != double.PositiveInfinity)
            {
                editElevation.Value = Elevation;
            }

            labelDistance.Focus();
            labelDistance.Select();
            if(warning.Length > 0)
            {
                CPUserMessage.Show(warning, MessageType.Message);
            }
        }

        /// <summary>
        /// Ok click.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Distance must be set and may be zero, unlike the strictly positive values of the
            // circular-curve dialog.
            if (editDistance.RealValue == double.PositiveInfinity ||
                editDistance.RealValue < 0)
            {
                CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_distance_value);
                return;
            }

            // Elevation only has to be set, so negative values are accepted.
            if (editElevation.RealValue == double.PositiveInfinity)
            {
                CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_elevation_value);
                return;
            }

            // The fields are written only after both checks pass, so a failed attempt leaves them
            // as they were on load.
            Distance = editDistance.RealValue;
            Elevation = editElevation.RealValue;

            DialogResult = DialogResult.OK;
        }
    }
}
