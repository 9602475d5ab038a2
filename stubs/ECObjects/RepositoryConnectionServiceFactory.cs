// Stand-in for the EC object framework: hands out the repository connection service.
namespace Bentley.ECSystem.Repository
{
    public static class RepositoryConnectionServiceFactory
    {
        private static readonly RepositoryConnectionService s_service = new RepositoryConnectionService ();

        public static RepositoryConnectionService GetService ()
        {
            return s_service;
        }
    }
}
