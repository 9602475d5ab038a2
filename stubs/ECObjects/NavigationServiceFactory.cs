// Stand-in for the EC framework: gives the navigation service.
namespace Bentley.EC.Presentation.Navigation
{
    public static class NavigationServiceFactory
    {
        private static readonly NavigationService s_service = new NavigationService ();

        public static NavigationService GetService ()
        {
            return s_service;
        }
    }
}
