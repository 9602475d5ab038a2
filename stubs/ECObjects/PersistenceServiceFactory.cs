// Stand-in for the EC object framework: hands out the persistence service.
namespace Bentley.EC.Persistence
{
    public static class PersistenceServiceFactory
    {
        private static readonly PersistenceService s_service = new PersistenceService ();

        public static PersistenceService GetService ()
        {
            return s_service;
        }
    }
}
