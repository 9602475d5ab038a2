/*
 * Holds the distance range, elevation range and first and last curve indices of a profile.
 * Distances and elevations start at 0, and both indices start at -1, which lies outside any
 * zero-based index.
 */
using CPGraphic.GraphObject;

namespace CPGraphic.Document
{
    internal class CPProfileMaxMin
    {
        #region -- Members --
        public double InitialDistance { get; set; }
        public double FinalDistance { get; set; }
        public double MinElevation { get; set; }
        public double MaxElevation { get; set; }
        public int IdxInitialCurve { get; set; }
        public int IdxFinalCurve { get; set; }
        #endregion


        #region -- Construction/Destruction --
        public CPProfileMaxMin()
        {
            this.InitialDistance = 0;
            this.FinalDistance = 0;
            this.MinElevation = 0;
            this.MaxElevation = 0;
            this.IdxInitialCurve = -1;
            this.IdxFinalCurve = -1;
        }
        #endregion
    }
}
