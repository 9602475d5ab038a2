/*
 * Declares two internal enumerations that map each DTM property name to a number: DTMSortProperty
 * gives sort keys and DTMPropertySelector gives selector codes. It also adds three short-backed
 * contour labelling enums to DTMContourElement and a FeatureType field to DTMFeatureElement
 * through partial class declarations. The two enums cover mostly the same properties but do not
 * share values, and some names differ between them.
 */
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using static Bentley.ECObjects.UI.ECPropertyPane;
using Bentley.DesignExplorer;
using Bentley.General;
using Bentley.Geometry;
using Bentley.Ustn.Element;

namespace Bentley.DTM.Element
{
    /// <summary>
    /// Values are written as group base plus offset. C# has no octal literals, so the leading zero
    /// is ignored and 4000+060 is 4060. Many members share a value: 10010 is Views, Thematic,
    /// RegionDescription, WantSpots, NumBreaklines and ContourSmoothingOptions. Members with equal
    /// values are equal once cast to int, and Enum.ToString on such a value does not say which name
    /// it returns.
    /// </summary>
    internal enum DTMSortProperty
    {
        /// <summary>
        /// 495000 puts Name between Level at 490000 and Visible at 500000, in the symbology band
        /// from 410000 to 500000. That band is far above the 4000 to 10200 DTM bands and the 300000
        /// category band.
        /// </summary>
        Name                             = 495000,
        Views                            = 10000+010,
        NumFeatures                      = 10000+012,
        ElementTemplate                  = 10000+050,

        // Standard ECProperty grid propeties
        Color                            = 480000,

        // Feature Spot Cell Properties
        FeatureSpotCellName              =   4000+060,
        WantFeatureSpotCells             =   4000+050,
        FeatureSpotCellScale             =   4000+040,
        WantFeatureSpotText              =   4000+030,
        FeatureSpotTextStyle             =   4000+020,
        FeatureSpotTextPrefix            =   4000+010,
        /// <summary>
        /// Feature spot keys fall by ten in declaration order, from 4060 for FeatureSpotCellName
        /// down to 4000 for FeatureSpotTextSuffix.
        /// </summary>
        FeatureSpotTextSuffix            =   4000+000,

        // Catchment areas properties
        CatchmentAreaMinimumDepth         =   5000+010,
      
        // High Point Properties
        HighPointCellName                =   6000+060,
        /// <summary>
        /// High point keys run from 6060 down to 6010. The low point group below has seven members,
        /// from 7070 down to LowPointMinimumDepth at 7010.
        /// </summary>
        HighPointCellSize                =   6000+050,
        HighPointWantText                =   6000+040,
        HighPointTextStyle               =   6000+030,
        HighPointTextPrefix              =   6000+020,
        HighPointTextSuffix              =   6000+010,

        // Low Point Properties
        LowPointCellName                 =   7000+070,
        LowPointCellSize                 =   7000+060,
        LowPointWantText                 =   7000+050,
        LowPointTextStyle                =   7000+040,
        LowPointTextPrefix               =   7000+030,
        LowPointTextSuffix               =   7000+020,
        LowPointMinimumDepth             =   7000+010,

        // Flow Arrows Properties
        FlowArrowCellSize                =   8000+001,
        /// <summary>
        /// These two are one apart (8001 and 8000), not ten as in the other groups.
        /// </summary>
        FlowArrowCellName                =   8000+000,

        // Spot Properties
        Clip                             =  10000+006,
        Anchored                         =  10000+007,
        Locate                           =  10000+008,
        UnshadedViewPointDensity         =  10000+011,
        ShadedViewPointDensity           =  10000+012,

        // Spot Point Cell Properties
        PointCellCriteria                =  10000+200,
        /// <summary>
        /// Point cell, spot cell and spot text keys form one run falling by ten, from 10200 for
        /// PointCellCriteria to 10110 for SpotTextSuffix.
        /// </summary>
        PointCellType                    =  10000+190,
        PointCellValue                   =  10000+180,

        // Spot Cell Properties
        SpotCellName                     =  10000+170,
        WantSpotCells                    =  10000+160,
        SpotCellScale                    =  10000+150,

        // Spot Text Properties
        WantSpotText                     =  10000+140,
        SpotTextStyle                    =  10000+130,
        SpotTextPrefix                   =  10000+120,
        SpotTextSuffix                   =  10000+110,
        
        // Region Properties
        Thematic                         =  10000+010,
        
        Material                         =  10000+000,
        RegionDescription                =  10000+010,
        RegionTag                        =  10000+020,

        // Edge Method (Triangulation) Properties
        EdgeMethod                       =  10000+130,
        /// <summary>
        /// EdgeMethod at 10130 and EdgeMethodLength at 10120 equal SpotTextStyle and
        /// SpotTextPrefix, and ContourMaxSlopeOption at 10110 equals SpotTextSuffix.
        /// </summary>
        EdgeMethodLength                 =  10000+120,

        // Contours Properties
        ContourMaxSlopeOption            =  10000+110,
        ContourMaxSlopeValue             =  10000+100,

        // Contours Text Properties
        ContourDrawText                  =  10000+090,
        ContourTextStyle                 =  10000+080,
        ContourTextLevel                 =  10000+070,
        ContourTextPosition              =  10000+060,
        ContourTextFrequency             =  10000+050,
        ContourTextInterval              =  10000+040,
        /// <summary>
        /// ContourLabelPrecision is 10030, the same as RangeLow; RangeHigh is one above it at
        /// 10031.
        /// </summary>
        ContourLabelPrecision            =  10000+030,

        // Contours Smoothing Properties
        ContourSmoothingFactor           =  10000+020,
        ContourSmoothingOptions          =  10000+010,

        // General Contours Properties
        ContourIntervalMajor             =  10000+005,
        /// <summary>
        /// ContourIntervalMinor at 10000 ties with Material, NumTriangles and WantRegions.
        /// </summary>
        ContourIntervalMinor             =  10000+000,

        // General Properties
        RangeHigh                        =  10000+031,
        RangeLow                         =  10000+030,
        /// <summary>
        /// Counts fall from NumPoints at 10020 through 10016 to 10013 and down to NumTriangles at
        /// 10000. NumFeatures at 10012 and NumContours at 10011 sit inside this run.
        /// </summary>
        NumPoints                        =  10000+020,
        NumPointFeatures                 =  10000+016,
        NumIslands                       =  10000+015,
        NumHoles                         =  10000+014,
        NumVoids                         =  10000+013,
        NumContours                      =  10000+011,
        NumBreaklines                    =  10000+010,
        NumTriangles                     =  10000+000,

        // Additional Properties
        WantPonds                        =   9800+040,
        WantRasterDraping                =   9800+050,
        WantFeatureSpots                 =   9800+060,        
        WantVoidFeatures                 =   9800+070,
        WantHoleFeatures                 =   9800+080,
        WantIslandFeatures               =   9800+090,
        WantContourFeatures              =   9800+100,
        WantBoundaryFeatures             =   9800+110,
        WantBreaklineFeatures            =   9800+120,
        /// <summary>
        /// Unlike most groups, keys here rise in declaration order, from WantPonds at 9840 to
        /// WantCatchmentAreas at 9930. The root toggles that follow continue upward from 9960 to
        /// 9980.
        /// </summary>
        WantCatchmentAreas               =   9800+130,

        // Root Properties
        WantHighPoints                   =   9800+160,
        WantLowPoints                    =   9800+170,
        WantFlowArrows                   =   9800+180,

        WantRegions                      =  10000+000,
        WantSpots                        =  10000+010,
        /// <summary>
        /// WantTriangles is 10030 and WantContours is 10040, so their keys are in the opposite
        /// order to their declaration.
        /// </summary>
        WantTriangles                    =  10000+030,
        WantContours                     =  10000+040,

        OverrideSymbology                =  10000+050,
            
        /// <summary>
        /// Display category keys run from 300001 for DisplayCategoryContours to 300011 for
        /// DisplayCategoryContourLabel.
        /// </summary>
        DisplayCategoryContourLabel      = 300000+011,
        DisplayCategoryDepressionContour = 300000+010,
        DisplayCategoryFlowArrows        = 300000+009,
        DisplayCategoryTriangles         = 300000+008,
        InformationCategory              = 300000+007,
        MrDTMCategory                    = 300000+006,
        DisplayCategoryEdgeMethod        = 300000+005,
        DisplayCategoryTerrainModelFeatures = 300000+004,
        DisplayCategorySourceFeatures    = 300000+003,
        DisplayReferenceFile             = 300000+002,
        DisplayCategoryContours          = 300000+001,

        // Regular ECProperties           
        Visible                          = 500000,
        /// <summary>
        /// In the symbology band, keys rise from Transparency at 410000 through Weight, Style,
        /// Color and Level to Visible at 500000.
        /// </summary>
        Transparency                     = 410000,
        Weight                           = 460000,
        Style                            = 470000,
        Level                            = 490000       
    };


    /// <summary>
    /// Unlike DTMSortProperty, every member here has its own value; no two of them are equal.
    /// Values are grouped by hundreds, for example 700s for low points, 800s for high points and
    /// 100s for contours.
    /// </summary>
    internal enum DTMPropertySelector
    {
        Name                        =    15,
        Views                       =   504,
        ElementTemplate             =    41,
        NumFeatures                 =    19,
        Color                       =  1002,

        CatchmentAreaMinimumDepth   =   910,

        HighPointTextSuffix         =   805,
        HighPointTextPrefix         =   804,
        HighPointTextStyle          =   803,
        HighPointWantText           =   802,
        HighPointCellSize           =   801,
        HighPointCellName           =   800,
        LowPointTextSuffix          =   706,
        LowPointTextPrefix          =   705,
        LowPointTextStyle           =   704,
        LowPointWantText            =   703,
        LowPointMinimumDepth        =   702,
        LowPointCellSize            =   701,
        LowPointCellName            =   700,
        FlowArrowCellSize           =   601,
        FlowArrowCellName           =   600,
        ShadedViewPointDensity      =   507,
        UnshadedViewPointDensity    =   506,
        Clip                        =   505,
        Anchored                    =   503,
        Locate                      =   502,

        PointCellCriteria           =   318,
        PointCellType               =   317,
        PointCellValue              =   316,
        FeatureSpotCellScale        =   315,
        FeatureSpotCellName         =   314,
        FeatureSpotTextStyle        =   313,
        FeatureSpotTextSuffix       =   312,
        FeatureSpotTextPrefix       =   311,
        WantFeatureSpotText         =   310,
        WantFeatureSpotCells        =   309,

        SpotCellScale               =   307,
        SpotCellName                =   306,
        SpotTextStyle               =   305,
        SpotTextSuffix              =   304,
        SpotTextPrefix              =   303,
        WantSpotText                =   302,
        WantSpotCells               =   301,

        Thematic                    =   204,
        Material                    =   203,
        RegionDescription           =   202,
        RegionTag                   =   201,

        EdgeMethodLength            =   152,
        EdgeMethod                  =   151,

        ContourTextLevel            =   113,
        ContourMaxSlopeOption       =   112,
        ContourMaxSlopeValue        =   111,
        ContourTextStyle            =   110,
        ContourTextInterval         =   109,
        ContourDrawText             =   108,
        ContourTextFrequency        =   107,
        ContourTextPosition         =   106,
        ContourLabelPrecision       =   105,
        ContourSmoothingFactor      =   104,
        ContourSmoothingOptions     =   103,
        /// <summary>
        /// Here the names are MinorContourInterval and MajorContourInterval, while DTMSortProperty
        /// uses ContourIntervalMinor and ContourIntervalMajor, so matching the two enums by name
        /// misses this pair.
        /// </summary>
        MinorContourInterval        =   102,
        MajorContourInterval        =   101,

        WantPonds                   =    59,
        WantRasterDraping           =    58,
        WantFeatureSpots            =    57,        
        WantVoidFeatures            =    56,
        WantHoleFeatures            =    55,
        WantIslandFeatures          =    54,
        WantContourFeatures         =    53,
        WantBoundaryFeatures        =    52,
        WantBreaklineFeatures       =    51,
        WantCatchmentAreas          =    50,

        OverrideSymbology           =    40,

        RangeHigh                   =    26,
        RangeLow                    =    25,
        NumPoints                   =    24,
        NumPointFeatures            =    23,
        NumIslands                  =    22,
        NumHoles                    =    21,
        NumVoids                    =    20,
        NumContours                 =    18,
        NumBreaklines               =    17,
        NumTriangles                =    16,

        WantHighPoints              =    12,
        WantLowPoints               =    11,
        WantFlowArrows              =    10,
        WantRegions                 =     5,
        WantSpots                   =     3,
        WantContours                =     2,
        WantTriangles               =     1,

        /// <summary>
        /// Raster draping header selectors (1101 to 1104) and depression symbology (1007 to 1009)
        /// have no counterpart in DTMSortProperty.
        /// </summary>
        RasterDrapingHeaderDrapeCells       =  1104,
        RasterDrapingHeaderBandCombination  =  1103,
        RasterDrapingHeaderEnhancement      =  1102,
        RasterDrapingHeaderLocateVertices   =  1101,

        DepressionStyle             =  1009,
        DepressionWeight            =  1008,
        DepressionColor             =  1007,

        Visible                     =  1006,
        Transparency                =  1005,
        Style                       =  1004,
        Weight                      =  1003,
        /// <summary>
        /// Symbology selectors take 1001 to 1006, with Color from above at 1002, directly below the
        /// depression values.
        /// </summary>
        Level                       =  1001,
    };

    public partial class DTMContourElement : DTMSubElement
    {
        // Matches enum used in API, don't change order!
        public enum ContourDrawTextOption : short
        {
            /// <summary>
            /// The short underlying type keeps each value the size of a 16-bit integer; None is 0
            /// and Always is 1.
            /// </summary>
            Always = 1,
            None = 0
        }
        // Matches enum used in API, don't change order!
        public enum ContourTextFrequency : short
        {
            Middle = 2,
            Linear = 0,
            /// <summary>
            /// With no initializer, Start takes the previous member plus one, which is 1 after
            /// Linear = 0. This gives Linear 0, Start 1, Middle 2, End 3; moving this line would
            /// change Start's value.
            /// </summary>
            Start,
            End = 3
        }
        // Matches enum used in API, don't change order!        
        public enum ContourTextPosition : short
        {
            /// <summary>
            /// Embeded is 0, Above 1 and Below 2.
            /// </summary>
            Below = 2,
            Above = 1,
            Embeded = 0
        }
    };

    public partial class DTMFeatureElement : DTMSubElement
    {
        /// <summary>
        /// Not initialized here, so it holds the default zero value of FeatureTypes until assigned.
        /// </summary>
        internal DTMElementFeaturesHandler.FeatureTypes FeatureType;
    };
}
