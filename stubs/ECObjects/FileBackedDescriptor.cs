// Stand-in for the EC object framework: the path of an instance's backing file, relative to its repository, kept in
// the instance's extended data.
namespace Bentley.EC.Persistence.FileSystemResource
{
    public class FileBackedDescriptor : Bentley.Collections.NamedValueAccessor<FileBackedDescriptor, FileBackedDescriptor>
    {
        public FileBackedDescriptor (string relativePath)
        {
            RelativePath = relativePath;
        }

        public string RelativePath { get; private set; }
    }
}
