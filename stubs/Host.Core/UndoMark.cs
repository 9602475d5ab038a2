// Stand-in for the host program: an undo mark: the changes made while it is open become one step of the undo history
// (kept in memory), named by its description, when it is cleared after being marked modified.
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation
{
    public class UndoMark
    {
        private static readonly List<string> s_history = new List<string> ();
        private readonly string m_description;
        private bool m_cleared;

        public UndoMark (string description, bool startNewCommand)
        {
            m_description = description;
        }

        /// <summary>The undo steps recorded so far, oldest first.</summary>
        public static IList<string> History
        {
            get { lock (s_history) return s_history.ToArray (); }
        }

        public bool Modified { get; set; }

        /// <summary>Closes the mark: a modified mark becomes an undo step.</summary>
        public void Clear ()
        {
            if (m_cleared)
                return;
            m_cleared = true;
            if (Modified)
            {
                lock (s_history)
                    s_history.Add (m_description);
            }
        }
    }
}
