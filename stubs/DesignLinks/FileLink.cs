// Stand-in for the design-links framework: a link to a local file; valid when the file exists.
namespace Bentley.DesignLinks
{
    public class FileLink : TargetFileLink, IFileLink, IFileDescriptor
    {
        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_File;
        }
    }
}
