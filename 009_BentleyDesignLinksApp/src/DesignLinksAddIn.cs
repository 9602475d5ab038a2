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
            Session.Instance.Keyin(keyin);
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
