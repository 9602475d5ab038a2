// Stand-in for the EC object framework: creates sessions.
namespace Bentley.ECSystem.Session
{
    public static class SessionManager
    {
        public static ECSession CreateSession ()
        {
            return new ECSession ();
        }

        /// <summary>Ends the session (the stand-in's sessions hold nothing to release).</summary>
        /// <summary>A new session; the flag (whether the session is the application's own) changes nothing here.</summary>
        public static ECSession CreateSession (bool applicationSession)
        {
            return new ECSession ();
        }

        public static void CloseSession (ECSession session)
        {
        }
    }
}
