using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Bentley.Exceptions;

namespace Bentley.Civil.DTM
	{
	/// <summary>
	/// DTM feature flags
	/// </summary>
	[Flags]
	public enum DTMFeatureTypeFlag : uint
		{
        /// <summary>
        /// Hole lines
        /// </summary>
        Hole                = (1 << DTMFeatureType.Hole),     
        /// <summary>
        /// Class point list Breakline
        /// </summary>
        Breakline           = (1 << DTMFeatureType.Breakline),
        /// <summary>
        /// Hard breaklines
        /// </summary>
        HardBreakline       = (1 << DTMFeatureType.HardBreakline),
        /// <summary>
        /// Soft breaklines
        /// </summary>
        SoftBreakline       = (1 << DTMFeatureType.SoftBreakline),
        /// <summary>
        /// Construction lines
        /// </summary>
        ConstructionLines   = (1 << DTMFeatureType.ConstructionLines),
        /// <summary>
        /// Void borders
        /// </summary>
        Void                = (1 << DTMFeatureType.Void),
        /// <summary>
        /// Island borders
        /// </summary>
        Island              = (1 << DTMFeatureType.Island),
        /// <summary>
        /// Boundaries
        /// </summary>
        Boundary            = (1 << DTMFeatureType.Boundary),
        /// <summary>
        /// Spot elevations
        /// </summary>
        Spot                = (1 << DTMFeatureType.Spot),     
        /// <summary>
        /// Virtually break
        /// </summary>
        Break               = (1 << DTMFeatureType.Break),
        /// <summary>
        /// Insert points
        /// </summary>
        InsertPoint         = (1 << DTMFeatureType.InsertPoint),
        /// <summary>
        /// Footprint
        /// </summary>
        FootPrint           = (1 << DTMFeatureType.FootPrint),
        /// <summary>
        /// Grid lines
        /// </summary>
        Grid                = (1 << DTMFeatureType.Grid),
        /// <summary>
        /// Contours
        /// </summary>
        Contour             = (1 << DTMFeatureType.Contour),
        /// <summary>
        /// ToPolyline
        /// </summary>
        ToPolyline          = (1 << DTMFeatureType.ToPolyline),
        /// <summary>
        /// Alias sharing the ToPolyline bit rather than a separate flag, so testing AnyLine and
        /// ToPolyline is the same.
        /// </summary>
        AnyLine             = ToPolyline,
        /// <summary>
        /// Random point lists
        /// </summary>
        RandomSpots         = (1 << DTMFeatureType.RandomSpots),  
        /// <summary>
        /// Group of spot elevations
        /// </summary>
        GroupSpots          = (1 << DTMFeatureType.GroupSpots),
        /// <summary>
        /// Graph lines
        /// </summary>
        GraphLines          = (1 << DTMFeatureType.GraphLines),
        /// <summary>
        /// filled contours
        /// </summary>
        FilledContour       = (1 << DTMFeatureType.FilledContour),
        /// <summary>
        /// Conditional marks
        /// </summary>
        ConditionalMark     = (1 << DTMFeatureType.ConditionalMark),
        /// <summary>
        /// Triangle edges
        /// </summary>
        TriangleEdge        = (1 << DTMFeatureType.TriangleEdge),
        /// <summary>
        /// Triangle face
        /// </summary>
        TriangleFace        = (1 << DTMFeatureType.TriangleFace),
        /// <summary>
        /// User defined features
        /// </summary>
        UserDefined         = (1 << DTMFeatureType.UserDefined),
        /// <summary>
        /// Feature points
        /// </summary>
        FeaturePoints       = (1 << DTMFeatureType.FeaturePoints),
        /// <summary>
        /// These composites OR the single flags above.
        /// </summary>
        AnyLinear           = Hole |
                              Breakline |
                              HardBreakline |
                              SoftBreakline |
                              ConstructionLines |
                              Void |
                              Island |
                              Boundary |
                              Break |
                              FootPrint |
                              ToPolyline |
                              ConditionalMark |
                              UserDefined,
        /// <summary>
        /// Same members as AnyLinear with InsertPoint added.
        /// </summary>
        AnyTIN              = AnyLinear | InsertPoint,
        /// <summary>
        /// Same members as AnyLinear with Contour added.
        /// </summary>
        AnyLinearObject     = AnyLinear | Contour,
        /// <summary>
        /// AnyLinearObject with Spot added.
        /// </summary>
        AnyTINObject        = AnyLinearObject | Spot,
        /// <summary>
        /// Widest set: adds grid, random and group spots, graph lines and InsertPoint to
        /// AnyTINObject.
        /// </summary>
        AnyFeatures         = AnyFeaturesObject | InsertPoint,
        /// <summary>
        /// AnyFeatures without InsertPoint.
        /// </summary>
        AnyFeaturesObject   = AnyTINObject |
                              Grid |
                              RandomSpots |
                              GroupSpots |
                              GraphLines,
        /// <summary>
        /// Linear set without Contour, ConditionalMark or UserDefined.
        /// </summary>
        BreakLines          = AnyLinear & ~(ConditionalMark | UserDefined),
        /// <summary>
        /// Point-type features only.
        /// </summary>
        AnyPoints           = Spot |
                              InsertPoint |
                              RandomSpots,
		}


	/// <summary>
	/// Filtering types
	/// </summary>
	public enum DrapeType
		{ 
		/// <summary>
		/// Point is within void
		/// </summary>
		IsInVoid = 0,
		/// <summary>
		/// Point is within an island
		/// </summary>
		IsInIsland =1,
		/// <summary>
		/// Point is within the boundary
		/// </summary>
		IsInBoundary = 2,
		/// <summary>
		/// Point is within the interior of the tin model
		/// </summary>
		IsInInterior = 3,
		/// <summary>
		/// Point is not within the tin model
		/// </summary>
		IsNotInTin = 4
		};
	}
