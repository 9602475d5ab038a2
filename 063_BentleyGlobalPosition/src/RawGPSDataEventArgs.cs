using System;

namespace Bentley.GlobalPosition
{
    /// <summary>
    /// This event arguments class carries raw NMEA data to event handlers of the RawGPSDataAvailable event.
    /// </summary>
    public class RawGPSDataEventArgs : EventArgs
    {
        private byte[] m_data;
        private string m_stringData;
        /// <summary>
        /// Only one of Data and StringData is ever set. This constructor leaves StringData null,
        /// and the string constructor leaves Data null, so handlers should check which form they
        /// received.
        /// </summary>
        public RawGPSDataEventArgs(byte[] data)
        {
            m_data = data;
        }
		public RawGPSDataEventArgs(string stringData)
		{
			m_stringData = stringData;
		}
        /// <summary>
        /// Gets the byte array of raw GPS data.
        /// </summary>
        /// <returns>An array of bytes . Returns null if it is the string version of the event.</returns>
        public byte[] Data
        {
            get
            {
                return m_data;
            }
        }
		/// <summary>
		/// Gets the string representation of RAW data
		/// </summary>
		/// <returns>The string contained in the event.</returns>
		public string StringData
		{
			get
			{
				return m_stringData;
			}
		}
    }
}
