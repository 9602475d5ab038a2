/*
 * Lists the two ramp kinds, Head and Foot, valued zero and one.
 */
using TortaTix.General;

namespace TortaTix.BasicObjects
{
    public enum GeomRampType
    {
        Head, Foot
    }
}
