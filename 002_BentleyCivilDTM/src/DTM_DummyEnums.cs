using System;
using System.Runtime.InteropServices;
using Bentley.Geometry;

namespace Bentley.Civil.DTM 
{
   ///<summary>
   ///Clipping method used when clipping a DTM
   ///</summary>
   public enum DTMClippingMethod
   {
       /// <summary>
       /// The numeric values of these enums are passed across the native boundary as plain
       /// integers, so renumbering any member changes what the native side receives.
       /// </summary>
       Internal = 0,
       External = 1
   }   

   /// <summary>
   /// The callers decide how contour vertices are smoothed. ContoursBrowsingDelegate documents its
   /// contourDirection argument as invalid when Vertex smoothing is chosen.
   /// </summary>
   public enum DTMContourSmoothingMethod
   {
      None = 0,  // No smoothing
      Vertex = 1, // Simple vertex smoothing
      Spline = 2, // Spline smoothing
      SplineWithoutOverLapDetection = 3 // Spline smoothing without overlap detection
   }

   public enum DTMDrapedLinearElementPointCode 
   {
      External = 0,
      Triangle = 1,
      BreakLine = 2,
      BreakTriangle = 3,
      Void = 4,
      TrianglePoint = 5,
      TriangleEdge = 6,
   } 

   public enum DTMDrapedPointCode 
   {
      External = 0,
      Triangle = 1,
      Void = 2,
      PointOrSide = 3,
   }

   ///<summary>
   /// Defines the Edge Option for Delaunay triangulation
   ///</summary>
   public enum DTMEdgeOption
   {
      /// <summary>
      /// Numbering starts at 1, so a zero-initialised DTMEdgeOption value matches no member.
      /// </summary>
      NoRemove = 1,           // Does not remove any twisted triangle
      RemoveSliver = 2,       // Removes the twisted triangle formed by an edge with angle >90 but <= 135 degree. replaces with point on intercepted segment.
      RemoveMaxSide = 3,      // Removes the twisted triangle formed by an edge with angle > 90 degree
      UseAt2dProximity = 4    // Removes only the outer triangles whose 2d edge is longer than the max side
   }

   /// <summary>
   ///Fence Overlap Option
   /// </summary>
   public enum DTMFenceOption
   {
      Internal = 1,           // Processed data within fence
      Overlap = 2,            // Processed data intersecting with fence
      External = 3,            // Processmed data of outside  fence       
   }

   /// <summary>
   /// Fence Types
   /// </summary>
   public enum DTMFenceType
   {
      Block = 1,              // Block Fence
      Shape = 2,              // Shaped Fence
   }

   /// <summary>
   /// Specifies Option Flags used while purging a Dtm.
   /// </summary>
   [Flags]
   public enum DTMPurgeFlags : uint
   {
      /// <summary>
      /// Flags are combined bitwise. Passing both members together gives 0x00000003.
      /// </summary>
      RemoveDeletedFeatures = 0x00000001,         //Remove data portion of DTM feature marked as DELETED
      RemoveFeatureWithErrors = 0x00000002,         //Remove DTM feature with Errors
   }   

   ///<summary>
   /// Type of DTM Features
   ///</summary>
   public enum DTMFeatureType
   {
      /// <summary>
      /// The values are not sequential and leave gaps, for example between 1 and 10 and between 32
      /// and 220. Each member keeps its explicit number, so new members must not reuse an existing
      /// value.
      /// </summary>
      Point = 0,                             //!< Point         - (3DPoint) X, Y, elevation. Unassociated with any other features in the Dtm.
      PointFeature = 1,
      /// <summary>
      /// Contour is 14 here, while DTMDynamicFeatureType.Contour is 110. The two enums number the
      /// same concept differently and must not be cast into each other.
      /// </summary>
      Contour = 14,                           //!< Contour       - (3DLine)  Used to internally represent a line of constant elevation
      Breakline = 10,                       //!< Breakline     - (3DLine)  Used to internally surface break lines on the surface boundaries;
      SoftBreakline = 11,                   //!< SoftBreakline - SoftBreak line used to internally represent a line with 2D triangulation 
      GraphicBreak = 13,                   //!< GraphicBreak  - (3DLine)  Used to internally represent a graphical tie-line; The tie-line is normally used on the surface boundaries;
                                                                 //!                                           It is considered a break line when tiling and an external surface border when triangulating.  
                                                                 //!                                           It's primary purpose is to bridge the gap when a feature is removed  and used to break the triangle if required

      Void = 20,                             //!< Void          - (3DLine)  Used to internally represent the boundaries of a void region. Defines region that will not be tiled/triangulated.
      Island = 21,                           //!< Island        - (3DLine)  Used to internally represent an un-tiled/un-triangulated region on the interior of a Hull feature. 
                                                                 //!                                           Primarily used to model ponds with an internal island
      Hole = 22,                             //!< Hole          - (3DLine)  Used to internally represent the boundary of a void region on the interior of a Hull, Void or Island feature. 
                                                                 //!                                           Primarily used to model an hole inside an internal island of a pond.
      Hull = 23,                             //!< Hull          - (3DLine)  Used to internally represent the outer boundary of a tiled and triangulated region. Normally created by Tin Hull
                                                                 //!                                           Defines the outer boundary of a region that will be tiled or triangulated.
      HullLine = 24,
      DrapeHull = 28,                       //!< DrapeHull     - (3DLine)  Outer Hull where elevations are after draping
                                                                 //!<                                          (Created by Drainage Composition through 'Drape Hull' Option on the dialog box )
      BreakVoid = 25,                        //!<BreakVoid      - (3DLine) Not Used internally
      DrapeVoid = 26,                        //!<DrapeVoid      - (3DLine) Not Used internally
      VoidLine = 30,                         //!< VoidLine      - (3DLine) Not Used internally
      HoleLine = 32,                         //!< HoleLine      - (3DLine) Not Used internally
      ///<summary>
      ///Slope Toe
      ///</summary>
      Spot = 2,
      InsertPoint = 3,
      RandomSpots = 4,
      GroupSpots = 5,
      FeaturePoints = 6,
      TriangleEdge = 7,
      TriangleFace = 8,
      HardBreakline = 9,
      ConstructionLines = 12,
      Grid = 15,
      ToPolyline = 16,
      FilledContour = 17,
      GraphLines = 18,
      ConditionalMark = 19,
      FootPrint = 27,
      UserDefined = 29,
      Boundary = Hull,
      Break = Breakline,
      SlopeToe = 220,                         //!< Slope Toe contour (3DLine)  Used to internally surface break lines on the surface boundaries;
      Region = 431,
   }



   ///<summary>
   ///Flags used to format data in DTM_createFromStore
   ///</summary>
   // Note. This is an internal program structure.
   // A DTM file may contain multiple features.
   // Each feature is flagged as whether the data contained in them are tiled or triangulated.
   public enum DtmState : uint
   {
      /// <summary>
      /// Mixed has the value 3, which equals Data | Tin numerically. The enum is not marked
      /// [Flags], though.
      /// </summary>
      Data = 1,
      Tin = 2,
      Mixed = 3,  // Program uses this internally. Not to be used
   }


   public enum PointSelection
   {       
      /// <summary>
      /// AllPoints is 3, which equals NoneFeaturePoints | FeaturePoints numerically.
      /// </summary>
      NoneFeaturePoints = 1,
      FeaturePoints = 2,
      AllPoints = 3
   }

   public enum StockPileFeature
   {
      PointStockPile = 0,
      AlignmentStockpile = 1
   }

   public enum VisibilityType
   {
      Visible = 0,
      Invisible = 1,
      Partial = 2
   }

    public enum LasFeatureType
    {
        /// <summary>
        /// The member values 0 to 11 double as array indices in LasFile.CreateLasFeatureArray. That
        /// method scans exactly 12 slots, so adding a member here also means raising
        /// LasFeatureTypeCount.
        /// </summary>
        Created = 0,
        UnClassified = 1,
        Ground = 2,
        LowVegetation = 3,
        MediumVegetation = 4,
        HighVegetation = 5,
        Building = 6,
        LowPoint = 7,
        ModelKeyPoint = 8,
        Water = 9,
        Overlap = 10,
        Others = 11
    };

    public enum DTMDynamicFeatureType
    {
       /// <summary>
       /// These codes share numbers with unrelated members of DTMFeatureType. For example,
       /// TriangleInfo is 4 here while 4 is RandomSpots there, and Theme is 210. Always compare them
       /// within this enum only.
       /// </summary>
       LowPoint = 400,
       HighPoint = 401,
       SumpLine = 402,
       RidgeLine = 403,
       DescentTrace = 404,
       AscentTrace = 405,
       Catchment = 406,
       Pond = 408,
       PondIsland = 409,
       VisiblePoint = 415,
       InvisiblePoint = 416,
       VisibleLine = 420,
       InvisibleLine = 421,
       GradeSlope = 440,
       Theme = 210,
       Contour = 110,
       TriangleInfo = 4,
       TriangleVertex=15,
       TriangleEdge=102,
       Triangle=101,
       /// <summary>
       /// First FeaturePoint is the intersect point.
       /// </summary>
       CrossingFeature = 0,
       /// <summary>
       /// Point0 and 1 are crosssection start and end points in coords along section. Other points are other features.
       /// </summary>
       Section = 1,
       /// <summary>
       /// Point0 is high end slope point and Point 1 in low end slope point.
       /// </summary>
       SlopeBrowse = 3,
       /// <summary>
       /// Line from pond start point to spill point along surface flow path.
       /// </summary>
       PondSurfaceFlow = 4,
       /// <summary>
       /// Shortest line from pond start point to spill point.
       /// </summary>
       PondShortestFlow = 5,
       /// <summary>
       /// Fill area boundary at spill elevation.
       /// </summary>
       PondSpillBoundary = 6,
       /// <summary>
       /// Area of pond at spill elevation Point0 = pnln Point1 = pnX Point2 = pnY.
       /// </summary>
       PondArea = 7,
       /// <summary>
       /// Optional user ID of the feature. Or use elevation = Z. Both are signed.
       /// </summary>
       UserDefinedDynamic = 8,
       /// <summary>
       /// Point0 is begin Point1 is end else points are other features encountered.
       /// </summary>
       NonUniformSection = 9,
       /// <summary>
       /// Line on terrain between start and end Points often a NonUniformSectionalignment.
       /// </summary>
       ProjectedVertical = 10,
       /// <summary>
       /// Line on terrain between start and end Points often a NonUniformSectionalignment.
       /// </summary>
       HorizontalSchematic = 11,
       /// <summary>
       /// Line on terrain between start and end Points often a NonUniformSectionalignment.
       /// </summary>
       Schematic = 12,
       /// <summary>
       /// Line on terrain between start and end Points often a NonUniformSectionalignment.
       /// </summary>
       PolygonCut = 13,
       /// <summary>
       /// Line on terrain between start and end Points often a NonUniformSectionalignment.
       /// </summary>
       PolygonFill = 14,
       /// <summary>
       /// line on terrain between start and end Points as seen by perspective point.
       /// </summary>
       PerspectiveOccludedVisible = 15,
       /// <summary>
       /// line on terrain between start and end Points as not seen by perspective point.
       /// </summary>
       PerspectiveOccludedHidden = 16,
       /// <summary>
       /// line on perspective border.
       /// </summary>
       PerspectiveUnocludedHidden = 17,
       BreakLine = 0x1000,
       ThreeSideStandard = 0x2000,
       Island = 0x4000,
       VoidIsland = 0x8000
    }

    /// <summary>
    /// Triangulation result
    /// </summary>
    public struct TriangulationReport
    {
       /// <summary>
       /// The default value of this struct has Success set to false.
       /// </summary>
       public bool Success;
    }

    /// <summary>
    /// Triangle Vertex Visibility and invisibility boolean check call back function 
    /// </summary>
    /// <param name="tPoint">Triangle Vertex(3D)</param>
    /// <param name="oArg">Optional user argument</param>
    /// <returns>Boolean retrun value where true specifies Visibility while false recquests invisibility</returns>
    /// <example>
    /// A null object will be passed as oArg. You can safely ignore it.
    /// </example>
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool DTMTransformCallbackDelegate(DPoint3d[] tPoint, object oArg);

/// <summary>
/// Point data callback delegate
/// </summary>
/// <param name="tPoint">Point data</param>
/// <param name="oArg">Optional user argument</param>
/// <returns>Boolean value where true specifies continuation with dependent processing while false causes termination</returns>
/// <example>
/// A null object will be passed as oArg. You can safely ignore it.
/// </example>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool PointsBrowsingDelegate(DPoint3d[] tPoint, object oArg);

/// <summary>
/// Line Feature data callback delegate
/// </summary>
/// <param name="featureInfo">Feature properites information</param>
/// <param name="tPoint">3D Line</param>
/// <param name="oArg">Optional user argument</param>
/// <returns>Boolean value where true specifies continuation with dependent processing while false causes termination</returns>
/// <example>
/// A null object will be passed as oArg. You can safely ignore it.
/// </example>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool LinearFeaturesBrowsingDelegate(DTMFeatureInfo featureInfo, DPoint3d[] tPoint, object oArg);

/// <summary>
/// Point feature data callback delegate
/// </summary>
/// <param name="dtmFeatureInfo">Feature properites information</param>
/// <param name="tPoint">3D Points</param>
/// <param name="oArg">Optional user argument</param>
/// <returns>Boolean value where true specifies continuation with dependent processing while false causes termination</returns>
/// <example>
/// A null object will be passed as oArg. You can safely ignore it.
/// </example>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool PointFeaturesBrowsingDelegate(DTMFeatureInfo dtmFeatureInfo, DPoint3d[] tPoint, object oArg);

/// <summary>
/// Index triangular mesh data callback delegate
/// </summary>
/// <param name="meshPoints">Triangle Polyface Points</param>
/// <param name="meshTriangles">Polyface Point Indices</param>
/// <param name="userP">Optional user argument</param>
/// <returns>Boolean value where true specifies continuation with dependent processing while false causes termination</returns>
/// <example>
/// A null object will be passed as userP. You can safely ignore it.
/// </example>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool TriangleMeshBrowsingDelegate(DPoint3d[] meshPoints, int[] meshTriangles, object userP);

/// <summary>
/// Duplicate points data callback delegate
/// </summary>
/// <param name="X">Plan Position</param>
/// <param name="Y">Plan Position</param>
/// <param name="dupErrors">type of duplicate error</param>
/// <param name="userP">Optional user argument</param>
/// <returns>Boolean value where true specifies continuation with dependent processing while false causes termination</returns>
/// <example>
/// A null object will be passed as userP. You can safely ignore it.
/// </example>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool DuplicatePointsBrowsingDelegate(Double X, Double Y, DTMDuplicatePointError[] dupErrors, object userP); 

/// <summary>
/// Dynamic features data callback delegate
/// </summary>
/// <param name="featureType">Type of dynamic features</param>
/// <param name="tPoint">3D Line or 3D point representing the dynamic feature</param>
/// <param name="oArg">Optional user argument</param>
/// <returns>Boolean value where true specifies continuation with dependent processing while false causes termination</returns>
/// <example>
/// A null object will be passed as oArg. You can safely ignore it.
/// </example>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool DynamicFeaturesBrowsingDelegate(DTMDynamicFeatureType featureType, DPoint3d[] tPoint, object oArg);

/// <summary>
/// Single point data callback delegate
/// </summary>
/// <param name="featureType">Type of feature</param>
/// <param name="point">Point</param>
/// <param name="oArg">Optional user argument</param>
/// <returns>Boolean value where true specifies continuation with dependent processing while false causes termination</returns>
/// <example>
/// A null object will be passed as oArg. You can safely ignore it.
/// </example>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool SinglePointFeaturesBrowsingDelegate(DTMDynamicFeatureType featureType, DPoint3d point, object oArg);


/// <summary>
/// callback delegate for slope indicators
/// </summary>
/// <param name="major">True for major indicator false for minor</param>
/// <param name="startPoint">Starts Point of indicator</param>
/// <param name="endPoint">End point of indicator </param>
/// <param name="oArg">Optional user argument</param>
/// <returns>Boolean value where true specifies continuation with dependent processing while false causes termination</returns>
/// <example>
/// A null object will be passed as oArg. You can safely ignore it.
/// </example>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool SlopeIndicatorsBrowsingDelegate([MarshalAs(UnmanagedType.U1)] bool major, DPoint3d startPoint, DPoint3d endPoint, object oArg);

/// <summary>
/// Contours data callback delegate
/// </summary>
/// <param name="tPoint">contour polyline vertices</param>
/// <param name="contourDirection">Direction of contour normal vector. Invalid if Contour smooth option is Vertex based</param>
/// <param name="oArg">Optional user argument</param>
/// <returns>Boolean value where true specifies continuation with dependent processing while false causes termination</returns>
/// <example>
/// A null object will be passed as oArg. You can safely ignore it.
/// </example>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool ContoursBrowsingDelegate(DPoint3d[] tPoint, DPoint3d contourDirection, object oArg);

/// <summary>
/// Crossing Features data callback delegate
/// </summary>
/// <param name="crossError">Error containing details of which linear features are crossing, which triangles and edges are causing the crossing..etc</param>
/// <param name="userP">Optional user argument</param>
/// <returns>Boolean value where true specifies continuation with dependent processing while false causes termination</returns>
/// <example>
/// A null object will be passed as userP. You can safely ignore it.
/// </example>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool CrossingFeaturesBrowsingDelegate(DTMCrossingFeatureError crossError, object userP);

/// <summary>
/// Interface for exporting custom civil surface formats.
/// </summary>
public interface IDTMExportProvider
{
    /// <summary>
    /// Exports the specified civil surface to a custom format.
    /// </summary>
    /// <param name="dtm">Civil surface</param>
    void DTMExport(DTM dtm);
}

/// <summary>
/// Interface for importing custom civil surface formats.
/// </summary>
public interface IDTMImportProvider
{
    /// <summary>
    /// Imports the specified custom format into a civil surface.
    /// </summary>
    /// <param name="dtm">Civil surface</param>
    void DTMImport(DTM dtm);
}    

/// <summary>
/// Filtering option for using either the default 'fine' filter or the 'coarse' filter
/// </summary>
public enum FilterOption
{
    /// <summary>
    /// Fine is documented as the default filter. Its value is 1, so a zero-initialised FilterOption
    /// matches neither member.
    /// </summary>
    Fine = 1,
    Coarse = 2
}

/// <summary>
/// RadialViewShedOption 
/// </summary>
public enum RadialViewShedOption 
{
    UseRadialIncrement = 0,
    UseNumberOfRadials = 1
}

/// <summary>
/// Side Slope Cut or Fill options
/// </summary>
public enum DTMSideSlopeCutFillOption
{
    /// <summary>
    /// CutAndFill is 0, so a side slope point whose cut/fill option was never set behaves as
    /// CutAndFill.
    /// </summary>
    CutAndFill = 0, // Cut and fill is allowed.
    CutOnly = 1,    // Cut only is allowed.
    FillOnly = 2,   // Fill only is allowed.
}

/// <summary>
/// Side Slope Directions
/// </summary>
public enum DTMSideSlopeDirection
{
   Right = 1,
   Left = 2,
   LeftAndRight = 3
}

/// <summary>
/// Side Slope Corner options
/// </summary>
public enum DTMSideSlopeCornerOption
{
   Rounded = 1,
   Square = 2
}

/// <summary>
/// Side Slope Point generation options for Corners
/// </summary>
public enum DTMSideSlopeStrokeCornerOption
{
   /// <summary>
   /// The values run opposite to the declaration order: Stroke is 2 and DoNotStroke is 1.
   /// </summary>
   Stroke = 2,   // Points generated on the corners.
   DoNotStroke = 1 // Points not generated on the corners. 
}

/// <summary>
/// Side Slope Radial Option
/// </summary>
public enum DTMSideSlopeRadialOption
{
   Radial = 1,     // Point going radially in 360 degrees.
   Planar = 2,     // Point going radially in the direction of linear geometry.
   RadialCS = 3    // Radial to the center of Circle
}

/// <summary>
/// Side Slope options
/// </summary>
public enum DTMSideSlopeOption
{
   /// <summary>
   /// Numbering starts at 1. A DTMSideSlopeInputPoint created through AddPoint or InsertPoint keeps
   /// the default 0, which matches no member, until SideSlopeOption is assigned.
   /// </summary>
   ToTin = 1,                        // Go until the surface.
   ToElevation = 2,                  // Go until a specified elevation.
   OutHorizontalDistance = 3,        // Go horizontaly by a specified distance.
   UpDownVerticalDistance = 4,       // Go vertically up or down by a specified distance.
   ToTinOrElevation = 5,             // Go until the surface or till elevation which ever occurs first.
   ToTinOrHorizontalDistance = 6,    // Go until the surface or horizontal distance which ever occurs first. 
   ToTinOrVerticalDistance = 7,      // Go until the surface or vertical distance which ever occurs first.
   ToElevationAndExtendForCopyParallel = 8 //Go till elevation and extend that point horizontally for corridor.

}

/// <summary>
/// Offset definition
/// </summary>
public enum DTMSideSlopeOffsetDefinition
{
   AlongRadialDirection = 1,
   AlongNormalDirection = 2
}
};
