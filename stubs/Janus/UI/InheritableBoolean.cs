// Stand-in for the Janus controls: a setting that is on, off or taken from the enclosing level.
namespace Janus.Windows.UI
{
    public enum InheritableBoolean
    {
        Default, True, False
    }
}
