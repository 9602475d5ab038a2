using System;
using System.Collections;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.DesignLinks;

namespace Bentley.DesignLinksApp
{
    internal partial class DesignLinksApp
    {
        /// <summary>The loaded add-in; null before the host has run it and after it unloads.</summary>
        public static DesignLinksApp Get()
        {
            return s_designLinksApp;
        }

        protected override int Run(string[] commandLine)
        {
            s_designLinksApp = this;
            return 0;
        }

        /// <summary>
        /// The active project's link tree, read once from the link manager and kept until ReloadProjectTree drops it;
        /// null while no project is active.
        /// </summary>
        public ILinkTree ProjectTree
        {
            get
            {
                if (null == m_projectIndexTree)
                {
                    ILinkManager manager = Bentley.DesignLinks.DesignLinks.GetManager();
                    ILinkTreeSpec spec = manager.GetActiveProject();
                    if (null != spec)
                        m_projectIndexTree = manager.ReadLinkTree(spec, false);
                }
                return m_projectIndexTree;
            }
        }

        /// <summary>Activates the project through its keyin, so the change is journalled as the user's own.</summary>
        public void SendKeyinActivateProject(ILinkTreeSpec spec)
        {
            if (null == spec)
                return;
            string keyin = "PROJECT TREE ACTIVATE \"" + spec.GetFilePath() + "\" \"" + spec.GetTreeName() + "\"";
            Bentley.Internal.MicroStation.Session.Instance.Keyin(keyin);
        }

        /// <summary>
        /// Shows the resource text of messageID, with {0} and {1} replaced by the names, in the message center:
        /// priority 10 (mdlMessageBoxIcon.Error) as an error, any other as information. Returns the text.
        /// </summary>
        public static string ShowMessage(int priority, string messageID, string name, string name2)
        {
            string message = string.Format(GetResourceString(messageID), name, name2);
            MessageCenter messageCenter = null == s_designLinksApp ? null : s_designLinksApp.MessageCenter;
            if (null != messageCenter)
            {
                if (mdlMessageBoxIcon.Error == priority)
                    messageCenter.ShowErrorMessage(message, null, false);
                else
                    messageCenter.ShowInfoMessage(message, null, false);
            }
            return message;
        }

        private readonly System.Collections.Generic.List<string> m_journal = new System.Collections.Generic.List<string>();

        /// <summary>Records a keyin the panel's own work stands for, as the user could type it again; it is not run.</summary>
        public void JournalKeyin(string keyin)
        {
            m_journal.Add(keyin);
        }

        /// <summary>The keyins JournalKeyin recorded, oldest first.</summary>
        public System.Collections.Generic.IList<string> JournaledKeyins
        {
            get { return m_journal.AsReadOnly(); }
        }

        /// <summary>
        /// Fills the list with one item per tree spec (its name, the spec as the item's tag), replacing what it held;
        /// with selectFirst the first item is selected.
        /// </summary>
        public static void LoadListViewWithLinkTrees(ListView listView, ArrayList treeSpecs, bool selectFirst)
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            if (null != treeSpecs)
            {
                foreach (ILinkTreeSpec spec in treeSpecs)
                {
                    ListViewItem item = new ListViewItem(spec.GetTreeName());
                    item.Tag = spec;
                    listView.Items.Add(item);
                }
            }
            if (selectFirst && listView.Items.Count > 0)
                listView.Items[0].Selected = true;
            listView.EndUpdate();
        }
    }
}
