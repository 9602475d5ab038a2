namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// Azimuth display precision, from whole degrees down to seconds.
    /// </summary>
    public enum AziPrecisionType
    {
        Degree,
        Minutes,
        Seconds,
        // The azimuth as a decimal number of the angular unit (097's parcels format it so).
        Unit
    }
}
