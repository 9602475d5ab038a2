/*
 * The two projection modes, read through ProjectionType and chosen through SetProjectionType.
 */
namespace CPEngineControl
{
    public enum CPProjectionType
    {
        Orthogonal,
        Perspective
    }
}
