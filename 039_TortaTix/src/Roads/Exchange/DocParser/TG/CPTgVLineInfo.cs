namespace TortaTix.Roads.Exchange.DocParser.TG
{
    /// <summary>
    /// Line parsed structure
    /// </summary>
    internal class CPTgVLineInfo : CPTgLineInfo
    {
        #region Fields declaration

        /// <summary>
        /// Element elevation
        /// </summary>
        public double Elevation { get; set; }
        /// <summary>
        /// Element type
        /// </summary>
        public CPTgVElementType ElementType { get; set; }

        /// <summary>
        /// Gradient [0.1=10.0%]
        /// </summary>
        public double Gradient { get; set; }

        /// <summary>
        /// Element length
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// Radius between gradients
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// Station
        /// </summary>
        public double Station { get; set; }

        /// <summary>
        /// Final elevation used in circular curves
        /// </summary>
        public double finalElevation { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgVLineInfo"/> class.
        /// </summary>
        public CPTgVLineInfo()
        {
            // Set default values
            this.Elevation = 0;
            // A line with no letter of its own defaults to the Gradient element type.
            this.ElementType = CPTgVElementType.Gradient;
            this.Gradient = 0;
            this.Length = 0;
            this.Radius = 0;
            this.Station = 0;
            this.LineNumber = 0;
        }

        /// <summary>
        /// The file line number, counted from 1, is used in error messages.
        /// </summary>
        public int LineNumber
        {
            get;
            set;
        }
    }
}
