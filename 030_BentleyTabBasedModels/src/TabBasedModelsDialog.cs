/*
 * Two small MicroStation adapter dialogs collect a view group's name and description, and a static
 * key-in class forwards commands to the tab based models form. The create dialog only hands back
 * what was typed, through getter methods. The edit dialog has read-write properties, so a caller
 * can fill its text boxes before showing it and read them back afterwards. Both dialogs get their
 * OK or Cancel result from the buttons' DialogResult settings. Each constructor disposes the base
 * adapter if setup throws, and each Dispose override releases the components container before the
 * base.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MSW = Bentley.MicroStation.WinForms;
using System.Runtime.InteropServices;

namespace Bentley.TabBasedModels
{
    /// <summary>
    /// Class for creation of view group.
    /// </summary>
    internal partial class CreateViewGroupForm : MSW.Adapter
    {
        private System.Windows.Forms.GroupBox m_groupBox;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Label m_labelModel;
        private System.Windows.Forms.Label m_labelName;
        private System.Windows.Forms.Label m_labelDescription;
        private System.Windows.Forms.Label m_labelModelName;
        private System.Windows.Forms.TextBox m_textBoxName;
        private System.Windows.Forms.TextBox m_textBoxDescription;
        /// <summary>
        /// DisposeInternal disposes this container only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public CreateViewGroupForm()
        {
            // The flag stays false if InitializeComponent or InitializeValues throws, so the
            // finally block disposes the half-built adapter while the exception still propagates
            // to the caller.
            bool success = false;
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                InitializeValues();
                success = true;
            }
            finally
            {
                // Only a failed construction reaches this call, and it is a managed disposal.
                if (!success)
                    base.Dispose(true /*disposing*/);
            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private void DisposeInternal()
        {
            // The null check lets disposal run even when no container was ever created.
            if (components != null)
            {
                components.Dispose();
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_groupBox = new System.Windows.Forms.GroupBox();
            this.m_textBoxDescription = new System.Windows.Forms.TextBox();
            this.m_textBoxName = new System.Windows.Forms.TextBox();
            this.m_labelModelName = new System.Windows.Forms.Label();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_labelName = new System.Windows.Forms.Label();
            this.m_labelModel = new System.Windows.Forms.Label();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBox
            // 
            this.m_groupBox.Controls.Add(this.m_textBoxDescription);
            this.m_groupBox.Controls.Add(this.m_textBoxName);
            this.m_groupBox.Controls.Add(this.m_labelModelName);
            this.m_groupBox.Controls.Add(this.m_labelDescription);
            this.m_groupBox.Controls.Add(this.m_labelName);
            this.m_groupBox.Controls.Add(this.m_labelModel);
            this.m_groupBox.Location = new System.Drawing.Point(12, 6);
            this.m_groupBox.Name = "groupBox";
            this.m_groupBox.Size = new System.Drawing.Size(203, 96);
            this.m_groupBox.TabIndex = 0;
            this.m_groupBox.TabStop = false;
            this.m_groupBox.Text = "Creating";
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Location = new System.Drawing.Point(77, 70);
            this.m_textBoxDescription.Name = "textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size(109, 20);
            this.m_textBoxDescription.TabIndex = 5;
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Location = new System.Drawing.Point(77, 45);
            this.m_textBoxName.Name = "textBoxName";
            this.m_textBoxName.Size = new System.Drawing.Size(109, 20);
            this.m_textBoxName.TabIndex = 4;
            // 
            // m_labelModelName
            // 
            this.m_labelModelName.AutoSize = true;
            this.m_labelModelName.Location = new System.Drawing.Point(79, 22);
            this.m_labelModelName.Name = "labelModelName";
            this.m_labelModelName.Size = new System.Drawing.Size(88, 20);
            this.m_labelModelName.TabIndex = 3;
            this.m_labelModelName.Text = "";
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.AutoSize = true;
            this.m_labelDescription.Location = new System.Drawing.Point(10, 67);
            this.m_labelDescription.Name = "labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(63, 20);
            this.m_labelDescription.TabIndex = 2;
            this.m_labelDescription.Text = "Description:";
            // 
            // m_labelName
            // 
            this.m_labelName.AutoSize = true;
            this.m_labelName.Location = new System.Drawing.Point(34, 45);
            this.m_labelName.Name = "labelName";
            this.m_labelName.Size = new System.Drawing.Size(38, 20);
            this.m_labelName.TabIndex = 1;
            this.m_labelName.Text = "Name:";
            // 
            // m_labelModel
            // 
            this.m_labelModel.AutoSize = true;
            this.m_labelModel.Location = new System.Drawing.Point(34, 22);
            this.m_labelModel.Name = "labelModel";
            this.m_labelModel.Size = new System.Drawing.Size(39, 20);
            this.m_labelModel.TabIndex = 0;
            this.m_labelModel.Text = "Model:";
            // 
            // m_ok
            // 
            this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_ok.Location = new System.Drawing.Point(46, 108);
            this.m_ok.Name = "ok";
            this.m_ok.Size = new System.Drawing.Size(55, 23);
            this.m_ok.TabIndex = 1;
            this.m_ok.Text = "OK";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(m_ok_Click);
            // 
            // m_cancel
            // 
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.Location = new System.Drawing.Point(128, 108);
            this.m_cancel.Name = "cancel";
            this.m_cancel.Size = new System.Drawing.Size(55, 23);
            this.m_cancel.TabIndex = 2;
            this.m_cancel.Text = "Cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(m_cancel_Click);
            // 
            // CreateViewGroupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(225, 135);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_groupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateViewGroup";
            this.Text = "Create View Group";
            this.m_groupBox.ResumeLayout(false);
            this.m_groupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Function to get view group name.
        /// </summary>
        public String GetViewGroupName()
        {
            // TextBox.Text returns an empty string rather than null when nothing was typed, so
            // callers get "" for a blank name.
            return m_textBoxName.Text;
        }

        /// <summary>
        /// Function to get view group description.
        /// </summary>
        public String GetViewGroupDescr()
        {
            // Same rule as the name getter: an empty box yields an empty string, not null.
            return m_textBoxDescription.Text;
        }

        private void m_ok_Click(object sender, System.EventArgs e)
        {

        }

        private void m_cancel_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult is already Cancel; assigning it on the form as well ends a
            // modal ShowDialog with that result.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // On the managed path the container is released first, and base.Dispose sits in
            // finally so the adapter is still disposed if container disposal throws.
            if (disposing == true)
            {
                try { DisposeInternal(); }
                finally
                {
                    base.Dispose(true /*disposing*/);
                }
            }
            else
                base.Dispose(false /*disposing*/);
        }
    }

    /// <summary>
    /// Form for editing view group properties.
    /// </summary>
    public class EditViewGroupForm : MSW.Adapter
    {
        private System.Windows.Forms.GroupBox m_groupBox;
        private System.Windows.Forms.Label m_labelDescription;
        private System.Windows.Forms.Label m_labelName;
        private System.Windows.Forms.TextBox m_textBoxDescription;
        private System.Windows.Forms.TextBox m_textBoxName;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.Button m_cancel;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public EditViewGroupForm()
        {
            // Same guard as the create dialog: if InitializeComponent throws, the adapter is
            // disposed before the exception leaves the constructor.
            bool success = false;
            try
            {
                InitializeComponent();

                success = true;
            }
            finally
            {
                if (!success)
                    base.Dispose(true /*disposing*/);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private void DisposeInternal()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_groupBox = new System.Windows.Forms.GroupBox();
            this.m_labelName = new System.Windows.Forms.Label();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_textBoxName = new System.Windows.Forms.TextBox();
            this.m_textBoxDescription = new System.Windows.Forms.TextBox();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBox
            // 
            this.m_groupBox.Controls.Add(this.m_textBoxDescription);
            this.m_groupBox.Controls.Add(this.m_textBoxName);
            this.m_groupBox.Controls.Add(this.m_labelDescription);
            this.m_groupBox.Controls.Add(this.m_labelName);
            this.m_groupBox.Location = new System.Drawing.Point(5, 1);
            this.m_groupBox.Name = "groupBox";
            this.m_groupBox.Size = new System.Drawing.Size(221, 86);
            this.m_groupBox.TabIndex = 0;
            this.m_groupBox.TabStop = false;
            this.m_groupBox.Text = "Properties";
            // 
            // m_labelName
            // 
            this.m_labelName.AutoSize = true;
            this.m_labelName.Location = new System.Drawing.Point(34, 21);
            this.m_labelName.Name = "labelName";
            this.m_labelName.Size = new System.Drawing.Size(38, 13);
            this.m_labelName.TabIndex = 0;
            this.m_labelName.Text = "Name:";
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.AutoSize = true;
            this.m_labelDescription.Location = new System.Drawing.Point(9, 47);
            this.m_labelDescription.Name = "labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(63, 13);
            this.m_labelDescription.TabIndex = 1;
            this.m_labelDescription.Text = "Description:";
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Location = new System.Drawing.Point(78, 21);
            this.m_textBoxName.Name = "textBoxName";
            this.m_textBoxName.Size = new System.Drawing.Size(124, 20);
            this.m_textBoxName.TabIndex = 2;
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Location = new System.Drawing.Point(78, 47);
            this.m_textBoxDescription.Name = "textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size(124, 20);
            this.m_textBoxDescription.TabIndex = 3;
            // 
            // m_ok
            // 
            this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_ok.Location = new System.Drawing.Point(51, 93);
            this.m_ok.Name = "ok";
            this.m_ok.Size = new System.Drawing.Size(55, 23);
            this.m_ok.TabIndex = 1;
            this.m_ok.Text = "OK";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.m_ok_click);
            // 
            // m_cancel
            // 
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.Location = new System.Drawing.Point(127, 93);
            this.m_cancel.Name = "cancel";
            this.m_cancel.Size = new System.Drawing.Size(57, 23);
            this.m_cancel.TabIndex = 2;
            this.m_cancel.Text = "Cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.m_cancel_click);
            // 
            // EditViewGroupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(231, 121);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_groupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditViewGroup";
            this.Text = "View Group Properties";
            this.m_groupBox.ResumeLayout(false);
            this.m_groupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Property - view group name.
        /// </summary>
        public String ViewGroupName
        {
            get
            {
                return m_textBoxName.Text;
            }
            set
            {
                // The setter writes straight into the text box, so setting it before the dialog is
                // shown pre-fills the field the user will edit.
                m_textBoxName.Text = value;
            }
        }

        /// <summary>
        /// Property - view group description.
        /// </summary>
        public String ViewGroupDescr
        {
            get
            {
                return m_textBoxDescription.Text;
            }
            set
            {
                // As with the name, a value set here shows up in the box and comes back through
                // the getter, including any user changes.
                m_textBoxDescription.Text = value;
            }
        }

        private void m_ok_click(object sender, System.EventArgs e)
        {

        }

        private void m_cancel_click(object sender, System.EventArgs e)
        {
            // The button also carries DialogResult.Cancel, so a modal ShowDialog returns Cancel
            // either way.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The order matches the create dialog: the container is released, then the base
            // adapter, with the base call guarded by finally.
            if (disposing == true)
            {
                try { DisposeInternal(); }
                finally
                {
                    base.Dispose(true /*disposing*/);
                }
            }
            else
                base.Dispose(false /*disposing*/);
        }
    }

    /// <summary>
    /// Some MDL key-ins.
    /// </summary>
    public class Keyins
    {
        /// <summary>
        /// Key-in to open Tab Based Models Manager.
        /// </summary>
        public static void command_OpenTabBasedModelsDialog(string stringIn)
        {
            // Opening the manager goes through the form's static CreateInstance, so the key-in
            // argument is ignored.
            TabBasedModelsForm.CreateInstance();
        }

        /// <summary>
        /// Key-in to close Tab Based Models Manager.
        /// </summary>
        public static void command_CloseTabBasedModelsDialog(string stringIn)
        {
            // Closing is likewise routed through a static call, and the argument string is unused.
            TabBasedModelsForm.Discard();
        }

        /// <summary>
        /// Key-in to create view group.
        /// </summary>
        public static void command_CreateViewGroup(string stringIn)
        {
            // Get can return null, for example when the manager is not open, and the key-in then
            // does nothing with no message.
            TabBasedModelsForm tabBasedModelsForm = TabBasedModelsForm.Get();
            if (null != tabBasedModelsForm)
            {
                // The key-in text is handed over unparsed, and the other two arguments are left
                // null.
                tabBasedModelsForm.CreateViewGroup(stringIn, null, null);
            }
        }

        /// <summary>
        /// Key-in to delete view group.
        /// </summary>
        public static void command_DeleteViewGroup(string stringIn)
        {
            TabBasedModelsForm tabBasedModelsForm = TabBasedModelsForm.Get();
            if (null != tabBasedModelsForm)
            {
                // The argument is passed through unchanged, with the second parameter null, and
                // only when a form instance exists.
                tabBasedModelsForm.DeleteViewGroup(stringIn, null);
            }
        }
        
        /// <summary>
        /// Key-in to apply view group.
        /// </summary>
        public static void command_ApplyViewGroup(string stringIn)
        {
            TabBasedModelsForm tabBasedModelsForm = TabBasedModelsForm.Get();
            if (null != tabBasedModelsForm)
            {
                // The key-in string is the only input, and nothing happens when there is no form.
                tabBasedModelsForm.ApplyViewGroup(stringIn);
            }    
        }

        /// <summary>
        /// Key-in to edit view group properties.
        /// </summary>
        public static void command_EditViewGroup(string stringIn)
        {
            TabBasedModelsForm tabBasedModelsForm = TabBasedModelsForm.Get();
            if (null != tabBasedModelsForm)
            {
                // All three extra arguments are null, so only the key-in text reaches
                // EditViewGroup.
                tabBasedModelsForm.EditViewGroup(stringIn, null, null, null);
            }   
        }
    }
}
