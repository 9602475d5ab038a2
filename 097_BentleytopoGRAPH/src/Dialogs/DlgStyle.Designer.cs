namespace Bentley.topoGRAPH.Dialogs
{
    partial class DlgStyle
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStyle));
            Janus.Windows.GridEX.GridEXLayout gridStyles_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.buttonOK = new Janus.Windows.EditControls.UIButton();
            this.buttonDelete = new Janus.Windows.EditControls.UIButton();
            this.buttonNew = new Janus.Windows.EditControls.UIButton();
            this.comboType = new Janus.Windows.EditControls.UIComboBox();
            this.imageListIcons = new System.Windows.Forms.ImageList(this.components);
            this.labelType = new System.Windows.Forms.Label();
            this.gridStyles = new Janus.Windows.GridEX.GridEX();
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.imgIconeStyle = new System.Windows.Forms.PictureBox();
            this.lbStyle = new System.Windows.Forms.Label();
            this.groupBox = new Janus.Windows.EditControls.UIGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridStyles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgIconeStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonOK.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonDelete.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // buttonNew
            // 
            resources.ApplyResources(this.buttonNew, "buttonNew");
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonNew.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonNew.Click += new System.EventHandler(this.btNew_Click);
            // 
            // comboType
            // 
            this.comboType.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboType.ImageList = this.imageListIcons;
            resources.ApplyResources(this.comboType, "comboType");
            this.comboType.Name = "comboType";
            this.comboType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboType.SelectedItemChanged += new System.EventHandler(this.comboType_SelectedItemChanged);
            // 
            // imageListIcons
            // 
            this.imageListIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIcons.ImageStream")));
            this.imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListIcons.Images.SetKeyName(0, "Sheet");
            this.imageListIcons.Images.SetKeyName(1, "Table");
            this.imageListIcons.Images.SetKeyName(2, "GraphicScale");
            this.imageListIcons.Images.SetKeyName(3, "Ramp");
            this.imageListIcons.Images.SetKeyName(4, "Point");
            this.imageListIcons.Images.SetKeyName(5, "LotPlan");
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // gridStyles
            // 
            this.gridStyles.AllowCardSizing = false;
            this.gridStyles.AllowColumnDrag = false;
            this.gridStyles.AlternatingColors = true;
            resources.ApplyResources(this.gridStyles, "gridStyles");
            this.gridStyles.AutoEdit = true;
            this.gridStyles.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridStyles.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            resources.ApplyResources(gridStyles_DesignTimeLayout, "gridStyles_DesignTimeLayout");
            this.gridStyles.DesignTimeLayout = gridStyles_DesignTimeLayout;
            this.gridStyles.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridStyles.GroupByBoxVisible = false;
            this.gridStyles.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gridStyles.ImageList = this.imageListIcons;
            this.gridStyles.KeepRowSettings = true;
            this.gridStyles.Name = "gridStyles";
            this.gridStyles.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridStyles.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.gridStyles.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridStyles.ScrollBarWidth = 17;
            this.gridStyles.SettingsKey = "Styles";
            this.gridStyles.TreeLineColor = System.Drawing.SystemColors.ActiveCaption;
            this.gridStyles.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.gridStyles.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridStyles_FormattingRow);
            this.gridStyles.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gridStyles_EditingCell);
            this.gridStyles.SelectionChanged += new System.EventHandler(this.gridStyles_SelectionChanged);
            this.gridStyles.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridStyles_MouseClick);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // imgIconeStyle
            // 
            resources.ApplyResources(this.imgIconeStyle, "imgIconeStyle");
            this.imgIconeStyle.Name = "imgIconeStyle";
            this.imgIconeStyle.TabStop = false;
            // 
            // lbStyle
            // 
            resources.ApplyResources(this.lbStyle, "lbStyle");
            this.lbStyle.Name = "lbStyle";
            // 
            // groupBox
            // 
            resources.ApplyResources(this.groupBox, "groupBox");
            this.groupBox.BackColor = System.Drawing.Color.White;
            this.groupBox.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.groupBox.Name = "groupBox";
            this.groupBox.TextOffset = 0;
            // 
            // DlgStyle
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboType);
            this.Controls.Add(this.imgIconeStyle);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.gridStyles);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.lbStyle);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgStyle";
            this.Load += new System.EventHandler(this.DlgStyle_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridStyles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgIconeStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Janus.Windows.EditControls.UIGroupBox groupBox;
        private Janus.Windows.EditControls.UIComboBox comboType;
        private System.Windows.Forms.Label labelType;
        private Janus.Windows.GridEX.GridEX gridStyles;
        private System.Windows.Forms.ImageList imageListIcons;
        private System.Windows.Forms.PictureBox imgIconeStyle;
        private System.Windows.Forms.Label lbStyle;
        private Janus.Windows.EditControls.UIButton buttonOK;
        private Janus.Windows.EditControls.UIButton buttonDelete;
        private Janus.Windows.EditControls.UIButton buttonNew;
        private Janus.Windows.EditControls.UIButton buttonApply;
        private Janus.Windows.EditControls.UIButton buttonCancel;
    }
}
