using Teigha.Runtime;
using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Represents data that define a Nurb curve
  /// </summary>
  ///
  /// <remarks>Corresponding C++ library: TD_Db</remarks>
  /// <group Other_Structs>
  public partial struct NurbsData
    {
      /// <summary>
      /// Equality is tolerance-based, so this hash does not follow IsEqualTo and should not be used
      /// to group equal values.
      /// </summary>
      public override int GetHashCode()
        {
            return base.GetHashCode();
        }

      /// <summary>
      /// Gets the flag indicating whether this Nurb curve is closed
      /// </summary>
      public bool Closed
      {
          get
          {
              return closed;
          }
      }

      /// <summary>
      /// Gets the degree of this NURBS curve
      /// </summary>
      public int Degree
      {
          get
          {
              return degree;
          }
      }

      /// <summary>
      /// Gets the flag indicating whether this NURBS curve is periodic
      /// </summary>
      public bool Periodic
      {
          get
          {
              return periodic;
          }
      }

      /// <summary>
      /// Gets the rational or non-rational characteristic of this NURBS curve
      /// </summary>
      public bool Rational
      {
          get
          {
              return rational;
          }
      }

      /// <summary>
      /// Gets the control points of this curve
      /// </summary>
      /// <returns>Returns the Point3dCollection object that contains the
      /// control points for this curve</returns>
      public Point3dCollection GetControlPoints()
      {
          return controlPoints;
      }
      public DoubleCollection GetKnots()
      {
          return knots;
      }
      public DoubleCollection GetWeights()
      {
          return weights;
      }

      /// <summary>
      /// Only the control points are created here; knots and weights are left as they are.
      /// </summary>
      internal void init()
      {
          controlPoints = new Point3dCollection();
      }

      /// <summary>
      /// The given tolerance is not used; control points use the stored control point tolerance,
      /// knots the stored knot tolerance, and weights a fixed 1e-15.
      /// </summary>
      public bool IsEqualTo(NurbsData other, Tolerance tolerance)
      {
          return degree == other.degree &&
                    rational == other.rational &&
                    closed == other.closed &&
                    periodic == other.periodic &&
                    fuzzyZeroHighPrec(controlPtTol - other.controlPtTol) &&
                    fuzzyZeroHighPrec(knotTol - other.knotTol) &&
                    Point3dCollection.IsEqualTo(controlPoints, other.controlPoints, new Tolerance(controlPtTol, controlPtTol)) &&
                    DoubleCollection.IsEqualTo(knots, other.knots, knotTol) &&
                    DoubleCollection.IsEqualTo(weights, other.weights, 1.0e-15);
      }
      
        public bool IsEqualTo(NurbsData other)
        {
            Tolerance tol = Tolerance.Global;
            return IsEqualTo(other, tol);
        }

        public static bool operator == (NurbsData a, NurbsData b)
        {
            Tolerance tol = Tolerance.Global;
            return a.IsEqualTo(b, tol);
        }

        public static bool operator != (NurbsData a, NurbsData b)
        {
            Tolerance tol = Tolerance.Global; 
            return !a.IsEqualTo(b, tol);
        }

        /// <summary>
        /// True only strictly inside the open range -1e-15 to 1e-15, so exactly 1e-15 counts as
        /// nonzero.
        /// </summary>
        private bool fuzzyZeroHighPrec(double num)
        {
            if (num < 1.0e-15 && num > -1.0e-15)
                return true;
            return false;
        }
        public double ControlPointTolerance
        {
            get { return controlPtTol; }
        }
        public double KnotTolerance
        {
            get { return knotTol; }
        }
    }
}
