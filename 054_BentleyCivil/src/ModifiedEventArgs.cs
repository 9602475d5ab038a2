/*
 * Event arguments that keep the ModificationType passed to the constructor in m_Type.
 */
using System;

namespace Bentley.Civil {
    public class ModifiedEventArgs : EventArgs {
        private ModificationType m_Type;

        public ModifiedEventArgs(ModificationType type) {
            m_Type = type;
        }
    }
}
