// Stand-in for the design-links framework: a link that names another link set.
namespace Bentley.DesignLinks
{
    public interface ILinkLinkSet : ILink
    {
        /// <summary>The name of the link set the link points at.</summary>
        string LinkSetName { get; set; }
        /// <summary>The folder of the file holding that link set.</summary>
        string LinkSetPath { get; set; }
        /// <summary>The file holding that link set.</summary>
        void SetPath (string fileName);
        string GetPath ();
    }
}
