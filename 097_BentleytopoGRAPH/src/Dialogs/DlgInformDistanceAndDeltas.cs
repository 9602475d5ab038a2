/*
 * Lets the user set a target point relative to a fixed origin in one of three ways: distance with
 * azimuth, X/Y offsets, or absolute X/Y/Z. The constructor derives distance and offsets from the
 * two points, and Load fills every edit box and picks the mode saved in
 * AppCfg.Instance.MoveCopyParameter. Each edit box's Leave handler rebuilds Position from its own
 * value, then refreshes the other boxes so all views describe the same point. The caller reads
 * Position and Distance after OK.
 */
using System; 
using System.Windows.Forms;
using TortaTix.Point;
using TortaTix.General;
using SysaNix;
using Bentley.topoGRAPH;
using Bentley.topoGRAPH.EngineViewer;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs
{
    public partial class DlgInformDistanceAndDeltas : DlgParent
    {
        /// <summary>
        /// The result the caller reads after the dialog closes with OK. Every Leave handler either
        /// replaces it or changes its coordinates in place.
        /// </summary>
        public CPPoint3D Position { get; set; }

        /// <summary>
        /// Always recomputed from Position and Origin, except in editDistance_Leave, where the
        /// typed value is kept and Position is rebuilt from it.
        /// </summary>
        public double Distance { get; set; }

        /// <summary>
        /// X offset of Position from Origin. editDY_Leave rebuilds Position.X from this stored
        /// value, so it must stay current after each edit.
        /// </summary>
        private double Dx { get; set; }

        private double Dy { get; set; }

        private CPPoint3D Origin { get; set; }

        /// <summary>
        /// Used only in Load, to read the document's linear and angular precision and its angular
        /// unit.
        /// </summary>
        private CPGraphView GraphView { get; set; }

        public DlgInformDistanceAndDeltas(CPPoint3D position, CPPoint3D origin, CPGraphView graphView)
        {
            InitializeComponent();
            // Offsets are plain differences. Position (103, 204) and origin (100, 200) give Dx = 3
            // and Dy = 4.
            this.Distance = position.GetDistance(origin);
            this.Dx = position.X - origin.X;
            this.Dy = position.Y - origin.Y;
            this.Position = new CPPoint3D(position);
            this.Origin = new CPPoint3D(origin);
            this.GraphView = graphView;
        }

        private void DlgInformDistanceAndDeltas_Load(object sender, EventArgs e)
        {

            // Decimal digits come from the document settings, not from the designer default of 3.
            this.editDistance.DecimalDigits = this.GraphView.GraphDoc.Settings.LinearPrecision;
            this.editDistance.Value = this.Distance;
            this.editDistance.Value = this.Distance;

            // The azimuth is taken from Origin towards Position and shown in the document's
            // angular unit.
            CPAzimuth azimuth = new CPAzimuth(this.Origin, this.Position);
            this.editAzimuth.Decimals = this.GraphView.GraphDoc.Settings.AngularPrecision;
            this.editAzimuth.AngularUnit = this.GraphView.GraphDoc.Settings.AngularUnits;
            this.editAzimuth.SetValue(azimuth.Radian);

            this.editDX.Value = this.Dx;
            this.editDY.Value = this.Dy;

            this.editX.Value = this.Position.X;
            this.editY.Value = this.Position.Y;
            this.editZ.Value = this.Position.Z;

            // The saved mode selects a radio button: 1 is distance/azimuth, 2 is offsets, and any
            // other value falls to coordinates. If setting Checked raises CheckedChanged, that
            // handler enables the matching boxes and writes the mode back, so an unknown value is
            // saved as 3.
            if (AppCfg.Instance.MoveCopyParameter == 1)
            {
                this.radioDistance.Checked = true;
            }
            else if (AppCfg.Instance.MoveCopyParameter == 2)
            {
                this.radioDeltas.Checked = true;
            }
            else
            {
                this.radioCoordinates.Checked = true;
            }
        }


        /// <summary>
        /// Closing with OK leaves Position and Distance as the last Leave handler set them.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Acts only when this button becomes checked. Clearing the other two buttons raises their
        /// handlers too, but they do nothing because their button is unchecked. The choice is saved
        /// for the next time the dialog opens.
        /// </summary>
        private void radioDistance_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioDistance.Checked)
            {
                this.editDistance.Enabled = true;
                this.editAzimuth.Enabled = true;

                this.radioDeltas.Checked = false;
                this.editDX.Enabled = false;
                this.editDY.Enabled = false;


                this.radioCoordinates.Checked = false;
                this.editX.Enabled = false;
                this.editY.Enabled = false;
                this.editZ.Enabled = false;
                AppCfg.Instance.MoveCopyParameter = 1;
            }

        }

        private void radioDeltas_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioDeltas.Checked)
            {
                this.editDX.Enabled = true;
                this.editDY.Enabled = true;

                this.radioDistance.Checked = false;
                this.editDistance.Enabled = false;
                this.editAzimuth.Enabled = false;


                this.radioCoordinates.Checked = false;
                this.editX.Enabled = false;
                this.editY.Enabled = false;
                this.editZ.Enabled = false;
                AppCfg.Instance.MoveCopyParameter = 2;
            }
        }

        private void radioCoordinates_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioCoordinates.Checked)
            {
                this.editX.Enabled = true;
                this.editY.Enabled = true;
                this.editZ.Enabled = true;

                this.radioDeltas.Checked = false;
                this.editDX.Enabled = false;
                this.editDY.Enabled = false;


                this.radioDistance.Checked = false;
                this.editDistance.Enabled = false;
                this.editAzimuth.Enabled = false;
                AppCfg.Instance.MoveCopyParameter = 3;
            }

        }

        /// <summary>
        /// An empty box counts as distance 0. Position moves along the current Origin-to-Position
        /// direction to the new distance. Only the X, Y and offset boxes are refreshed, because the
        /// azimuth does not change.
        /// </summary>
        private void editDistance_Leave(object sender, EventArgs e)
        {
            if (this.editDistance.Value == null)
            {
                this.Distance = 0;
            }
            else
            {
                this.Distance = Convert.ToDouble(this.editDistance.Value);
            }

            // The direction must be read from the old Position before it is replaced on the next
            // line.
            CPAzimuth azimuth = new CPAzimuth(this.Origin, this.Position);
            this.Position = new CPPoint3D(this.Origin, (double)azimuth, Distance);
            this.editX.Value = this.Position.X;
            this.editY.Value = this.Position.Y;
            this.editDX.Value = this.Dx = this.Position.X - this.Origin.X;
            this.editDY.Value = this.Dy = this.Position.Y - this.Origin.Y;
        }

        /// <summary>
        /// An empty box counts as azimuth 0 radians. The point is rebuilt at the stored Distance
        /// along the new direction. Distance is then read back from the result.
        /// </summary>
        private void editAzimuth_Leave(object sender, EventArgs e)
        {
            CPAzimuth azimuth = null;
            if (this.editAzimuth.Value == null)
            {
                azimuth = new CPAzimuth(0.0);
            }
            else
            {
                azimuth = new CPAzimuth(this.editAzimuth.Value.Radian);
            }

            this.Position = new CPPoint3D(this.Origin, azimuth.Radian, Distance);
            this.editX.Value = this.Position.X;
            this.editY.Value = this.Position.Y;
            this.editDistance.Value = this.Distance = this.Position.GetDistance(this.Origin);
            this.editDX.Value = this.Dx = this.Position.X - this.Origin.X;
            this.editDY.Value = this.Dy = this.Position.Y - this.Origin.Y;
        }

        /// <summary>
        /// An empty box counts as offset 0. With origin X 100 and offset 3, Position.X becomes 103.
        /// Y is rebuilt from the stored Dy. Distance and azimuth are then derived from the new
        /// point.
        /// </summary>
        private void editDX_Leave(object sender, EventArgs e)
        {
            if (this.editDX.Value == null)
            {
                this.Dx = 0;
            }
            else
            {
                this.Dx = Convert.ToDouble(this.editDX.Value);
            }


            this.editX.Value = this.Position.X = this.Origin.X + this.Dx;
            this.editY.Value = this.Position.Y = this.Origin.Y + Dy;
            this.editDistance.Value = this.Distance = this.Position.GetDistance(this.Origin);
            CPAzimuth azimuth = new CPAzimuth(this.Origin, this.Position);
            this.editAzimuth.SetValue(azimuth.Radian);
        }

        /// <summary>
        /// Same as editDX_Leave, but the Y offset is the value that changed and X is rebuilt from
        /// the stored Dx.
        /// </summary>
        private void editDY_Leave(object sender, EventArgs e)
        {
            if (this.editDY.Value == null)
            {
                this.Dy = 0;
            }
            else
            {
                this.Dy = Convert.ToDouble(this.editDY.Value);
            }
            this.editX.Value = this.Position.X = this.Origin.X + this.Dx;
            this.editY.Value = this.Position.Y = this.Origin.Y + this.Dy;
            this.editDistance.Value = this.Distance = this.Position.GetDistance(this.Origin);
            CPAzimuth azimuth = new CPAzimuth(this.Origin, this.Position);
            this.editAzimuth.SetValue(azimuth.Radian);
        }

        /// <summary>
        /// An empty box sets X to absolute zero, not to the origin's X. Position is changed in
        /// place. Distance, offsets and azimuth are then derived from it.
        /// </summary>
        private void editX_Leave(object sender, EventArgs e)
        {
            if (this.editX.Value == null)
            {
                this.Position.X = 0;
            }
            else
            {
                this.Position.X = Convert.ToDouble(this.editX.Value);
            }
            this.editDistance.Value = this.Distance = this.Position.GetDistance(this.Origin);
            this.editDX.Value = this.Dx = this.Position.X - this.Origin.X;
            this.editDY.Value = this.Dy = this.Position.Y - this.Origin.Y;
            CPAzimuth azimuth = new CPAzimuth(this.Origin, this.Position);
            this.editAzimuth.SetValue(azimuth.Radian);
        }

        /// <summary>
        /// Same as editX_Leave, but for the Y coordinate.
        /// </summary>
        private void editY_Leave(object sender, EventArgs e)
        {
            if (this.editY.Value == null)
            {
                this.Position.Y = 0;
            }
            else
            {
                this.Position.Y = Convert.ToDouble(this.editY.Value);
            }
            this.editDistance.Value = this.Distance = this.Position.GetDistance(this.Origin);
            this.editDX.Value = this.Dx = this.Position.X - this.Origin.X;
            this.editDY.Value = this.Dy = this.Position.Y - this.Origin.Y;
            CPAzimuth azimuth = new CPAzimuth(this.Origin, this.Position);
            this.editAzimuth.SetValue(azimuth.Radian);
        }

        /// <summary>
        /// An empty box sets Z to 0. Only the azimuth box is refreshed here. The distance and
        /// offset boxes keep their values.
        /// </summary>
        private void editZ_Leave(object sender, EventArgs e)
        {
            if (this.editZ.Value == null)
            {
                this.Position.Z = 0;
            }
            else
            {
                this.Position.Z = Convert.ToDouble(this.editZ.Value);
            }
            CPAzimuth azimuth = new CPAzimuth(this.Origin, this.Position);
            this.editAzimuth.SetValue(azimuth.Radian);
        }
    }
}
