using System;
using System.Collections.Generic;
using Bentley.Exceptions;
using Bentley.Geometry;

namespace Bentley.Civil.DTM
	{
	/// <summary>
	/// Statistics about the features in the terrain model
	/// </summary>
    public class DTMFeatureStatisticsInfo
		{
		/// <summary>
		/// Number of features in the termodel
		/// </summary>
		public Int32 FeaturesCount;
		/// <summary>
		/// Number of breaklines in the terrainmodel
		/// </summary>
		public Int32 BreakLinesCount;
		/// <summary>
		/// Number of contour lines in the terrainmodel
		/// </summary>
		public Int32 ContourLinesCount;
		/// <summary>
		/// Number of voids in the terrainmodel
		/// </summary>
		public Int32 VoidsCount;
		/// <summary>
		/// Number of islands in the terrainmodel
		/// </summary>
		public Int32 IslandsCount;
		/// <summary>
		/// Number of holes in the terrainmodel
		/// </summary>
		public Int32 HolesCount;
		/// <summary>
		/// Number of point features in the terrainmodel
		/// </summary>
		public Int32 PointFeaturesCount;
		}

    /// <summary>
    /// The struct to hold the simple feature info of the DTM
    /// </summary>
    public struct  DTMFeatureInfo
        {
        private DTMFeatureType m_dtmFeatureType;
        private DTMFeatureId   m_dtmFeatureId;
        private Int64          m_dtmUserTag; 

        /// <summary>
        /// Constructor for the class
        /// </summary>
        internal DTMFeatureInfo (DTMFeatureId dtmFeatureId, DTMFeatureType dtmFeatureType,Int64 dtmUserTag)
            {
            m_dtmFeatureId =dtmFeatureId;
            m_dtmFeatureType =dtmFeatureType;
            m_dtmUserTag=dtmUserTag;
            }

        /// <summary>
        /// Property that gets the type of the feature
        /// </summary>
        public DTMFeatureType DtmFeatureType
            {
            get {return m_dtmFeatureType;}        
            }

        /// <summary>
        /// Property that gets the Id of the feature
        /// </summary>
        public DTMFeatureId DtmFeatureId
            {
            get {return m_dtmFeatureId;}        
            }

        /// <summary>
        /// Property that gets the User Tag of the feature
        /// </summary>
        public Int64 DtmUserTag
            {
            get {return m_dtmUserTag;}
            }
        }


    /// <summary>
    /// Dynamic feature with its points
    /// </summary>
    public struct DTMDynamicFeatureInfo
        {
        /// <summary>
        /// The feature type
        /// </summary>
        public DTMDynamicFeatureType FeatureType
            {
            get {return dtmFeatureType;}
            }

        /// <summary>
        /// The collection of points forming the feature. 
        /// Each of the feature type has different meaning of these points
        /// </summary>
        public Bentley.Geometry.DPoint3d[] FeaturePoints
            {
            get {return dtmFeaturePts;}
            }

        /// <summary>
        /// No constructor or setter is shown; values are filled by native interop code or stay at
        /// their defaults, so FeaturePoints can be null.
        /// </summary>
        private DTMDynamicFeatureType dtmFeatureType;

        private DPoint3d[] dtmFeaturePts;
        }

    /// <summary>
    /// Duplicate point found in the DTM
    /// </summary>
    public partial class DTMDuplicatePointError
        {
        private double m_X;
        private double m_Y;
        private double m_Z;

        private DTMFeatureType m_dtmFeatureType;
        private DTMFeatureId   m_dtmFeatureId;

        private Int64 m_dtmUserTag;

        public double X
            {
            get { return m_X; }
            }

        public double Y
            {
            get { return m_Y; }
            }

        public double Z
            {
            get { return m_Z; }
            }


        /// <summary>
        /// Property that gets the type of the feature
        /// </summary>
        public DTMFeatureType DtmFeatureType
            {
            get {return m_dtmFeatureType;}        
            }

        /// <summary>
        /// Property that gets the Id of the feature
        /// </summary>
        public DTMFeatureId DtmFeatureId
            {
            get {return m_dtmFeatureId;}        
            }

        /// <summary>
        /// Property that gets the User Tag of the feature
        /// </summary>
        public Int64 DtmUserTag
            {
            get {return m_dtmUserTag;}
            }

       }

    /// <summary>
    /// Two features crossing in the DTM
    /// </summary>
    public partial class DTMCrossingFeatureError
        {
        private double m_intersectionX;
        private double m_intersectionY;


        private DTMFeatureType m_dtmFeatureType1;
        private DTMFeatureId   m_dtmFeatureId1;

        /// <summary>
        /// Index of the segment on the first feature where the crossing lies, with the elevation
        /// and distance along it below.
        /// </summary>
        private Int32 m_segmentOfset1;
        private Double m_elevation1;

        private Double m_distance1;

        private DTMFeatureType m_dtmFeatureType2;
        private DTMFeatureId   m_dtmFeatureId2;

        private Int32 m_segmentOfset2;
        private Double m_elevation2;

        private Double m_distance2;

        /// <summary>
        /// A new point is built on each read from the stored X and Y; the crossing has no Z of its
        /// own here.
        /// </summary>
        public DPoint2d IntersectionPointXY
            {
            get
                {
                DPoint2d point = new DPoint2d ();
                
                point.x= m_intersectionX;
                point.y = m_intersectionY;

                return point;
                }
            }


        /// <summary>
        /// Property that gets the type of the feature
        /// </summary>
        public DTMFeatureType TypeOfFeature1
            {
            get {return m_dtmFeatureType1;}        
            }

        /// <summary>
        /// Property that gets the Id of the feature
        /// </summary>
        public DTMFeatureId IdOfFeature1
            {
            get {return m_dtmFeatureId1;}        
            }

        public Int32 SegmentOfsetOnFeature1
            {
            get { return m_segmentOfset1; }
            }

        public Double ElevationOnFeature1
            {
            get { return m_elevation1; }
            }


        public Double DistanceOnFeature1
            {
            get { return m_distance1; }
            }

        /// <summary>
        /// Property that gets the type of the feature
        /// </summary>
        public DTMFeatureType TypeOfFeature2
            {
            get {return m_dtmFeatureType2;}        
            }

        /// <summary>
        /// Property that gets the Id of the feature
        /// </summary>
        public DTMFeatureId IdOfFeature2
            {
            get {return m_dtmFeatureId2;}        
            }

        public Int32 SegmentOfsetOnFeature2
            {
            get { return m_segmentOfset2; }
            }

        public Double ElevationOfFeature2
            {
            get { return m_elevation2; }
            }


        public Double DistanceOnFeature2
            {
            get { return m_distance2; }
            }

        }


	/// <summary>
	/// As calculated by the DTM, Pond's are at perimieter points that form a hole.
	/// </summary>
    public class PondCalculation
		{
		private Boolean pondCalculated;
		private Double pondElevation;
		private Double pondDepth;
		private Double pondArea;
		private Double pondVolume;
        
        private DTMDynamicFeatureInfo[] pondFeatures;

		/// <summary>
		/// Ponds are seeded or started from the lowest point in a void and when calculated these are the results.
		/// </summary>
		public Boolean Calculated
			{
			get {return pondCalculated;}
			}

		/// <summary>
		/// Elevation when pond reaches spill point.
		/// </summary>
		public Double Elevation
			{
			get {return pondElevation;}
			}

		/// <summary>
		/// Maximum depth of pond.
		/// </summary>
		public Double Depth
			{
			get {return pondDepth;}
			}

		/// <summary>
		/// Area at spill point.
		/// </summary>
		public Double Area 
			{
			get {return pondArea;}
			}

		/// <summary>
		/// Volume in pond.
		/// </summary>
		public Double Volume
			{
			get {return pondVolume;}
			}

		/// <summary>
		/// Various features of the pond that can be drawn and examined.
		/// </summary>
		public DTMDynamicFeatureInfo[] PondFeatures
			{
			get {return pondFeatures;}
			}

		/// <summary>
		/// External use suppressed constructor.
		/// </summary>
		internal PondCalculation(Boolean calculated, Double elevation, Double depth, Double area, Double volume, Bentley.Civil.DTM.DTMDynamicFeatureInfo[] features)
			{
			// All results are fixed at construction; Calculated false means the other values
			// should not be relied on.
			pondCalculated = calculated;
			pondElevation = elevation;
			pondDepth = depth;
			pondArea = area;
			pondVolume = volume;
			pondFeatures = features;
			}
		}


	/// <summary>
	/// As calculated by the DTM, visibiltiy is the range of points visible to a given viewing direction from a user specified point off a terrain. Lines may be occluded or partly occluded or viewed through noncontiguous.
	/// </summary>
    public class VisibilityResult
		{
		private Bentley.Civil.DTM.VisibilityType visibilityType;
		private Bentley.Civil.DTM.DTMDynamicFeatureInfo[] visibilityFeatures;
		/// <summary>
		/// The visibilityType tells what could be seen from the view point for a given method.
		/// </summary>
		public VisibilityType Visibility
			{
			get {return visibilityType;}
			}

		/// <summary>
		/// The visibilityFeatures are an array of polylines that were calculated for the visibility type used.
		/// </summary>
		public Bentley.Civil.DTM.DTMDynamicFeatureInfo[] Features
			{
			get {return visibilityFeatures;}
			}

		/// <summary>
		/// External use suppressed constructor.
		/// </summary>
		internal VisibilityResult(VisibilityType visibility, Bentley.Civil.DTM.DTMDynamicFeatureInfo[] features)
			{
			visibilityType = visibility;
			visibilityFeatures = features;
			}
		}

	/// <summary>
	/// Results from Cut and Fill Volume calculations. All values are positive.
	/// </summary>
    public class CutFillResult
		{
		private Double _cutVolume;
		private Double _fillVolume;
		private Double _balanceArea;
		private Double _area;

		/// <summary>
		/// Volume of excavation to a finished surface from an existing surface. Void in the existing where fill is needed show as cut.
		/// </summary>
		public Double CutVolume
			{
			get {return _cutVolume;}
			}

		/// <summary>
		/// Volume of fill needed to the bring the terrain up to the finished surface. The total area e.g. void in both, voids in both and above, voids in either below the finished design surface show as fill.
		/// </summary>
		public Double FillVolume
			{
			get {return _fillVolume;}
			}

		/// <summary>
		///  Total area of the terrain.
		/// </summary>
		public Double Area
			{
			get {return _area;}
			}

		/// <summary>
		/// Area of no change and so is cut volume and fill volume edge length.
		/// </summary>
		public Double BalanceArea
			{
			get {return _balanceArea;}
			}

		/// <summary>
		/// External use suppressed constructor.
		/// </summary>
		internal CutFillResult(double cutVolume, double fillVolume, double balanceArea, double area)
			{
			// Values are stored as passed; the positivity in the class summary is not checked
			// here.
			_cutVolume = cutVolume;
			_fillVolume = fillVolume;
			_balanceArea = balanceArea;
			_area = area;
			}
		}


	/// <summary>
	/// A single volume polygon used with the VolumeResult classes.
	/// </summary>
    public partial class VolumePolygon
		{
		private Bentley.Geometry.DPoint3d[] _points;

		/// <summary>
		/// The coordinates of edges in a polygonial using a 0 based index.
		/// </summary>
		public Bentley.Geometry.DPoint3d[] Points
			{
			get {return _points;}
			}

		/// <summary>
		/// The number of points in the polygon.
		/// </summary>
		public Int32 NumPoints
			{
			// Throws if the points array was never set, since Length is read from a null array.
			get {return _points.Length;}
			}
		}

	/// <summary>
	/// Volume Calculations Result includes results plus an array of closed polygons for reporting.
	/// </summary>
    public partial class VolumeResult
		{
		private Double _cutVolume;
		private Double _fillVolume;
		private Double _balanceVolume;
		private Double _areaVolume;
		private Double _fromArea;
		private Double _toArea;
		private Int32 _numCellsUsed;
		private Double _cellArea;
		private VolumePolygon[] _volumePolygons;

		/// <summary>
		/// Integrated volume in the terrain.
		/// </summary>
		public Double CutVolume
			{
			get {return _cutVolume;}
			}

		/// <summary>
		/// Integrated void volume in the terrain.
		/// </summary>
		public Double FillVolume
			{
			get {return _fillVolume;}
			}

		/// <summary>
		/// Total area cut and fill
		/// </summary>
		public Double AreaVolume
			{
			get {return _areaVolume;}
			}

		/// <summary>
		/// Balanced volume of cut and fill exclusive of any edges. Used for unit costs.
		/// </summary>
		public Double BalanceVolume
			{
			get {return _balanceVolume;}
			}

		/// <summary>
		/// Total area to calulate volume for cut or fill from.
		/// </summary>
		public Double FromArea
			{
			get {return _fromArea;}
			}

		/// <summary>
		/// Total area to calulate volume from area to a balanced level.
		/// </summary>
		public Double ToArea
			{
			get {return _toArea;}
			}

		/// <summary>
		/// Number of terrain cells use in the calulated area (may be less then total terrain). If the area from volume is greater then 0 then the average elevation is used for the cell.
		/// </summary>
		public Int32 NumCellsUsed
			{
			get {return _numCellsUsed;}
			}

		/// <summary>
		/// Area of the optimistic cells may not be on an edge.
		/// </summary>
		public Double CellArea
			{
			get {return _cellArea;}
			}

		/// <summary>
		/// Number of volume sections that need be saved.
		/// </summary>
		public Int32 NumVolumePolygons
			{
			// Same rule: NumVolumePolygons throws when no polygon array was set.
			get {return _volumePolygons.Length;}
			}

		/// <summary>
		/// List of area for each polygon of the multifaceted volume asperity.
		/// The array should be of the length given in numVolumePolygons.
		/// </summary>
		public VolumePolygon[] VolumePolygons
			{
			get {return _volumePolygons;}
			}
		}

	/// <summary>
	/// InterpolationResult for number of interpolated features.
	/// </summary>
    public class InterpolationResult
		{
		private Int32 _numDtmFeatures;
		private Int32 _numDtmFeaturesInterpolated;

		/// <summary>
		/// Returns number of features.
		/// </summary>
		public double NumDtmFeatures
			{
			// The count is stored as an int but widened to double on read, so callers receive a
			// whole number as a double.
			get {return _numDtmFeatures;}
			}

		/// <summary>
		/// Returns the interpolated features.
		/// </summary>
		public double NumDtmFeaturesInterpolated
			{
			get {return _numDtmFeaturesInterpolated;}
			}

		/// <summary>
		/// External use suppressed constructor.
		/// </summary>
		internal InterpolationResult (int numDtmFeatures, int numDtmFeaturesInterpolated)
			{
			_numDtmFeatures = numDtmFeatures;
			_numDtmFeaturesInterpolated = numDtmFeaturesInterpolated;
			}
		}


	/// <summary>
	/// SlopeAreaResult returns the terrain was between zero slope and the input Slope for each cell in DTM.
	/// </summary>
    public class SlopeAreaResult
		{
		private Double _area;

		/// <summary>
		/// This area is the length of the terrain triangle divided by number of cells for the given bin range.
		/// </summary>
		public double Area
			{
			get {return _area;}
			}

		/// <summary>
		/// External use suppressed constructor.
		/// </summary>
		internal SlopeAreaResult (Double area)
			{
			_area = area;
			}
		}

	/// <summary>
	/// Class to read/set Low and high range for CalculateSlopeArea2DTM.
	/// </summary>
    public class VolumeRange
		{
		private Double m_low;
		private Double m_high;
		private Double m_cut;
		private Double m_fill;

		/// <summary>
		/// Range for volume results.
		/// </summary>
		/// <param name="low">Low range.</param>
		/// <param name="high">High range - see notes in VolumeRange.</param>
		/// <remarks>The range of cut fill is -low;low and for random low; high is restricted to low = 0.0 and high > 0.0.</remarks>
		public VolumeRange (double low, double high)
			{
			// Cut and Fill stay zero until SetCutFillValues is called internally after a
			// calculation; the range is not validated here.
			m_low = low;
			m_high = high;
			}

		/// <summary>
		/// Low range.
		/// </summary>
		public Double Low
			{
			get {return m_low;}
			set {m_low = value;}
			}

		/// <summary>
		/// High range.
		/// </summary>
		public Double High
			{
			get {return m_high;}
			set {m_high = value;}
			}

		/// <summary>
		/// Calculated volume between surface and zero area.
		/// </summary>
		public Double Cut
			{
			get {return m_cut;}
			}

		/// <summary>
		/// Calculated volume between surface and zero area.
		/// </summary>
		public Double Fill
			{
			get {return m_fill;}
			}

		/// <summary>
		/// Internal use only.
		/// </summary>
		internal void SetCutFillValues (double cut, double fill)
			{
			m_cut = cut;
			m_fill = fill;
			}
		}

	/// <summary>
	/// Input to StockPileResult for DTM caculations.
	/// </summary>
    public class StockPileCriteria
		{
		private Bentley.Geometry.DPoint3d[] m_stockPilePoints;
		private Civil.DTM.StockPileFeature  m_stockPileType;
		private Boolean m_mergeOption;
		/// <summary>
		/// No defaults are set, so the slope starts at 0, the points at null and merging off until
		/// a caller assigns them.
		/// </summary>
		private Double m_stockPileSlope;
		/// <summary>
		/// Returns a list of points defining the feature.
		/// </summary>
		public Geometry.DPoint3d[] StockPilePoints
			{
			get {return m_stockPilePoints;}
			set {m_stockPilePoints = value;}
			}

		/// <summary>
		/// Type of stockpile to create.
		/// </summary>
		public Civil.DTM.StockPileFeature StockPileType
			{
			get {return m_stockPileType;}
			set {m_stockPileType = value;}
			}

		/// <summary>
		/// Slope for side of stock pile.
		/// </summary>
		public Double StockPileSlope
			{
			get {return m_stockPileSlope;}
			set {m_stockPileSlope = value;}
			}

		/// <summary>
		/// Option to merge stock pile with terrain.
		/// </summary>
		public Boolean MergeOption
			{
			get {return m_mergeOption;}
			set {m_mergeOption = value;}
			}
		}

	/// <summary>
	/// Results for Create Stock Pile.
	/// </summary>
    public class StockPileResult
		{
		private Double m_stockPileVolume;
		private DTM m_stockPileDTM;
		private DTM m_mergedDTM;
		/// <summary>
		/// MergedDTM may be whatever the calculation passed when no merge was done; the setters let
		/// callers replace any result.
		/// </summary>
		internal StockPileResult (Double volume, DTM stockPileTM, DTM mergedTM)
			{
			m_stockPileVolume = volume;
			m_stockPileDTM = stockPileTM;
			m_mergedDTM = mergedTM;
			}

		/// <summary>
		/// Volume for stock pile.
		/// </summary>
		public Double StockPileVolume
			{
			get {return m_stockPileVolume;}
			set { m_stockPileVolume = value; }
			}

		/// <summary>
		///  DTM of the finished pile.
		/// </summary>
		public Bentley.Civil.DTM.DTM StockPileDTM
			{
			get {return m_stockPileDTM;}
			set { m_stockPileDTM = value; }
			}

		/// <summary>
		///  DTM of the stockpile and existing terrain if merge was done.
		/// </summary>
		public Bentley.Civil.DTM.DTM MergedDTM
			{
			get {return m_mergedDTM;}
			set { m_mergedDTM = value; }
			}
		}

	/// <summary>
	/// Result of filtering where how many points and how many points that were removed.
	/// </summary>
    public class FilterResult
		{
		private int m_numPointsBefore;
		private int m_numPointsAfter;
		private double m_filterReduction;

		/// <summary>
		///  Number of points in DTM after filtering. Number of points in DTM after filtering reduced by supplied DTM tolerances. The number of points is needed to by a caller if they wish to report the number of points in a terrian before and after filtering.
		/// </summary>
		public Int32 NumberOfPointsAfterFiltering
			{
			get {return m_numPointsAfter;}
			}

		/// <summary>
		/// Number of points in DTM before filtering. Number of points in DTM before filtering reduced by supplied DTM tolerances.
		/// </summary>
		public Int32 NumberOfPointsBeforeFiltering
			{
			get {return m_numPointsBefore;}
			}

		/// <summary>
		/// Calculated filter reduction as a percentage. -1.0 if no input was calulated as well as -1.0 if no input terrian was changed and 1.0 if no points. Filter reduction is the value that was set before filtering.
		/// </summary>
		public Double FilterReduction
			{
			get {return m_filterReduction;}
			}

		/// <summary>
		/// External use suppressed constructor.
		/// </summary>
		internal FilterResult (int numPointsBefore, int numPointsAfter, double filterReduction)
			{
			// The reduction is stored as given; the meaning of -1.0 and 1.0 comes from the
			// producer of the result.
			m_numPointsBefore = numPointsBefore;
			m_numPointsAfter = numPointsAfter;
			m_filterReduction = filterReduction;
			}
		}

	/// <summary>
	/// Class for filter criteria for TIN filter.
	/// </summary>
	/// <remarks> ReinsertOption is open to false until filtering shows adding interpolated features is improved.</remarks>
    public class TinFilterCriteria
		{
		private FilterOption m_filterOption;
		private Boolean m_reinsertOption;
		private Double m_zTolerance;
		/// <summary>
		/// Tolerance for Z maximum error in height above or below within which a point is deemed to be insignificant. Default is 0.25 from UBFDTMInitiaLlization like 32 bit code
		/// </summary>
		public Double ZTolerance
			{
			get {return m_zTolerance;}
			set {m_zTolerance = value;}
			}

		/// <summary>
		/// Filter Option for TIN filter.
		/// </summary>
		public FilterOption Option
			{
			get {return m_filterOption;}
			set {m_filterOption = value;}
			}

		/// <summary>
		/// Option to create extra points during filtering from 32 bit UBFDTM.H initialization method.
		/// </summary>
		public Boolean ReinsertOption
			{
			get {return m_reinsertOption;}
			set {m_reinsertOption = value;}
			}

		/// <summary>
		/// public constructor.
		/// </summary>
		/// <remarks> 32 bit declaration for DTMFinishFilter are considered defaults.</remarks>
		public TinFilterCriteria ()
			{
			// Defaults match the documented ones: fine filtering, reinsert on and a 0.25 Z
			// tolerance.
			m_filterOption = FilterOption.Fine;
			m_reinsertOption = true;
			m_zTolerance = 0.25;
			}
		}

	/// <summary>
	/// Class for tile filter options.
	/// </summary>
	/// <remarks> TileLength and MaxTilePoints might be merged and still work in same tile determination since area is set for reading in points.</remarks>
    public class TileFilterCriteria
		{
		private Int32 m_maxTilePoints;
		private Int32 m_maxTileDivide;
		private Double m_tileLength;
		private Double m_zTolerance;
		/// <summary>
		/// Maximum number of points to be contained in tile; default is 5 like 32 bit code; 10 is too high to start and 1 takes to long.
		/// </summary>
		public Int32 MaxTilePoints
			{
			get {return m_maxTilePoints;}
			set {m_maxTilePoints = value;}
			}

		/// <summary>
		/// Maximum number of tiles to divided area by; default is 5 like 32 bit code - 2 was too low and took to long 20 seemed to be a bit high.
		/// </summary>
		public Int32 MaxTileDivide
			{
			get {return m_maxTileDivide;}
			set {m_maxTileDivide = value;}
			}

		/// <summary>
		/// Length of each of the sides of the square cells in the filter; default is zero and calculated like gsFilter code.
		/// </summary>
		public Double TileLength
			{
			get {return m_tileLength;}
			set {m_tileLength = value;}
			}

		/// <summary>
		/// Tolerance for Z maximum error in height above or below within which a point is deemed to be insignificant. Default is 0.25 from UBFDTMInitiaLlization like 32 bit code
		/// </summary>
		public Double ZTolerance
			{
			get {return m_zTolerance;}
			set {m_zTolerance = value;}
			}

		/// <summary>
		/// Public constructor with defaults.
		/// </summary>
		/// <remarks> 32 bit declaration for DTMFinishFilter are considered defaults with TileLength not used unless set.</remarks>
		public TileFilterCriteria ()
			{
			m_maxTilePoints = 5;
			m_maxTileDivide = 5;
			// A tile length of 0.0 means not set, so the length is derived rather than taken from
			// this value.
			m_tileLength = 0.0;
			m_zTolerance = 0.25;
			}
		}

	/// <summary>
	/// Class for Feature browsing options.
	/// </summary>
    public class CrossingFeaturesBrowsingCriteria
		{
		/// <summary>
		/// Null until set; no default feature list is supplied.
		/// </summary>
		private Bentley.Civil.DTM.DTMFeatureType[] m_featureList;
		/// <summary>
		/// Features to browse.
		/// </summary>
		public Bentley.Civil.DTM.DTMFeatureType[] FeatureTypes
			{
			get {return m_featureList;}
			set {m_featureList = value;}
			}
		}

	/// <summary>
	/// Class for Slope browsing options.
	/// </summary>
    public class SlopeIndicatorsBrowsingCriteria
		{
		private Double _majorInterval;
		private Double _minorInterval;

		/// <summary>
		/// Interval for major slope indicator ticks.
		/// </summary>
		public Double MajorInterval
			{
			get {return _majorInterval;}
			set {_majorInterval = value;}
			}

		/// <summary>
		/// Interval for minor slope indicator ticks.
		/// </summary>
		public Double MinorInterval
			{
			get {return _minorInterval;}
			set {_minorInterval = value;}
			}

		/// <summary>
		/// Constructor to set defaults.
		/// </summary>
		/// <param name="majorInterval">Interval for major ticks.</param>
		/// <param name="minorInterval">Interval for between major ticks.</param>
		public SlopeIndicatorsBrowsingCriteria (Double majorInterval, Double minorInterval)
			{
			// Intervals are stored without checking; zero or negative values go on to the browsing
			// code as they are.
			_majorInterval = majorInterval;
			_minorInterval = minorInterval;
			}
		}

	/// <summary>
	/// PathTracingCriteria unused at this time.
	/// </summary>
    public class PathTracingCriteria
		{
		}

	/// <summary>
	/// LineTracingCriteria unused at this time.
	/// </summary>
    public class LineTracingCriteria
		{
		}
	}
