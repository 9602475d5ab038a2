/*
 * Dialog for reviewing and applying superelevation per horizontal-alignment point, built on
 * EditSuper, which supplies the design-speed combo, buttons, PHIInfos and SuperElevWidening. On
 * load it fetches the point info, fills the speed combo, and builds a bound grid with one
 * TagInfoPhi row per point. Selecting a row rebuilds a property panel over that row's
 * CPInfoPHISuper, where values are edited. Apply writes the speed and each tag's superelevation,
 * and run-out where needed, back into SuperElevWidening.PHIInfos by position, then closes with OK.
 * Cancel closes without storing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SysaNix;

using CPControls;

using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;

using TortaTix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.Super;


namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
    /// <summary>
    /// Control edit Superelevation
    /// </summary>
    public class EditSuperelevationControl : EditSuper
    {
        /// <summary>
        /// Components
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Parameters grid and property grid panel
        /// </summary>
        private CPGridEX gridParameters;
        /// <summary>
        /// Hosts the property panel, which SetParametersPropertyGrid replaces on every selection.
        /// </summary>
        private UIGroupBox groupPanel2;

        #region CONSTRUCTORs AND DESTRUCTORS

        /// <summary>
        /// Constructor
        /// </summary>
        public EditSuperelevationControl(CPHAlignment hAlignment, CPPlatform leftPlatform, CPPlatform rightPlatform)
            : base(hAlignment, leftPlatform, rightPlatform)
        {
            // Runs after the base constructor because the designer code wires comboDesignSpeed and
            // the buttons, which EditSuper must already have created.
            this.InitializeComponent();

            this.Name = "EditSuperelevationControl";
        }

        #endregion // CONSTRUCTORs AND DESTRUCTORS

        #region INIT DIALOG

        /// <summary>
        /// Load event
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Events args</param>
        private void EditSuperelevationControl_Load(object sender, EventArgs e)
        {
            // <=== Manage Design mode
            if (this.DesignMode)
                return;
            // ===>

            // Load info phi
            SuperElevWidening.GetPhiInfo();

            // Populate comboboxes
            this.PopulateDesignSpeedCombobox();

            // The combo is filled first so a stored speed can be selected in it; with no stored
            // speed the combo keeps its default.
            if (SuperElevWidening.DesignSpeed.HasValue)
                SetDesignSpeed((double)SuperElevWidening.DesignSpeed.Value);

            // Built after GetPhiInfo so that PHIInfos is loaded when FillParametersGrid walks it.
            CreateParametersGrid();
        }

        /// <summary>
        /// Form Closing event
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Events args</param>
        private void EditSuperelevationControl_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion // INIT DIALOG

        #region GRIDS

        #region PARAMETERS GRID

        /// <summary>
        /// Creates parameters grid
        /// </summary>
        public void CreateParametersGrid()
        {
            // Replaces the Bound mode set in InitializeComponent, before the data source is
            // attached.
            this.gridParameters.BoundMode = BoundMode.Synchronize;

            // A fresh list on every call, so rows from an earlier build are dropped rather than
            // duplicated.
            Tags = new BindingList<TagInfoPhi>();
            // Lets the bound grid see each Add made later in FillParametersGrid.
            Tags.RaiseListChangedEvents = true;

            gridParameters.SetDataBinding(Tags, null);
            // Generates columns from TagInfoPhi's properties; the calls below then hide or format
            // them by property name.
            gridParameters.RetrieveStructure();

            // The column stays in the grid so event handlers can read the CPInfoPHISuper back from
            // a row's cells.
            gridParameters.HideColumn("InfoPhi");

            gridParameters.SetTextColumn("Name", EditSuperelevationControlStrings.PIHName, 0, 90, true, false, EditType.NoEdit);
            gridParameters.SetTextColumn("Type", EditSuperelevationControlStrings.String2, 1, 130, true, false, EditType.NoEdit);
            gridParameters.SetDimensionColumn("Radius1", EditSuperelevationControlStrings.String3, 2, 80, Settings.LinearPrecision, true, false, EditType.NoEdit);
            gridParameters.SetDimensionColumn("Radius2", EditSuperelevationControlStrings.String4, 3, 80, Settings.LinearPrecision, true, false, EditType.NoEdit);

            this.FillParametersGrid();
        }

        /// <summary>
        /// Fills grid
        /// </summary>
        public void FillParametersGrid()
        {
            // Type text is looked up in this table using each point's PhiType as the key.
            var names = CPPhi.GetPhiNames();

            foreach (var oInfo in PHIInfos)
            {
                var t = new TagInfoPhi();
                t.InfoPhi = oInfo;
                t.Name = oInfo.PihName;
                t.Type = names[oInfo.PhiType];
                t.Radius1 = oInfo.Radius1;
                t.Radius2 = oInfo.Radius2;

                Tags.Add(t);
            }

            var gridRow = this.gridParameters.CurrentRow;
            // With no current row, for example when PHIInfos is empty, the panel is built over
            // null.
            var info = gridRow != null ? (CPInfoPHISuper)gridRow.Cells["InfoPhi"].Value : null;
            this.SetParametersPropertyGrid(info);
        }

        /// <summary>
        /// Refresh grid
        /// </summary>
        /// <param name="info">Info PHI</param>
        public void RefreshParametersGrid(CPInfoPHISuper info)
        {
            var rows = this.gridParameters.GetRows();
            foreach (var row in rows)
            {
                // Rows match on the string form of the Name cell, which holds PihName, compared
                // with info.Name. Only the first match is updated, and nothing happens when no row
                // matches.
                if (row.Cells["Name"].Value.ToString() == info.Name.ToString())
                {
                    UpdateParametersGridItem(row, info);
                    return;
                }
            }
        }

        /// <summary>
        /// Updates grid
        /// </summary>
        /// <param name="row">Grid row</param>
        /// <param name="oInfo">Info PHI</param>
        private void UpdateParametersGridItem(GridEXRow row, CPInfoPHISuper oInfo)
        {
            var tag = (TagInfoPhi)row.DataRow;
            // Only InfoPhi is replaced. The Name, Type and radius cells keep the values from
            // FillParametersGrid.
            tag.InfoPhi = oInfo;

            // Redraws the grid so the swapped object shows without rebuilding the rows.
            this.gridParameters.Refresh();
        }

        /// <summary>
        /// Selectionchanged Grid event
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event args</param>
        private void gridParameters_SelectionChanged(object sender, EventArgs e)
        {
            if (gridParameters.SelectedItems.Count > 0)
            {
                // Only the first selected row drives the panel, even if several rows are selected.
                CPInfoPHISuper info = (CPInfoPHISuper)gridParameters.SelectedItems[0].GetRow().Cells["InfoPhi"].Value;
                this.SetParametersPropertyGrid(info);
            }
            else
            {
                // An empty selection still rebuilds the panel, now showing no object.
                this.SetParametersPropertyGrid(null);
            }
        }

        /// <summary>
        /// Property grid
        /// </summary>
        private PGInfoPHI ParametersPropertyGrid { get; set; }

        /// <summary>
        /// Tags
        /// </summary>
        BindingList<TagInfoPhi> Tags { get; set; }

        /// <summary>
        /// Sets property grid
        /// </summary>
        public void SetParametersPropertyGrid(CPInfoPHISuper oInfo)
        {
            // The old panel is detached and disposed before a new one is built, so only one panel
            // sits in groupPanel2 at a time.
            if (this.ParametersPropertyGrid != null)
            {
                this.groupPanel2.Controls.Remove(this.ParametersPropertyGrid);
                this.ParametersPropertyGrid.Dispose();
            }

            this.ParametersPropertyGrid = new PGInfoPHI(AppCfg.Instance.AppSettings, this);

            // The panel is hidden while its layout is set; Dock Fill then overrides the fixed size
            // to match groupPanel2.
            this.ParametersPropertyGrid.Visible = false;
            this.ParametersPropertyGrid.Location = new Point(0, 0);
            this.ParametersPropertyGrid.Size = new Size(1400, 800);
            this.ParametersPropertyGrid.Dock = DockStyle.Fill;
            this.ParametersPropertyGrid.Visible = true;

            // Assigned before the panel is added and shown, so ShowPropertyGrid displays this
            // object, which may be null.
            this.ParametersPropertyGrid.InfoPhi = oInfo;

            this.groupPanel2.Controls.Add(this.ParametersPropertyGrid);

            this.ParametersPropertyGrid.ShowPropertyGrid();
        }

        #endregion // PARAMETERS GRID

        #endregion // GRIDS

        #region ACTIONS

        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Events args</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;

            this.Close();
        }

        /// <summary>
        /// Apply
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Events args</param>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            double? designSpeed = this.GetDesignSpeed();

            // A PositiveInfinity speed leaves the dialog open with nothing stored, neither the
            // speed nor any cross-slope or run-out.
            if (designSpeed == Double.PositiveInfinity)
                return;
            // A null speed is stored as is, clearing any earlier value.
            SuperElevWidening.DesignSpeed = designSpeed;

            // Pairs by position: tag i is written into SuperElevWidening.PHIInfos[i]. With three
            // tags, tag 0 goes to entry 0, tag 2 to entry 2, so both lists must keep the same
            // order and length.
            for (int i = 0; i < Tags.Count; i++)
            {
                var tag = Tags[i];
                SuperElevWidening.PHIInfos[i].SuperElevation = tag.InfoPhi.SuperElevation;
                // Run-out is copied only for points that report needing it; others keep their
                // stored value.
                if (SuperElevWidening.PHIInfos[i].TangentRunOutNeeded)
                {
                    SuperElevWidening.PHIInfos[i].TangentRunOut = tag.InfoPhi.TangentRunOut;
                }
            }

            // Set only after every value is copied, so callers reading OK see the updated
            // PHIInfos.
            this.DialogResult = DialogResult.OK;

            this.Close();
        }

        private void comboDesignSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Flags the edit in the base state so a speed change counts as a change to the
            // parameters.
            this.bParametersEdited = true;
        }

        #endregion // ACTIONS

        #region INIT COMPONENT

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
        {
            // Disposes only the designer container; the property panel is held in Controls and is
            // not disposed by this check.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Component initializer
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSuperelevationControl));
            this.gridParameters = new CPControls.CPGridEX();
            this.groupPanel2 = new Janus.Windows.EditControls.UIGroupBox();

            ((System.ComponentModel.ISupportInitialize)(this.gridParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupPanel2)).BeginInit();
            this.SuspendLayout();
            // 
            // comboDesignSpeed
            // 
            resources.ApplyResources(this.comboDesignSpeed, "comboDesignSpeed");
            this.comboDesignSpeed.SelectedIndexChanged += new EventHandler(this.comboDesignSpeed_SelectedIndexChanged);
            // 
            // labelDesignSpeed
            // 
            resources.ApplyResources(this.labelDesignSpeed, "labelDesignSpeed");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // gridParameters
            // 
            resources.ApplyResources(this.gridParameters, "gridParameters");
            this.gridParameters.AllowCardSizing = false;
            this.gridParameters.AllowColumnDrag = false;
            this.gridParameters.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridParameters.AlternatingColors = true;
            this.gridParameters.AutoEdit = true;
            this.gridParameters.AutomaticSort = false;
            this.gridParameters.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridParameters.BoundMode = Janus.Windows.GridEX.BoundMode.Bound;
            this.gridParameters.ConfigName = null;
            this.gridParameters.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridParameters.GroupByBoxVisible = false;
            this.gridParameters.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridParameters.KeepRowSettings = true;
            this.gridParameters.Name = "gridParameters";
            this.gridParameters.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridParameters.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.gridParameters.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.gridParameters.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridParameters.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridParameters.SelectionChanged += new System.EventHandler(this.gridParameters_SelectionChanged);
            // 
            // groupPanel2
            // 
            resources.ApplyResources(this.groupPanel2, "groupPanel2");
            this.groupPanel2.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.groupPanel2.Name = "groupPanel2";
            // 
            // EditSuperelevationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridParameters);
            this.Controls.Add(this.groupPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "EditSuperelevationControl";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditSuperelevationControl_FormClosing);
            this.Load += new System.EventHandler(this.EditSuperelevationControl_Load);
            this.Controls.SetChildIndex(this.comboDesignSpeed, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.labelDesignSpeed, 0);
            this.Controls.SetChildIndex(this.buttonApply, 0);
            this.Controls.SetChildIndex(this.groupPanel2, 0);
            this.Controls.SetChildIndex(this.gridParameters, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupPanel2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion // INIT COMPONENT
    }
}
