using System;
using System.Windows.Forms;
using MSW = Bentley.MicroStation.WinForms;

namespace Bentley.TabBasedModels
{
    /// <summary>
    /// Form asking to confirm the deletion of a view group.
    /// </summary>
    internal class DeleteViewGroupForm : MSW.Adapter
    {
        private System.Windows.Forms.Label m_labelMessage;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.Button m_cancel;

        /// <summary>
        /// Constructor
        /// </summary>
        public DeleteViewGroupForm()
        {
            this.m_labelMessage = new System.Windows.Forms.Label();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.m_labelMessage.Location = new System.Drawing.Point(12, 12);
            this.m_labelMessage.Name = "labelMessage";
            this.m_labelMessage.Size = new System.Drawing.Size(201, 40);
            this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_ok.Location = new System.Drawing.Point(46, 60);
            this.m_ok.Name = "ok";
            this.m_ok.Size = new System.Drawing.Size(55, 23);
            this.m_ok.Text = "OK";
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.Location = new System.Drawing.Point(128, 60);
            this.m_cancel.Name = "cancel";
            this.m_cancel.Size = new System.Drawing.Size(55, 23);
            this.m_cancel.Text = "Cancel";
            this.AcceptButton = this.m_ok;
            this.CancelButton = this.m_cancel;
            this.ClientSize = new System.Drawing.Size(225, 92);
            this.Controls.Add(this.m_labelMessage);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteViewGroup";
            this.Text = "Delete View Group";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The message shown above the buttons.
        /// </summary>
        public void SetMessage(String message)
        {
            m_labelMessage.Text = message;
        }
    }
}
