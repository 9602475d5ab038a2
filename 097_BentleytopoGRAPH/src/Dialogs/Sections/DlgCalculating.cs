/*
 * Progress dialog: the bar's range is fixed at construction, and callers move the bar with
 * RefreshValue.
 */
using System;
using Bentley.topoGRAPH.Dialogs.DlgBasic;


namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgCalculating : DlgBasic.DlgParent                         
    {
        /// <summary>
        /// The progress control exists only after InitializeComponent, so the range is applied
        /// afterwards.
        /// </summary>
        public DlgCalculating(int min, int max )
        {
            InitializeComponent();
            progress.Minimum = min;
            progress.Maximum = max;
        }

        private void DlgCalculating_Load(object sender, EventArgs e)
        {

        }

        public void RefreshValue(int value)
        {
            progress.Value = value;
        }
    }
}
