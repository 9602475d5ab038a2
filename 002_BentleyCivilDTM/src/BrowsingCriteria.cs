using System;
using Bentley.Geometry;

namespace Bentley.Civil.DTM
{
    /// <summary>
    /// Used when performing certain browsing operations on a DTM e.g. BrowseVerticesStrip
    /// </summary>
    public class BrowsingCriteria
    {
        /// <summary>
        /// Null until FencePoints or SetFenceToBlock assigns it, so a criteria object that is never
        /// fenced reaches the browse with no fence polygon.
        /// </summary>
        DPoint3d[]  _fencePoints;
        DTMFenceOption _fenceOption;
        DTMFenceType   _fenceType;
        int         _cacheSize;

        /// <summary>
        /// Defaults give an internal shape fence with no points and a cache of 10000, so each field
        /// has a defined value before any setter runs.
        /// </summary>
        public BrowsingCriteria ()
        {
            _fenceOption = DTMFenceOption.Internal;
            _fenceType   = DTMFenceType.Shape;
            _fencePoints = null;
            _cacheSize   = 10000;
        }

        /// <summary>
        /// Builds a closed five-point rectangle from the XY extent of the range. For Low (0,0) and
        /// High (10,5) the points are (0,0), (10,0), (10,5), (0,5) and (0,0) again. Z is forced to
        /// 0, so the range's Z limits play no part in the fence.
        /// </summary>
        public void SetFenceToBlock (DRange3d value)
        {
            DPoint3d[] points = new DPoint3d[5];
            points[0].x = value.Low.x;
            points[0].y = value.Low.y;
            points[0].z = 0;
            points[1].x = value.High.x;
            points[1].y = value.Low.y;
            points[1].z = 0;
            points[2].x = value.High.x;
            points[2].y = value.High.y;
            points[2].z = 0;
            points[3].x = value.Low.x;
            points[3].y = value.High.y;
            points[3].z = 0;
            // The first vertex is repeated as the fifth so the polygon closes explicitly. DPoint3d
            // is a struct, so this copies the value rather than aliasing element zero.
            points[4]   = points[0];
            // Goes through the property setter, so the array stored is a copy of the local one.
            this.FencePoints = points;
            // A block fence is paired with Overlap, not the constructor's Internal option. This
            // call replaces any option or type set earlier.
            _fenceOption     = DTMFenceOption.Overlap;
            _fenceType       = DTMFenceType.Block;
        }

        /// <summary>
        /// Gets/Sets the cache size to be used during the browsing of the DTM.
        /// </summary>
        public int CacheSize
        {
            get { return _cacheSize; }
            set { _cacheSize = value; }
        }

        /// <summary>
        /// Gets/Sets the fencing attributes to be used during the browsing of the DTM.
        /// </summary>
        public DPoint3d[] FencePoints
        {
            get { return _fencePoints; }
            set
            {
                // The caller's array is copied, so later edits to it do not change the fence. A
                // null value throws NullReferenceException on value.Length before anything is
                // assigned.
                DPoint3d[]  tmpPts = new DPoint3d[value.Length];
                // The field is pointed at the new array before the copy. If CopyTo throws, the
                // fence is left as a zeroed array of the new length rather than the previous
                // fence.
                _fencePoints = tmpPts;
                value.CopyTo(tmpPts, 0);
            }
        }
        
        /// <summary>
        /// Gets/Sets the fencing option to be used during the browsing of the DTM.
        /// </summary>
        public DTMFenceOption FenceOption
        {
            get { return _fenceOption; }
            set { _fenceOption = value; }
        }
        
        /// <summary>
        /// Gets/Sets the fencing type to be used during the browsing of the DTM.
        /// </summary>
        public DTMFenceType FenceType
        {
            get { return _fenceType; }
            set { _fenceType = value; }
        }
    }

    /// <summary>
    /// Used when performing browsing operations based on points (Points and Strip).
    /// </summary>
    public class PointsBrowsingCriteria : BrowsingCriteria
    {
        /// <summary>
        /// Both fields are given defaults in the constructor, which runs after the BrowsingCriteria
        /// constructor has set the fence defaults.
        /// </summary>
        int             m_maxPoints;
        PointSelection  m_pointOption;
        
        public PointsBrowsingCriteria()
        {
            m_maxPoints     = 10000;
            m_pointOption   = PointSelection.AllPoints;
        }
        
        /// <summary>
        /// Gets/Sets the maximum number of points to be retrieved during the browsing.
        /// </summary>
        public int MaxPoints
        {
            get { return m_maxPoints; }
            set { m_maxPoints = value; }
        }
        
        /// <summary>
        /// points to include in browse
        /// </summary>
        public PointSelection SelectionOption
        {
            get { return m_pointOption; }
            set { m_pointOption = value; }
        }
    }

    /// <summary>
    /// LinearFeaturesBrowsingCriteria provides incorporates the parameters used when using the DTM.BrowsordDynamicFeatures
    /// method for browsing features of type DTMFeatureType
    /// </summary>
    /// <remarks>
    /// This class provides for the possibility of altering the properties that are available for browsing in the future (or providing additional properties).
    /// </remarks>
    public class LinearFeaturesBrowsingCriteria : BrowsingCriteria
    {
        int             m_maxSpots;
        
        public LinearFeaturesBrowsingCriteria()
        {
            // This limit is separate from the base class CacheSize. Both start at 10000 but are
            // set independently.
            m_maxSpots     = 10000;
        }
        /// <summary>
        /// Gets/Sets the maximum number of DTMFeatureType to return in a browsing operation with this criteria.
        /// </summary>
        public int MaxSpots
        {
            get { return m_maxSpots; }
            set { m_maxSpots = value; }
        }
    }
    
    /// <summary>
    /// PointFeaturesBrowsingCriteria provides incorporates the parameters used when using the DTM.BrowsordDynamicFeatures
    /// method for browsing features of type DTMFeatureType
    /// </summary>
    /// <remarks>
    /// This class provides for the possibility of altering the properties that are available for browsing in the future (or providing additional properties).
    /// </remarks>
    public class PointFeaturesBrowsingCriteria : BrowsingCriteria
    {
        int             m_maxSpots;
        
        public PointFeaturesBrowsingCriteria()
        {
            // Exposed as MaxPoints even though the field is named m_maxSpots. The property name is
            // what callers bind to.
            m_maxSpots     = 10000;
        }
        /// <summary>
        /// Gets/Sets the maximum number of DTMFeatureType to return in a browsing operation with this criteria.
        /// </summary>
        public int MaxPoints
        {
            get { return m_maxSpots; }
            set { m_maxSpots = value; }
        }
    }
    /// <summary>
    /// DynamicFeaturesBrowsingCriteria provides incorporates the parameters used when using the DTM.BrowsordDynamicFeatures
    /// method for browsing features of type DTMFeatureType
    /// </summary>
    /// <remarks>
    /// This class provides for the possibility of altering the properties that are available for browsing in the future (or providing additional properties).
    /// </remarks>
    public class DynamicFeaturesBrowsingCriteria : BrowsingCriteria
    {
        int             m_maxSpots;
        
        public DynamicFeaturesBrowsingCriteria()
        {
            m_maxSpots     = 10000;
        }
        /// <summary>
        /// Gets/Sets the maximum number of DTMFeatureType to return in a browsing operation with this criteria.
        /// </summary>
        public int MaxSpots
        {
            get { return m_maxSpots; }
            set { m_maxSpots = value; }
        }
    }
    /// <summary>
    /// TriangleMeshBrowsingCriteria is used when performing triangle mesh operations on a DTM e.g. BrowseTriangle
    /// </summary>
    public class TriangleMeshBrowsingCriteria : BrowsingCriteria
    {
        int             m_maxTriangles;
        
        public TriangleMeshBrowsingCriteria()
        {
            // Triangle browsing defaults to a larger limit, 50000, than the point and feature
            // criteria, which use 10000.
            m_maxTriangles  = 50000;
        }
        
        /// <summary>
        /// Gets/Sets the maximum number of triangles to be retrieved during the browsing.
        /// </summary>
        public int MaxTriangles
        {
            get { return m_maxTriangles; }
            set { m_maxTriangles = value; }
        }
    }
    /// <summary>
    /// Used when getting triangulated ground volume e.g. CalculateTriangulatedVolume
    /// </summary>
    public class VolumeCriteria : BrowsingCriteria
    {
        /// <summary>
        /// Both arrays stay null until set, because the constructor assigns nothing. The setters
        /// store the caller's array directly, with no copy, so later edits by the caller show
        /// through.
        /// </summary>
        VolumeRange[]   m_volumeRange;
        DPoint3d[]     m_volumePolygon;
        
        public VolumeCriteria()
        {
        }
        
        /// <summary>
        /// Gets/Sets an array of VolumeRange structures indicating the range of volume.
        /// </summary>
        public VolumeRange[] RangeTable
        {
            get { return m_volumeRange; }
            set { m_volumeRange = value; }
        }
        
        /// <summary>
        /// Gets/Sets the vertex point defining the boundary for volume calculation.
        /// </summary>
        public DPoint3d[] VolumePolygon
        {
            get { return m_volumePolygon; }
            set { m_volumePolygon = value; }
        }
        
        /// <summary>
        /// Gets the number of points in the volume polygon.
        /// </summary>
        public int Length
        {
            // Throws NullReferenceException if VolumePolygon has not been set.
            get { return m_volumePolygon.Length; }
        }
    }

    /// <summary>
    /// Used when extracting catchment information from the DTM e.g. BrowseCatchments
    /// </summary>
    public class CatchmentsBrowsingCriteria : BrowsingCriteria
    {
        public CatchmentsBrowsingCriteria()
        {}
    }
    /// <summary>
    /// Used when calculating catchment information for the DTM e.g. CalculateCatchments
    /// </summary>
    public class CatchmentsCalculationCriteria : BrowsingCriteria
    {
        /// <summary>
        /// Not set by the constructor, so RefineOption defaults to false and FalseLowDepth to 0.
        /// </summary>
        bool        m_refineOption;
        double      m_falseLowDepth;
        
        public CatchmentsCalculationCriteria()
        {}

        public bool RefineOption
        {
            get { return m_refineOption; }
            set { m_refineOption = value; }
        }
        
        public double FalseLowDepth
        {
            get { return m_falseLowDepth; }
            set { m_falseLowDepth = value; }
        }
    }
    /// <summary>
    /// Used when extracting low point information from the DTM e.g. BrowseLowPoints
    /// </summary>
    public class LowPointsBrowsingCriteria : BrowsingCriteria
    {
        public LowPointsBrowsingCriteria()
        {}
    }
    /// <summary>
    /// Used when extracting high point information from the DTM e.g. BrowseHighPoints
    /// </summary>
    public class HighPointsBrowsingCriteria : BrowsingCriteria
    {
        public HighPointsBrowsingCriteria()
        {}
    }

    /// <summary>
    /// Used when extracting ridge line information from the DTM e.g. BrowseRidgeLines
    /// </summary>
    public class RidgeLinesBrowsingCriteria : BrowsingCriteria
    {
        public RidgeLinesBrowsingCriteria()
        {}
    }
    /// <summary>
    /// Used when extracting sump line information from the DTM e.g. BrowseSumplines
    /// </summary>
    public class SumpLinesBrowsingCriteria : BrowsingCriteria
    {
        public SumpLinesBrowsingCriteria()
        {}
    }

    /// <summary>
    /// Used when extracting triangle information from the DTM e.g. BrowseTriangles
    /// </summary>
    public class TrianglesBrowsingCriteria : BrowsingCriteria
    {
        public TrianglesBrowsingCriteria()
        {}
    }
    /// <summary>
    /// Used when extracting triangle edge information from the DTM e.g. BrowseTriangleEdges
    /// </summary>
    public class TriangleEdgesBrowsingCriteria : BrowsingCriteria
    {
        public TriangleEdgesBrowsingCriteria()
        {}
    }

    /// <summary>
    /// Used when browsing analysis results of the DTM over ranges of values.
    /// </summary>
    public class AnalyzingBrowsingCriteria : BrowsingCriteria
    {
        bool _polygonizedResult;
        /// <summary>
        /// Null until DoubleRange is set, so a reader must expect a null enumerable when no ranges
        /// were given.
        /// </summary>
        System.Collections.Generic.IEnumerable<DInterval1d>  _doubleRange;
        
        public AnalyzingBrowsingCriteria()
        { }

        public bool PolygonizedResult
        {
          get
          {
            return _polygonizedResult;
          }
          set
          {
            _polygonizedResult = value;
          }
        }

        /// <summary>
        /// Array of ranges.
        /// </summary>
        public System.Collections.Generic.IEnumerable<DInterval1d> DoubleRange
        {
          get
          {
            return _doubleRange;
          }
          set
          {
            // Takes a snapshot of the caller's sequence into a new list, so later changes to the
            // source are not seen. A null value throws ArgumentNullException from the List
            // constructor.
            _doubleRange = new System.Collections.Generic.List<DInterval1d> (value);
          }
        }


    }

    /// <summary>
    /// ContoursBrowsingCriteria is used when extracting contour information from the DTM (CalculateContourLinesFromDtm) and when calculating contour dtm (CalculateContourDtm).
    /// </summary>
    public class ContoursBrowsingCriteria : BrowsingCriteria
    {
        /// <summary>
        /// Every field below is set in the only constructor, so a ContoursBrowsingCriteria cannot
        /// be built without an interval.
        /// </summary>
        bool    _useOnlyContourValues;
        double  _zLow;
        double  _zHigh;
        double  _baseElevation;
        double  _interval;
        double  _linearSmoothingFactor;
        double  _splineSmoothingFactor;
        bool    _maxSlopeOption;
        double  _maxSlopeValue;
        bool    _highLowOption;
        double  _highLowContourInterval;
        int     _splineDensification;
        double[]   _contourValues;
        DTMContourSmoothingMethod   _smoothingOption;

        /// <summary>
        /// Gets/Sets the minimum elevation from which to start calculation of contour lines.
        /// </summary>
        public double ZLow
        {
            get { return _zLow; }
            set { _zLow = value; }
        }

        /// <summary>
        /// Gets/Sets the maximum elevation from which to terminate the calculation of contour lines.
        /// </summary>
        public double ZHigh
        {
            get { return _zHigh; }
            set { _zHigh = value; }
        }

        /// <summary>
        /// Gets/Sets an option to only calculate elevation values in ContourValues.
        /// </summary>
        public bool UseOnlyContourValues
        {
            get { return _useOnlyContourValues; }
            set { _useOnlyContourValues = value; }
        }

        /// <summary>
        /// Gets/Sets the elevation from which to increment or decrement the contour elevations.
        /// </summary>
        public double BaseElevation
        {
            get { return _baseElevation; }
            set { _baseElevation = value; }
        }

        /// <summary>
        /// Gets/Sets the contour interval.
        /// </summary>
        public double Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Gets/Sets an option to smooth the calculated contour lines.  Smoothing methods are:  DTMContourSmoothingMethod.None, DTMContourSmoothingMethod.Linear, DTMContourSmoothingMethod.Spline.
        /// </summary>
        public DTMContourSmoothingMethod SmoothingOption
        {
            get { return _smoothingOption; }
            set { _smoothingOption = value; }
        }

        /// <summary>
        /// Gets/Sets the linear smoothing factor.  The contour line vertices are offset by the algorithms that use this factor.
        /// </summary>
        /// <remarks>
        /// <para>Linear smoothing factor (0.0 to 1.0) is used to control the strength of the smoothing.  0.0 equates to
        /// no effect, 1.0 equates to maximum effect.</para>
        /// </remarks>
        public double LinearSmoothingFactor
        {
            get { return _linearSmoothingFactor; }
            set { _linearSmoothingFactor = value; }
        }

        /// <summary>
        /// Gets/Sets the spline smoothing factor.  The contour line vertices are offset by the algorithms that use this factor.
        /// </summary>
        /// <remarks>
        /// <para>Spline smoothing factor (-10.0 to 10.0) is used to control the strength of the smoothing.  –10.0, 0.0 and 10.0 equates to
        /// no effect.</para>
        /// </remarks>
        public double SplineSmoothingFactor
        {
            get { return _splineSmoothingFactor; }
            set { _splineSmoothingFactor = value; }
        }

        /// <summary>
        /// Gets/Sets spline densification.  The spline smoothing algorithm splits the segments into smaller ones.  This sets the factor of division.
        /// </summary>
        /// <remarks>
        /// <para> Spline densification in the range 1 to 10. </para>
        /// </remarks>
        public int SplineDensification
        {
            get { return _splineDensification; }
            set { _splineDensification = value; }
        }

        /// <summary>
        /// Gets/Sets the elevation list to be used in conjunction with UseOnlyContourValues.
        /// </summary>
        public double[] ContourValues
        {
            get { return _contourValues; }
            set { _contourValues = value; }
        }

        /// <summary>
        /// Gets/Sets and option to show depression contours.  Depression contours are contours "hatched" in the direction of descending
        /// flow surfaces.
        /// </summary>
        public bool ShowDepressionContours
        {
            // This property is backed by the field named _highLowOption, and
            // DepressionContourInterval by _highLowContourInterval.
            get { return _highLowOption; }
            set { _highLowOption = value; }
        }

        /// <summary>
        /// Gets/Sets the depression contours contour interval.
        /// </summary>
        public double DepressionContourInterval
        {
            get { return _highLowContourInterval; }
            set { _highLowContourInterval = value; }
        }

        /// <summary>
        /// Gets/Sets the option not to calculate segments in the raised contours where the slope exceeds MaxSlopeValue.
        /// </summary>
        public bool LimitContoursToSlope
        {
            get { return _maxSlopeOption; }
            set { _maxSlopeOption = value; }
        }

        /// <summary>
        /// Gets/Sets the maximum slope with which to calculate 3D contours.  Used in conjunction with LimitContoursToSlope.
        /// </summary>
        public double MaxSlopeValue
        {
            get { return _maxSlopeValue; }
            set { _maxSlopeValue = value; }
        }

        /// <summary>
        /// Initializes a ContoursBrowsingCriteria object.
        /// </summary>
        /// <param name="interval">Contour interval.</param>
        public ContoursBrowsingCriteria (double interval)
        {
            _smoothingOption    = DTMContourSmoothingMethod.None;
            // ZLow starts at 1e10 and ZHigh at -1e10, so low is above high until both are set. The
            // inverted pair is the default handed on when no elevation limits are given.
            _zLow               = 1e10;
            _zHigh              = -1e10;
            _baseElevation      = 0;
            _interval           = interval;
            // The defaults 0.3, 2.5 and 5 fall inside the documented ranges of 0.0 to 1.0, -10.0
            // to 10.0 and 1 to 10. No setter enforces those ranges.
            _linearSmoothingFactor = 0.3;
            _splineSmoothingFactor = 2.5;
            _splineDensification  = 5;
            _contourValues      = null;
            _useOnlyContourValues = false;
            _maxSlopeOption     = false;
            _maxSlopeValue      = 0;
            _highLowOption      = false;
            _highLowContourInterval = 1.0;
        }

    }

    /// <summary>
    /// RadialViewShedsBrowsingCriteria is used when calculating viewshed information from the DTM e.g. CalculateRadialViewShed
    /// </summary>
    public class RadialViewShedsBrowsingCriteria : BrowsingCriteria
    {
        /// <summary>
        /// The eye location and the radial settings are given values only by the constructor that
        /// takes an eye point.
        /// </summary>
        DPoint3d                eyeLocation    ;
        RadialViewShedOption    radialViewShedMethod;
        double                  radialIncrement;
        int                     numberRadials;
        
        /// <summary>
        /// Gets/Sets the eye location from which radials are to be drawn.
        /// </summary>
        public DPoint3d EyeLocation
        {
            get { return eyeLocation; }
            set { eyeLocation = value; }
        }
        
        /// <summary>
        /// Gets/Sets the method used to calculate radials.
        /// </summary>
        public RadialViewShedOption RadialViewShedMethod
        {
            get { return radialViewShedMethod; }
            set { radialViewShedMethod = value; }
        }

        /// <summary>
        /// Gets/Sets the number of radials to be calculated.
        /// </summary>
        /// <remarks>
        /// <para>This property is only used when the RadialViewShedMethod is set to UseNumberOfRadials.
        /// The resulting radials are evenly spread around the eye location.</para>
        /// </remarks>
        public int NumberRadials
        {
            get { return numberRadials;}
            set { numberRadials = value; }
        }

        /// <summary>
        /// Gets/Sets the angle of each radial to be calculated.
        /// </summary>
        /// <remarks>
        /// <para>This property is only used when the RadialViewShedMethod is set to radialViewShedRadialIncrement.</para>
        /// </remarks>
        public double RadialIncrement
        {
            get { return radialIncrement; }
            set { radialIncrement = value; }
        }
        
        /// <summary>
        /// Initializes a RadialViewShedsBrowsingCriteria object.
        /// </summary>
        /// <param name="eye">The eye location.</param>
        public RadialViewShedsBrowsingCriteria (DPoint3d eye)
        {
            eyeLocation           = eye;
            // Defaults to 360 radials. RadialIncrement is set to 1.0 but is only read under the
            // increment method, and at 1.0 it would also give 360 radials.
            radialViewShedMethod  = RadialViewShedOption.UseNumberOfRadials;
            radialIncrement       = 1.0;
            numberRadials         = 360;
        }

    }
    
    /// <summary>
    /// Provides the results of a draping operation.
    /// </summary>
    public class DTMDrapedPoint
    {
        /// <summary>
        /// _elevation is stored but no member reads it. The elevation reaches callers through
        /// Coordinates.
        /// </summary>
        double      _elevation;                 // Point's z value.  See also _drapedType
        double      _slope;                     // Slope at the draped point.  See also _drapedType
        double      _aspect;                    // Aspect at the draped point.  See also _drapedType
        DPoint3d[]  _triangle;                  // Array of points for the draped triangle.  See also _drapedType
        int         _drapedType;                // Draped type
        DPoint3d    _point;                     // The point being draped.  

        /// <summary>
        /// Gets the draped point code
        /// </summary>
        /// <remarks>
        /// <para>
        /// The DTMDrapedPointCode enumerator describes what dtm object draped to in a draping operation e.g. <see cref="DTM.DrapePoint"/>.
        /// </para>
        /// </remarks>
        public DTMDrapedPointCode Code
        {
            // The raw integer from the constructor is cast without any check, so values outside
            // the enum still come back as a DTMDrapedPointCode.
            get { return (DTMDrapedPointCode)_drapedType; }
        }

        /// <summary>
        /// Gets the slope value
        /// </summary>
        /// <remarks>
        /// <para>
        /// Slope is only available when Code is InTriangle e.g.zero is returned if Code != DTMDrapedPointCode.Triangle.
        /// </para>
        /// </remarks>
        public double Slope
        {
            get
            {   // Slope is only available when Code is InTriangle (must be the draped point was contained by the triangle)
                // Slope, Aspect and Triangle are all gated on the same Triangle code. For any
                // other code the stored value is hidden and 0 or null is returned instead.
                if (_drapedType == (int)DTMDrapedPointCode.Triangle)
                    return _slope;
                return 0;
            }
        }
        
        /// <summary>
        /// Gets the aspect
        /// </summary>        
        /// <remarks>
        /// <para>
        /// Aspect is only available when Code == DTMDrapedPointCode.Triangle.
        /// </para>
        /// </remarks>
        public double Aspect
        {
            get
            {   // Aspect is only available when Code == DTMDrapedPointCode.Triangle.
                if (_drapedType == (int)DTMDrapedPointCode.Triangle)
                    return _aspect;
                return 0;
            }
        }

        /// <summary>
        /// Gets the draped coordinates.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The coordinates of a point being draped to a DTM where the elevation and, if type is DTMObjectType.TriangleSide,
        /// the slope and aspect of the taget object's triangle at the point of intersection, are returned.
        /// </para>
        /// </remarks>
        public DPoint3d Coordinates
        {
            get 
            {
                return _point;
            }
        }

        /// <summary>
        /// Gets the draped triangle.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If code is not DTMDrapedPointCode.InTriangle null is returned.
        /// </para>
        /// </remarks>
        public DPoint3d[] Triangle
        {
            get
            {
                if (_drapedType == (int)DTMDrapedPointCode.Triangle)
                    return _triangle;
                return null;
            }
        }

        /// <summary>
        /// Initializes a DTMDrapedPoint object.
        /// </summary>
        /// <param name="elevation">The elevation of the point being draped.</param>
        /// <param name="slope">The slope at the point being draped.</param>
        /// <param name="aspect">The aspect at the point being draped.</param>
        /// <param name="triangle">Draped triangle.</param>
        /// <param name="drapedType">The DTMDrapedPointCode enum member.</param>
        /// <param name="point">Point being draped.</param>
        internal DTMDrapedPoint (double elevation, double slope, double aspect, DPoint3d[] triangle, int drapedType, DPoint3d point)
        {
            _elevation  = elevation;
            _slope      = slope;
            _aspect     = aspect;
            // The triangle array is stored without copying it, so the caller must not reuse or
            // change it afterwards.
            _triangle   = triangle;
            _drapedType = drapedType;
            _point      = point;
        }
    }
    /// <summary>
    /// Exposes the native handles to a DTM object.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class exposes the native handles to a DTM dtm object. If these handles are changed 
    /// or modified in any way the DTM object will crash with unpredictable results.
    /// </para>
    /// </remarks>
    public class DTMHandles
    {
        /// <summary>
        /// The memory handle of the DTM Header.
        /// </summary>
        public IntPtr       Header;
        /// <summary>
        /// The size of the Header memory allocation.
        /// </summary>
        public int          HeaderSize;
        /// <summary>
        /// An array of handles to structures describing the DTM features.
        /// </summary>
        public IntPtr[]     FeatureArrays;
        /// <summary>
        /// The number of arrays describing DTM features that are allocated see FeatureArrays.
        /// </summary>
        public int          FeatureArraysSize;
        /// <summary>
        /// The size of the last array describing DTM features see FeatureArrays.
        /// </summary>
        public int          LastFeatureArraysSize;
        /// <summary>
        /// An array of handles to structures describing the DTM triangulation.
        /// </summary>
        public IntPtr[]     PointArrays;
        /// <summary>
        /// The number of arrays that the DTM 'uses' to describe the triangles e.g. PointArrays.
        /// </summary>
        public int          PointArraysSize;
        /// <summary>
        /// The size of the last PointArray.
        /// </summary>
        public int          LastPointArraysSize;
        /// <summary>
        /// An array of handles to structures describing the DTM triangulation.
        /// </summary>
        public IntPtr[]     NodeArrays;
        /// <summary>
        /// The number of nodes 'used' in the DTM.
        /// </summary>
        public int          NodeArraysSize;
        /// <summary>
        /// The size of the last node array.
        /// </summary>
        public int          LastNodeArraysSize;
        /// <summary>
        /// An array of handles to DTM feature lists.
        /// </summary>
        public IntPtr[]     FListArrays;
        /// <summary>
        /// The size of the array of feature lists.
        /// </summary>
        public int          FListArraysSize;
        /// <summary>
        /// The size of the last FList array.
        /// </summary>
        public int          LastFListArraysSize;
        /// <summary>
        /// An array of feature coordinate lists.
        /// </summary>
        public IntPtr[]     CListArrays;
        /// <summary>
        /// The number of feature coordinate lists.
        /// </summary>
        public int          CListArraysSize;
        /// <summary>
        /// The size of the last feature coordinate list.
        /// </summary>
        public int          LastCListArraysSize;
    }
}
