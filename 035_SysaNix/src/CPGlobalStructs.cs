/*
 * Holds CPCursorArea, a mutable value struct with four public doubles for an area's bounds.
 */
namespace SysaNix
{
    public class CPGlobalStructs
    {
        public struct CPCursorArea
        {
            /// <summary>
            /// Arguments come max-first, then min.
            /// </summary>
            public CPCursorArea(double maxX, double maxY, double minX, double minY)
            {
                this.maxX = maxX;
                this.maxY = maxY;
                this.minX = minX;
                this.minY = minY;
            }

            public double maxX;
            public double maxY;
            public double minX;
            public double minY;
        }
    }
}
