namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// Azimuth display precision, from whole degrees down to seconds.
    /// </summary>
    public enum AziPrecisionType
    {
        Degree,
        Minutes,
        Seconds
    }
}
