namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgDeleteProfile
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;      

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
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
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDeleteProfile));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.radioAll = new Janus.Windows.EditControls.UIRadioButton();
            this.radioOnly = new Janus.Windows.EditControls.UIRadioButton();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // radioAll
            // 
            resources.ApplyResources(this.radioAll, "radioAll");
            this.radioAll.Name = "radioAll";
            this.radioAll.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.radioAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // radioOnly
            // 
            resources.ApplyResources(this.radioOnly, "radioOnly");
            this.radioOnly.Checked = true;
            this.radioOnly.Name = "radioOnly";
            this.radioOnly.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.radioOnly.TabStop = true;
            this.radioOnly.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgDeleteProfile
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.radioAll);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.radioOnly);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDeleteProfile";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgDeleteProfile_Load);
            this.ResumeLayout(false);

        }

        #endregion      
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.EditControls.UIRadioButton radioAll;
        private Janus.Windows.EditControls.UIRadioButton radioOnly;
    }
}
