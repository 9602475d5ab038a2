// Stand-in for the EC object framework: a session repositories are opened in.
namespace Bentley.ECSystem.Session
{
    public class ECSession
    {
        private static int s_lastId;

        public ECSession ()
        {
            Id = System.Threading.Interlocked.Increment (ref s_lastId);
        }

        public int Id { get; private set; }
    }
}
