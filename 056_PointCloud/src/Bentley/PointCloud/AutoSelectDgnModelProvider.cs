/*
 * Keeps the selection of a navigator tree's top-level nodes across reloads. The selected node's
 * index under the root is stored as an application preference keyed by the provider's Name plus
 * "-SelectedNodeIndex". OnSelectChanged writes that index when the user selects a node.
 * OnRegisterNode selects the node at that index again when nodes are registered. Both handlers act
 * only while AutoNodeSelection is true, and it starts false. ScheduleRefill starts a 50 ms timer
 * whose tick calls the overridable OnRefillTimeout once a message queue exists, then stops.
 */
using System;
using System.Windows.Forms;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Windowing;
using Bentley.UI.Controls.WinForms.GroupPanel;
using DEEx = Bentley.DesignExplorer.ElementExplorer;

using Bentley.MicroStation;
using Bentley.MicroStation.Templates.Support;
using Bentley.UI.Controls.WinForms;

namespace Bentley.PointCloud
{
    public class AutoSelectDgnModelProvider : DgnModelProvider
    {
        #region Constructor
        /// <summary>
        /// Hides levels, attachments, named groups, rasters and point clouds from the tree, and
        /// hooks the two selection handlers; if any step throws, the finally block disposes the
        /// half-built provider.
        /// </summary>
        public AutoSelectDgnModelProvider (MicroStation.AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn, ModelHandle modelHandleIn) : base (addIn, nameIn, stringLocalizerIn, modelHandleIn)
            {
            // Starts off so neither handler touches the preference until a caller sets
            // AutoNodeSelection.
            m_autoSelect = false;
            bool initialized = false;
            try
                {
                CreateElementRefRegistry ();
                ShowModelLevels = false;
                ShowFileLevels = false;
                ShowAttachments = false;
                ShowNamedGroups = false;
                ShowRasters = false;
                ShowPointClouds = false;

                // Uses the same one-character delimiter that SetSelectedNode puts between the
                // root's path name and a child name.
                NavigatorTree.TreeView.PathSeparator = new string (NavigatorTree.PathDelimiter, 1);
                NavigatorTree.RegisterNode += new NavigatorTreeEventHandler (OnRegisterNode);
                NavigatorTree.SelectChanged += new NavigatorTreeEventHandler (OnSelectChanged);
                initialized = true;
                }
            finally
                {
                // Clean up if we failed during our initialization
                if (!initialized)
                    Dispose (true);
                }
            }
        bool m_autoSelect;
        #endregion // Constructor

        #region Public interface
        public virtual bool AutoNodeSelection
            {
            get
                {
                return m_autoSelect;
                }
            set
                {
                m_autoSelect = value;
                }
            }

        /// <summary>
        /// Builds the child's path from the root's path name, the delimiter and nodeName, and
        /// stores the found node's index, e.g. 3, under the preference. The reload it schedules
        /// lets OnRegisterNode select that node. A name with no matching node changes nothing.
        /// </summary>
        public void SetSelectedNode(string nodeName)
            {
            // A lookup needs a root, so the tree is loaded first when none exists yet.
            if (null == NavigatorTree.RootNavigatorNode)
                NavigatorTree.Reload();
            NavigatorNode navigatorNode = NavigatorTree.GetNavigatorNodeByPathName (NavigatorTree.RootNavigatorNode.PathName + NavigatorTree.PathDelimiter + nodeName, /*autoExpandAncestors*/true);
            if (null != navigatorNode)
                {
                int selectedIndex = navigatorNode.IndexUnderParent;
                PointCloudApp.AppObject.SetPreference (Name+"-SelectedNodeIndex", selectedIndex.ToString ());
                ScheduleReload ();
                }
            }
        #endregion
        #region Other methods

        /// <summary>
        /// The timer is created once and reused; calls made while it is running add nothing, so a
        /// burst of requests gives a single OnRefillTimeout.
        /// </summary>
        public void ScheduleRefill()
            {
            if (null == m_refillTimer)
                {
                m_refillTimer = new Timer ();
                m_refillTimer.Interval = 50;
                m_refillTimer.Tick += new EventHandler (OnRefillTimeoutCallBack);
                }
            if (!m_refillTimer.Enabled)
                m_refillTimer.Start ();
            }


        /// <summary>
        /// Falls back to the base default only when nothing is selected, so a selection restored by
        /// OnRegisterNode during the reload is kept.
        /// </summary>
        protected override void DefaultSelectionOnReload()
            {
            if (NavigatorTree.GetSelectedNavigatorNodes().Count == 0)
                base.DefaultSelectionOnReload();
            }

        /// <summary>
        /// Empty hook for subclasses; the timer tick calls it.
        /// </summary>
        protected virtual void OnRefillTimeout (object senderIn, System.EventArgs eventArgsIn)
            {
            }
        #endregion // Other methods

        #region Private implementation
        private Timer m_refillTimer;

        /// <summary>
        /// With a stored value of "2", the first registered node that is a direct child of the root
        /// and has index 2 under it becomes the tree view's selection. With no stored value,
        /// nothing is selected.
        /// </summary>
        private void OnRegisterNode (object senderIn, NavigatorTreeEventArgs eventArgsIn)
            {
            if (AutoNodeSelection)
                {
                string selectedIndexString = PointCloudApp.AppObject.GetPreference (Name + "-SelectedNodeIndex");
                if (null != selectedIndexString)
                    {
                    int selectedIndex = Convert.ToInt32 (selectedIndexString);
                    foreach (NavigatorNode node in eventArgsIn.Nodes)
                        {
                        if (node.Parent == NavigatorTree.RootNavigatorNode && node.IndexUnderParent == selectedIndex)
                            {
                            UI.Controls.WinForms.MultiSelectTreeView treeView = node.NavigatorTree.TreeView;
                            // Auto selection is off while the tree view's selection is set, so
                            // OnSelectChanged skips rewriting the preference if that assignment
                            // raises SelectChanged; it is turned back on afterwards.
                            AutoNodeSelection = false;
                            treeView.SelectedNode = node.TreeNode;
                            AutoNodeSelection = true;
                            break;
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Stores the index of the first node in the event that is the root itself (no parent) or a
        /// direct child of the root. Deeper nodes leave the stored index as it was.
        /// </summary>
        private void OnSelectChanged (object senderIn, NavigatorTreeEventArgs eventArgsIn)
            {
            if (AutoNodeSelection)
                {
                foreach (NavigatorNode node in eventArgsIn.Nodes)
                    {
                    if (null == node.Parent || node.Parent == NavigatorTree.RootNavigatorNode)
                        {
                        int selectedIndex = node.IndexUnderParent;
                        PointCloudApp.AppObject.SetPreference (Name + "-SelectedNodeIndex", selectedIndex.ToString ());
                        break;
                        }
                    }
               }
            }


        /// <summary>
        /// While AppMessageQueue.Current is still zero, the timer keeps running and retries every
        /// 50 ms. Once it is non-zero, the hook runs and the timer stops.
        /// </summary>
        private void OnRefillTimeoutCallBack (object senderIn, System.EventArgs eventArgsIn)
            {
            if (IntPtr.Zero != AppMessageQueue.Current)          // already past that state (i.e loading/unloading basicserver) ?
                {
                OnRefillTimeout (senderIn, eventArgsIn);
                m_refillTimer.Stop ();
                }
            }
        #endregion //Private implementation
        }
    }
