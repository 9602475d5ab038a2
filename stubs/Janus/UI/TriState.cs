// Stand-in for the Janus controls: a check state that is on, off or undetermined.
namespace Janus.Windows.UI
{
    public enum TriState
    {
        Default, True, False, Inherit
    }
}
