// Stand-in for the civil formatting library: the converter of an angle value. Callers only compare types with it.
using System.ComponentModel;

namespace Bentley.Civil.Formatting
{
    public class ECAngleTypeConverter : TypeConverter
    {
    }
}
