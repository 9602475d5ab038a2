// Stand-in for the civil base system: settings kept by name.
namespace Bentley.Civil.BCSystem
{
    public interface INamedSetttings
    {
    }
}
