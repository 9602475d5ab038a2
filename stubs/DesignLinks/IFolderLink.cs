// Stand-in for the design-links framework: a link to a folder.
namespace Bentley.DesignLinks
{
    public interface IFolderLink : ILink
    {
        string GetMonikerString ();
        void SetMonikerString (string moniker);
    }
}
