namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Collections.Generic;
    using Bentley.UI.Controls.WinForms;
    using Bentley.MicroStation;
    using DgnModelRef = Bentley.Ustn.DgnModelRef;

    public partial class DgnFileProvider
    {
        /// <summary>
        /// The tree started the selection change (TreeSelectChangingCallback); it is over now.
        /// </summary>
        private void TreeSelectChangedCallback (object senderIn, NavigatorTreeEventArgs eventArgsIn)
        {
            m_inTreeSelectChange = false;
        }

        /// <summary>
        /// Compressing the file changes element references: the file is read anew.
        /// </summary>
        private void CompressFileCallback (AddIn addIn, AddIn.CompressDesignFileEventArgs eventArgsIn)
        {
            ScheduleReload ();
        }

        private void ReferenceAttachedCallback (AddIn addIn, AddIn.ReferenceAttachedEventArgs eventArgsIn)
        {
            ScheduleReload ();
        }

        private void ReferenceDetachedCallback (AddIn addIn, AddIn.ReferenceDetachedEventArgs eventArgsIn)
        {
            ScheduleReload ();
        }

        /// <summary>
        /// The drawing's selection changed: unless the tree itself changed it, the tree follows.
        /// </summary>
        private void ElementSelectionCallback (AddIn addIn, AddIn.SelectionChangedEventArgs eventArgsIn)
        {
            if (m_inTreeSelectChange || m_duringSelectionChange)
                return;

            m_duringSelectionChange = true;
            try
            {
                SynchToSelectionSet ();
            }
            finally
            {
                m_duringSelectionChange = false;
            }
        }

        private void LevelChangeCallback (AddIn addIn, AddIn.LevelChangeEventArgs eventArgsIn)
        {
            ReloadFileLevels ();
        }

        private void TextStyleChangedCallBack (AddIn addIn, AddIn.TextStyleChangeEventArgs eventArgsIn)
        {
            ScheduleReload ();
        }

        /// <summary>
        /// An XAttribute (text style, level usage data) changed: the nodes shown for it are redrawn.
        /// </summary>
        protected void OnXattributeChange (Bentley.Internal.MicroStation.Elements.XAttribute xAttributeIn, AddIn.ChangeTrackKind changeIn)
        {
            ScheduleRefresh (false);
        }

        /// <summary>An XAttribute change was undone or redone: as OnXattributeChange.</summary>
        protected void OnXattributeChangeUndoRedo (Bentley.Internal.MicroStation.Elements.XAttribute xAttributeIn, AddIn.ChangeTrackKind changeIn)
        {
            OnXattributeChange (xAttributeIn, changeIn);
        }

        /// <summary>
        /// Adds the node of a model under the parent (the root when null), at that index (-1: last).
        /// </summary>
        private unsafe NavigatorNode AddModel (NavigatorNode parentNodeIn, DgnModelRef* modelRefIn, int indexIn, bool isActiveIn)
        {
            NavigatorTree localTree = this.NavigatorTree;
            if (null == localTree)
                return null;

            NavigatorNode parentNode = parentNodeIn ?? localTree.RootNavigatorNode;
            if (null == parentNode)
                return null;

            NavigatorNode modelNode = CreateNavigatorNodeForModelRef (this, modelRefIn);
            if (null == modelNode)
                return null;

            localTree.AddNavigatorNode (0, parentNode, modelNode, indexIn);
            if (isActiveIn)
                m_lastActiveModel = modelRefIn;
            return modelNode;
        }
    }
}
