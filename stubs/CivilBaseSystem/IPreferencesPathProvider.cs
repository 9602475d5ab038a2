// Stand-in for the civil base system: where preferences are stored.
namespace Bentley.Civil.BCSystem
{
    public interface IPreferencesPathProvider
    {
    }
}
