namespace CPControls
{
    partial class EditVariousPoints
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditVariousPoints));
            this.tabControl = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.editDesc1 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editPt1 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.uiTabPage2 = new Janus.Windows.UI.Tab.UITabPage();
            this.editDesc2 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editPt2 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.uiTabPage3 = new Janus.Windows.UI.Tab.UITabPage();
            this.editDesc3 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editPt3 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            this.uiTabPage2.SuspendLayout();
            this.uiTabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.tabControl.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.uiTabPage1,
            this.uiTabPage2,
            this.uiTabPage3});
            this.tabControl.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2010;
            // 
            // uiTabPage1
            // 
            resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
            this.uiTabPage1.Controls.Add(this.editDesc1);
            this.uiTabPage1.Controls.Add(this.editPt1);
            this.uiTabPage1.Controls.Add(this.label2);
            this.uiTabPage1.Controls.Add(this.label1);
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.TabStop = true;
            // 
            // editDesc1
            // 
            resources.ApplyResources(this.editDesc1, "editDesc1");
            this.editDesc1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editDesc1.Multiline = true;
            this.editDesc1.Name = "editDesc1";
            this.editDesc1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editDesc1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editPt1
            // 
            resources.ApplyResources(this.editPt1, "editPt1");
            this.editPt1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editPt1.Name = "editPt1";
            this.editPt1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editPt1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // uiTabPage2
            // 
            resources.ApplyResources(this.uiTabPage2, "uiTabPage2");
            this.uiTabPage2.Controls.Add(this.editDesc2);
            this.uiTabPage2.Controls.Add(this.editPt2);
            this.uiTabPage2.Controls.Add(this.label3);
            this.uiTabPage2.Controls.Add(this.label4);
            this.uiTabPage2.Name = "uiTabPage2";
            this.uiTabPage2.TabStop = true;
            // 
            // editDesc2
            // 
            resources.ApplyResources(this.editDesc2, "editDesc2");
            this.editDesc2.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editDesc2.Multiline = true;
            this.editDesc2.Name = "editDesc2";
            this.editDesc2.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editDesc2.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editPt2
            // 
            resources.ApplyResources(this.editPt2, "editPt2");
            this.editPt2.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editPt2.Name = "editPt2";
            this.editPt2.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editPt2.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // uiTabPage3
            // 
            resources.ApplyResources(this.uiTabPage3, "uiTabPage3");
            this.uiTabPage3.Controls.Add(this.editDesc3);
            this.uiTabPage3.Controls.Add(this.editPt3);
            this.uiTabPage3.Controls.Add(this.label5);
            this.uiTabPage3.Controls.Add(this.label6);
            this.uiTabPage3.Name = "uiTabPage3";
            this.uiTabPage3.TabStop = true;
            // 
            // editDesc3
            // 
            resources.ApplyResources(this.editDesc3, "editDesc3");
            this.editDesc3.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editDesc3.Multiline = true;
            this.editDesc3.Name = "editDesc3";
            this.editDesc3.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editDesc3.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editPt3
            // 
            resources.ApplyResources(this.editPt3, "editPt3");
            this.editPt3.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editPt3.Name = "editPt3";
            this.editPt3.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editPt3.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Name = "label6";
            // 
            // EditVariousPoints
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.MinimumSize = new System.Drawing.Size(233, 138);
            this.Name = "EditVariousPoints";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            this.uiTabPage1.PerformLayout();
            this.uiTabPage2.ResumeLayout(false);
            this.uiTabPage2.PerformLayout();
            this.uiTabPage3.ResumeLayout(false);
            this.uiTabPage3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private Janus.Windows.UI.Tab.UITab tabControl;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        private Janus.Windows.GridEX.EditControls.EditBox editDesc1;
        private Janus.Windows.GridEX.EditControls.EditBox editPt1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage2;
        private Janus.Windows.GridEX.EditControls.EditBox editDesc2;
        private Janus.Windows.GridEX.EditControls.EditBox editPt2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage3;
        private Janus.Windows.GridEX.EditControls.EditBox editDesc3;
        private Janus.Windows.GridEX.EditControls.EditBox editPt3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
    }
}
