namespace Bentley.GlobalPosition
{
    /// <summary>
    /// Describes information about a GPS satellite
    /// </summary>
    public struct GPSSatelliteInfo
    {
        /// <summary>
        /// This is an immutable value: the fields are set only by the constructor, and
        /// default(GPSSatelliteInfo) reports zero for every field.
        /// </summary>
        private int m_satelliteNumber;
        private int m_elevation;
        private int m_azimuth;
        private int m_signalNoiseRatio;

        /// <summary>
        /// Values are stored as given, with no range check on the angles or the signal-to-noise
        /// ratio.
        /// </summary>
        public GPSSatelliteInfo(int satelliteNumber, int elevation, int azimuth, int signalNoiseRatio)
        {
            m_satelliteNumber = satelliteNumber;
            m_elevation = elevation;
            m_azimuth = azimuth;
            m_signalNoiseRatio = signalNoiseRatio;
        }
        // Gets the satellite number (PRN) of the satellite.
        public int SatelliteNumber
        {
            get
            {
                return m_satelliteNumber;
            }
        }
        // Gets the elevation angle of the satellite in degrees above horizontal.
        public int ElevationAngle
        {
            get
            {
                return m_elevation;
            }
        }
        // Gets the azimut angle of the satellite in degrees relative to true North.
        public int AzimuthAngle
        {
            get
            {
                return m_azimuth;
            }
        }
        // Gets the signal-to-noise ratio of the satellite signal.
        public int SignalToNoiseRatio
        {
            get
            {
                return m_signalNoiseRatio;
            }
        }
    }
}
