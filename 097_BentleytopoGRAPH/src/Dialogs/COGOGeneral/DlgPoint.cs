/*
 * Asks for a new point's name and description and proposes the document's current point counter as
 * the name. When OK is accepted, the counter moves past the name just used. It goes up by one when
 * the proposal was kept, or to one past a typed integer that exceeds it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CPGraphic.Document;
using SysaNix;

using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.COGOGeneral
{
	public class DlgPoint : DlgParent
	{
        #region Properties

        private CPGraphDoc graphDoc;

        public string PointName { get; set; }
        public string PointDescription { get; set; }
        
        #endregion

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Name proposed on Load; OK compares the entered text with it to decide how to advance the
        /// counter.
        /// </summary>
        private string suggestedName = "";
		public DlgPoint(CPGraphDoc gDoc )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            graphDoc = gDoc;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private Janus.Windows.EditControls.UIButton buttonOk;
		private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.GridEX.EditControls.EditBox editName;
        private Janus.Windows.GridEX.EditControls.EditBox editDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPoint));
			this.buttonOk = new Janus.Windows.EditControls.UIButton();
			this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            this.editName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDescription.Multiline = true;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // DlgPoint
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.editDescription);
            this.Controls.Add(this.editName);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPoint";
            this.Load += new System.EventHandler(this.DlgPoint_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private void DlgPoint_Load(object sender, System.EventArgs e)
        {
            // Unlike the divide dialogs, which propose the counter plus one, this dialog proposes
            // the current counter value itself.
            int counter = graphDoc.PointNumberCounter;
            suggestedName = counter.ToString();
            editName.Text = suggestedName;
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            if (editName.Text.Length == 0)
            {
                CPUserMessage.Show(DlgPointStrings.String1, MessageType.Message);
                // An empty name is refused; None keeps the form open for another entry.
                this.DialogResult = DialogResult.None;
                return;
            }

            PointName = editName.Text;
            int parsedName;
            if (PointName.CompareTo(suggestedName) == 0)
            {
                graphDoc.PointNumberCounter += 1;
            }
            else if (CPUtils.IsNumeric(PointName.Trim(), ".") && int.TryParse(PointName.Trim(), out parsedName))
            {
                // A typed integer moves the counter to one past it only if that is higher. For
                // example, with a counter of 10, typing 15 sets 16 while typing 7 leaves 10.
                // Non-numeric names leave the counter unchanged.
                int newCounter = parsedName + 1;
                if (newCounter > graphDoc.PointNumberCounter)
                {
                    graphDoc.PointNumberCounter = newCounter;
                }
            }

            PointDescription = editDescription.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
