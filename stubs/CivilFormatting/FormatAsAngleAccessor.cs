// Stand-in for the civil formatting library: the extended-data entry of an extended type telling that its values
// are formatted as angles (true: degrees, minutes, seconds).
using Bentley.Collections;

namespace Bentley.Civil.Formatting
{
    public class FormatAsAngleAccessor : NamedValueAccessor<FormatAsAngleAccessor, bool>
    {
    }
}
