// Stand-in for the design-links framework: a listener to project changes.
namespace Bentley.DesignLinks
{
    public interface IProjectChangeHandler
    {
        void OnProjectChange (IProjectChangeEvent @event);
    }
}
