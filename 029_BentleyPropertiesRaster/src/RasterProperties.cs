/*
 * Declares two integer enums named after raster properties. The first gives each property its own
 * selector number. The second gives each property a number between 970 and 1000, plus five
 * category entries with much larger values. The two enums share most member names but not their
 * values, so going from one to the other has to be done by name. Neither enum defines behaviour of
 * its own.
 */
using Bentley.Geometry;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms.ECPropertyPane;
using Bentley.MicroStation.Interfaces;
using Bentley.Raster.References.Managed;

namespace Bentley.Properties.Raster {
    /// <summary>
    /// Provides a list of raster property selectors.
    /// </summary>
    public enum RasterPropertySelector {
        /// <summary>
        /// Values fall in bands of hundreds (100–113, 200–219, 301–312, 400–406, 500–516, 600–604,
        /// 701–712), and every one is distinct, so each number maps back to exactly one name.
        /// Declaration order does not follow the numbers; for example, Dimension = 703 is declared
        /// last.
        /// </summary>
        SLO = 312,
        Affinity = 501,
        Transparent = 217,
        DpiY = 104,
        DpiX = 103,
        Scalefactor = 712,
        BMLayer = 711,
        Layers = 710,
        Vectors = 709,
        Corners = 708,
        Geocoding = 707,
        Worldfile = 706,
        Transparency = 705,
        Numberpixels = 704,
        Pixelsize = 702,
        Resolution = 701,
        Transparentindex = 604,
        Transparentrgb = 603,
        Index0 = 602,
        Index1 = 601,
        Tint = 600,
        Geotifffactor = 516,
        Worldfilefactor = 515,
        AllColorIntensity = 514,
        Intensitybackground = 513,
        Intensityforeground = 512,
        Intensity = 511,
        PixelsizeY = 509,
        PixelsizeX = 508,
        ScalefactorY = 507,
        ScalefactorX = 506,
        Displaygamma = 505,
        Printgamma = 504,
        Width = 503,
        Height = 502,
        Rotation = 500,
        VVector = 406,
        UVector = 405,
        Lowerright = 404,
        Lowerleft = 403,
        Upperright = 402,
        Upperleft = 401,
        Origin = 400,
        Views = 311,
        GCSDescription = 310,
        GCSName = 309,
        Description = 308,
        Logicalname = 307,
        Filesize = 304,
        Compression = 303,
        Colormode = 302,
        Format = 301,
        Draping = 219,
        Unitdefinitiongeokey = 218,
        Invertprint = 216,
        Ignorerotation = 206,
        Aspectratio = 205,
        GCSInherited = 204,
        Print = 203,
        Readonly = 202,
        Invert = 201,
        Clipping = 200,
        Geotiffunit = 113,
        Projection = 112,
        Coordsys = 111,
        Worldfileunit = 110,
        Geopriority = 109,
        Plane = 108,
        Backgroundindex = 107,
        PixelsY = 106,
        PixelsX = 105,
        Pagenumber = 102,
        Brightness = 101,
        Contrast = 100,
        Dimension = 703,
    }

    /// <summary>
    /// Several members share a value; SLO, Upperleft, Backgroundindex and Invertprint are all 997.
    /// Members with equal values compare equal, and turning such a number back into a name yields
    /// only one of them.
    /// </summary>
    public enum RasterSortProperty {
        /// <summary>
        /// SLO is 312 in RasterPropertySelector but 997 here, so casting a member between the two
        /// enums through its integer gives an unrelated name. Convert by name instead.
        /// </summary>
        SLO = 997,
        Affinity = 980,
        Transparent = 992,
        BMLayer = 1000,
        GCSInherited = 970,
        Geotifffactor = 971,
        Geotiffunit = 972,
        Unitdefinitiongeokey = 973,
        GCSDescription = 974,
        GCSName = 975,
        Geocoding = 976,
        Worldfilefactor = 977,
        Worldfileunit = 978,
        Worldfile = 979,
        Rotation = 981,
        Numberpixels = 982,
        Height = 983,
        Width = 984,
        Resolution = 986,
        Scalefactor = 987,
        Pixelsize = 988,
        VVector = 989,
        UVector = 991,
        Vectors = 992,
        Origin = 993,
        Lowerright = 994,
        Lowerleft = 995,
        Upperright = 996,
        Upperleft = 997,
        Corners = 998,
        Aspectratio = 999,
        Geopriority = 1000,
        AllColorIntensity = 986,
        Intensitybackground = 987,
        Intensityforeground = 988,
        Intensity = 989,
        Transparentrgb = 990,
        Transparentindex = 991,
        Invert = 993,
        Transparency = 994,
        Brightness = 995,
        Contrast = 996,
        Backgroundindex = 997,
        Index0 = 998,
        Index1 = 999,
        Tint = 1000,
        Layers = 990,
        Draping = 991,
        Ignorerotation = 992,
        Clipping = 994,
        Displaygamma = 995,
        Printgamma = 996,
        Invertprint = 997,
        Print = 998,
        Plane = 999,
        Views = 1000,
        Readonly = 992,
        Pagenumber = 993,
        Description = 994,
        Logicalname = 995,
        Filesize = 996,
        Compression = 998,
        Colormode = 999,
        Format = 1000,
        /// <summary>
        /// The five category members take consecutive values from 299997 to 300001. Under numeric
        /// comparison they therefore order after every property member, whose values stop at 1000.
        /// </summary>
        Displaycategory = 299997,
        Colorcategory = 299998,
        Geometrycategory = 299999,
        Imagecategory = 300000,
        BingMapscategory = 300001,
        /// <summary>
        /// Dimension alone holds 985, which sits between Numberpixels at 982 and AllColorIntensity
        /// at 986.
        /// </summary>
        Dimension = 985,
    }
}
