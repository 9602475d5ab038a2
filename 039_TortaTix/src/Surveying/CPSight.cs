using TortaTix.Point;
using SysaNix;
using TortaTix.General;

namespace TortaTix.Surveying
{
    /// <summary>
    /// A pair of topographic points joined by a sight. The type number passed to the base is fixed
    /// at 1.
    /// </summary>
    public class CPSight : CPObject
    {
        /// <summary>
        /// Get or set the Point1.
        /// </summary>
        public CPTopographicPoint Point1 { get; set; }

        /// <summary>
        /// Get or set the Point2.
        /// </summary>
        public CPTopographicPoint Point2 { get; set; }

        /// <summary>
        /// Default constructor method.
        /// </summary>
        public CPSight() :
            base(ObjectType.Geometric, 1)
        {
        }
        
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="point1">Point 1.</param>
        /// <param name="point2">Point 2.</param>
        public CPSight(CPTopographicPoint point1, CPTopographicPoint point2)
            :base(ObjectType.Geometric, 1)
        {
            Point1 = point1;
            Point2 = point2;
        }
    }
}
