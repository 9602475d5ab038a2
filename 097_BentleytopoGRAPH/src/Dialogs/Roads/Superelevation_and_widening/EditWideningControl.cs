/*
 * Dialog, built on EditSuper, that edits the widening settings held in the inherited
 * SuperElevWidening object: design speed, vehicle wheel space and the left and right minimum
 * widening values. Load copies those settings into the controls, Apply checks that a design speed
 * was chosen and then writes the controls back before closing with OK, and Cancel closes without
 * writing anything. Each change to the speed combo or to a numeric box sets the inherited
 * bParametersEdited flag. ElevWideAux is a small holder for a distance with elevation and widening
 * per side, where PositiveInfinity marks a value not yet set.
 */
using System;
using System.Windows.Forms;

using Bentley.Interop.MicroStationDGN;
using MicroStationDGN = Bentley.Interop.MicroStationDGN;

using SysaNix;
using CPGraphic;
using CPGraphic.Document;
using CPGraphic.Document.Settings;

using TortaTix;
using TortaTix.Roads;
using CPEngineControl;

using Bentley.topoGRAPH.Dialogs;

using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Super;
using TortaTix.Roads.Sections.Template;
using CPControls;

namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
    public partial class EditWideningControl : EditSuper
    {        
        /// <summary>
        /// The alignment and both platforms go straight to EditSuper, which holds the data this
        /// dialog reads and writes.
        /// </summary>
        public EditWideningControl(CPHAlignment hAlignment, CPPlatform leftPlatform, CPPlatform rightPlatform) : base(hAlignment, leftPlatform, rightPlatform)
        {
            InitializeComponent();
            this.Name = "EditWideningControl";
        }

        private void EditWideningControl_Load(object sender, EventArgs e)
        {
            // In the designer there is no alignment data to read, so loading stops here.
            if (this.DesignMode) return;

            //Get the values of radius to switch to different widening values
            SuperElevWidening.GetPhiInfo();

            //Set design speed
            PopulateDesignSpeedCombobox();
            // The combo is set to the stored speed only when DesignSpeed is non-null; otherwise it
            // keeps whatever PopulateDesignSpeedCombobox left selected.
            if(DesignSpeed != null) SetDesignSpeed((double)SuperElevWidening.DesignSpeed);

            // PositiveInfinity means no wheel space is stored, so the box keeps its designer value
            // of null and shows empty.
            if (SuperElevWidening.VehicleWheelSpace != Double.PositiveInfinity) editWheelSpace.Text = SuperElevWidening.VehicleWheelSpace.ToString("0.00");

            // Both minimum widening values are always shown, formatted to two decimals to match
            // the boxes' DecimalDigits of 2.
            editDisregardLeft.Text = SuperElevWidening.MinimumValidLeftWidening.ToString("0.00");
            editDisregardRight.Text = SuperElevWidening.MinimumValidRightWidening.ToString("0.00");
        }

        private void EditWideningControl_FormClosing(object sender, FormClosingEventArgs e)
        {
        }      
   
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            double designSpeed = GetDesignSpeed();

            // An infinite speed means none was chosen; the dialog then stays open and nothing is
            // stored, the speed included.
            if (designSpeed == Double.PositiveInfinity) return;
            SuperElevWidening.DesignSpeed = designSpeed;

            // Wheel space is written only when the box has text, so clearing the box leaves the
            // stored value unchanged rather than resetting it.
            if (editWheelSpace.Text.Length > 0) SuperElevWidening.VehicleWheelSpace = (double)editWheelSpace.Value;

            // An empty box is stored as 0 for either side.
            SuperElevWidening.MinimumValidLeftWidening = (editDisregardLeft.Value == null) ? 0 : (double)editDisregardLeft.Value;
            SuperElevWidening.MinimumValidRightWidening = (editDisregardRight.Value == null) ? 0 : (double)editDisregardRight.Value;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void comboDesignSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler and the three below only raise the shared edited flag; nothing is
            // stored until Apply.
            bParametersEdited = true;
        }

        private void editWheelSpace_ValueChanged(object sender, EventArgs e)
        {
            bParametersEdited = true;
        }

        private void editDisregardLeft_ValueChanged(object sender, EventArgs e)
        {
            bParametersEdited = true;
        }
        private void editDisregardRight_ValueChanged(object sender, EventArgs e)
        {
            bParametersEdited = true;
        }

    }

    /// <summary>
    /// Autiliary class for superelevation report of two points
    /// </summary>
    class ElevWideAux
    {
        public double distance;
        public double elevationLeft;
        public double elevationRight;
        public double wideningLeft;
        public double wideningRight;

        /// <summary>
        /// All five fields start at PositiveInfinity, the same sentinel the tag constructors turn
        /// into null.
        /// </summary>
        public ElevWideAux()
        {
            distance = Double.PositiveInfinity;
            elevationLeft = Double.PositiveInfinity;
            elevationRight = Double.PositiveInfinity;
            wideningLeft = Double.PositiveInfinity;
            wideningRight = Double.PositiveInfinity;
        }
    }
}
