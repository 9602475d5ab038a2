/*
 * Names the clothoid parameter kinds, numbered from one in declaration order.
 */
using TortaTix.General;

namespace TortaTix.BasicObjects
{
    public enum ClothoidParamType
    {
        A = 1, R, L, DeltaR, Theta
    }
}
