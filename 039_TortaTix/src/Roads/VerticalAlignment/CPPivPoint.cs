/*
 * Models a PIV where two gradients meet with no curve between them; it adds no fields of its own.
 */
namespace TortaTix.Roads.VerticalAlignment
{
    public class CPPivPoint : CPPiv
    {
        #region Constructors
        public CPPivPoint(CPVAlignment alignment)
            : base(PivType.Point,alignment)
        {
        }
        public CPPivPoint(double station, double elevation, CPVAlignment alignment)
            : base(PivType.Point, station, elevation,alignment)
        {
        }
        public CPPivPoint(CPPivPoint piv)
            : base(piv)
        {
        }
        #endregion
        #region Methods

        /// <summary>
        /// Returns an empty, non-null collection, so CPPivCollection.Calculate adds only a straight
        /// gradient ending at this PIV.
        /// </summary>
        public override CPCurveVCollection Calculate(CPPiv previousPiv, CPPiv nextPiv, ref string errorMsg)
        {
            return new CPCurveVCollection(VAlignment);
        }

        public override string ToString()
        {
            return base.ToString();
        }
        #endregion
    }
}
