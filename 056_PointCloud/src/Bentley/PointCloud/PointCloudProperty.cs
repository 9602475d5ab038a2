namespace Bentley.PointCloud
{
    /// <summary>
    /// The point cloud properties: each is the property's data (which value the delegates read) and its sort priority.
    /// </summary>
    public enum PointCloudProperty
    {
        CanLocate = 100,
        Views = 101,
        Density = 102,
        Anchored = 601,
        Origin = 610,
        ScaleFactor = 611,
        Length = 620,
        Width = 621,
        Height = 622,
        RGBChannel = 630,
        IntensityChannel = 631,
        NormalChannel = 632,
        ClassificationChannel = 633,
        Name = 700,
        NumClouds = 701,
        NumPoints = 702,
        Channels = 703,
        LowerExtent = 704,
        UpperExtent = 705,
        Instrument = 710,
        Scanner = 711,
        ScannerManufacturer = 712,
        ScannerModel = 713,
        ScannerSerial = 714,
        CameraModel = 715,
        CameraSerial = 716,
        CameraLens = 717,
        Survey = 720,
        Company = 721,
        Operator = 722,
        ProjectName = 723,
        ProjectCode = 724,
        DateOfCapture = 725,
        Location = 726,
        Site = 727,
        SiteLong = 728,
        SiteLat = 729,
        CoordinateSystem = 730,
        GeoReference = 731,
        ZipCode = 732,
        Description = 740,
        Content = 741,
        Keywords = 742,
        Category = 743,
        Audit = 750,
        ScanPaths = 751,
        OriginalNumScans = 752,
        CreatorApp = 753,
        Generation = 754,
        DateCreated = 755,
        CompressionTolerance = 756,
        CombinedOnImport = 757,
        ChannelsInSource = 758,
        ChannelsImported = 759,
        SpatialFiltering = 760,
        UserMetadata = 800,
    }

    /// <summary>Follows the changes the property pane makes to point cloud attachments.</summary>
    internal class PointCloudChangeHandler
    {
    }
}
