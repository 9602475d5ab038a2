/*
 * Edits five display flags of a stakeout (horizontal, vertical, subdivision, superelevation and
 * widening) through checkboxes. The load handler copies the flags into the boxes; Apply writes all
 * five back and closes with OK, while Cancel closes without touching the stakeout.
 */
using System;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using TortaTix.Roads.HorizontalAlignment;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    public partial class DlgStakeFilter : DlgParent
    {
        private CPStakeout Stakeout { get; set; }

        public DlgStakeFilter(CPStakeout stakeout)
        {
            // The stakeout is first read in the Load handler, which runs when the form is shown,
            // so the boxes always start from its current flags.
            this.Stakeout = stakeout;
            this.InitializeComponent();
        }

        private void DlgStakeFilter_Load(object sender, EventArgs e)
        {
            this.checkHorizontal.Checked = this.Stakeout.ShowHorizontal;
            this.checkVertical.Checked = this.Stakeout.ShowVertical;
            this.checkSubdivision.Checked = this.Stakeout.ShowSubdivision;
            this.checkSuperElevation.Checked = this.Stakeout.ShowSuperelevation;
            this.checkWidening.Checked = this.Stakeout.ShowWidening;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            this.Stakeout.ShowHorizontal = this.checkHorizontal.Checked;
            this.Stakeout.ShowVertical = this.checkVertical.Checked;
            this.Stakeout.ShowSubdivision = this.checkSubdivision.Checked;
            this.Stakeout.ShowSuperelevation = this.checkSuperElevation.Checked;
            this.Stakeout.ShowWidening = this.checkWidening.Checked;
            
            DialogResult = DialogResult.OK;
        }
    }
}
