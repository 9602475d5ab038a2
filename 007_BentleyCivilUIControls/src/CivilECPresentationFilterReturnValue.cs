using Bentley.ECObjects.UI;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// Return value from a <see cref="CivilECPresentationFilter"/>.
    /// </summary>
    public enum CivilPresentationFilterReturnValue
    {
        /// <summary>
        /// Filter does not contain presentation criteria about the given instance and thus provides
        /// no basis for overriding other filters.
        /// </summary>
        UnDefined = 0,
        /// <summary>
        /// Given instance is allowed.
        /// </summary>
        Include = 1,
        /// <summary>
        /// Filter has explicitly determined that the instance is not allowed.
        ///</summary>
        Exclude 
    }
    
    public sealed class CivilECPresentationFilterHelper
    {
        public static CivilPresentationFilterReturnValue CivilFromPresentationFilterReturnValue(PresentationFilterReturnValue value)
        {
            // The cast keeps the integer value, so this relies on the two enums sharing values: 0
            // undefined, 1 include, 2 exclude.
            return (CivilPresentationFilterReturnValue)(int)value;
        }
        public static PresentationFilterReturnValue PresentationFilterReturnValueFromCivil(CivilPresentationFilterReturnValue value)
        {
            // Anything past Exclude, such as a value cast in from an int, maps to UnDefined rather
            // than to an unknown library value.
            return value <= CivilPresentationFilterReturnValue.Exclude ? (PresentationFilterReturnValue)(int)value : PresentationFilterReturnValue.UnDefined;
        }
    }
}
