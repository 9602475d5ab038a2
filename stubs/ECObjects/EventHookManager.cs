// Stand-in for the EC framework: the registry of event hook handlers; an event of an application goes to the
// handlers that list it, in the order registered, until one takes it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bentley.EC.Persistence
{
    public static class EventHookManager
    {
        private static readonly List<IEventHookHandler> s_handlers = new List<IEventHookHandler> ();

        public static IList<IEventHookHandler> Handlers
        {
            get { return s_handlers.AsReadOnly (); }
        }

        public static void RegisterEventHook (IEventHookHandler handler)
        {
            if (!s_handlers.Contains (handler))
                s_handlers.Add (handler);
        }

        public static void UnregisterEventHook (IEventHookHandler handler)
        {
            s_handlers.Remove (handler);
        }

        /// <summary>True when a handler took the event.</summary>
        public static bool RaiseEvent (string application, int hookCode, object args, ref int returncode)
        {
            foreach (IEventHookHandler handler in s_handlers.ToList ())
                if ((handler.ApplicationTypes ?? new string[0]).Contains (application) && handler.EventCallback (application, hookCode, args, ref returncode))
                    return true;
            return false;
        }
    }
}
