/*
 * Shows the given DTM names in a sorted checked list, all checked at first, and after OK exposes
 * the checked names through SelectedDTMs. The constructor holds the input in SelectedDTMs until
 * Load copies it into the list and clears it, so the property then collects only the names still
 * checked when OK is clicked.
 */
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.DTM
{
    /// <summary>
    /// Allow choose one or more DTM's
    /// </summary>
    public partial class DlgChooseDTM : DlgParent
    {
        /// <summary>
        /// Return the DTMs checked by the user.
        /// </summary>
        public List<string> SelectedDTMs { get; private set; }

        /// <summary>
        /// ChooseDTM dialog.
        /// </summary>
        /// <param name="existingDTMs">List of DTM.</param>
        public DlgChooseDTM(List<string> existingDTMs)
        {
            SelectedDTMs = new List<string>();
            SelectedDTMs.AddRange(existingDTMs);

            InitializeComponent();
        }

        private void DlgChooseDTM_Load(object sender, EventArgs e)
        {
            foreach (string s in SelectedDTMs)
            {
                this.checkedListDTM.Items.Add(s, true);
            }

            // Without this clear, OK would append the checked names after the original input,
            // duplicating them.
            SelectedDTMs.Clear();
        }

        private void checkedListDTM_SelectedValueChanged(object sender, EventArgs e)
        {
            // This tests highlighted items, not checked ones.
            this.buttonOK.Enabled = !(this.checkedListDTM.SelectedItems.Count == 0);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.checkedListDTM.CheckedItems.Count; i++)
            {
                // The list is sorted, so names come back in sorted order, not input order.
                SelectedDTMs.Add(this.checkedListDTM.CheckedItems[i].ToString());
            }

            this.DialogResult = DialogResult.OK;
        }
    }
}
