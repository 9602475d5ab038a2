using System.ComponentModel;
using TortaTix.General;

namespace TortaTix.Surveying.AzimuthDistance
{
    /// <summary>
    /// Collection of Azimuth and Distance (CPAzimuthDistance) class
    /// </summary>
    public class CPAzimuthDistanceCollection : BindingList<CPAzimuthDistance>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CPAzimuthDistanceCollection()
            : base()
        {
        }
    }
}
