// Stand-in for the design-links framework: the kind of model a model link targets.
namespace Bentley.DesignLinks
{
    public enum ModelType
    {
        RDSET_Design = 0,
        RDSET_Sheet = 1,
    }
}
