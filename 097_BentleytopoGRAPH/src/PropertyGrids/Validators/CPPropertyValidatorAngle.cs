/*
 * Validates angle properties. A null value is accepted at once. Otherwise the validator must be
 * attached to a property enumerator, the message is cleared, IsValid is set, and every non-null
 * value passes regardless of its content.
 */
using System;
using VisualHint.SmartPropertyGrid;

namespace Bentley.topoGRAPH.PropertyGrids.Validators
{
    public class CPPropertyValidatorAngle : PropertyValidatorBase
    {
        public Boolean IsValid = true;

        public override Boolean Check(object value, Boolean modify)
        {
            if (value == null)
            {
                return true;
            }

            if (Enumerator == null)
            {
                throw new NullReferenceException(PropertyValidatorsStrings.String1);
            }

            // Message is reached through the base type name, so it is static and this clears it
            // for all validators.
            PropertyValidatorBase.Message = "";
            IsValid = true;

            return true;
        }
    }
}
