namespace Bentley.DTM.Element
{
    /// <summary>
    /// The source features a terrain element displays as its own components.
    /// </summary>
    internal static class DTMElementFeaturesHandler
    {
        /// <summary>
        /// The feature kinds; the short names are the spellings of another version (Boundary is the drape boundary,
        /// DrapeVoid the void).
        /// </summary>
        internal enum FeatureTypes
        {
            FEATURETYPE_Breakline     = 0,
            FEATURETYPE_Hole          = 1,
            FEATURETYPE_Island        = 2,
            FEATURETYPE_Void          = 3,
            FEATURETYPE_DrapeBoundary = 4,
            FEATURETYPE_Contour       = 5,

            Breakline = FEATURETYPE_Breakline,
            Hole      = FEATURETYPE_Hole,
            Island    = FEATURETYPE_Island,
            DrapeVoid = FEATURETYPE_Void,
            Boundary  = FEATURETYPE_DrapeBoundary,
            Contour   = FEATURETYPE_Contour,
        }
    }
}
