// Stand-in for the EC presentation framework: the context menu a grid is about to show, for its handlers to change.
using System;
using System.Windows.Forms;

namespace Bentley.EC.Presentation.View
{
    public class MenuEventArgs : EventArgs
    {
        private readonly ContextMenuStrip m_contextMenu;

        public MenuEventArgs (ContextMenuStrip contextMenu)
        {
            m_contextMenu = contextMenu;
        }

        public ContextMenuStrip ContextMenu
        {
            get { return m_contextMenu; }
        }
    }
}
