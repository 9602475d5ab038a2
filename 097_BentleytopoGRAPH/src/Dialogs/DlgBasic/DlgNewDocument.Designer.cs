namespace Bentley.topoGRAPH.Dialogs.DlgBasic
{
    partial class DlgNewDocument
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNewDocument));
            this.calendarDate = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelAuthor = new System.Windows.Forms.Label();
            this.editAuthor = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelSectionName = new System.Windows.Forms.Label();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblAlert = new System.Windows.Forms.Label();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.Flat;
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.DarkGray;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDate.Name = "calendarDate";
            this.calendarDate.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.DarkGray;
            this.calendarDate.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDescription.MaxLength = 2000;
            this.editDescription.Multiline = true;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.DarkGray;
            this.editDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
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
            this.editAuthor.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editAuthor.MaxLength = 255;
            this.editAuthor.Name = "editAuthor";
            this.editAuthor.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.DarkGray;
            this.editAuthor.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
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
            this.editName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editName.MaxLength = 50;
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.DarkGray;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editName.TextChanged += new System.EventHandler(this.editName_TextChanged);
            // 
            // lblAlert
            // 
            resources.ApplyResources(this.lblAlert, "lblAlert");
            this.lblAlert.ForeColor = System.Drawing.Color.Red;
            this.lblAlert.Name = "lblAlert";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.DarkGray;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.DarkGray;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // DlgNewDocument
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.lblAlert);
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
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgNewDocument";
            this.Load += new System.EventHandler(this.DlgNewDocument_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected Janus.Windows.CalendarCombo.CalendarCombo calendarDate;
        protected Janus.Windows.GridEX.EditControls.EditBox editDescription;
        protected System.Windows.Forms.Label labelDate;
        protected System.Windows.Forms.Label labelAuthor;
        protected Janus.Windows.GridEX.EditControls.EditBox editAuthor;
        protected Janus.Windows.EditControls.UIButton buttonOk;
        protected Janus.Windows.EditControls.UIButton buttonCancel;
        protected System.Windows.Forms.Label labelDescription;
        protected System.Windows.Forms.Label labelSectionName;
        protected Janus.Windows.GridEX.EditControls.EditBox editName;
        protected System.Windows.Forms.Label lblAlert;
    }
}
