namespace Bentley.PointCloud
  {
  partial class ExportForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportForm));
      this.propertyPanePanel = new System.Windows.Forms.Panel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.okButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // propertyPanePanel
      // 
      resources.ApplyResources(this.propertyPanePanel, "propertyPanePanel");
      this.propertyPanePanel.Name = "propertyPanePanel";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.okButton);
      this.panel1.Controls.Add(this.cancelButton);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // okButton
      // 
      resources.ApplyResources(this.okButton, "okButton");
      this.okButton.Name = "okButton";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      // 
      // cancelButton
      // 
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Click += new System.EventHandler(cancelButton_Click);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.UseVisualStyleBackColor = true;
      // 
      // ExportForm
      // 
      this.AcceptButton = this.okButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.Controls.Add(this.propertyPanePanel);
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name = "ExportForm";
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

      }

    #endregion

    private System.Windows.Forms.Panel propertyPanePanel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button okButton;

    protected virtual void cancelButton_Click(object sender, System.EventArgs e)
      {
      // in case the OK button was set to dialog result, we now remove it
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.None;
      }

    protected virtual unsafe void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
      System.Windows.Forms.FormClosingEventArgs args = e as System.Windows.Forms.FormClosingEventArgs;

      // Mono raises Closing with plain CancelEventArgs, which carry no reason: taken as a close by the dialog's buttons.
      if (this.okButton.DialogResult != System.Windows.Forms.DialogResult.None && (null == args || args.CloseReason != System.Windows.Forms.CloseReason.UserClosing))
        {
        if (options->selectionMode == TakeGeoCSFrom.TAKE_FROM_FILE)
          {
          if (GetDialogCloseResult() == false)
            {
            e.Cancel = true;
            }
          }
        else
          {
          e.Cancel = false; ;
          }
        }
      else
        {
        e.Cancel = false;
        }
      }
    }
  }
