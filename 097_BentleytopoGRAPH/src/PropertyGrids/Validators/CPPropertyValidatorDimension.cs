/*
 * Validates dimension properties. A null value is accepted. Otherwise it throws if not attached to
 * a property enumerator, and accepts a value only if it converts to a double.
 */
using System;
using VisualHint.SmartPropertyGrid;

namespace Bentley.topoGRAPH.PropertyGrids.Validators
{
    public class CPPropertyValidatorDimension : PropertyValidatorBase
    {
        public CPPropertyValidatorDimension()
        {

        }

        public override Boolean Check(object value, Boolean modify)
        {
            if (value == null)
            {
                return true;
            }

            // A null value returns before this check, so it passes even when no enumerator is
            // attached.
            if (Enumerator == null)
            {
                throw new NullReferenceException(PropertyValidatorsStrings.String1);
            }

            try
            {
                // A string such as "2.5" parses under the current culture and passes, while "abc"
                // throws and returns false. The converted number is discarded, so no range is
                // checked.
                Convert.ToDouble(value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
