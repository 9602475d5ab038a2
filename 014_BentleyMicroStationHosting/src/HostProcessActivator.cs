namespace Bentley.MicroStation.Hosting
    {
    /// <summary>
    /// Starts and stops the host's core inside the hosting domain, where the Loader creates it.
    /// </summary>
    internal class HostProcessActivator
        {
        /// <summary>
        /// Non-zero when the core started.
        /// </summary>
        public int Initialize ()
            {
            return Bentley.Internal.MicroStation.HostSession.Start () ? 1 : 0;
            }

        public void Terminate ()
            {
            Bentley.Internal.MicroStation.HostSession.Stop ();
            }
        }
    }
