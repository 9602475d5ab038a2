// Stand-in for the civil base system: a file's name and state.
namespace Bentley.Civil.BCSystem
{
    public interface IFileInfo
    {
    }
}
