// Stand-in for the host program: part 017 imports the namespace Bentley.Internal.MicroStation.Preferences and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Internal.MicroStation.Preferences
{
    public static class PreferencesNamespace
    {
    }
}
