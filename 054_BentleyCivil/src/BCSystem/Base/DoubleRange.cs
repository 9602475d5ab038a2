/*
 * Holds a low and high double fixed at construction; the constructor stores them as given, without
 * ordering them.
 */
namespace Bentley.Civil.BCSystem.Base
{
    public struct DoubleRange
    {
        public DoubleRange(double low, double high)
        {
            this.low = low;
            this.high = high;
        }

        public double Low
        {
            get { return low; }
        }

        public double High
        {
            get { return high; }
        }

        /// <summary>
        /// Endpoints that touch count as overlapping: [0,5] and [5,9] returns true.
        /// </summary>
        public bool Overlap(DoubleRange range)
        {
            if (this.low > range.high)
                return false;
            if (this.high < range.low)
                return false;
            return true;
        }

        private double low;
        private double high;
    }
}
