// Stand-in for the design-links framework: the description of a file a link targets.
namespace Bentley.DesignLinks
{
    public interface IFileDescriptor
    {
        /// <summary>The full path of the file.</summary>
        string GetPath ();
        /// <summary>A moniker of the file; the caller disposes it.</summary>
        Bentley.Internal.MicroStation.MSDocumentMoniker CreateMonikerObject ();
    }
}
