namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    partial class DlgImportCoordinates
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgImportCoordinates));
            Janus.Windows.GridEX.GridEXLayout gridPoints_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.labelFileName = new System.Windows.Forms.Label();
            this.editFileName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnFileBrowser = new Janus.Windows.EditControls.UIButton();
            this.LblDecimal = new System.Windows.Forms.Label();
            this.CBSeparator = new Janus.Windows.EditControls.UIComboBox();
            this.CBDecimal = new Janus.Windows.EditControls.UIComboBox();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.lblPreviewTxtBox = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.gridPoints = new CPControls.CPGridEX();
            this.gridEXFieldChooserControl1 = new Janus.Windows.GridEX.GridEXFieldChooserControl();
            this.label1 = new System.Windows.Forms.Label();
            this.checkRenumber = new Janus.Windows.EditControls.UICheckBox();
            this.labelTotalPoints = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            // 
            // 
            // 
            this.calendarDate.DropDownCalendar.AccessibleDescription = resources.GetString("calendarDate.DropDownCalendar.AccessibleDescription");
            this.calendarDate.DropDownCalendar.AccessibleName = resources.GetString("calendarDate.DropDownCalendar.AccessibleName");
            this.calendarDate.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarDate.DropDownCalendar.Anchor")));
            this.calendarDate.DropDownCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImage")));
            this.calendarDate.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImageLayout")));
            this.calendarDate.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarDate.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarDate.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarDate.DropDownCalendar.Dock")));
            this.calendarDate.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarDate.DropDownCalendar.FirstDayOfWeek")));
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFormat = resources.GetString("calendarDate.DropDownCalendar.HeaderFormat");
            this.calendarDate.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarDate.DropDownCalendar.ImeMode")));
            this.calendarDate.DropDownCalendar.MaximumSize = ((System.Drawing.Size)(resources.GetObject("calendarDate.DropDownCalendar.MaximumSize")));
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Blue;
            this.calendarDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDate.DropDownCalendar.RightToLeft")));
            this.calendarDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.Visible")));
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            this.calendarDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.WeekNumbers")));
            this.calendarDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDate.DropDownCalendar.WeekRule")));
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            // 
            // labelSectionName
            // 
            resources.ApplyResources(this.labelSectionName, "labelSectionName");
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            // 
            // lblAlert
            // 
            resources.ApplyResources(this.lblAlert, "lblAlert");
            // 
            // labelFileName
            // 
            resources.ApplyResources(this.labelFileName, "labelFileName");
            this.labelFileName.Name = "labelFileName";
            // 
            // editFileName
            // 
            resources.ApplyResources(this.editFileName, "editFileName");
            this.editFileName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFileName.Name = "editFileName";
            this.editFileName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editFileName.ReadOnly = true;
            this.editFileName.TabStop = false;
            this.editFileName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            // 
            // btnFileBrowser
            // 
            resources.ApplyResources(this.btnFileBrowser, "btnFileBrowser");
            this.btnFileBrowser.Name = "btnFileBrowser";
            this.btnFileBrowser.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.btnFileBrowser.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnFileBrowser.Click += new System.EventHandler(this.btnFileBrowser_Click);
            // 
            // LblDecimal
            // 
            resources.ApplyResources(this.LblDecimal, "LblDecimal");
            this.LblDecimal.Name = "LblDecimal";
            // 
            // CBSeparator
            // 
            resources.ApplyResources(this.CBSeparator, "CBSeparator");
            this.CBSeparator.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.CBSeparator.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.CBSeparator.Name = "CBSeparator";
            this.CBSeparator.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.CBSeparator.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.CBSeparator.SelectedValueChanged += new System.EventHandler(this.CBSeparator_SelectedValueChanged);
            // 
            // CBDecimal
            // 
            resources.ApplyResources(this.CBDecimal, "CBDecimal");
            this.CBDecimal.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.CBDecimal.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.CBDecimal.Name = "CBDecimal";
            this.CBDecimal.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.CBDecimal.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.CBDecimal.SelectedValueChanged += new System.EventHandler(this.CBDecimal_SelectedValueChanged);
            // 
            // lblSeparator
            // 
            resources.ApplyResources(this.lblSeparator, "lblSeparator");
            this.lblSeparator.Name = "lblSeparator";
            // 
            // lblPreviewTxtBox
            // 
            resources.ApplyResources(this.lblPreviewTxtBox, "lblPreviewTxtBox");
            this.lblPreviewTxtBox.Name = "lblPreviewTxtBox";
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox1.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // gridPoints
            // 
            resources.ApplyResources(this.gridPoints, "gridPoints");
            this.gridPoints.AllowCardSizing = false;
            this.gridPoints.AllowCutCopyPaste = false;
            this.gridPoints.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridPoints.AllowFindReplace = false;
            this.gridPoints.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridPoints.AlternatingColors = true;
            this.gridPoints.AutomaticSort = false;
            this.gridPoints.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridPoints.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridPoints.ConfigName = null;
            resources.ApplyResources(gridPoints_DesignTimeLayout, "gridPoints_DesignTimeLayout");
            this.gridPoints.DesignTimeLayout = gridPoints_DesignTimeLayout;
            this.gridPoints.GroupByBoxVisible = false;
            this.gridPoints.Name = "gridPoints";
            this.gridPoints.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridPoints.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridPoints.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridPoints.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridPoints.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.gridPoints.ColumnVisibleChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridPoints_ColumnVisibleChanged);
            this.gridPoints.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridPoints_ColumnMoved);
            // 
            // gridEXFieldChooserControl1
            // 
            resources.ApplyResources(this.gridEXFieldChooserControl1, "gridEXFieldChooserControl1");
            this.gridEXFieldChooserControl1.GridEX = this.gridPoints;
            this.gridEXFieldChooserControl1.Name = "gridEXFieldChooserControl1";
            this.gridEXFieldChooserControl1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkRenumber
            // 
            resources.ApplyResources(this.checkRenumber, "checkRenumber");
            this.checkRenumber.Name = "checkRenumber";
            this.checkRenumber.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.checkRenumber.TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.checkRenumber.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkRenumber.CheckedChanged += new System.EventHandler(this.checkRenumber_CheckedChanged);
            // 
            // labelTotalPoints
            // 
            resources.ApplyResources(this.labelTotalPoints, "labelTotalPoints");
            this.labelTotalPoints.Name = "labelTotalPoints";
            // 
            // DlgImportCoordinates
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelTotalPoints);
            this.Controls.Add(this.checkRenumber);
            this.Controls.Add(this.gridEXFieldChooserControl1);
            this.Controls.Add(this.gridPoints);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.editFileName);
            this.Controls.Add(this.btnFileBrowser);
            this.Controls.Add(this.LblDecimal);
            this.Controls.Add(this.CBSeparator);
            this.Controls.Add(this.CBDecimal);
            this.Controls.Add(this.lblSeparator);
            this.Controls.Add(this.lblPreviewTxtBox);
            this.Controls.Add(this.label1);
            this.Name = "DlgImportCoordinates";
            this.Load += new System.EventHandler(this.DlgImportCoordinates_Load);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lblPreviewTxtBox, 0);
            this.Controls.SetChildIndex(this.lblSeparator, 0);
            this.Controls.SetChildIndex(this.CBDecimal, 0);
            this.Controls.SetChildIndex(this.CBSeparator, 0);
            this.Controls.SetChildIndex(this.LblDecimal, 0);
            this.Controls.SetChildIndex(this.btnFileBrowser, 0);
            this.Controls.SetChildIndex(this.editFileName, 0);
            this.Controls.SetChildIndex(this.labelFileName, 0);
            this.Controls.SetChildIndex(this.uiGroupBox1, 0);
            this.Controls.SetChildIndex(this.gridPoints, 0);
            this.Controls.SetChildIndex(this.gridEXFieldChooserControl1, 0);
            this.Controls.SetChildIndex(this.checkRenumber, 0);
            this.Controls.SetChildIndex(this.labelTotalPoints, 0);
            this.Controls.SetChildIndex(this.editName, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.labelSectionName, 0);
            this.Controls.SetChildIndex(this.editAuthor, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.labelAuthor, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.editDescription, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.lblAlert, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelFileName;
        private Janus.Windows.GridEX.EditControls.EditBox editFileName;
        private Janus.Windows.EditControls.UIButton btnFileBrowser;
        private System.Windows.Forms.Label LblDecimal;
        private Janus.Windows.EditControls.UIComboBox CBSeparator;
        private Janus.Windows.EditControls.UIComboBox CBDecimal;
        private System.Windows.Forms.Label lblSeparator;
        private System.Windows.Forms.Label lblPreviewTxtBox;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private CPControls.CPGridEX gridPoints;
        private Janus.Windows.GridEX.GridEXFieldChooserControl gridEXFieldChooserControl1;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UICheckBox checkRenumber;
        private System.Windows.Forms.Label labelTotalPoints;
    }
}
