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
        Hole                = (1 <<((int)DTMFeatureType.Hole)),     
        /// <summary>
        /// Class point list Breakline
        /// </summary>
        Breakline           = (1 <<((int)DTMFeatureType.Breakline)),
        /// <summary>
        /// Hard breaklines
        /// </summary>
        HardBreakline       = (1 <<((int)DTMFeatureType.HardBreakline)),
        /// <summary>
        /// Soft breaklines
        /// </summary>
        SoftBreakline       = (1 <<((int)DTMFeatureType.SoftBreakline)),
        /// <summary>
        /// Construction lines
        /// </summary>
        ConstructionLines   = (1 << ((int)DTMFeatureType.ConstructionLines)),
        /// <summary>
        /// Void borders
        /// </summary>
        Void                = (1 <<((int)DTMFeatureType.Void)),
        /// <summary>
        /// Island borders
        /// </summary>
        Island              = (1 << ((int)DTMFeatureType.Island)),
        /// <summary>
        /// Boundaries
        /// </summary>
        Boundary            = (1 <<((int)DTMFeatureType.Boundary)),
        /// <summary>
        /// Spot elevations
        /// </summary>
        Spot                = (1 <<((int)DTMFeatureType.Spot)),     
        /// <summary>
        /// Virtually break
        /// </summary>
        Break               = (1 <<((int)DTMFeatureType.Break)),
        /// <summary>
        /// Insert points
        /// </summary>
        InsertPoint         = (1 <<((int)DTMFeatureType.InsertPoint)),
        /// <summary>
        /// Footprint
        /// </summary>
        FootPrint           = (1 <<((int)DTMFeatureType.FootPrint)),
        /// <summary>
        /// Grid lines
        /// </summary>
        Grid                = (1 <<((int)DTMFeatureType.Grid)),
        /// <summary>
        /// Contours
        /// </summary>
        Contour             = (1 <<((int)DTMFeatureType.Contour)),
        /// <summary>
        /// ToPolyline
        /// </summary>
        ToPolyline          = (1 <<((int)DTMFeatureType.ToPolyline)),
        /// <summary>
        /// Alias sharing the ToPolyline bit rather than a separate flag, so testing AnyLine and
        /// ToPolyline is the same.
        /// </summary>
        AnyLine             = ToPolyline,
        /// <summary>
        /// Random point lists
        /// </summary>
        RandomSpots         = (1 <<((int)DTMFeatureType.RandomSpots)),  
        /// <summary>
        /// Group of spot elevations
        /// </summary>
        GroupSpots          = (1 <<((int)DTMFeatureType.GroupSpots)),
        /// <summary>
        /// Graph lines
        /// </summary>
        GraphLines          = (1 <<((int)DTMFeatureType.GraphLines)),
        /// <summary>
        /// filled contours
        /// </summary>
        FilledContour       = (1 <<((int)DTMFeatureType.FilledContour)),
        /// <summary>
        /// Conditional marks
        /// </summary>
        ConditionalMark     = (1 <<((int)DTMFeatureType.ConditionalMark)),
        /// <summary>
        /// Triangle edges
        /// </summary>
        TriangleEdge        = (1 <<((int)DTMFeatureType.TriangleEdge)),
        /// <summary>
        /// Triangle face
        /// </summary>
        TriangleFace        = (1 <<((int)DTMFeatureType.TriangleFace)),
        /// <summary>
        /// User defined features
        /// </summary>
        UserDefined         = (1 <<((int)DTMFeatureType.UserDefined)),
        /// <summary>
        /// Feature points
        /// </summary>
        FeaturePoints       = (1 <<((int)DTMFeatureType.FeaturePoints)),
        /// <summary>
        /// These composites OR the raw feature type values, not the shifted bits used by the single
        /// flags above, so they need not contain those flags; compare with care when mixing the two
        /// kinds.
        /// </summary>
        AnyLinear           = (int)DTMFeatureType.Hole |
                              (int)DTMFeatureType.Breakline |
                              (int)DTMFeatureType.HardBreakline |
                              (int)DTMFeatureType.SoftBreakline |
                              (int)DTMFeatureType.ConstructionLines |
                              (int)DTMFeatureType.Void |
                              (int)DTMFeatureType.Island |
                              (int)DTMFeatureType.Boundary |
                              (int)DTMFeatureType.Break |
                              (int)DTMFeatureType.FootPrint |
                              (int)DTMFeatureType.ToPolyline |
                              (int)DTMFeatureType.ConditionalMark |
                              (int)DTMFeatureType.UserDefined,
        /// <summary>
        /// Same members as AnyLinear with InsertPoint added.
        /// </summary>
        AnyTIN              = (int)DTMFeatureType.Hole |
                              (int)DTMFeatureType.Breakline |
                              (int)DTMFeatureType.HardBreakline |
                              (int)DTMFeatureType.SoftBreakline |
                              (int)DTMFeatureType.ConstructionLines |
                              (int)DTMFeatureType.Void |
                              (int)DTMFeatureType.Island |
                              (int)DTMFeatureType.Boundary |
                              (int)DTMFeatureType.Break |
                              (int)DTMFeatureType.FootPrint |
                              (int)DTMFeatureType.ToPolyline |
                              (int)DTMFeatureType.ConditionalMark |
                              (int)DTMFeatureType.UserDefined |
                              (int)DTMFeatureType.InsertPoint,
        /// <summary>
        /// Same members as AnyLinear with Contour added.
        /// </summary>
        AnyLinearObject     = (int)DTMFeatureType.Hole |
                              (int)DTMFeatureType.Breakline |
                              (int)DTMFeatureType.HardBreakline |
                              (int)DTMFeatureType.SoftBreakline |
                              (int)DTMFeatureType.ConstructionLines |
                              (int)DTMFeatureType.Void |
                              (int)DTMFeatureType.Island |
                              (int)DTMFeatureType.Boundary |
                              (int)DTMFeatureType.Break |
                              (int)DTMFeatureType.FootPrint |
                              (int)DTMFeatureType.Contour |
                              (int)DTMFeatureType.ToPolyline |
                              (int)DTMFeatureType.ConditionalMark |
                              (int)DTMFeatureType.UserDefined,
        /// <summary>
        /// AnyLinearObject with Spot added.
        /// </summary>
        AnyTINObject        = (int)DTMFeatureType.Hole |
                              (int)DTMFeatureType.Breakline |
                              (int)DTMFeatureType.HardBreakline |
                              (int)DTMFeatureType.SoftBreakline |
                              (int)DTMFeatureType.ConstructionLines |
                              (int)DTMFeatureType.Void |
                              (int)DTMFeatureType.Island |
                              (int)DTMFeatureType.Boundary |
                              (int)DTMFeatureType.Break |
                              (int)DTMFeatureType.FootPrint |
                              (int)DTMFeatureType.Contour |
                              (int)DTMFeatureType.ToPolyline |
                              (int)DTMFeatureType.ConditionalMark |
                              (int)DTMFeatureType.UserDefined |
                              (int)DTMFeatureType.Spot,
        /// <summary>
        /// Widest set: adds grid, random and group spots, graph lines and InsertPoint to
        /// AnyTINObject.
        /// </summary>
        AnyFeatures         = (int)DTMFeatureType.Hole |
                              (int)DTMFeatureType.Breakline |    
                              (int)DTMFeatureType.HardBreakline |
                              (int)DTMFeatureType.SoftBreakline |
                              (int)DTMFeatureType.ConstructionLines |
                              (int)DTMFeatureType.Void |
                              (int)DTMFeatureType.Island |
                              (int)DTMFeatureType.Boundary |
                              (int)DTMFeatureType.Break |
                              (int)DTMFeatureType.FootPrint |
                              (int)DTMFeatureType.Contour |
                              (int)DTMFeatureType.ToPolyline |
                              (int)DTMFeatureType.ConditionalMark |
                              (int)DTMFeatureType.UserDefined |
                              (int)DTMFeatureType.Spot |
                              (int)DTMFeatureType.Grid |
                              (int)DTMFeatureType.RandomSpots |
                              (int)DTMFeatureType.GroupSpots |
                              (int)DTMFeatureType.GraphLines |
                              (int)DTMFeatureType.InsertPoint,
        /// <summary>
        /// AnyFeatures without InsertPoint.
        /// </summary>
        AnyFeaturesObject   = (int)DTMFeatureType.Hole |
                              (int)DTMFeatureType.Breakline |   
                              (int)DTMFeatureType.HardBreakline |
                              (int)DTMFeatureType.SoftBreakline |
                              (int)DTMFeatureType.ConstructionLines |
                              (int)DTMFeatureType.Void |
                              (int)DTMFeatureType.Island |
                              (int)DTMFeatureType.Boundary |
                              (int)DTMFeatureType.Break |
                              (int)DTMFeatureType.FootPrint |
                              (int)DTMFeatureType.Contour |
                              (int)DTMFeatureType.ToPolyline |
                              (int)DTMFeatureType.ConditionalMark |
                              (int)DTMFeatureType.UserDefined |
                              (int)DTMFeatureType.Spot |
                              (int)DTMFeatureType.Grid |
                              (int)DTMFeatureType.RandomSpots |
                              (int)DTMFeatureType.GroupSpots |
                              (int)DTMFeatureType.GraphLines,
        /// <summary>
        /// Linear set without Contour, ConditionalMark or UserDefined.
        /// </summary>
        BreakLines          = (int)DTMFeatureType.Hole |
                              (int)DTMFeatureType.Breakline |   
                              (int)DTMFeatureType.HardBreakline |
                              (int)DTMFeatureType.SoftBreakline |
                              (int)DTMFeatureType.ConstructionLines |
                              (int)DTMFeatureType.Void |
                              (int)DTMFeatureType.Island |
                              (int)DTMFeatureType.FootPrint |
                              (int)DTMFeatureType.Boundary |
                              (int)DTMFeatureType.Break |
                              (int)DTMFeatureType.ToPolyline,
        /// <summary>
        /// Point-type features only.
        /// </summary>
        AnyPoints           = (int)DTMFeatureType.Spot |
                              (int)DTMFeatureType.InsertPoint |
                              (int)DTMFeatureType.RandomSpots,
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
