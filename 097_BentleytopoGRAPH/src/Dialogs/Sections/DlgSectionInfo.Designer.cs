namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgSectionInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.CalendarCombo.CalendarCombo calendarDate;
        private Janus.Windows.GridEX.EditControls.EditBox editDescription;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelAuthor;
        private Janus.Windows.GridEX.EditControls.EditBox editAuthor;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelSectionName;
        private Janus.Windows.GridEX.EditControls.EditBox editName;
        private Janus.Windows.EditControls.UICheckBox checkLoad;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSectionInfo));
            this.calendarDate = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelAuthor = new System.Windows.Forms.Label();
            this.editAuthor = new Janus.Windows.GridEX.EditControls.EditBox();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelSectionName = new System.Windows.Forms.Label();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.checkLoad = new Janus.Windows.EditControls.UICheckBox();
            this.SuspendLayout();
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.FlatBoldBorder;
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
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Managed;
            this.calendarDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDate.DropDownCalendar.RightToLeft")));
            this.calendarDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.Visible")));
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            this.calendarDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.WeekNumbers")));
            this.calendarDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDate.DropDownCalendar.WeekRule")));
            this.calendarDate.Name = "calendarDate";
            this.calendarDate.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Managed;
            this.calendarDate.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.FlatBoldBorder;
            this.editDescription.MaxLength = 500;
            this.editDescription.Multiline = true;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.Name = "labelDate";
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            this.labelAuthor.Name = "labelAuthor";
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            this.editAuthor.BorderStyle = Janus.Windows.GridEX.BorderStyle.FlatBoldBorder;
            this.editAuthor.MaxLength = 255;
            this.editAuthor.Name = "editAuthor";
            this.editAuthor.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editAuthor.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // labelSectionName
            // 
            resources.ApplyResources(this.labelSectionName, "labelSectionName");
            this.labelSectionName.Name = "labelSectionName";
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            this.editName.BorderStyle = Janus.Windows.GridEX.BorderStyle.FlatBoldBorder;
            this.editName.MaxLength = 50;
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // checkLoad
            // 
            resources.ApplyResources(this.checkLoad, "checkLoad");
            this.checkLoad.Checked = true;
            this.checkLoad.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkLoad.Name = "checkLoad";
            this.checkLoad.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.checkLoad.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // DlgSectionInfo
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.checkLoad);
            this.Controls.Add(this.calendarDate);
            this.Controls.Add(this.editDescription);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.labelAuthor);
            this.Controls.Add(this.editAuthor);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelSectionName);
            this.Controls.Add(this.editName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSectionInfo";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgSectionInfo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
