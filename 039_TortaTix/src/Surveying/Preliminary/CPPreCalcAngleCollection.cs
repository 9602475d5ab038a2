/*
 * A bindable list of angle rows whose second constructor fills it with copies of another list's
 * rows, made by CPPreCalcAngle's copy constructor.
 */
using System.ComponentModel;

namespace TortaTix.Surveying.Preliminary
{
    public class CPPreCalcAngleCollection : BindingList<CPPreCalcAngle>
    {
        #region Construtores
        public CPPreCalcAngleCollection() : base()
        {
            
        }

        public CPPreCalcAngleCollection(CPPreCalcAngleCollection anglesCalc) : base()
        {
            foreach (CPPreCalcAngle calc in anglesCalc)
            {
                Add(new CPPreCalcAngle(calc));
            }
        }
        #endregion
    }
}
