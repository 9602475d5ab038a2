/*
 * Asks for a starting point number and, if wanted, a description. The constructor proposes the
 * number after the document's PointNumberCounter. Load shows that number and hides the description
 * row when bShowDesc is false. OK checks the number, fills InitialNumber and Description, and
 * closes with OK.
 */
using System;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.COGOBind
{
    public class DlgBind : DlgBasic.DlgParent
    {
        private CPGraphic.Document.CPGraphDoc graphDoc;

        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private CPControls.CPNumericEditBox editInitial;
        private Janus.Windows.GridEX.EditControls.EditBox editDescription;

        public int InitialNumber { get; set; }
        public string Description { get; set; }

        private bool bShowDescription = true;

        public DlgBind(CPGraphic.Document.CPGraphDoc gDoc, bool bShowDesc)
        {
            InitializeComponent();
            graphDoc = gDoc;
            // E.g. a counter of 57 proposes 58; a caller can still overwrite InitialNumber before
            // the dialog is shown, because Load reads it only then.
            InitialNumber = graphDoc.PointNumberCounter + 1;
            bShowDescription = bShowDesc;
        }

        private void DlgBind_Load(object sender, EventArgs e)
        {
            this.editInitial.FormatString = "0";
            this.editInitial.Text = InitialNumber.ToString();

            this.label2.Visible = bShowDescription;
            this.editDescription.Visible = bShowDescription;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // An empty box gives a DB-null Value (AllowDBNull), so the error is shown and the dialog
            // stays open.
            if (this.editInitial.Value == null || Convert.IsDBNull(this.editInitial.Value))
            {

                SysaNix.CPUserMessage.ShowError(DlgBindStrings.String1, "", null, MessageBoxButtons.OK);
                return;
            }

            // Value holds a double, which Convert.ToInt32 rounds to the nearest integer, sending
            // halves to the even one; it throws OverflowException outside the int range.
            this.InitialNumber = Convert.ToInt32(this.editInitial.Value);

            // With the description hidden, Description becomes an empty string rather than
            // whatever the hidden box holds, so after OK it is never null.
            if(bShowDescription)
                this.Description = this.editDescription.Text;
            else
                this.Description = "";

            DialogResult = DialogResult.OK;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgBind));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.editInitial = new CPControls.CPNumericEditBox();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.SuspendLayout();
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.editInitial, "editInitial");
            this.editInitial.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInitial.DecimalDigits = 0;
            this.editInitial.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editInitial.FormatString = "0";
            this.editInitial.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editInitial.Name = "editInitial";
            this.editInitial.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editInitial.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editInitial.RealValue = double.PositiveInfinity;
            this.editInitial.ShowUnit = true;
            this.editInitial.Value = null;
            this.editInitial.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInitial.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.editDescription);
            this.Controls.Add(this.editInitial);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgBind";
            this.Load += new System.EventHandler(this.DlgBind_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
