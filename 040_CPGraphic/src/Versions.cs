namespace CPGraphic
{
    /// <summary>
    /// Stream version numbers written into the CPObject header by the settings classes.
    /// V100 marks a stream whose own version byte follows the header.
    /// </summary>
    public static class Versions
    {
        public const byte V1 = 1;
        public const byte V2 = 2;
        public const byte V3 = 3;
        public const byte V4 = 4;
        public const byte V6 = 6;
        public const byte V100 = 100;
    }

    /// <summary>
    /// Stream version of the pattern classes.
    /// </summary>
    public enum VERSION
    {
        CP_VERSION = 1
    }
}
