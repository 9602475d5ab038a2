using System;
using System.Collections;
using System.Windows.Forms;
using Bentley.Ustn.Raster;

namespace Bentley.RasterManager
    {
    public partial class AttachSettingsForm
        {
        // ---------------------------------------------------------------------------------------
        //  Ask for the open password of the protected file; it is kept for the file's next opening.
        // ---------------------------------------------------------------------------------------
        private void PasswordClickEvent (object sender, EventArgs eventArgs)
            {
            RasterTag rasterTag = (RasterTag) ((MenuItem) sender).Tag;
            PasswordManager.Get ().Retrieve (rasterTag.Item.Filespec, 0, true);
            }

        // ---------------------------------------------------------------------------------------
        //  Choose the pages of the selected multi-page file; pages taken out of the choice leave the agenda.
        // ---------------------------------------------------------------------------------------
        unsafe private void PageSelectionClickEvent (object sender, EventArgs eventArgs)
            {
            TreeNode groupNode = m_pTreeView.SelectedNode;
            if (null == groupNode || 0 == groupNode.Nodes.Count)
                return;

            //  One flag per page of the file, set for the pages the agenda holds.
            RasterTag firstTag = (RasterTag) groupNode.Nodes[0].Tag;
            uint numberOfPages = 0;
            firstTag.Item.GetPageNumber (&numberOfPages);
            bool[] attachPages = new bool[numberOfPages];
            foreach (TreeNode pageNode in groupNode.Nodes)
                {
                uint page = ((RasterTag) pageNode.Tag).Item.GetPageNumber (null);
                if (page < numberOfPages)
                    attachPages[page] = true;
                }

            using (MultiPageForm form = new MultiPageForm (firstTag.Item.Filespec, attachPages))
                {
                if (DialogResult.OK != form.ShowDialog ())
                    return;
                }

            ArrayList indexList = new ArrayList ();
            foreach (TreeNode pageNode in groupNode.Nodes)
                {
                RasterTag pageTag = (RasterTag) pageNode.Tag;
                uint page = pageTag.Item.GetPageNumber (null);
                if (page < numberOfPages && !attachPages[page])
                    indexList.Add (pageTag.Index);
                }

            m_ignoreSelectStateChange = true;
            RemoveNodes (indexList);
            m_pTreeView.Nodes.Clear ();
            AddNodesToTree (null);
            SetNodesSelection ();
            m_ignoreSelectStateChange = false;
            }
        }

    internal partial class PreviewControl
        {
        /// <summary>
        /// Shows the page's thumbnail (the raster engine renders it into the page's bitmap) when preview is on, else
        /// clears the control.
        /// </summary>
        internal void SynchPreview (int pageIndex, bool previewOn)
            {
            m_previewOn = previewOn;
            m_drawBitmap = (pageIndex >= 0 && pageIndex < m_bitmaps.Length) ? m_bitmaps[pageIndex] : null;
            Invalidate ();
            }
        }
    }
