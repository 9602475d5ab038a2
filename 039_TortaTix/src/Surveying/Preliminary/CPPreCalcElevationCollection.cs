/*
 * A bindable list of elevation-difference rows; its copy constructor adds a new copy of each row,
 * so the two lists share no rows.
 */
using System.ComponentModel;

namespace TortaTix.Surveying.Preliminary
{
    public class CPPreCalcElevationCollection : BindingList<CPPreCalcElevation>
    {
        #region Construtores
        public CPPreCalcElevationCollection() : base()
        {
            
        }

        public CPPreCalcElevationCollection(CPPreCalcElevationCollection elevationsCalc) : base()
        {
            foreach (CPPreCalcElevation calc in elevationsCalc)
            {
                Add(new CPPreCalcElevation(calc));
            }
        }
        #endregion
    }
}
