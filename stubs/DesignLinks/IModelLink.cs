// Stand-in for the design-links framework: a link to a model of a file.
namespace Bentley.DesignLinks
{
    public interface IModelLink : ILink
    {
        string GetPath ();
        string GetModelName ();
        void SetMonikerString (string moniker);
        void SetModelName (string modelName);
        ModelType GetModelType ();
    }
}
