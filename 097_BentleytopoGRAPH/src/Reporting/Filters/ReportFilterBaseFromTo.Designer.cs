namespace Bentley.topoGRAPH.Reporting.Filters
{
    partial class ReportFilterBaseFromTo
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
        /// Method for Designer support - do not modify
        /// the content of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportFilterBaseFromTo));
            this.cboTo2 = new Janus.Windows.EditControls.UIComboBox();
            this.cboFrom2 = new Janus.Windows.EditControls.UIComboBox();
            this.cboFrom1 = new Janus.Windows.EditControls.UIComboBox();
            this.cboTo1 = new Janus.Windows.EditControls.UIComboBox();
            this.cboChoice = new Janus.Windows.EditControls.UIComboBox();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblChoice = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // cboTo2
            // 
            resources.ApplyResources(this.cboTo2, "cboTo2");
            this.cboTo2.AutoComplete = false;
            this.cboTo2.Name = "cboTo2";
            this.cboTo2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.DarkGray;
            this.cboTo2.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.cboTo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationString_KeyPress);
            // 
            // cboFrom2
            // 
            resources.ApplyResources(this.cboFrom2, "cboFrom2");
            this.cboFrom2.AutoComplete = false;
            this.cboFrom2.Name = "cboFrom2";
            this.cboFrom2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.DarkGray;
            this.cboFrom2.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.cboFrom2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationString_KeyPress);
            // 
            // cboFrom1
            // 
            resources.ApplyResources(this.cboFrom1, "cboFrom1");
            this.cboFrom1.AutoComplete = false;
            this.cboFrom1.Name = "cboFrom1";
            this.cboFrom1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.DarkGray;
            this.cboFrom1.VisualStyle = Janus.Windows.UI.VisualStyle.VS2008;
            this.cboFrom1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationString_KeyPress);
            // 
            // cboTo1
            // 
            resources.ApplyResources(this.cboTo1, "cboTo1");
            this.cboTo1.AutoComplete = false;
            this.cboTo1.Name = "cboTo1";
            this.cboTo1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.DarkGray;
            this.cboTo1.VisualStyle = Janus.Windows.UI.VisualStyle.VS2008;
            this.cboTo1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationString_KeyPress);
            // 
            // cboChoice
            // 
            resources.ApplyResources(this.cboChoice, "cboChoice");
            this.cboChoice.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboChoice.Name = "cboChoice";
            this.cboChoice.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.DarkGray;
            this.cboChoice.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.cboChoice.SelectedIndexChanged += new System.EventHandler(this.cboChoice_SelectedIndexChanged);
            // 
            // lblFrom
            // 
            resources.ApplyResources(this.lblFrom, "lblFrom");
            this.lblFrom.Name = "lblFrom";
            // 
            // lblTo
            // 
            resources.ApplyResources(this.lblTo, "lblTo");
            this.lblTo.Name = "lblTo";
            // 
            // lblChoice
            // 
            resources.ApplyResources(this.lblChoice, "lblChoice");
            this.lblChoice.Name = "lblChoice";
            // 
            // ReportFilterBaseFromTo
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.cboTo2);
            this.Controls.Add(this.cboFrom2);
            this.Controls.Add(this.cboFrom1);
            this.Controls.Add(this.cboTo1);
            this.Controls.Add(this.cboChoice);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lblChoice);
            this.Name = "ReportFilterBaseFromTo";
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblChoice, 0);
            this.Controls.SetChildIndex(this.lblTo, 0);
            this.Controls.SetChildIndex(this.lblFrom, 0);
            this.Controls.SetChildIndex(this.cboChoice, 0);
            this.Controls.SetChildIndex(this.cboTo1, 0);
            this.Controls.SetChildIndex(this.cboFrom1, 0);
            this.Controls.SetChildIndex(this.cboFrom2, 0);
            this.Controls.SetChildIndex(this.cboTo2, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected Janus.Windows.EditControls.UIComboBox cboTo2;
        protected Janus.Windows.EditControls.UIComboBox cboFrom2;
        protected Janus.Windows.EditControls.UIComboBox cboFrom1;
        protected Janus.Windows.EditControls.UIComboBox cboTo1;
        protected Janus.Windows.EditControls.UIComboBox cboChoice;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblChoice;
    }
}
