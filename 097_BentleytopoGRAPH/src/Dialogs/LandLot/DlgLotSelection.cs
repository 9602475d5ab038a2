/*
 * A dialog lets the user pick one block of a lot plan and one or more of that block's lots, then
 * on OK runs one of three lot operations chosen by the dialog type. The constructor takes the lot
 * plan from the document and calls TGUtilities.BuildLotBlocksFromXAttributes when the plan has no
 * blocks. The Load handler fills the block list and selects the first block, which fills the lot
 * list. Picking lots enables OK, and OK stores the block index and lot indexes in public
 * properties before passing them, with the document, the plan index and the progress bar, to the
 * chosen operation. CPLotsListItem pairs a display name with its position in the collection it
 * came from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using CPGraphic.Document;
using TortaTix.GeoReferencing;

namespace Bentley.topoGRAPH.Dialogs.LandLot
{
    public class DlgLotSelection : DlgParent
    {
        #region Private Properties

        private CPGraphDoc currentDrawingDoc = null;
        /// <summary>
        /// Stays null when the document has no lot plans, and then Load leaves both lists empty.
        /// </summary>
        private CPLotPlan lotPlan = null;
        private int idxLotPlan = -1;
        /// <summary>
        /// The dialog type: 0 and 1 each set a title and run an operation on OK, and 2 runs the
        /// exclusion. Any other value gets the exclusion title, but OK runs nothing for it.
        /// </summary>
        private int operation = -1;

        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.EditControls.UIButton btCancel;
        private Janus.Windows.EditControls.UIButton btOk;
        private System.Windows.Forms.ListBox listBoxBlocks;
        private System.Windows.Forms.Label labelBlocks;
        private System.Windows.Forms.Label labelLots;
        private System.Windows.Forms.ListBox listBoxLots;
        private Janus.Windows.EditControls.UIButton btSelectAll;
        private Janus.Windows.EditControls.UIButton btUnselectAll;
        private Janus.Windows.EditControls.UIProgressBar uiProgress;
        private System.Windows.Forms.Label labelProgress;

        #endregion

        #region Public Properties

        /// <summary>
        /// Set only in btOk_Click. It is a position in lotPlan.Blocks, and LotIndexList holds lot
        /// positions within that block.
        /// </summary>
        public int BlockIdx { get; set; }
        public List<int> LotIndexList { get; set; }

        #endregion

        #region Public Methods

        public DlgLotSelection(int dlgType, CPGraphDoc graphDoc, int lotPlanIdx = 0)
        {
            InitializeComponent();
            this.operation = dlgType;
            if (operation == 0)
                this.Text = LandLotStrings.LotSelectionText;
            else if (operation == 1)
                this.Text = LandLotStrings.SheetCreationText;
            else 
                this.Text = LandLotStrings.LotsExclusion;
            this.idxLotPlan = lotPlanIdx;
            // When plans exist, lotPlanIdx must be a valid index into LotPlans. The default of 0
            // takes the first plan.
            if (graphDoc.LotPlans != null && graphDoc.LotPlans.Count > 0)
            {
                this.lotPlan = graphDoc.LotPlans[lotPlanIdx];
                if (this.lotPlan.Blocks.Count == 0)
                    TGUtilities.BuildLotBlocksFromXAttributes(graphDoc);
            }
            this.currentDrawingDoc = graphDoc;
        }

        #endregion

        #region Private Methods

        private void DlgMetesAndBounds_Load(object sender, EventArgs e)
        {
            if (this.lotPlan != null)
            {
                PopulateBlocksList();
                // Selecting index 0 raises SelectedIndexChanged, so the lot list is filled for the
                // first block without a click.
                if (this.listBoxBlocks.Items.Count > 0)
                    this.listBoxBlocks.SetSelected(0, true);
            }
        }

        private void listBoxBlocks_SelectedIndexChanged(object sender, EventArgs e)
        {
            CPLotsListItem item = (CPLotsListItem)((ListBox)sender).SelectedItem;
            PopulateLotsList(item);
            // Refilling the lot list leaves no lot selected, so OK stays off until a lot of the
            // new block is picked.
            this.btOk.Enabled = false;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            this.BlockIdx = ((CPLotsListItem)listBoxBlocks.SelectedItem).ItemIndex;
            this.LotIndexList = new List<int>();
            // SelectedItems lists items in ascending list order. For example, picking the third
            // and then the first lot gives [0, 2].
            foreach (var item in listBoxLots.SelectedItems)
            {
                LotIndexList.Add(((CPLotsListItem)item).ItemIndex);
            }
            //--- launch Creation
            if(operation == 0)
            { 
                LotPlan.TGLotsMetesBoundsCreation mbCreation = 
                    new LotPlan.TGLotsMetesBoundsCreation(this.currentDrawingDoc, this.idxLotPlan, this.BlockIdx, this.LotIndexList);
                // The progress bar is passed by ref so the operation can report on this dialog.
                // Because btOk has DialogResult.OK, the form closes once this handler returns.
                mbCreation.ExecuteMBCreation(ref uiProgress);
            }
            else if (operation == 1)
            {
                LotPlan.TGLotsSheetCreation sheetCreation =
                    new LotPlan.TGLotsSheetCreation(this.currentDrawingDoc, this.idxLotPlan, this.BlockIdx, this.LotIndexList);
                sheetCreation.ExecuteSheetCreation(ref uiProgress);
            }
            else if (operation == 2)
            {
                LotPlan.TGLotsExclusion lotsExclusion =
                    new LotPlan.TGLotsExclusion(this.currentDrawingDoc, this.idxLotPlan, this.BlockIdx, this.LotIndexList);
                lotsExclusion.ExecuteLotsExclusion(ref uiProgress);
            }
        }
        private void btSelectAll_Click(object sender, EventArgs e)
        {
            foreach (var item in this.listBoxLots.Items)
            {
                // CPLotsListItem does not override Equals, so IndexOf matches by reference and
                // finds each item at its own position, even when names repeat. With three lots
                // this selects 0, 1 and 2.
                int i = this.listBoxLots.Items.IndexOf(item);
                this.listBoxLots.SetSelected(i, true);
            }
        }
        private void btUnselectAll_Click(object sender, EventArgs e)
        {
            foreach (var item in this.listBoxLots.Items)
            {
                int i = this.listBoxLots.Items.IndexOf(item);
                this.listBoxLots.SetSelected(i, false);
            }
        }
        private void listBoxLots_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK is enabled only while at least one lot is selected. Select All on an empty list
            // leaves it off.
            this.btOk.Enabled = (this.listBoxLots.SelectedItems.Count > 0);
        }
        private void PopulateBlocksList()
        {
            listBoxBlocks.Items.Clear();
            for (int i = 0; i < this.lotPlan.Blocks.Count; i++ )
            {
                // Storing i lets btOk_Click map the selected item straight back to Blocks[i].
                CPLotsListItem item = new CPLotsListItem(this.lotPlan.Blocks[i].Name, i);
                listBoxBlocks.Items.Add(item);
            }
        }
        private void PopulateLotsList(CPLotsListItem blockItem)
        {
            listBoxLots.Items.Clear();
            // Lot indexes start at 0 within this block, not across the whole plan.
            CPLotCollection lots = this.lotPlan.Blocks[blockItem.ItemIndex].Lots;
            for (int i = 0; i < lots.Count; i++)
            {
                CPLotsListItem item = new CPLotsListItem(lots[i].Name, i);
                listBoxLots.Items.Add(item);
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLotSelection));
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.listBoxBlocks = new System.Windows.Forms.ListBox();
            this.labelBlocks = new System.Windows.Forms.Label();
            this.labelLots = new System.Windows.Forms.Label();
            this.listBoxLots = new System.Windows.Forms.ListBox();
            this.btSelectAll = new Janus.Windows.EditControls.UIButton();
            this.btUnselectAll = new Janus.Windows.EditControls.UIButton();
            this.uiProgress = new Janus.Windows.EditControls.UIProgressBar();
            this.labelProgress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // listBoxBlocks
            // 
            resources.ApplyResources(this.listBoxBlocks, "listBoxBlocks");
            this.listBoxBlocks.FormattingEnabled = true;
            this.listBoxBlocks.Name = "listBoxBlocks";
            this.listBoxBlocks.SelectedIndexChanged += new System.EventHandler(this.listBoxBlocks_SelectedIndexChanged);
            // 
            // labelBlocks
            // 
            resources.ApplyResources(this.labelBlocks, "labelBlocks");
            this.labelBlocks.Name = "labelBlocks";
            // 
            // labelLots
            // 
            resources.ApplyResources(this.labelLots, "labelLots");
            this.labelLots.Name = "labelLots";
            // 
            // listBoxLots
            // 
            resources.ApplyResources(this.listBoxLots, "listBoxLots");
            this.listBoxLots.FormattingEnabled = true;
            this.listBoxLots.Name = "listBoxLots";
            this.listBoxLots.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxLots.SelectedIndexChanged += new System.EventHandler(this.listBoxLots_SelectedIndexChanged);
            // 
            // btSelectAll
            // 
            resources.ApplyResources(this.btSelectAll, "btSelectAll");
            this.btSelectAll.Name = "btSelectAll";
            this.btSelectAll.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.btSelectAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btSelectAll.Click += new System.EventHandler(this.btSelectAll_Click);
            // 
            // btUnselectAll
            // 
            resources.ApplyResources(this.btUnselectAll, "btUnselectAll");
            this.btUnselectAll.Name = "btUnselectAll";
            this.btUnselectAll.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.btUnselectAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btUnselectAll.Click += new System.EventHandler(this.btUnselectAll_Click);
            // 
            // uiProgress
            // 
            resources.ApplyResources(this.uiProgress, "uiProgress");
            this.uiProgress.Name = "uiProgress";
            // 
            // labelProgress
            // 
            resources.ApplyResources(this.labelProgress, "labelProgress");
            this.labelProgress.Name = "labelProgress";
            // 
            // DlgLotSelection
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.uiProgress);
            this.Controls.Add(this.btUnselectAll);
            this.Controls.Add(this.btSelectAll);
            this.Controls.Add(this.listBoxLots);
            this.Controls.Add(this.labelLots);
            this.Controls.Add(this.labelBlocks);
            this.Controls.Add(this.listBoxBlocks);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLotSelection";
            this.Load += new System.EventHandler(this.DlgMetesAndBounds_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        #endregion
    }

    /// <summary>
    /// A list box entry that shows ItemName and keeps ItemIndex, the entry's position in the source
    /// collection.
    /// </summary>
    public class CPLotsListItem
    {
        #region Public Properties
        public string ItemName { get; set; }

        public int ItemIndex { get; set; }
        #endregion

        #region CPLotsListItem
        public CPLotsListItem()
        {
            this.ItemName = "";
            // An index of -1 marks an entry that has no source position.
            this.ItemIndex = -1;
        }
        public CPLotsListItem(string name, int index)
        {
            this.ItemName = name;
            this.ItemIndex = index;
        }
        #endregion

        #region ToString
        /// <summary>
        /// The ListBox calls ToString to get each entry's display text.
        /// </summary>
        public override string ToString()
        {
            return (this.ItemName);
        } 
        #endregion
    }
}
