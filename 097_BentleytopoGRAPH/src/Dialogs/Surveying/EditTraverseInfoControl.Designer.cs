using System.ComponentModel;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    partial class EditTraverseInfoControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTraverseInfoControl));
            Janus.Windows.GridEX.GridEXLayout gridTraverseInfo_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout gridAreaPerimeter_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.georrefSmartPG = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.gridTraverseInfo = new CPControls.CPGridEX();
            this.gridAreaPerimeter = new CPControls.CPGridEX();
            ((System.ComponentModel.ISupportInitialize)(this.georrefSmartPG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTraverseInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAreaPerimeter)).BeginInit();
            this.SuspendLayout();
            // 
            // georrefSmartPG
            // 
            resources.ApplyResources(this.georrefSmartPG, "georrefSmartPG");
            this.georrefSmartPG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.georrefSmartPG.Name = "georrefSmartPG";
            this.georrefSmartPG.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            this.georrefSmartPG.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this.georrefSmartPG.ReadOnlyForeColor = System.Drawing.Color.LightGray;
            this.georrefSmartPG.SelectedNotFocusedBackColor = System.Drawing.SystemColors.Control;
            this.georrefSmartPG.ToolbarVisibility = true;
            // 
            // gridTraverseInfo
            // 
            this.gridTraverseInfo.AllowColumnDrag = false;
            this.gridTraverseInfo.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridTraverseInfo.AlternatingColors = true;
            resources.ApplyResources(this.gridTraverseInfo, "gridTraverseInfo");
            this.gridTraverseInfo.AutomaticSort = false;
            this.gridTraverseInfo.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridTraverseInfo.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridTraverseInfo.ConfigName = null;
            resources.ApplyResources(gridTraverseInfo_DesignTimeLayout, "gridTraverseInfo_DesignTimeLayout");
            this.gridTraverseInfo.DesignTimeLayout = gridTraverseInfo_DesignTimeLayout;
            this.gridTraverseInfo.GroupByBoxVisible = false;
            this.gridTraverseInfo.Name = "gridTraverseInfo";
            this.gridTraverseInfo.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridTraverseInfo.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.gridTraverseInfo.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridTraverseInfo.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridTraverseInfo.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridTraverseInfo.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridTraverseInfo_SizingColumn);
            this.gridTraverseInfo.Leave += new System.EventHandler(this.gridTraverseInfo_Leave);
            // 
            // gridAreaPerimeter
            // 
            this.gridAreaPerimeter.AllowColumnDrag = false;
            this.gridAreaPerimeter.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridAreaPerimeter.AlternatingColors = true;
            resources.ApplyResources(this.gridAreaPerimeter, "gridAreaPerimeter");
            this.gridAreaPerimeter.AutomaticSort = false;
            this.gridAreaPerimeter.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridAreaPerimeter.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridAreaPerimeter.ConfigName = null;
            resources.ApplyResources(gridAreaPerimeter_DesignTimeLayout, "gridAreaPerimeter_DesignTimeLayout");
            this.gridAreaPerimeter.DesignTimeLayout = gridAreaPerimeter_DesignTimeLayout;
            this.gridAreaPerimeter.GroupByBoxVisible = false;
            this.gridAreaPerimeter.Name = "gridAreaPerimeter";
            this.gridAreaPerimeter.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridAreaPerimeter.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.gridAreaPerimeter.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridAreaPerimeter.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridAreaPerimeter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridAreaPerimeter.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridAreaPerimeter_SizingColumn);
            this.gridAreaPerimeter.Leave += new System.EventHandler(this.gridAreaPerimeter_Leave);
            // 
            // EditTraverseInfoControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.georrefSmartPG);
            this.Controls.Add(this.gridTraverseInfo);
            this.Controls.Add(this.gridAreaPerimeter);
            this.Name = "EditTraverseInfoControl";
            ((System.ComponentModel.ISupportInitialize)(this.georrefSmartPG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTraverseInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAreaPerimeter)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CPControls.CPGridEX gridTraverseInfo;
        private CPControls.CPGridEX gridAreaPerimeter;
        private VisualHint.SmartPropertyGrid.PropertyGrid georrefSmartPG;
    }
}
