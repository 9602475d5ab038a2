using System;
using System.Collections.Generic;

namespace Bentley.DesignExplorer.ElementExplorer
{
    /// <summary>
    /// Sends a keyin through the host's input queue, as ElementExplorer.SendKeyin does.
    /// </summary>
    internal static class KeyinSender
    {
        internal static unsafe int Send (string keyIn)
        {
            if (String.IsNullOrEmpty (keyIn))
                return 32768;
            byte[] bytes = System.Text.Encoding.Default.GetBytes (keyIn + "\0");
            fixed (byte* keyinString = bytes)
                ElementExplorer.SendKeyin ((sbyte*) keyinString);
            return 0;
        }
    }

    public partial class KeyinAction
    {
        /// <summary>
        /// Sends the action's keyin; the nodes are not read.
        /// </summary>
        protected virtual int SendKeyin (List<NavigatorNode> nodesIn)
        {
            return KeyinSender.Send (m_keyIn);
        }
    }

    public partial class KeyinMenuAction
    {
        /// <summary>
        /// Sends the action's keyin; the nodes are not read.
        /// </summary>
        protected virtual int SendKeyin (List<NavigatorNode> nodesIn)
        {
            return KeyinSender.Send (m_keyIn);
        }
    }
}
