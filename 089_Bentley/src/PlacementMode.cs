namespace Bentley
{
    /// <summary>How a placemark got its location; stored in a placemark's Source property (labels are strings 1 to 5).</summary>
    public enum PlacementMode
    {
        File = 0,
        Datum = 1,
        GCS = 2,
        GPS = 3,
        Reference = 4,
    }
}
