// Stand-in for the design-links framework: the description of a model a link targets.
namespace Bentley.DesignLinks
{
    public interface IModelDescriptor
    {
        string GetModelName ();
    }
}
