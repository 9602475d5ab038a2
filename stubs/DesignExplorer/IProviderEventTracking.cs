// Stand-in for the design-explorer framework: a provider that follows the host's events only while it is shown.
namespace Bentley.DesignExplorer
{
    public interface IProviderEventTracking
    {
        void EnableEventTracking ();
        void DisableEventTracking ();
    }
}
