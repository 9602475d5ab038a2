using System;
using System.Runtime.InteropServices;
using Teigha.Runtime;

namespace Teigha.Geometry
{

    /// <summary>
    /// Base wrapper for native spline entities in 3D; the continuity helper below uses the global
    /// tolerance.
    /// </summary>
    [Wrapper("OdGeSplineEnt3d")]
    public abstract partial class SplineEntity3d : Curve3d
    {

        internal unsafe OdGeSplineEnt3d* GetImpObj()
        {
            return (OdGeSplineEnt3d*)UnmanagedObject.ToPointer();
        }

        private protected SplineEntity3d(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Convenience overload that passes Tolerance.Global, so its result follows any change to
        /// the global tolerance.
        /// </summary>
        public int GetContinuityAtKnot(int i)
        {
            Tolerance eps = Tolerance.Global;
            return GetContinuityAtKnot(i, eps);
        }
    }

    /// <summary>
    /// Wrapper for a native 3D polyline curve; Create is the only way to build one from outside the
    /// class hierarchy.
    /// </summary>
    [Wrapper("OdGePolyline3d")]
    public class PolylineCurve3d : SplineEntity3d
    {
        internal unsafe OdGePolyline3d* GetImpObj()
        {
            return (OdGePolyline3d*)UnmanagedObject.ToPointer();
        }

        private protected PolylineCurve3d(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Wraps an existing native pointer; autoDelete decides whether disposing the wrapper also
        /// frees the native object.
        /// </summary>
        public static PolylineCurve3d Create(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete)
        {
            return new PolylineCurve3d(unmanagedPointer, autoDelete);
        }
    }

    /// <summary>
    /// Every constructor and member of this class throws NotImplementedYet, so no usable instance
    /// can ever be obtained.
    /// </summary>
    [Wrapper("OdGeAugPolyline3d")]
    public sealed class AugmentedPolylineCurve3d : PolylineCurve3d
    {
        internal unsafe OdGeAugPolyline3d* GetImpObj()
        {
            return (OdGeAugPolyline3d*)UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// The base constructor runs first with a zero pointer and autoDelete set; the throw below
        /// then always happens.
        /// </summary>
        public AugmentedPolylineCurve3d(Curve3d curve, double fromParameter, double toParameter, double eps) : base(System.IntPtr.Zero, true)
        {
            bool success = false;
            // The finally block disposes the partly built wrapper before the exception leaves,
            // because success is never set to true.
            try
            {
                throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
            }
            finally
            {
                if (!success)
                  Dispose(true);
            }
        }

        /// <summary>
        /// Same pattern as the constructor above: always throws, and the wrapper is disposed on the
        /// way out.
        /// </summary>
        public AugmentedPolylineCurve3d() : base(System.IntPtr.Zero, true)
        {
            bool success = false;
            try
            {
                throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
            }
            finally
            {
                if (!success)
                  Dispose(true);
            }
        }
        /// <summary>
        /// Even a valid native pointer is disposed here, and with autoDelete set that also releases
        /// the native object.
        /// </summary>
        protected AugmentedPolylineCurve3d(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
            bool success = false;
            try
            {
                throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
            }
            finally
            {
                if (!success)
                  Dispose(true);
            }
        }

        /// <summary>
        /// Throws instead of wrapping the pointer, so the caller keeps ownership of the native
        /// object.
        /// </summary>
        public static AugmentedPolylineCurve3d Create(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        /// <summary>
        /// All index-based accessors below throw regardless of the index, so no range check is
        /// made.
        /// </summary>
        public Vector3d GetD2VectorAt( int index )
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
        public Point3d GetPointAt( int index )
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
        public Vector3d GetVectorAt( int index )
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
        public void SetD2VectorAt( int index, Vector3d point )
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
        public void SetPointAt( int index, Point3d point )
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
        public void SetVectorAt( int index, Vector3d point )
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
    }

    /// <summary>
    /// Only holds the native 2D bounding block pointer; the private constructor means no code
    /// outside this class can create one.
    /// </summary>
    [Wrapper("OdGeBoundBlock2d")]
    public sealed class BoundBlock2d : Entity2d
    {
        internal unsafe OdGeBoundBlock2d* GetImpObj()
        {
            return (OdGeBoundBlock2d*)UnmanagedObject.ToPointer();
        }

        private BoundBlock2d(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Wraps a native 3D bounding block; the internal constructor and Create take the same
    /// ownership flag.
    /// </summary>
    [Wrapper("OdGeBoundBlock3d")]
    public sealed class BoundBlock3d : Entity3d
    {
        internal unsafe OdGeBoundBlock3d* GetImpObj()
        {
            return (OdGeBoundBlock3d*)UnmanagedObject.ToPointer();
        }

        internal BoundBlock3d(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        public static BoundBlock3d Create(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete)
        {
            return new BoundBlock3d(unmanagedPointer, autoDelete);
        }
    }

    /// <summary>
    /// Value holding the result of a 2D clip: the clip condition, the clipped vertices and the
    /// source label of each clipped segment.
    /// </summary>
    public struct ClipBoundary2dData
    {
        internal ClipCondition clipCondition;

        internal IntegerCollection clippedSegmentSourceLabel;

        internal Point2dCollection clippedVertices;

        /// <summary>
        /// Returns false for any boxed value of another type, including null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public override bool Equals(object obj)
        {
            if (!(obj is ClipBoundary2dData))
                return false;
            ClipBoundary2dData other = (ClipBoundary2dData)obj;
            return IsEqualTo(other);
        }

        /// <summary>
        /// Function for hash codes generation (as requested by C# specification)
        /// </summary>
        /// <returns>Current object hash code value</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Test another ClipBoundary2dData object on equality with current one
        /// </summary>
        /// <param name="value">Object to compare</param>
        /// <returns>true if and only if the tested object is exactly equal to current one</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool IsEqualTo(ClipBoundary2dData value)
        {
            // trivial optimization for default parameter:
            // reference comparison
            if (clippedVertices != value.clippedVertices)
                return false;

            // trivial optimization for default parameter:
            // reference comparison
            if (clippedSegmentSourceLabel != value.clippedSegmentSourceLabel)
                return false;
            // Checked after the collection references, so a cheap condition mismatch is found only
            // once both collections are shared.
            if (clipCondition != value.clipCondition)
                return false;
            return true;
        }
        /// <summary>
        /// Compare current object with another one using equality operator
        /// </summary>
        /// <param name="a">Left comparison operand</param>
        /// <param name="b">Right comparison operand</param>
        /// <returns>true if and only if the objects are exactly equal by each of their parameters</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator ==(ClipBoundary2dData a, ClipBoundary2dData b)
        {
            return a.IsEqualTo(b);
        }
        /// <summary>
        /// Compare current object with another one using inequality operator
        /// </summary>
        /// <param name="a">Left comparison operand</param>
        /// <param name="b">Right comparison operand</param>
        /// <returns>true if and only if the objects are not exactly equal by any of their members</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator !=(ClipBoundary2dData a, ClipBoundary2dData b)
        {
            return !a.IsEqualTo(b);
        }

        public Point2dCollection ClippedVertices
        {
            get
            {
                return clippedVertices;
            }
        }

        public IntegerCollection ClippedSegmentSourceLabel
        {
            get
            {
                return clippedSegmentSourceLabel;
            }
        }

        public ClipCondition ClipCondition
        {
            get
            {
                return clipCondition;
            }
        }
    }

    /// <summary>
    /// Wrapper for the native 2D clip boundary.
    /// </summary>
    [Wrapper("OdGeClipBoundary2d")]
    public sealed class ClipBoundary2d : Entity2d
    {

        /// <summary>
        /// Always returns null, so callers must check the result before using it.
        /// </summary>
        public static ClipBoundary2d Create(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete)
        {
            return null;
        }

        /// <summary>
        /// Always returns the zero ClipError value without storing the corners.
        /// </summary>
        public ClipError Set(Point2d firstCorner, Point2d secondCorner)
        {
            return 0;
        }
    }

    /// <summary>
    /// A position on a composite curve, given as a segment index plus a parameter local to that
    /// segment.
    /// </summary>
    public struct CompositeParameter
    {

        //
        // internal representation
        //
        internal double m_param;

        /// <summary>
        /// Segments are matched by exact index; only the local parameter is compared with a
        /// tolerance.
        /// </summary>
        internal int m_si;      // segment index
        //
        // public methods
        //
        /// <summary>
        /// Constructor for CompositeParameter structure
        /// </summary>
        /// <param name="segmentIndex">The index of the segment described</param>
        /// <param name="localParameter">Parameter for this segment</param>
        public CompositeParameter(int segmentIndex, double localParameter)
        {
            m_si = segmentIndex;
            m_param = localParameter;

            return;
        }
        /// <summary>
        /// Non-default constructor for CompositeParameter
        /// </summary>
        private CompositeParameter(int dummy)
        {
            return;
        }
        /// <summary>
        /// Test another CompositeParameter object on equality with current one
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>true if and only if the tested object is exactly equal to current one</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public override bool Equals(object obj)
        {
            if (!(obj is CompositeParameter))
                return false;
            CompositeParameter value = (CompositeParameter)obj;
            // Uses the == operator, which always uses the global tolerance.
            return this == value;
        }
        /// <summary>
        /// Function for hash codes generation (as requested by C# specification)
        /// </summary>
        /// <returns>Current object hash code value</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Test another CompositeParameter object on equality with current one, taking in account some absolute precision
        /// </summary>
        /// <param name="value">Object to compare</param>
        /// <param name="tolerance">Absolute precision used in comparison</param>
        /// <returns>true if and only if the tested object is equal to current one due to given absolute precision</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool IsEqualTo(CompositeParameter value, Tolerance tolerance)
        {
            // Strict comparison: a difference exactly equal to the tolerance counts as unequal.
            // With a tolerance of 1e-10, parameters 0.5 and 0.5 + 5e-11 on the same segment are
            // equal, while 0.5 and 0.5 + 2e-10 are not.
            if (m_si == value.m_si && Math.Abs(m_param - value.m_param) < tolerance.m_equalPoint)
                return true;
            return false;
        }
        /// <summary>
        /// Test another CompositeParameter object on equality with current one, using OdGeContext::gTol tolerance
        /// </summary>
        /// <param name="value">Object to compare</param>
        /// <returns>true if and only if the tested object is equal to current one</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool IsEqualTo(CompositeParameter value)
        {
            Tolerance tolerance = Tolerance.Global;
            return IsEqualTo(value, tolerance);
        }
        /// <summary>
        /// Compare current object with another one using equality operator
        /// </summary>
        /// <param name="a">Left comparison operand</param>
        /// <param name="b">Right comparison operand</param>
        /// <returns>true if and only if the objects are equal one to another</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator ==(CompositeParameter a, CompositeParameter b)
        {
            // Reads the global tolerance on every call, so the result of comparing the same pair
            // can change if that tolerance is changed.
            Tolerance tolerance = Tolerance.Global;
            if (a.m_si == b.m_si && Math.Abs(a.m_param - b.m_param) < tolerance.m_equalPoint)
                return true;
            return false;
        }
        /// <summary>
        /// Compare current object with another one using inequality operator
        /// </summary>
        /// <param name="a">Left comparison operand</param>
        /// <param name="b">Right comparison operand</param>
        /// <returns>true if and only if the objects are not equal one to another</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator !=(CompositeParameter a, CompositeParameter b)
        {
            return !(a == b);
        }

        /// <summary>
        /// The parameter for the local curve
        /// </summary>
        public double LocalParameter
        {
            get
            {
                return (m_param);
            }
        }
        /// <summary>
        /// The index of the segment described
        /// </summary>
        public int SegmentIndex
        {
            get
            {
                return (m_si);
            }
        }
    }

    /// <summary>
    /// Every constructor and member of this class throws NotImplementedYet.
    /// </summary>
    [Wrapper("OdGeCompositeCurve2d")]
    public sealed class CompositeCurve2d : Curve2d
    {
        /// <summary>
        /// The exception always happens and the finally disposes the wrapper; with autoDelete set
        /// the native object is freed as well.
        /// </summary>
        protected internal CompositeCurve2d(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
            bool success = false;
            try
            {
                throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
            }
            finally
            {
                if (!success)
                  Dispose(true);
            }
        }

        /// <summary>
        /// Throws without taking ownership, so the caller remains responsible for the native
        /// pointer.
        /// </summary>
        public static CompositeCurve2d Create(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        public Curve2d[] GetCurves() 
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        /// <summary>
        /// Unlike the other wrappers, this accessor throws instead of casting the pointer.
        /// </summary>
        internal unsafe OdGeCompositeCurve2d* GetImpObj()
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        public CompositeParameter GlobalToLocalParameter(double value)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        public double LocalToGlobalParameter(CompositeParameter value)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        public void SetCurves(Curve2d[] curves)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
    }

    /// <summary>
    /// Wraps a native 3D composite curve; only Create can build one outside the class.
    /// </summary>
    [Wrapper("OdGeCompositeCurve3d")]
    public sealed class CompositeCurve3d : Curve3d
    {
        internal unsafe OdGeCompositeCurve3d* GetImpObj()
        {
            return (OdGeCompositeCurve3d*)UnmanagedObject.ToPointer();
        }

        private CompositeCurve3d(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        public static CompositeCurve3d Create(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete)
        {
            return new CompositeCurve3d(unmanagedPointer, autoDelete);
        }
    }

    /// <summary>
    /// Wrapper for a native cone surface.
    /// </summary>
    [Wrapper("OdGeCone")]
    public sealed partial class Cone : Surface
    {
        internal unsafe OdGeCone* GetImpObj()
        {
            return (OdGeCone*)UnmanagedObject.ToPointer();
        }

        private Cone(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// The ownership flag is passed to the base class, which frees the native cone on dispose
        /// only when it is true.
        /// </summary>
        public static Cone Create(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete)
        {
            return new Cone(unmanagedPointer, autoDelete);
        }
        /// <summary>
        /// Returns an array containing the intersection points.
        /// </summary>
        /// <param name="linearEntity">The intersecting line</param>
        /// <param name="tolerance">Tolerance</param>
        public Point3d[] IntersectWith(LinearEntity3d linearEntity, Tolerance tolerance)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet);
        }
        /// <summary>
        /// Returns an array containing the intersection points.
        /// </summary>
        /// <param name="linearEntity">The intersecting line</param>
        public Point3d[] IntersectWith(LinearEntity3d linearEntity)
        {
            // Uses the global tolerance and forwards to the overload above, so this also throws.
            Tolerance tolerance = Tolerance.Global;
            IntersectWith(linearEntity, tolerance);
            return null;
        }

        /// <summary>
        /// Returns true if entity is closed or periodic
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool IsClosed()
        {
            // Uses the global tolerance; the result depends on its current setting.
            Tolerance tolerance = Tolerance.Global;
            return IsClosed(tolerance);
        }
    }

    /// <summary>
    /// Not wrapper - but data structure
    /// </summary>
    public struct CoordinateSystem2d : System.IFormattable
    {
        internal Point2d origin;
        internal Vector2d xaxis;
        internal Vector2d yaxis;
        public CoordinateSystem2d(Point2d o, Vector2d x, Vector2d y)
        {
            origin = o;
            xaxis = x;
            yaxis = y;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public override bool Equals(object obj)
        {
            // Values of any other type, including null, are unequal; matching values are compared
            // with the global tolerance.
            return obj is CoordinateSystem2d && IsEqualTo((CoordinateSystem2d)obj, Tolerance.Global);
        }

        /// <summary>
        /// Function for hash codes generation (as requested by C# specification)
        /// </summary>
        /// <returns>Current object hash code value</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool IsEqualTo(CoordinateSystem2d value, Tolerance tolerance)
        {
            // All three parts must match within the tolerance; origin is checked first and the
            // check stops at the first mismatch.
            return value.origin.IsEqualTo(origin, tolerance) &&
                   value.xaxis.IsEqualTo(xaxis, tolerance) &&
                   value.yaxis.IsEqualTo(yaxis, tolerance);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool IsEqualTo(CoordinateSystem2d value)
        {
            return IsEqualTo(value, Tolerance.Global);
        }
        
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator==(CoordinateSystem2d a, CoordinateSystem2d b)
        {
            // Tolerant comparison, so == is not transitive: a equal to b and b equal to c does not
            // make a equal to c.
            return a.IsEqualTo(b, Tolerance.Global);
        }
        
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator!=(CoordinateSystem2d a, CoordinateSystem2d b)
        {
            return !a.IsEqualTo(b, Tolerance.Global);
        }

        /// <summary>
        /// Formats the value of the current instance using the specified format.
        /// </summary>
        /// <param name="format">The format to use or null to use the default format defined for the type of the System.IFormattable implementation.</param>
        /// <param name="provider">The provider to use to format the value or null to obtain the numeric format information from the current locale
        /// setting of the operating system.</param>
        /// <returns>The value of the current instance in the specified format.</returns>
        public string ToString(string format, IFormatProvider provider)
        {
            // Produces "(origin,xaxis,yaxis)", with each part formatted by its own type using the
            // given format and provider.
            return string.Format("({0},{1},{2})", origin.ToString(format, provider),
                                                  xaxis.ToString(format, provider),
                                                  yaxis.ToString(format, provider));
        }

        /// <summary>
        /// Formats the value of the current instance using the specified format.
        /// </summary>
        /// <param name="provider">The provider to use to format the value or null to obtain the numeric format information from the current locale
        /// setting of the operating system.</param>
        /// <returns>The value of the current instance in the specified format.</returns>
        public string ToString(IFormatProvider provider)
        {
            // A null format gives the default format of each part.
            return ToString(null, provider);
        }

        /// <summary>
        /// Converts the string representation of this instance to an equivalent string.
        /// </summary>
        /// <returns>A System.String containing the value of the current of this instance.</returns>
        public override string ToString()
        {
            // Null format and null provider leave both choices to the formatting of each part.
            return ToString(null, null);
        }

        /// <summary>
        /// Point2d origin;
        /// </summary>
        public Point2d Origin
        {
            get
            {
                return origin;
            }
        }
        
        /// <summary>
        /// Vector2d xaxis;
        /// </summary>
        public Vector2d Xaxis
        {
            get
            {
                return xaxis;
            }
        }

        /// <summary>
        /// Vector2d yaxis;
        /// </summary>
        public Vector2d Yaxis
        {
            get
            {
                return yaxis;
            }
        }
     }

    /// <summary>
    /// Base wrapper for native 2D spline entities, the 2D counterpart of the 3D spline base.
    /// </summary>
    [Wrapper("OdGeSplineEnt2d")]
    public abstract partial class SplineEntity2d : Curve2d
    {
        private protected SplineEntity2d(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Passes Tolerance.Global, so its result follows any change to the global tolerance.
        /// </summary>
        public int GetContinuityAtKnot(int index)
        {
            Tolerance eps = Tolerance.Global;
            return GetContinuityAtKnot(index, eps);
        }

        internal unsafe OdGeSplineEnt2d* GetImpObj()
        {
            return (OdGeSplineEnt2d*)UnmanagedObject.ToPointer();
        }
    }

    /// <summary>
    /// The accessor below casts the pointer, but Create and every member throw NotImplementedYet.
    /// </summary>
    [Wrapper("OdGeCubicSplineCurve2d")]
    public sealed class CubicSplineCurve2d : SplineEntity2d
    {
        internal unsafe OdGeCubicSplineCurve2d* GetImpObj()
        {
            return (OdGeCubicSplineCurve2d*)UnmanagedObject.ToPointer();
        }

        public static CubicSplineCurve2d Create(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        /// <summary>
        /// All index-based members below throw regardless of the index passed.
        /// </summary>
        public Vector2d GetFirstDerivativeAt(int index)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
        public Point2d GetFitPointAt(int index)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
        public void SetFirstDerivativeAt(int index, Vector2d derivative)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
        public void SetFitPointAt(int index, Point2d point)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
    }

    /// <summary>
    /// Same as the 2D cubic spline: only the pointer cast works, and Create and every member throw.
    /// </summary>
    [Wrapper("OdGeCubicSplineCurve3d")]
    public sealed class CubicSplineCurve3d : SplineEntity3d
    {
        internal unsafe OdGeCubicSplineCurve3d* GetImpObj()
        {
            return (OdGeCubicSplineCurve3d*)UnmanagedObject.ToPointer();
        }

        public static CubicSplineCurve3d Create(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        /// <summary>
        /// All index-based members below throw regardless of the index passed.
        /// </summary>
        public Vector3d FirstDerivativeAt(int i)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        public Point3d FitPointAt(int i)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        public void SetFirstDerivativeAt(int i, Vector3d derivative)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }

        public void SetFitPointAt(int i, Point3d point)
        {
            throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
        }
    }

    /// <summary>
    /// Fit data for a 2D NURBS curve: degree, fit points, fit tolerance and optional start and end
    /// tangents.
    /// </summary>
    public struct NurbCurve2dFitData
    {

        internal int degree;

        internal Vector2d endTangent;

        /// <summary>
        /// Null in a default-constructed value until init assigns a new empty collection.
        /// </summary>
        internal Point2dCollection fitPoints;

        internal Tolerance fitTolerance;

        internal Vector2d startTangent;

        /// <summary>
        /// Tells whether startTangent and endTangent hold meaningful values.
        /// </summary>
        internal bool tangentsExist;

        /// <summary>
        /// Only fitPoints is set here; the other fields keep whatever values they already had.
        /// </summary>
        internal void init()
        {
            fitPoints = new Point2dCollection();
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public override bool Equals(object obj)
        {
            if (!(obj is NurbCurve2dFitData))
                return false;
            NurbCurve2dFitData other = (NurbCurve2dFitData)obj;
            return IsEqualTo(other);
        }

        /// <summary>
        /// Function for hash codes generation (as requested by C# specification)
        /// </summary>
        /// <returns>Current object hash code value</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Test another NurbCurve2dFitData object on equality with current one
        /// </summary>
        /// <param name="value">Object to compare</param>
        /// <returns>true if and only if the tested object is exactly equal to current one</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool IsEqualTo(NurbCurve2dFitData value)
        {
            // Checked first, using the collection's own inequality operator; a null on one side
            // only makes the values unequal.
            if (fitPoints != value.fitPoints)
                return false;
            if (degree != value.degree)
                return false;
            // The tangents are compared even when tangentsExist is false on both sides, so stale
            // tangent values can still make two values unequal.
            if (tangentsExist != value.tangentsExist)
                return false;
            if (startTangent != value.startTangent)
                return false;
            if (endTangent != value.endTangent)
                return false;
            return true;
        }
        /// <summary>
        /// Compare current object with another one using equality operator
        /// </summary>
        /// <param name="a">Left comparison operand</param>
        /// <param name="b">Right comparison operand</param>
        /// <returns>true if and only if the objects are exactly equal by each of their parameters</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator ==(NurbCurve2dFitData a, NurbCurve2dFitData b)
        {
            // Same result as IsEqualTo, so == and Equals always agree.
            return a.IsEqualTo(b);
        }
        /// <summary>
        /// Compare current object with another one using inequality operator
        /// </summary>
        /// <param name="a">Left comparison operand</param>
        /// <param name="b">Right comparison operand</param>
        /// <returns>true if and only if the objects are not exactly equal by any of their members</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator !=(NurbCurve2dFitData a, NurbCurve2dFitData b)
        {
            return !a.IsEqualTo(b);
        }

        /// <summary>
        /// Returns the degree
        /// int degree()
        /// </summary>
        public int Degree
        {
            get
            {
                return degree;
            }
        }
        /// <summary>
        /// Returns the End Tangent
        /// </summary>
        public Vector2d EndTangent
        {
            get
            {
                return endTangent;
            }
        }

        /// <summary>
        /// Returns the Start Tangent
        /// </summary>
        public Vector2d StartTangent
        {
            get
            {
                return startTangent;
            }
        }

        /// <summary>
        /// Returns the Fit Points
        /// </summary>
        public Point2dCollection FitPoints
        {
            get
            {
                return fitPoints;
            }
        }
        /// <summary>
        /// Tell if if data includes start and end tangents info
        /// </summary>
        public bool TangentsExist
        {
            [return: MarshalAs(UnmanagedType.I1)]
            get
            {
                return tangentsExist;
            }
        }
        /// <summary>
        /// Returns the fit Tolerance
        /// </summary>
        public Tolerance FitTolerance
        {
            get
            {
                return fitTolerance;
            }
        }
    }
}
