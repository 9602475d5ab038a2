// Stand-in for the design-links framework: what a link tree is read against when user data is restored.
namespace Bentley.DesignLinks
{
    public interface ILinkTreeSpec : System.IComparable
    {
        string GetOwningFile ();
        string GetName ();
        /// <summary>The full name of the file the tree is stored in (as GetOwningFile).</summary>
        string GetFilePath ();
        /// <summary>The tree's name (as GetName).</summary>
        string GetTreeName ();
        LinkTreeKey GetTypeKey ();
    }
}
