// Stand-in for the EC object framework: creates sessions.
namespace Bentley.ECSystem.Session
{
    public static class SessionManager
    {
        public static ECSession CreateSession ()
        {
            return new ECSession ();
        }
    }
}
