using System;

namespace Bentley.GlobalPosition
{

    #region PositionReportEventArgs
    /// <summary>
    /// This event arguments class carries position information to event handlers that
    /// receive the PositionReportAvailable event.
    /// </summary>
    public class PositionReportEventArgs : EventArgs
    {
        private IGPSPosition m_position;

        /// <summary>
        /// This is internal, so only this assembly raises the event. The position may be an invalid
        /// fix, since SendPositionReport forwards those too.
        /// </summary>
        internal PositionReportEventArgs(IGPSPosition position)
        {
            m_position = position;
        }

        /// <summary>
        /// Gets the position that the device sent in.
        /// </summary>
        public IGPSPosition Position
        {
            get
            {
                return m_position;
            }
        }
    }
    #endregion

    #region DeviceChangeEventArgs

    /// <summary>
    /// This event carries status about a device change
    /// </summary>
    public class DeviceChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Device is null when FindGPS could not create one; listeners must allow for that.
        /// </summary>
        private IGPSDevice m_device;

        /// <summary>
        /// Gets the current device
        /// </summary>
        public IGPSDevice Device
        {
            get
            {
                return m_device;
            }
        }

        // Internal constructor, as only the GPS Service may instantiate these objects.
        internal DeviceChangeEventArgs(IGPSDevice device)
        {
            m_device = device;
        }
    }
    #endregion
}
