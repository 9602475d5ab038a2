namespace Bentley.GlobalPosition
{
    /// <summary>G.P.S. position read in from an N.M.E.A. message. Used for internal purposes.</summary>
    internal class NMEAGPSPosition : GPSPosition
    {
        /// <summary>
        /// Each flag notes that a sentence of that type has already been merged into this position,
        /// so a reader can tell which parts a report contains.
        /// </summary>
        private bool m_gotGGA;
        private bool m_gotRMC;
        /// <summary>
        /// Set separately from GGA and RMC because LLQ arrives as its own sentence type with a
        /// different prefix.
        /// </summary>
        private bool m_gotLLQ;
        //------------------------------------------------------------------------------
        /// <summary>Other messages received and merged in this G.P.S. position report.</summary>
        /// <value>Whether the G.P.S. position report has been merged in with a $GPGGA message.</value>
        public bool GotGGA
        {
            get {return m_gotGGA;}
            set {m_gotGGA = value;}
        }
        //------------------------------------------------------------------------------
        /// <summary>Other messages received and merged in this G.P.S. position report.</summary>
        /// <value>Whether the G.P.S. position report has been merged in with a $GPRMC message.</value>
        public bool GotRMC
        {
            get {return this.m_gotRMC;}
            set {m_gotRMC = value;}
        }
        //------------------------------------------------------------------------------
        /// <summary>Other messages received and merged in this G.P.S. position report.</summary>
        /// <value>Whether the G.P.S. position report has been merged in with a %GPLLQ message.</value>
        public bool GotLLQ
        {
            get {return m_gotLLQ;}
            set {m_gotLLQ = value;}
        }
    }
}
