// Stand-in for the host's docking windows: the answer to a close query.
namespace Bentley.Windowing
{
    public enum ContentCloseAction
    {
        Close,
        DoNotClose,
    }
}
