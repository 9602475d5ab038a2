/*
 * A bindable list of distance rows; its copy constructor adds a new CPPreCalcDistance copy of each
 * row, so the two lists share no rows.
 */
using System.ComponentModel;

namespace TortaTix.Surveying.Preliminary
{
    public class CPPreCalcDistanceCollection : BindingList<CPPreCalcDistance>
    {
        #region Construtores
        public CPPreCalcDistanceCollection() : base()
        {
            
        }

        public CPPreCalcDistanceCollection(CPPreCalcDistanceCollection distancesCalc) : base()
        {
            foreach (CPPreCalcDistance calc in distancesCalc)
            {
                Add(new CPPreCalcDistance(calc));
            }
        }
        #endregion
    }
}
