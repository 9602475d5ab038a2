/*
 * Holds one parsed PI line: its type code, X, Y, file line number, and the auxiliary values that
 * follow them.
 */
using System;
using System.Collections.Generic;

namespace TortaTix.Roads.Exchange.DocParser.PI
{
    public class CPPointILineInfo
    {
        public Double X { get; private set; }
        public Double Y { get; private set; }
        public Int32 PIType { get; private set; }
        /// <summary>
        /// Only the constructor sets this list reference, but the list contents can still be
        /// changed through the getter. The parsers read it by index.
        /// </summary>
        public List<Double> AuxiliarPoints { get; private set; }
        public Int32 LineNumber { get; private set; }

        public CPPointILineInfo(Int32 piType, Double x, Double y, Int32 lineNumber)
        {
            X = x;
            Y = y;
            PIType = piType;
            LineNumber = lineNumber;
            AuxiliarPoints = new List<double>();
        }

        public Double[] ToArray()
        {
            Int32 index = 0;
            // The layout is type, X, Y, then the auxiliary values. For example, type 1 at (100,
            // 200) with auxiliary values [50] gives [1, 100, 200, 50].
            Double[] values = new Double[AuxiliarPoints.Count + 3];
            values[index++] = this.PIType;
            values[index++] = this.X;
            values[index++] = this.Y;
            foreach (Double d in AuxiliarPoints)
            {
                Double value = (Double)d;
                values[index++] = value;
            }
            return values;
        }
    }
}
