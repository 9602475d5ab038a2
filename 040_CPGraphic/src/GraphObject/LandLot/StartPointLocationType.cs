namespace CPGraphic.GraphObject.LandLot
{
    /// <summary>
    /// Starting point of the parcel
    /// </summary>
    public enum StartPointLocationType
    {
        /// <summary>
        /// Ask the user to select the starting point of the parcel
        /// </summary>
        ChoosePoint,
        /// <summary>
        /// Use the northernmost point in the parcel
        /// </summary>
        NorthernMost,
        /// <summary>
        /// Use the easternmost point in the parcel
        /// </summary>
        EasternMost,
        /// <summary>
        /// Use the southernmost point in the parcel
        /// </summary>
        SouthernMost,
        /// <summary>
        /// Use the westernmost point in the parcel
        /// </summary>
        WesternMost,
    }
}
