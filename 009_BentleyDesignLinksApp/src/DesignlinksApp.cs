using System;
using System.Drawing;

using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Win32;

using Bentley.MicroStation;

using Bentley.MicroStation.Interfaces;

using Bentley.MicroStation.WinForms;

using Bentley.Windowing;

using Bentley.DesignLinks;
using ActionType = Bentley.DesignExplorer.ActionType;

namespace Bentley.DesignLinksApp
{
    internal class DesignLinksChangeHandler : ITreeChangeHandler, IProjectChangeHandler, INodeChangeHandler
    {
        // ============================================================================================
        // Callbacks and Related Public Methods:
        // ============================================================================================

        #region Callbacks and Related Public Methods

        // ====================================================================================================
        // ProjectChange Handling:
        // ====================================================================================================

        #region DesignLinks ProjectChange Handling

        private delegate void
        TimerDelegate(int userArg, int timerHandle);
        private bool
        m_deferringProjectChange;
        private bool
        m_gotProjectChange;
        private int
        m_timerHandle;
        private Delegate
        m_timerDelegate;

        public static void RespondToProjectChange()
        {
            DesignLinksApp DLApp = DesignLinksApp.Get();

            DLApp.SynchSource();
            TreeDialogBase TDLGProject          = DesignLinksApp.GetTreeDialog(LinkTreeKey.Project);
            ProjectDialog ProjectDLG            = TDLGProject as ProjectDialog;
            ManageLinkSetsDialog ManageSetsDLG  = ManageLinkSetsDialog.Get();

            if ((null == ProjectDLG) && (null == ManageSetsDLG))
                return; // Nothing to do

            if (null != ProjectDLG)
                ProjectDLG.SynchProjectPicker();

            if (null != ManageSetsDLG)
                ManageSetsDLG.ReloadLinkTreeList();

            if (null != ProjectDLG)
                ProjectDLG.ReloadLinkTree();
        }

        /// <summary>
        /// A link set was stored or deleted: the panel's set picker and the manager's list are filled again.
        /// </summary>
        public virtual void
        OnTreeChange(ILinkTreeSpec treeSpec)
        {
            ProjectDialog projectDLG = ProjectDialog.Get();
            if (null != projectDLG)
                projectDLG.ReloadProjectPicker(false);

            ManageLinkSetsDialog manageSetsDLG = ManageLinkSetsDialog.Get();
            if (null != manageSetsDLG)
                manageSetsDLG.ReloadLinkTreeList();
        }

        public void
        DeferredTimerCallback(int userArg, int timerHandle)
        {
            RespondToProjectChange();
        }

        public virtual void
        OnNodeChange(ILinkTreeSpec treeSpec, ILinkTree tree, ActionType action, INodeChangeEventArray events)
        {
            if ((LinkTreeKey.Project == treeSpec.GetTypeKey()))
            {
                DesignLinksApp DLApp = DesignLinksApp.Get();
                TreeDialogBase dialog = DesignLinksApp.GetTreeDialog(LinkTreeKey.Project);
                if (null!=dialog)
                {
                    ILinkTree projectTree   = DesignLinksApp.Get().ProjectTree;
                    if (null != projectTree && 0 == treeSpec.CompareTo(projectTree.GetTreeSpec()))
                        dialog.ReloadLinkTree();
                }
            }
        }
        public virtual void
        OnProjectChange(IProjectChangeEvent changeEvent)
        {
            if (ProjectChangeType.Changed == changeEvent.GetChangeType())
            {
                if (m_deferringProjectChange)
                {
                    m_gotProjectChange = true;
                    return;
                }
                else
                {
                    RespondToProjectChange();
                }
            }
        }
        #endregion

        #endregion // Callbacks and Related Public Methods
    }

    abstract internal class AspectRatioDialogBase : Adapter
    {
        private double m_aspectRatio;  /* scale applied to x-sizes and x-positions */

        // ============================================================================================
        // Abstract Methods:
        // ============================================================================================

        abstract protected string AspectRatioKey { get; }

        // ============================================================================================
        // Private Methods:
        // ============================================================================================

        private int ApplyAspectRatio(int xValue)
        {
            return (int)(m_aspectRatio * xValue);
        }

        // ============================================================================================
        // Protected Methods:
        // ============================================================================================

        protected AspectRatioDialogBase()
        {
            bool    inited  = false;
            try
            {
                string  ratioStr    = DesignLinksApp.GetResourceString(this.AspectRatioKey);
                m_aspectRatio       = 1.0;
                // Remove note string from AspectRatio if necessary.
                int     noteOffset  = ratioStr.IndexOf("ãü");
                if(-1!=noteOffset)
                    ratioStr    = ratioStr.Remove(noteOffset);

                if (0 >= ratioStr.Length)
                {
                    // This is bad, but we'll use a default panic value.
#if DEBUG
                    Debug.Assert(false);
#endif
                    inited              = true;
                    return;
                }

                if (true == Double.TryParse(ratioStr, out m_aspectRatio))
                {
                    inited              = true;
                    return;
                }

                // This is bad, but we'll use a default panic value.
                m_aspectRatio           = 1.0;
#if DEBUG
                Debug.Assert(false);
#endif

                inited                  = true;
            }
            finally
            {
                if (false == inited)
                    base.Dispose(true);
            }
        }

        protected Size ItemSize(int width, int height)
        {
            Size rc = new Size(this.ApplyAspectRatio(width), height);
            return rc;
        }

        protected Point ItemLocation(int xPos, int yPos)
        {
            Point rc = new Point(this.ApplyAspectRatio(xPos), yPos);
            return rc;
        }
    }
}
