/*
 * Choices for volume calculations: the method, SemiAddition (0) or Prismoidal (1), and what a
 * calculation covers.
 */
namespace TortaTix.Roads.Sections.Volumes
{
    public enum CalculationMethod
    {
        SemiAddition,
        Prismoidal
    }

    public enum CalculationType
    {
        Profiles,
        Pavement,
        Categories,
        Vegetal,
        Contains,
        Volume,
        Standard
    }
}
