using Teigha.Runtime;
using Teigha.Geometry;

using Teigha.DatabaseServices;

namespace Teigha.Geometry
{
    /// <summary>
    /// Represents data that define a NURBS model curve
    /// </summary>
    ///
    /// <remarks>Corresponding C++ library: TD_Ge</remarks>
    /// <group Other_Structs>
    public partial struct NurbCurve2dData
    {
        /// <summary>
        /// Creates empty collections so the properties below do not return null before data is
        /// filled in.
        /// </summary>
        internal void init()
        {
            controlPoints = new Point2dCollection();
            knots = new KnotCollection();
            weights = new DoubleCollection();
        }

        #region Nurb Properties

        /// <summary>
        /// Gets the degree of this NURBS curve
        /// </summary>
        public int Degree
        {
            get { return degree; }
        }

        /// <summary>
        /// Gets the rational characteristic of this NURBS curve
        /// </summary>
        public bool Rational
        {
            get { return rational; }
        }

        /// <summary>
        /// Gets the periodic characteristic of this NURBS curve
        /// </summary>
        public bool Periodic
        {
            get { return periodic; }
        }

        public Point2dCollection ControlPoints
        { get { return controlPoints; } }
        public KnotCollection Knots
        { get { return knots; } }
        public DoubleCollection Weights
        { get { return weights; } }
        #endregion

        /// <summary>
        /// Degree is not compared, and the collections are compared with their == operator rather
        /// than element by element here.
        /// </summary>
        public bool IsEqualTo(NurbCurve2dData a)
        {
            return (rational == a.rational) && (periodic == a.periodic) && (controlPoints == a.controlPoints) && (knots == a.knots) && (weights == a.weights);
        }

        public static bool operator != (NurbCurve2dData a, NurbCurve2dData b)
        {
            return !a.IsEqualTo(b);
        }
        public static bool operator == (NurbCurve2dData a, NurbCurve2dData b)
        {
            return a.IsEqualTo(b);
        }

        /// <summary>
        /// This hash does not follow IsEqualTo, so it should not be relied on to group equal
        /// values.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
