// Stand-in for the print API: a point whose coordinates are in master, sub and positional units.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class PointMuSuPu : ICloneable
    {
        public PointMuSuPu(CoordinateMuSuPu x, CoordinateMuSuPu y, CoordinateMuSuPu z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public CoordinateMuSuPu X { get; set; }
        public CoordinateMuSuPu Y { get; set; }
        public CoordinateMuSuPu Z { get; set; }

        public object Clone()
        {
            return new PointMuSuPu(X, Y, Z);
        }
    }
}
