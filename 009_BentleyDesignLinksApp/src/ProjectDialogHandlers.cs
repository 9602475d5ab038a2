using System;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.DesignLinks;
using Bentley.DesignExplorer;

namespace Bentley.DesignLinksApp
{
    // The link tree panel's handlers of keys, of its browse button and of dropped data, and what it does once shown.
    partial class ProjectDialog
    {
        /// <summary>Starts with no queued reload tasks.</summary>
        public ProjectDialog()
        {
            m_taskList = new System.Collections.Generic.List<TreeDialogTask>();
        }

        /// <summary>Delete deletes the selected links, F2 renames the selected one, F5 refreshes, all through their keyins.</summary>
        private void KeyDownCallback(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    Bentley.Internal.MicroStation.Session.Instance.Keyin("PROJECT DELETE");
                    e.Handled = true;
                    break;
                case Keys.F2:
                    Bentley.Internal.MicroStation.Session.Instance.Keyin("PROJECT RENAME");
                    e.Handled = true;
                    break;
                case Keys.F5:
                    Bentley.Internal.MicroStation.Session.Instance.Keyin("PROJECT TREE REFRESH");
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>The browse button opens the link set manager.</summary>
        private void LinkTreeBrowseMouseUpCallback(object sender, MouseEventArgs e)
        {
            if (MouseButtons.Left == e.Button)
                Keyins.command_OpenProjectManageDialog(null);
        }

        /// <summary>
        /// True when the dropped data names link nodes (as the link trees' clipboard text) whose trees this session
        /// opens: a drag within this session; anything else came from outside.
        /// </summary>
        private bool IsSourceFromSameSession(IDataObject dataObjectIn)
        {
            string clipboardData = null == dataObjectIn ? null : dataObjectIn.GetData(DataFormats.UnicodeText) as string;
            if (string.IsNullOrEmpty(clipboardData) || !clipboardData.TrimStart().StartsWith("<"))
                return false;
            bool sameSession = true;
            bool anyTree = false;
            try
            {
                Bentley.DesignLinks.DesignLinks.ProcessClipboardData(clipboardData, delegate(string fileName, string treeName, ECInstanceList monikers, object userArg)
                {
                    anyTree = true;
                    if (null == Bentley.DesignLinks.DesignLinks.Open(fileName, treeName))
                        sameSession = false;
                }, null);
            }
            catch (System.Xml.XmlException)
            {
                return false;
            }
            return anyTree && sameSession;
        }

        /// <summary>
        /// Once the panel shows: the link set picker is filled with the active project chosen, the active project's
        /// links are shown and the tools enabled by it.
        /// </summary>
        public void DoPostOpenInitialization()
        {
            ReloadProjectPicker(false);
            ReloadLinkTree();
        }
    }
}
