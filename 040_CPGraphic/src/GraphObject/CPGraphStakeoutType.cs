/*
 * Four stakeout element kinds numbered 0 to 3; Curves is the default.
 */
namespace CPGraphic.GraphObject
{
    public enum CPGraphStakeoutType
    {
        Curves,
        Stakes,
        NotableStakes,
        Pihs
    }
}
