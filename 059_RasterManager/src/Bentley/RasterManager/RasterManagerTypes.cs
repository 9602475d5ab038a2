namespace Bentley.RasterManager
    {
    /// <summary>How protected raster files ask for their login: one password for all, or one per file.</summary>
    public enum SecurityState
        {
        SecureNoPassword        = 0,
        SecureSinglePassword    = 1,
        SecureMultiplePassword  = 2,
        }

    /// <summary>The map-service layer a map attachment shows.</summary>
    public enum VirtualEarthLayer
        {
        Roads   = 0,
        Aerial  = 1,
        Hybrid  = 2,
        }

    /// <summary>Where a saved raster takes its coordinate system from.</summary>
    public enum RasterGCSInputSource
        {
        ExistingRaster  = 0,
        AmbientDgn      = 1,
        NameSpecified   = 2,
        }

    /// <summary>The file saved beside a raster to hold its geo-reference.</summary>
    public enum SisterFileType
        {
        None        = 0,
        Hgr         = 1,
        WorldFile   = 2,
        }

    /// <summary>Where an attachment takes its geo-reference from; the values are the matching GEOCAPABILITY.</summary>
    public enum RasterCoordinateSystemOption
        {
        Attachment      = 1,
        RasterHeader    = 2,
        SisterFile      = 3,
        File            = 4,
        }

    /// <summary>Where a new attachment's Z value comes from; the values are the DefaultOriginProvider ones.</summary>
    public enum DefaultZValueSource
        {
        GlobalOrigin    = 0,
        ActiveAcsOrigin = 1,
        ActiveViewDepth = 2,
        UserDefined     = 3,
        }

    /// <summary>The saved "thread missing tiles" preference bit (first byte 0 or 1), put back by Module1's Restore.</summary>
    public struct AutoRestoreThreadMissingTiles
        {
        public byte m_threadMissingTiles;
        }
    }
