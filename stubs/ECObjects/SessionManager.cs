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
        public static void CloseSession (ECSession session)
        {
        }
    }
}
