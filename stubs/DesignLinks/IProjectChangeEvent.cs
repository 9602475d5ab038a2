// Stand-in for the design-links framework: a change of the project, sent to its listeners.
namespace Bentley.DesignLinks
{
    public interface IProjectChangeEvent
    {
        ProjectChangeType GetChangeType ();
    }
}
