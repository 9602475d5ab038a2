namespace TortaTix.Roads.Exchange.DocParser.TG
{
    /// <summary>
    /// Line parsed structure
    /// </summary>
    internal class CPTgSLineInfo : CPTgLineInfo
    {

        #region Fields declaration

        /// <summary>
        /// Point description
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Element length
        /// </summary>
        public double Distance { get; set; }

        /// <summary>
        /// 3D elevation over the coordinates
        /// </summary>
        public double Elevation { get; set; }

        /// <summary>
        /// Topographic point name
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        
        #endregion

        #region Object management

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSLineInfo"/> class.
        /// </summary>
        public CPTgSLineInfo() : this(string.Empty, double.PositiveInfinity, double.PositiveInfinity)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSLineInfo"/> class.
        /// </summary>
        /// <param name="name">
        /// Point name
        /// </param>
        /// <param name="distance">
        /// Element length
        /// </param>
        /// <param name="elevation">
        /// 3D elevation over the coordinates
        /// </param>
        public CPTgSLineInfo(string name, double distance, double elevation) : this(name, string.Empty, distance, elevation)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSLineInfo"/> class.
        /// </summary>
        /// <param name="name">
        /// Point name
        /// </param>
        /// <param name="description">
        /// Point description
        /// </param>
        /// <param name="distance">
        /// Element length
        /// </param>
        /// <param name="elevation">
        /// 3D elevation over the coordinates
        /// </param>
        public CPTgSLineInfo(string name, string description, double distance, double elevation)
        {
            // Distance is the offset across the section, and Elevation is the height at that
            // offset.
            this.Name = name;
            this.Description = description;
            this.Distance = distance;
            this.Elevation = elevation;
        }

        #endregion

    }

}
