/*
 * Shows the view's HUD markers as a tri-state tree of checkable nodes and rebuilds it from
 * WorkingSettings each time the panel becomes visible. The editing-context pointer supplies the
 * selected view number. UpdateControlValues clears the tree and its image list and refills them,
 * and EnsureImageIsInTreeView adds icons to an ImageList that is created on demand and owned by
 * m_componentContainer. m_suppressSendingChangeMessages is raised while the constructor and the
 * refresh populate controls, and the container is disposed along with the panel.
 */
using Bentley.Ustn;

using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Bentley.ViewAttributesDialog.Core
{
    sealed partial class HudMarkersPopupPanel : Panel
    {
        // =====================================================================================
        // Zero-initialized Data
        // =====================================================================================
        TreeView m_hudMarkersTree;
        /// <summary>
        /// Raised by the constructor and by UpdateControlValues while they populate the controls,
        /// then lowered when each of them finishes.
        /// </summary>
        bool m_suppressSendingChangeMessages;

        /// <summary>
        /// Owns components created for this panel, such as the tree's ImageList, so disposing it
        /// releases them.
        /// </summary>
        private IContainer m_componentContainer; // Needed to mimic C++/CLI behaviour...
        /// <summary>
        /// Unmanaged editing context that this panel does not own. It must be valid before the
        /// panel becomes visible, because the refresh dereferences it.
        /// </summary>
        unsafe VADEditingContext* m_editingContext;

        // =====================================================================================
        // Constructor / Dtor
        // =====================================================================================
        public unsafe HudMarkersPopupPanel(VADEditingContext *vadContext)
        {
            // The container and the context are set before the try block so that Dispose in the
            // catch block can release the container.
            m_componentContainer = new System.ComponentModel.Container();
            m_editingContext = vadContext;
            try
            {
                m_suppressSendingChangeMessages = true;
                Controls.AddRange(CreateControls());
                MinimumSize = new Size(100, 50);
                m_suppressSendingChangeMessages = false;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        void DisposeComponents()
        {
            if (null != m_componentContainer)
                m_componentContainer.Dispose();

            // NOTE: We don't need to manually dispose our member variables since they
            // will be automatically disposed by the clean-up mechanisms in .NET...
        }

        // =====================================================================================
        // Protected Member Functions
        // =====================================================================================
        protected override sealed void OnVisibleChanged(EventArgs args)
        {
            // The tree is refreshed only when the panel becomes visible, so it reflects the
            // current settings each time the popup opens; hiding the panel does nothing.
            if (this.Visible)
                UpdateControlValues();
        }

        public unsafe void SetEditingContext(VADEditingContext *editingContext_)
        {
            m_editingContext = editingContext_;
        }

        // =====================================================================================
        // Private Member Functions
        // =====================================================================================
        private Control[] CreateControls()
        {
            // The tree is kept in m_hudMarkersTree because every later refill works on it
            // directly.
            m_hudMarkersTree = new HudMarkerTriStateTreeView();

            //-------------------------------
            // Setup the individual controls.
            //-------------------------------
            m_hudMarkersTree.SuspendLayout();

            // AfterCheck is raised for every change to a node's Checked state, including changes
            // made while the tree is being filled.
            m_hudMarkersTree.AfterCheck += OnTreeNodeChecked;

            m_hudMarkersTree.Dock = DockStyle.Fill;
            m_hudMarkersTree.ResumeLayout(false);

            return new Control[] { m_hudMarkersTree };
        }

        private unsafe void UpdateControlValues()
        {
            // Mark the suppress send for the controls.
            m_suppressSendingChangeMessages = true;

            // First, clear out the existing items.
            m_hudMarkersTree.Nodes.Clear();
            // Then, if required, clear out the existing icons.
            if (null != m_hudMarkersTree.ImageList)
            {
                // The old image list is disposed and detached, so EnsureImageIsInTreeView creates
                // a fresh one and icons of markers that no longer exist do not accumulate.
                m_hudMarkersTree.ImageList.Dispose();
                m_hudMarkersTree.ImageList = null;
            }

            // Create the hud markers (if enabled).
            if (Viewport.IsHUDMarkerFromCategoryEnabled(WorkingSettings.HUDMarkers, m_editingContext->DialogIdentity.selectedViewNumber))
            {
                // The markers come from WorkingSettings.HUDMarkers. If no node is added, a single
                // localized placeholder node stands in for the empty list.
                AddTreeViewChildren(m_hudMarkersTree.Nodes, WorkingSettings.HUDMarkers, string.Empty);
                if (0 == m_hudMarkersTree.Nodes.Count)
                    m_hudMarkersTree.Nodes.Add(Utils.GetLocalizedString("ITEMNAME_NoHUDMarkers"));
            }
            else
            {
                // When markers are turned off for the selected view, the tree holds only a
                // localized notice node.
                m_hudMarkersTree.Nodes.Add(Utils.GetLocalizedString("ITEMNAME_HUDMarkersDisabled"));
            }

            // Expand the hud markers.
            m_hudMarkersTree.ExpandAll();

            // Disable the mutations.
            m_suppressSendingChangeMessages = false;
        }

        /// <summary>
        /// pImage must point to a null-terminated character string. The resulting string is used
        /// both as the ImageList key and as the name passed to Utils.GetToggleIcon, and it is
        /// returned to the caller.
        /// </summary>
        private unsafe string EnsureImageIsInTreeView(char *pImage)
        {
            // Create the image list, if required.
            if (null == m_hudMarkersTree.ImageList)
                m_hudMarkersTree.ImageList = new ImageList(m_componentContainer);

            // Add the image, if required.
            string imageKey = new string(pImage);
            // A key that is already present is not added again, so markers with the same image
            // share one icon.
            if (!m_hudMarkersTree.ImageList.Images.ContainsKey(imageKey))
                m_hudMarkersTree.ImageList.Images.Add(imageKey, Utils.GetToggleIcon(imageKey));
            return imageKey;
        }

        protected override sealed void Dispose(bool disposing)
        {
            // On the disposing path the component container is released first, and the finally
            // block ensures the base panel is disposed even if that release throws.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path only the base is called, and managed members are left
                // alone.
                base.Dispose(false);
            }
        }
    }
}
