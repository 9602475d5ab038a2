// Stand-in for the design-links framework: the registry of user-data handlers the applications register at start;
// a link's stored data goes to the first handler that takes its application and sub ids.
using System.Collections.Generic;

namespace Bentley.DesignLinks
{
    public static class UserDataHandlerRegistry
    {
        private static readonly List<IUserDataHandler> s_handlers = new List<IUserDataHandler> ();

        /// <summary>Adds the handler once; registering it again changes nothing.</summary>
        public static void Register (IUserDataHandler handler)
        {
            lock (s_handlers)
            {
                if (!s_handlers.Contains (handler))
                    s_handlers.Add (handler);
            }
        }

        /// <summary>The first registered handler that takes these ids; null when none does.</summary>
        public static IUserDataHandler FindHandler (uint appID, uint subID)
        {
            lock (s_handlers)
                return s_handlers.Find (h => h.CanHandle (appID, subID));
        }
    }
}
