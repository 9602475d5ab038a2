using TortaTix.Point;

using TortaTix;

namespace CPGraphic.Document
{
	/// <summary>
	/// Information about horizontal alignment curve
	/// </summary>
	internal class CPAlignmentInfo
	{
		#region Properties

		/// <summary>
		/// Gets or sets start point
		/// </summary>
        public CPPoint3D PtStart { get; set; }

		/// <summary>
		/// Gets or sets end point
		/// </summary>
        public CPPoint3D PtEnd { get; set; }

		/// <summary>
		/// Gets or sets horizontal curve type
		/// </summary>
        public CurveHType CurveHType { get; set; }

		/// <summary>
		/// Gets or sets curvilinear distance
		/// </summary>
		public double L { get; set; }

		/// <summary>
		/// Gets or sets curve angle
		/// </summary>
		public double A { get; set; }

		/// <summary>
		/// Gets or sets curve radius
		/// </summary>
		public double R { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public CPAlignmentInfo()
        {
            // New points are created here, so PtStart and PtEnd are never null after construction.
            this.PtStart = new CPPoint3D();
            this.PtEnd = new CPPoint3D();
            this.CurveHType = CurveHType.Tangent;
            // Infinity is used instead of zero, so a value that was never filled in can't be
            // mistaken for a real zero length, angle or radius.
            this.L = double.PositiveInfinity;
            this.A = double.PositiveInfinity;
            // An infinite radius matches the default Straight type, which has no curvature.
            this.R = double.PositiveInfinity;
        }

        #endregion
	}
}
