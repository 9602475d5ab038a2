namespace Bentley.GlobalPosition
{
    #region GPSStatus

    /// <summary>
    /// Interface to allow specification of device specific code that answers
    /// status type questions such as battery low or 
    /// Bluetooth device or not.
    /// Each GPS service that supports status needs to 
    /// subclass GPSStatus to implement any extensions
    /// not already supported by this base class.
    /// </summary>
    public class GPSStatus : IGPSStatus
    {
        /// <summary>
        /// Plain values with no validation. The manager hands out one shared instance, so a value
        /// set here is seen by every later GetStatus caller.
        /// </summary>
        private bool m_batteryLow;
        private int m_batteryLevel;

        #region IGPSStatus Members

        public bool BatteryLow
        {
            get
            {
                return m_batteryLow;
            }
            set
            {
                m_batteryLow = value;
            }
        }

        public int BatteryLevel
        {
            get
            {
                return m_batteryLevel;
            }
            set
            {
                m_batteryLevel = value;
            }
        }
        #endregion

    }
    #endregion
}
