// Stand-in for the design-links framework: a link to a file, named by its moniker string.
namespace Bentley.DesignLinks
{
    public interface IFileLink : ILink
    {
        string GetMonikerString ();
        void SetMonikerString (string moniker);
    }
}
