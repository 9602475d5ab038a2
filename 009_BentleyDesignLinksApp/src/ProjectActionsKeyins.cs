using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.DesignExplorer;

namespace Bentley.DesignLinksApp
{
    // What the project's actions, tool buttons and menu items do when picked: each sends its keyin as the user
    // would type it (journalled where it says so).

    partial class ProjectAction
    {
        /// <summary>Sends the action's keyin, with the first node's path after it when the action asks for it.</summary>
        protected int DoAction(List<NavigatorNode> nodesIn)
        {
            string keyin = m_keyin;
            if (m_appendPathToKeyin && null != nodesIn && 0 < nodesIn.Count)
            {
                string path = nodesIn[0].PathName;
                int firstSlash = null == path ? -1 : path.IndexOf("\\");
                if (-1 != firstSlash)
                    keyin = keyin + " " + path.Substring(firstSlash);
            }
            if (m_journalKeyin)
                DesignLinksApp.Get().JournalKeyin(keyin);
            Bentley.Internal.MicroStation.Session.Instance.Keyin(keyin);
            return 0;
        }
    }

    internal partial class ToolDef
    {
        /// <summary>Sends the tool's keyin (a separator sends none).</summary>
        public void DoAction()
        {
            if (string.IsNullOrEmpty(m_keyin) || "-" == m_keyin)
                return;
            if (m_journalKeyin)
                DesignLinksApp.Get().JournalKeyin(m_keyin);
            Bentley.Internal.MicroStation.Session.Instance.Keyin(m_keyin);
        }
    }

    internal partial class KeyinToolMenuItem
    {
        private void SendKeyin(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(m_keyin))
                Bentley.Internal.MicroStation.Session.Instance.Keyin(m_keyin);
        }
    }

    internal partial class KeyinMenuItem
    {
        private void SendKeyin(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(m_keyin))
                Bentley.Internal.MicroStation.Session.Instance.Keyin(m_keyin);
        }
    }
}
