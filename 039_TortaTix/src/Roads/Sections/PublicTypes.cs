/*
 * Geological category and profile kind. GeologicalCategory has no member at 0, so an unset field
 * holds 0 and matches none of None (-1), First (1), Second or Third.
 */
namespace TortaTix.Roads.Sections
{
    public enum GeologicalCategory
    {
        None = -1,
        First = 1,
        Second,
        Third
    }

    public enum ProfileType
    {
        Undefined,
        NaturalTerrain,
        Measurement,
        GeologicalLevel,
        Project,
        Generic,
        TemplateSequence,
        EndArea,
        Pavement
    }
}
