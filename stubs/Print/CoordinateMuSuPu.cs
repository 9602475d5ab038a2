// Stand-in for the print API: a coordinate in master, sub and positional units.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public struct CoordinateMuSuPu
    {
        public CoordinateMuSuPu(double mu, double su, double pu)
        {
            MU = mu;
            SU = su;
            PU = pu;
        }

        public double MU { get; set; }
        public double SU { get; set; }
        public double PU { get; set; }
    }
}
