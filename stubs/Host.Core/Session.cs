// Stand-in for the host program: the session: typed keyins and queued commands. A queued command runs the handler
// registered for its number (the host's command table).
using System;
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation
{
    public class Session
    {
        private static readonly Session s_instance = new Session ();
        private readonly Dictionary<int, Action<string>> m_commandHandlers = new Dictionary<int, Action<string>> ();

        public static Session Instance
        {
            get { return s_instance; }
        }

        public void Keyin (string keyin)
        {
            HostSession.ProcessKeyin (keyin);
        }

        /// <summary>Registers what a command number runs; the unparsed text is its argument.</summary>
        public void AddCommandHandler (int commandNumber, Action<string> handler)
        {
            m_commandHandlers[commandNumber] = handler;
        }

        /// <summary>Runs the command of that number with its unparsed text; false when no handler takes the number.</summary>
        public bool EnqueueCmd (int commandNumber, string taskId, string unparsed, bool fromUser)
        {
            Action<string> handler;
            if (!m_commandHandlers.TryGetValue (commandNumber, out handler))
            {
                Bentley.MicroStation.AddIn.HostMessageCenter.ShowErrorMessage ("Unknown command " + commandNumber + " of " + taskId, null, false);
                return false;
            }
            handler (unparsed);
            return true;
        }
    }
}
