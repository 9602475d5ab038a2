using System;
using SysaNix;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace Bentley.topoGRAPH.Dialogs.DTM
{
    /// <summary>
    ///  Inherits from Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
    /// </summary>
    public partial class DlgDTMVolume : DlgBasic.DlgParent
    {
        public double ReferenceElevation { get; private set; }
        public double UpperElevation { get; private set; }
        public double LowerElevation { get; private set; }

        private double zMax;
        private double zMin;
        /// <summary>
        /// Chosen once at construction; it selects both which inputs are visible and which
        /// properties are filled.
        /// </summary>
        private bool _2planes;

        /// <summary>
        /// Constructor used only for form design purposes.
        /// </summary>
        protected DlgDTMVolume()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Main constructor.
        /// </summary>
        /// <param name="zMax">Maximum DTM elevation value.</param>
        /// <param name="zMin">Minimum DTM elevation value.</param>
        /// <param name="_2planes">indicates if the calculation will be based on one reference elevation or two.</param>
        public DlgDTMVolume(double zMax, double zMin, bool _2planes) : this()
        {
            this.zMax = zMax;
            this.zMin = zMin;
            this._2planes = _2planes;
        }

        /// <summary>
        /// Loads data to the form.
        /// </summary>
        private void DlgDTMVolume_Load(object sender, EventArgs e)
        {
            // The fields are copied into the read-only boxes here rather than in the constructor,
            // because they are assigned only after InitializeComponent has run.
            editMaximumZ.RealValue = this.zMax;
            editMinimumZ.RealValue = this.zMin;

            // Only one set of inputs is shown, matching the branch ValidateControls reads, so a
            // hidden box is never validated.
            if (_2planes)
            {
                labelReferenceElevation.Visible = false;
                editReferenceElevation.Visible = false;
            }
            else
            {
                labelUpperElevation.Visible = false;
                editUpperElevation.Visible = false;

                labelLowerElevation.Visible = false;
                editLowerElevation.Visible = false;
            }
        }

        /// <summary>
        /// Used method to close the form and confirm that the information is correctly entered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            if (!ValidateControls())
                return;

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Validates all information and fills UpperElevation, LowerElevation and ReferenceElevation
        /// if it is valid.
        /// </summary>
        /// <returns>True if all information is correctly filled, false otherwise.</returns>
        private bool ValidateControls()
        {
            // Every result starts as positive infinity, the same value the edit boxes hold when
            // empty, so the elevations not used by the current mode always read as infinity to the
            // caller.
            this.ReferenceElevation = double.PositiveInfinity;
            this.UpperElevation = double.PositiveInfinity;
            this.LowerElevation = double.PositiveInfinity;

            if (!_2planes)
            {
                this.ReferenceElevation = editReferenceElevation.RealValue;

                // An empty edit box reports positive infinity through RealValue, so this
                // comparison is the only check for a missing entry.
                if (this.ReferenceElevation == double.PositiveInfinity)
                {
                    CPUserMessage.ShowError(DlgDTMVolumeStrings.Reference_elevation_is_not_valid, "", null, MessageBoxButtons.OK);
                    return false;
                }
            }
            else
            {
                this.UpperElevation = editUpperElevation.RealValue;
                this.LowerElevation = editLowerElevation.RealValue;

                // Each elevation is checked for a missing value before the two are compared, so
                // the user sees which box is empty rather than an ordering error.
                if (this.UpperElevation == double.PositiveInfinity)
                {
                    CPUserMessage.ShowError(DlgDTMVolumeStrings.Upper_elevation_is_not_valid, "", null, MessageBoxButtons.OK);
                    return false;
                }

                if (this.LowerElevation == double.PositiveInfinity)
                {
                    CPUserMessage.ShowError(DlgDTMVolumeStrings.Lower_elevation_is_not_valid, "", null, MessageBoxButtons.OK);
                    return false;
                }

                // Equal elevations are rejected as well, since the upper must be strictly above
                // the lower; for example 100.000 m and 100.000 m fail here.
                if (this.UpperElevation <= this.LowerElevation)
                {
                    CPUserMessage.ShowError(DlgDTMVolumeStrings.Upper_elevation_must_be_greater_than_lower_elevation, "", null, MessageBoxButtons.OK);
                    return false;
                }
            }

            return true;
        }
    }
}
