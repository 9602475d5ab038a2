/*
 * Asks the user for a tangent's azimuth and length and shows the percent gradient from a start
 * point to the point reached along that azimuth, with elevations taken from a triangular mesh. The
 * constructor stores its inputs and attaches an elevation-interpolation handler to the mesh's
 * point cloud, which the Disposed handler detaches again. Load fills the controls from that stored
 * state. The OK handler checks the entries, writes them back to Azimuth and Length, and closes
 * with OK.
 */
using System.Windows.Forms;

using SysaNix;
using CPControls;
using CPGraphic;
using CPGraphic.Document.Settings;
using TortaTix;
using TortaTix.General;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
	public partial class DlgTangentData : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
	{
		#region Private Vars
		private CPSettings _settings;
		private TortaTix.General.CPAzimuth _azimuth;
		private CPPoint3D _initialPoint;
		private bool _fixedAzimuth;
    /// <summary>
    /// May be null; then no handler is attached, the start point keeps its given Z and no gradient
    /// is shown.
    /// </summary>
    private TortaTix.PointCloud.Contours.CPTriangularMesh _triangularMesh = null;
		#endregion

		#region Proprieties

		public TortaTix.General.CPAzimuth Azimuth
		{
			get { return this._azimuth; }
			private set { this._azimuth = value; }
		}

		public double Length { get; private set; }

		#endregion

		#region Constructor
		/// <summary>
		/// A null azim leaves Azimuth unset, and a dist of PositiveInfinity means no length is
		/// shown on Load.
		/// </summary>
		public DlgTangentData(TortaTix.PointCloud.Contours.CPTriangularMesh mesh, CPPoint3D init, ref CPAzimuth azim, ref double dist, CPSettings settings, bool fixedAzi) : base()
		{
      InitializeComponent();
      _settings = settings;
      this._triangularMesh = mesh;
      // The handler is attached to the mesh's point cloud; it is detached when the dialog is
      // disposed.
      if (_triangularMesh != null && _triangularMesh.PointCloud != null)
        _triangularMesh.PointCloud.InterpolateElevationHandler += new TortaTix.PointCloud.CPPointsCloud.InterpolateElevationDelegate(pointsCloud_InterpolateElevationHandler);
      this.Disposed += new System.EventHandler(DlgTangentData_Disposed);
			if (init != null)
			{
				this._initialPoint = new CPPoint3D(init);
				// The start elevation is replaced by the mesh value so that the gradient compares
				// two mesh heights.
				if(_triangularMesh != null)
				this._initialPoint.Z = this._triangularMesh.InterpolateZ(this._initialPoint.X, this._initialPoint.Y);
			}
			if (azim != null)
				this.Azimuth = azim;
			this._fixedAzimuth= fixedAzi;
			this.Length = dist;
		}

    private void DlgTangentData_Disposed(object sender, System.EventArgs e)
    {
      if (_triangularMesh != null && _triangularMesh.PointCloud != null)
        _triangularMesh.PointCloud.InterpolateElevationHandler -= new TortaTix.PointCloud.CPPointsCloud.InterpolateElevationDelegate(pointsCloud_InterpolateElevationHandler);
    }

    /// <summary>
    /// Only point-type requests are answered; if TgDtm cannot interpolate, Z and Success are left
    /// untouched for the caller to judge.
    /// </summary>
    void pointsCloud_InterpolateElevationHandler(object sender, TortaTix.PointCloud.CPPointsCloud.InterpolateElevationEventArgs e)
    {
      double z = double.PositiveInfinity;
      if (e.Type == TortaTix.PointCloud.CPPointsCloud.InterpolationType.Point && TgDtm.InterpolateZ(e.DTMReference.Model, e.DTMReference.DTM, e.X, e.Y, out z))
      {
        e.Z = z;
        e.Success = true;
      }
    }
		#endregion

    #region Form's Events
    private void DlgTangentData_Load(object sender, System.EventArgs e)
    {
      // With a fixed azimuth the user can edit only the length, so focus moves there.
      editAzimuth.ReadOnly = this._fixedAzimuth;
      if (this._fixedAzimuth)
      {
        editLength.Focus();
        editLength.Select();
      }
      editAzimuth.AngularUnit = _settings.AngularUnits;
      
      if(this.Azimuth != null && this.Azimuth.IsValid())
        editAzimuth.SetValue((CPAngle)this.Azimuth);

      // A LinearPrecision of 3 gives "000", so both formats become "#,###,###0.000".
      string percFormat = new string('0', _settings.LinearPrecision);
      string distanceFormat = string.Format("#,###,###0.{0}", percFormat); 
      string gradientFormat = string.Format("#,###,###0.{0}", percFormat); ;
      editLength.FormatString = distanceFormat;
      editGradient.FormatString = gradientFormat;

      // PositiveInfinity marks a missing length here and in GetGradient.
      if (this.Length != double.PositiveInfinity)
      {
        editLength.Value = this.Length;
        double gradient = this.GetGradient((double)this.Length);
        if (gradient != double.PositiveInfinity)
          editGradient.Value = gradient;
      }

      this.labelAzimuth.Focus();
      this.labelAzimuth.Select();
    }
    private void buttonOk_Click(object sender, System.EventArgs e)
    {
			if (!editAzimuth.Value.IsValid())
			{
				CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_azimuth_value, "", null, System.Windows.Forms.MessageBoxButtons.OK);
				return;
			}
			// Rejects the infinity marker and any length of zero or less; returning without a
			// DialogResult keeps the dialog open.
			if (editLength.RealValue == double.PositiveInfinity || editLength.RealValue <= 0 )
			{
				CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_length_value, "", null, System.Windows.Forms.MessageBoxButtons.OK);
				return;  
			}

			this.Azimuth = new TortaTix.General.CPAzimuth(editAzimuth.Value.Radian);
			this.Length = editLength.RealValue;
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Returns PositiveInfinity unless mesh, start point and azimuth are all set.
    /// </summary>
    private double GetGradient(double length)
		{
      if (this._triangularMesh != null && this._initialPoint != null && this.Azimuth != null && length != double.PositiveInfinity)
			{
        TortaTix.Point.CPPoint3D finalPoint = new TortaTix.Point.CPPoint3D(this._initialPoint, this.Azimuth.Radian, length);
        if (this._triangularMesh != null)
          finalPoint.Z = this._triangularMesh.InterpolateZ(finalPoint.X, finalPoint.Y);
        // For a start Z of 100, an end Z of 102 and a length of 50, this gives 2 / 50 * 100 = 4
        // percent.
        return (finalPoint.Z - this._initialPoint.Z) / length * 100;
			}
			return double.PositiveInfinity;
		}
    #endregion
  }
}
