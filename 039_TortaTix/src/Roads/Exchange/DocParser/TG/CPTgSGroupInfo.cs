namespace TortaTix.Roads.Exchange.DocParser.TG
{
    using System.Collections.Generic;

    /// <summary>
    /// Line parsed structure
    /// </summary>
    internal class CPTgSGroupInfo
    {
        #region Fields declaration

        /// <summary>
        /// Gets or sets number stake number.
        /// </summary>
        public double AdditionalDistance { get; set; }

        /// <summary>
        /// Gets or sets the Measurements.
        /// </summary>
        public List<CPTgSLineInfo> Measurements { get; protected set; }

        /// <summary>
        /// Gets or sets number stake number.
        /// </summary>
        public int StakeNumber { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSGroupInfo"/> class.
        /// </summary>
        /// <param name="stakeNumber">
        /// The stake number.
        /// </param>
        public CPTgSGroupInfo(int stakeNumber) : this(stakeNumber, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSGroupInfo"/> class
        /// </summary>
        /// <param name="stakeNumber">
        /// The stake number.
        /// </param>
        /// <param name="additionalDistance">
        /// The additional distance.
        /// </param>
        public CPTgSGroupInfo(int stakeNumber, double additionalDistance)
        {
            // Holds one cross-section header: a stake number, an extra distance and the
            // measurement lines that follow it.
            this.StakeNumber = stakeNumber;
            this.AdditionalDistance = additionalDistance;
            // The list is created here so it is never null. Only this class and derived classes
            // can replace it.
            this.Measurements = new List<CPTgSLineInfo>();
        }

    }

}
