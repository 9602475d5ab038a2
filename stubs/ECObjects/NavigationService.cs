// Stand-in for the EC framework: walks a repository connection's navigation tree.
namespace Bentley.EC.Presentation.Navigation
{
    public class NavigationService
    {
    }
}
