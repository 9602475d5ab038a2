/*
 * A dialog that edits one entry of the "Programs" array in the document instance held by
 * MyApp.Doc. In add mode it starts blank; otherwise it loads the entry chosen in
 * MyApp.Form.listViewPrograms. The constructor fills the controls from the "Programs[i]."
 * properties, then sets m_isFormInitialized so the change handlers begin recomputing enabled
 * states. On OK, UpdateDocumentProgram writes the controls back to the document, and the list view
 * then gains a new selected row or refreshes the selected one.
 */
namespace PrinterConfigurationEditor
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Bentley.ECObjects.Instance;
    using Bentley.Internal.MicroStation.Interop;
    using Bentley.MicroStation.WinForms;

    internal class ProgramEditForm : Bentley.MicroStation.WinForms.Adapter
    {
        /// <summary>
        /// False while the constructor loads values into controls; the change handlers return early
        /// until it is set, so loading does not run SetEnabledStates on a half-filled form.
        /// </summary>
        private bool m_isFormInitialized;
        /// <summary>
        /// Chooses where OK writes: a new array index equal to the current list count, or the index
        /// stored in the selected item's Tag.
        /// </summary>
        private bool m_isAddMode;
        private Button buttonCancel;
        private Button buttonOK;
        private Label labelCommand;
        private TextBox textBoxCommand;
        private CheckBox checkBoxWait;
        private CheckBox checkBoxDisplayAlert;
        private Label labelExecuteWhen;
        private ComboBox comboBoxExecuteWhen;
        private CheckBox checkBoxTimeout;
        private TextBox textBoxTimeout;
        private Label labelTimeoutSec;
        private Container components = null;

        internal ProgramEditForm(bool isAddMode)
        {
            this.InitializeComponent( );
            this.SetHelpInfo( MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"),
                              MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_PRNCFGEDIT_PROGRAMEDIT") );

            IECInstance instance = MyApp.Doc.Instance;
            this.m_isAddMode = isAddMode;
            if (this.m_isAddMode)
            {
                // A new program defaults to the second ExecuteWhen choice, which
                // UpdateDocumentProgram stores as 0.
                this.comboBoxExecuteWhen.SelectedIndex = 1;
            }
            else
            {
                IECPropertyValue pv;
                // Edit mode needs a selected list item. Its Tag holds the document array index,
                // which the list position need not match.
                int listViewIndex = MyApp.Form.listViewPrograms.SelectedIndices[0];
                int programIdx = (int)MyApp.Form.listViewPrograms.Items[listViewIndex].Tag;
                string prepend = String.Format( "Programs[{0}].", programIdx );

                // Each property is applied only when present and non-null; otherwise the control
                // keeps its designer default.
                pv = instance.GetPropertyValue( prepend + "Command" );
                if (null != pv && !pv.IsNull)
                {
                    this.textBoxCommand.Text = pv.StringValue;
                }

                pv = instance.GetPropertyValue( prepend + "ExecuteWhen" );
                if (null != pv && !pv.IsNull)
                {
                    // A stored 1 selects index 0 and any other value selects index 1, the inverse
                    // of the mapping in UpdateDocumentProgram; for example, a stored 0 shows the
                    // second choice.
                    this.comboBoxExecuteWhen.SelectedIndex = 1 == pv.IntValue ? 0 : 1;
                }

                pv = instance.GetPropertyValue( prepend + "DisplayAlert" );
                // Only a stored 1 ticks the box; any other value leaves it unchecked.
                if (null != pv && !pv.IsNull && 1 == pv.IntValue)
                {
                    this.checkBoxDisplayAlert.Checked = true;
                }

                pv = instance.GetPropertyValue( prepend + "WaitForCompletion" );
                if (null != pv && !pv.IsNull && 1 == pv.IntValue)
                {
                    this.checkBoxWait.Checked = true;
                }

                // A non-null TimeoutSec means a timeout is set, so its checkbox is ticked and the
                // number is shown; a null value leaves both off.
                pv = instance.GetPropertyValue( prepend + "TimeoutSec" );
                if (null != pv && !pv.IsNull)
                {
                    this.checkBoxTimeout.Checked = true;
                    this.textBoxTimeout.Text = pv.IntValue.ToString( );
                }
            }

            this.m_isFormInitialized = true;
            // Runs once here because the handlers were suppressed while the fields were loaded.
            SetEnabledStates( );
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose( );
                }
            }
            base.Dispose( disposing ); // always call base
        }

        /// <summary>
        /// The timeout checkbox is usable only while Wait is checked, and the timeout text box and
        /// its label only while both Wait and Timeout are checked.
        /// </summary>
        private void SetEnabledStates()
        {
            if (false == this.checkBoxWait.Checked)
            {
                this.checkBoxTimeout.Enabled = false;
                this.textBoxTimeout.Enabled = false;
                this.labelTimeoutSec.Enabled = false;
            }
            else
            {
                this.checkBoxTimeout.Enabled = true;
                if (false == this.checkBoxTimeout.Checked)
                {
                    this.textBoxTimeout.Enabled = false;
                    this.labelTimeoutSec.Enabled = false;
                }
                else
                {
                    this.textBoxTimeout.Enabled = true;
                    this.labelTimeoutSec.Enabled = true;
                }
            }

            // An empty command disables OK, so in add mode OK starts disabled until text is typed.
            this.buttonOK.Enabled = this.textBoxCommand.Text != String.Empty;
        }

        /// <summary>
        /// Each change handler re-runs SetEnabledStates so the dependent controls follow the
        /// checkboxes and the command text.
        /// </summary>
        private void checkBoxWait_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == this.m_isFormInitialized)
                return;

            SetEnabledStates( );
        }

        private void checkBoxTimeout_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == this.m_isFormInitialized)
                return;

            SetEnabledStates( );
        }

        private void textBoxCommand_TextChanged(object sender, System.EventArgs e)
        {
            if (false == this.m_isFormInitialized)
                return;

            SetEnabledStates( );
        }

        /// <summary>
        /// Writes every field of Programs[instanceArrayIndex] through the instance indexer. The add
        /// path passes the current list count, one past the last listed entry.
        /// </summary>
        private void UpdateDocumentProgram(int instanceArrayIndex)
        {
            IECInstance instance = MyApp.Doc.Instance;
            IECPropertyValue pv;

            string prepend = String.Format( "Programs[{0}].", instanceArrayIndex );

            // Command
            string property = prepend + "Command";
            instance[property].StringValue = this.textBoxCommand.Text;

            // ExecuteWhen
            property = prepend + "ExecuteWhen";
            // Combo index 0 stores 1; any other index stores 0.
            instance[property].IntValue = this.comboBoxExecuteWhen.SelectedIndex != 0 ? 0 : 1;

            // DisplayAlert
            property = prepend + "DisplayAlert";
            instance[property].NativeValue = this.checkBoxDisplayAlert.Checked;

            // WaitForCompletion
            property = prepend + "WaitForCompletion";
            instance[property].NativeValue = this.checkBoxWait.Checked;

            // TimeoutSec
            int temp = -1;
            if (this.checkBoxWait.Checked && this.checkBoxTimeout.Checked)
            {
                try
                {
                    temp = Int32.Parse( this.textBoxTimeout.Text );
                }
                catch
                {
                    temp = -1;
                } // string isn't a valid integer
            }

            property = prepend + "TimeoutSec";
            if (temp >= 0)
            {
                instance[property].IntValue = temp;
            }
            else
            {
                // Only a non-null value is set to null, so a missing or already-null property is
                // left as it is.
                pv = instance.GetPropertyValue( property );
                if (null != pv && !pv.IsNull)
                    pv.SetToNull( );
            }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (this.m_isAddMode)
            {
                // unselect any items before adding a new item
                IEnumerator enumerator = MyApp.Form.listViewPrograms.SelectedIndices.GetEnumerator();
                // Clears the existing selection so that, after the append, only the new row is
                // selected.
                while( enumerator.MoveNext() )
                {
                    int listViewIndex = (int)enumerator.Current;
                    MyApp.Form.listViewPrograms.Items[listViewIndex].Selected = false;
                }

                // The item count becomes the new array index; for example, three listed programs
                // put the new one at Programs[3]. GetProgramRowStringsFromDocument reads that
                // entry back, so UpdateDocumentProgram must run first.
                int numPrograms = MyApp.Form.listViewPrograms.Items.Count;
                UpdateDocumentProgram( numPrograms );
                string[] rowStrings = MyApp.Form.GetProgramRowStringsFromDocument( numPrograms );

                ListViewItem lvItem        = new ListViewItem( rowStrings );
                ListViewItem lvItemInserted = MyApp.Form.listViewPrograms.Items.Add( lvItem );
                // Tag keeps the array index, so later edits find the entry by Tag rather than by
                // list position.
                lvItemInserted.Tag = numPrograms;
                lvItemInserted.Selected = true;
            }
            else
            {
                int listViewIndex = MyApp.Form.listViewPrograms.SelectedIndices[0];

                // printerIndex is the Programs array index taken from the selected item's Tag.
                int printerIndex = (int)MyApp.Form.listViewPrograms.Items[listViewIndex].Tag;
                UpdateDocumentProgram( printerIndex );
                MyApp.Form.SetProgramListIndexFromDocument( listViewIndex );
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Loads every control property from the form's resources and wires buttonOK_Click and the
        /// three change handlers. buttonOK becomes the AcceptButton with an OK result, and
        /// buttonCancel becomes the CancelButton with a Cancel result.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( ProgramEditForm ) );
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelCommand = new System.Windows.Forms.Label();
            this.textBoxCommand = new System.Windows.Forms.TextBox();
            this.checkBoxWait = new System.Windows.Forms.CheckBox();
            this.textBoxTimeout = new System.Windows.Forms.TextBox();
            this.checkBoxDisplayAlert = new System.Windows.Forms.CheckBox();
            this.labelExecuteWhen = new System.Windows.Forms.Label();
            this.comboBoxExecuteWhen = new System.Windows.Forms.ComboBox();
            this.checkBoxTimeout = new System.Windows.Forms.CheckBox();
            this.labelTimeoutSec = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = resources.GetString( "buttonCancel.AccessibleDescription" );
            this.buttonCancel.AccessibleName = resources.GetString( "buttonCancel.AccessibleName" );
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "buttonCancel.Anchor" )));
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "buttonCancel.BackgroundImage" )));
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "buttonCancel.Dock" )));
            this.buttonCancel.Enabled = ((bool)(resources.GetObject( "buttonCancel.Enabled" )));
            this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject( "buttonCancel.FlatStyle" )));
            this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject( "buttonCancel.Font" )));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject( "buttonCancel.Image" )));
            this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "buttonCancel.ImageAlign" )));
            this.buttonCancel.ImageIndex = ((int)(resources.GetObject( "buttonCancel.ImageIndex" )));
            this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "buttonCancel.ImeMode" )));
            this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject( "buttonCancel.Location" )));
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "buttonCancel.RightToLeft" )));
            this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject( "buttonCancel.Size" )));
            this.buttonCancel.TabIndex = ((int)(resources.GetObject( "buttonCancel.TabIndex" )));
            this.buttonCancel.Text = resources.GetString( "buttonCancel.Text" );
            this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "buttonCancel.TextAlign" )));
            this.buttonCancel.Visible = ((bool)(resources.GetObject( "buttonCancel.Visible" )));
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = resources.GetString( "buttonOK.AccessibleDescription" );
            this.buttonOK.AccessibleName = resources.GetString( "buttonOK.AccessibleName" );
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "buttonOK.Anchor" )));
            this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "buttonOK.BackgroundImage" )));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "buttonOK.Dock" )));
            this.buttonOK.Enabled = ((bool)(resources.GetObject( "buttonOK.Enabled" )));
            this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject( "buttonOK.FlatStyle" )));
            this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject( "buttonOK.Font" )));
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject( "buttonOK.Image" )));
            this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "buttonOK.ImageAlign" )));
            this.buttonOK.ImageIndex = ((int)(resources.GetObject( "buttonOK.ImageIndex" )));
            this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "buttonOK.ImeMode" )));
            this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject( "buttonOK.Location" )));
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "buttonOK.RightToLeft" )));
            this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject( "buttonOK.Size" )));
            this.buttonOK.TabIndex = ((int)(resources.GetObject( "buttonOK.TabIndex" )));
            this.buttonOK.Text = resources.GetString( "buttonOK.Text" );
            this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "buttonOK.TextAlign" )));
            this.buttonOK.Visible = ((bool)(resources.GetObject( "buttonOK.Visible" )));
            this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
            // 
            // labelCommand
            // 
            this.labelCommand.AccessibleDescription = resources.GetString( "labelCommand.AccessibleDescription" );
            this.labelCommand.AccessibleName = resources.GetString( "labelCommand.AccessibleName" );
            this.labelCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "labelCommand.Anchor" )));
            this.labelCommand.AutoSize = ((bool)(resources.GetObject( "labelCommand.AutoSize" )));
            this.labelCommand.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "labelCommand.Dock" )));
            this.labelCommand.Enabled = ((bool)(resources.GetObject( "labelCommand.Enabled" )));
            this.labelCommand.Font = ((System.Drawing.Font)(resources.GetObject( "labelCommand.Font" )));
            this.labelCommand.Image = ((System.Drawing.Image)(resources.GetObject( "labelCommand.Image" )));
            this.labelCommand.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "labelCommand.ImageAlign" )));
            this.labelCommand.ImageIndex = ((int)(resources.GetObject( "labelCommand.ImageIndex" )));
            this.labelCommand.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "labelCommand.ImeMode" )));
            this.labelCommand.Location = ((System.Drawing.Point)(resources.GetObject( "labelCommand.Location" )));
            this.labelCommand.Name = "labelCommand";
            this.labelCommand.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "labelCommand.RightToLeft" )));
            this.labelCommand.Size = ((System.Drawing.Size)(resources.GetObject( "labelCommand.Size" )));
            this.labelCommand.TabIndex = ((int)(resources.GetObject( "labelCommand.TabIndex" )));
            this.labelCommand.Text = resources.GetString( "labelCommand.Text" );
            this.labelCommand.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "labelCommand.TextAlign" )));
            this.labelCommand.Visible = ((bool)(resources.GetObject( "labelCommand.Visible" )));
            // 
            // textBoxCommand
            // 
            this.textBoxCommand.AccessibleDescription = resources.GetString( "textBoxCommand.AccessibleDescription" );
            this.textBoxCommand.AccessibleName = resources.GetString( "textBoxCommand.AccessibleName" );
            this.textBoxCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "textBoxCommand.Anchor" )));
            this.textBoxCommand.AutoSize = ((bool)(resources.GetObject( "textBoxCommand.AutoSize" )));
            this.textBoxCommand.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "textBoxCommand.BackgroundImage" )));
            this.textBoxCommand.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "textBoxCommand.Dock" )));
            this.textBoxCommand.Enabled = ((bool)(resources.GetObject( "textBoxCommand.Enabled" )));
            this.textBoxCommand.Font = ((System.Drawing.Font)(resources.GetObject( "textBoxCommand.Font" )));
            this.textBoxCommand.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "textBoxCommand.ImeMode" )));
            this.textBoxCommand.Location = ((System.Drawing.Point)(resources.GetObject( "textBoxCommand.Location" )));
            this.textBoxCommand.MaxLength = ((int)(resources.GetObject( "textBoxCommand.MaxLength" )));
            this.textBoxCommand.Multiline = ((bool)(resources.GetObject( "textBoxCommand.Multiline" )));
            this.textBoxCommand.Name = "textBoxCommand";
            this.textBoxCommand.PasswordChar = ((char)(resources.GetObject( "textBoxCommand.PasswordChar" )));
            this.textBoxCommand.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "textBoxCommand.RightToLeft" )));
            this.textBoxCommand.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject( "textBoxCommand.ScrollBars" )));
            this.textBoxCommand.Size = ((System.Drawing.Size)(resources.GetObject( "textBoxCommand.Size" )));
            this.textBoxCommand.TabIndex = ((int)(resources.GetObject( "textBoxCommand.TabIndex" )));
            this.textBoxCommand.Text = resources.GetString( "textBoxCommand.Text" );
            this.textBoxCommand.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject( "textBoxCommand.TextAlign" )));
            this.textBoxCommand.Visible = ((bool)(resources.GetObject( "textBoxCommand.Visible" )));
            this.textBoxCommand.WordWrap = ((bool)(resources.GetObject( "textBoxCommand.WordWrap" )));
            this.textBoxCommand.TextChanged += new System.EventHandler( this.textBoxCommand_TextChanged );
            // 
            // checkBoxWait
            // 
            this.checkBoxWait.AccessibleDescription = resources.GetString( "checkBoxWait.AccessibleDescription" );
            this.checkBoxWait.AccessibleName = resources.GetString( "checkBoxWait.AccessibleName" );
            this.checkBoxWait.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "checkBoxWait.Anchor" )));
            this.checkBoxWait.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject( "checkBoxWait.Appearance" )));
            this.checkBoxWait.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "checkBoxWait.BackgroundImage" )));
            this.checkBoxWait.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "checkBoxWait.CheckAlign" )));
            this.checkBoxWait.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "checkBoxWait.Dock" )));
            this.checkBoxWait.Enabled = ((bool)(resources.GetObject( "checkBoxWait.Enabled" )));
            this.checkBoxWait.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject( "checkBoxWait.FlatStyle" )));
            this.checkBoxWait.Font = ((System.Drawing.Font)(resources.GetObject( "checkBoxWait.Font" )));
            this.checkBoxWait.Image = ((System.Drawing.Image)(resources.GetObject( "checkBoxWait.Image" )));
            this.checkBoxWait.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "checkBoxWait.ImageAlign" )));
            this.checkBoxWait.ImageIndex = ((int)(resources.GetObject( "checkBoxWait.ImageIndex" )));
            this.checkBoxWait.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "checkBoxWait.ImeMode" )));
            this.checkBoxWait.Location = ((System.Drawing.Point)(resources.GetObject( "checkBoxWait.Location" )));
            this.checkBoxWait.Name = "checkBoxWait";
            this.checkBoxWait.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "checkBoxWait.RightToLeft" )));
            this.checkBoxWait.Size = ((System.Drawing.Size)(resources.GetObject( "checkBoxWait.Size" )));
            this.checkBoxWait.TabIndex = ((int)(resources.GetObject( "checkBoxWait.TabIndex" )));
            this.checkBoxWait.Text = resources.GetString( "checkBoxWait.Text" );
            this.checkBoxWait.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "checkBoxWait.TextAlign" )));
            this.checkBoxWait.Visible = ((bool)(resources.GetObject( "checkBoxWait.Visible" )));
            this.checkBoxWait.CheckedChanged += new System.EventHandler( this.checkBoxWait_CheckedChanged );
            // 
            // textBoxTimeout
            // 
            this.textBoxTimeout.AccessibleDescription = resources.GetString( "textBoxTimeout.AccessibleDescription" );
            this.textBoxTimeout.AccessibleName = resources.GetString( "textBoxTimeout.AccessibleName" );
            this.textBoxTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "textBoxTimeout.Anchor" )));
            this.textBoxTimeout.AutoSize = ((bool)(resources.GetObject( "textBoxTimeout.AutoSize" )));
            this.textBoxTimeout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "textBoxTimeout.BackgroundImage" )));
            this.textBoxTimeout.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "textBoxTimeout.Dock" )));
            this.textBoxTimeout.Enabled = ((bool)(resources.GetObject( "textBoxTimeout.Enabled" )));
            this.textBoxTimeout.Font = ((System.Drawing.Font)(resources.GetObject( "textBoxTimeout.Font" )));
            this.textBoxTimeout.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "textBoxTimeout.ImeMode" )));
            this.textBoxTimeout.Location = ((System.Drawing.Point)(resources.GetObject( "textBoxTimeout.Location" )));
            this.textBoxTimeout.MaxLength = ((int)(resources.GetObject( "textBoxTimeout.MaxLength" )));
            this.textBoxTimeout.Multiline = ((bool)(resources.GetObject( "textBoxTimeout.Multiline" )));
            this.textBoxTimeout.Name = "textBoxTimeout";
            this.textBoxTimeout.PasswordChar = ((char)(resources.GetObject( "textBoxTimeout.PasswordChar" )));
            this.textBoxTimeout.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "textBoxTimeout.RightToLeft" )));
            this.textBoxTimeout.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject( "textBoxTimeout.ScrollBars" )));
            this.textBoxTimeout.Size = ((System.Drawing.Size)(resources.GetObject( "textBoxTimeout.Size" )));
            this.textBoxTimeout.TabIndex = ((int)(resources.GetObject( "textBoxTimeout.TabIndex" )));
            this.textBoxTimeout.Text = resources.GetString( "textBoxTimeout.Text" );
            this.textBoxTimeout.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject( "textBoxTimeout.TextAlign" )));
            this.textBoxTimeout.Visible = ((bool)(resources.GetObject( "textBoxTimeout.Visible" )));
            this.textBoxTimeout.WordWrap = ((bool)(resources.GetObject( "textBoxTimeout.WordWrap" )));
            // 
            // checkBoxDisplayAlert
            // 
            this.checkBoxDisplayAlert.AccessibleDescription = resources.GetString( "checkBoxDisplayAlert.AccessibleDescription" );
            this.checkBoxDisplayAlert.AccessibleName = resources.GetString( "checkBoxDisplayAlert.AccessibleName" );
            this.checkBoxDisplayAlert.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "checkBoxDisplayAlert.Anchor" )));
            this.checkBoxDisplayAlert.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject( "checkBoxDisplayAlert.Appearance" )));
            this.checkBoxDisplayAlert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "checkBoxDisplayAlert.BackgroundImage" )));
            this.checkBoxDisplayAlert.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "checkBoxDisplayAlert.CheckAlign" )));
            this.checkBoxDisplayAlert.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "checkBoxDisplayAlert.Dock" )));
            this.checkBoxDisplayAlert.Enabled = ((bool)(resources.GetObject( "checkBoxDisplayAlert.Enabled" )));
            this.checkBoxDisplayAlert.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject( "checkBoxDisplayAlert.FlatStyle" )));
            this.checkBoxDisplayAlert.Font = ((System.Drawing.Font)(resources.GetObject( "checkBoxDisplayAlert.Font" )));
            this.checkBoxDisplayAlert.Image = ((System.Drawing.Image)(resources.GetObject( "checkBoxDisplayAlert.Image" )));
            this.checkBoxDisplayAlert.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "checkBoxDisplayAlert.ImageAlign" )));
            this.checkBoxDisplayAlert.ImageIndex = ((int)(resources.GetObject( "checkBoxDisplayAlert.ImageIndex" )));
            this.checkBoxDisplayAlert.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "checkBoxDisplayAlert.ImeMode" )));
            this.checkBoxDisplayAlert.Location = ((System.Drawing.Point)(resources.GetObject( "checkBoxDisplayAlert.Location" )));
            this.checkBoxDisplayAlert.Name = "checkBoxDisplayAlert";
            this.checkBoxDisplayAlert.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "checkBoxDisplayAlert.RightToLeft" )));
            this.checkBoxDisplayAlert.Size = ((System.Drawing.Size)(resources.GetObject( "checkBoxDisplayAlert.Size" )));
            this.checkBoxDisplayAlert.TabIndex = ((int)(resources.GetObject( "checkBoxDisplayAlert.TabIndex" )));
            this.checkBoxDisplayAlert.Text = resources.GetString( "checkBoxDisplayAlert.Text" );
            this.checkBoxDisplayAlert.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "checkBoxDisplayAlert.TextAlign" )));
            this.checkBoxDisplayAlert.Visible = ((bool)(resources.GetObject( "checkBoxDisplayAlert.Visible" )));
            // 
            // labelExecuteWhen
            // 
            this.labelExecuteWhen.AccessibleDescription = resources.GetString( "labelExecuteWhen.AccessibleDescription" );
            this.labelExecuteWhen.AccessibleName = resources.GetString( "labelExecuteWhen.AccessibleName" );
            this.labelExecuteWhen.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "labelExecuteWhen.Anchor" )));
            this.labelExecuteWhen.AutoSize = ((bool)(resources.GetObject( "labelExecuteWhen.AutoSize" )));
            this.labelExecuteWhen.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "labelExecuteWhen.Dock" )));
            this.labelExecuteWhen.Enabled = ((bool)(resources.GetObject( "labelExecuteWhen.Enabled" )));
            this.labelExecuteWhen.Font = ((System.Drawing.Font)(resources.GetObject( "labelExecuteWhen.Font" )));
            this.labelExecuteWhen.Image = ((System.Drawing.Image)(resources.GetObject( "labelExecuteWhen.Image" )));
            this.labelExecuteWhen.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "labelExecuteWhen.ImageAlign" )));
            this.labelExecuteWhen.ImageIndex = ((int)(resources.GetObject( "labelExecuteWhen.ImageIndex" )));
            this.labelExecuteWhen.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "labelExecuteWhen.ImeMode" )));
            this.labelExecuteWhen.Location = ((System.Drawing.Point)(resources.GetObject( "labelExecuteWhen.Location" )));
            this.labelExecuteWhen.Name = "labelExecuteWhen";
            this.labelExecuteWhen.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "labelExecuteWhen.RightToLeft" )));
            this.labelExecuteWhen.Size = ((System.Drawing.Size)(resources.GetObject( "labelExecuteWhen.Size" )));
            this.labelExecuteWhen.TabIndex = ((int)(resources.GetObject( "labelExecuteWhen.TabIndex" )));
            this.labelExecuteWhen.Text = resources.GetString( "labelExecuteWhen.Text" );
            this.labelExecuteWhen.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "labelExecuteWhen.TextAlign" )));
            this.labelExecuteWhen.Visible = ((bool)(resources.GetObject( "labelExecuteWhen.Visible" )));
            // 
            // comboBoxExecuteWhen
            // 
            this.comboBoxExecuteWhen.AccessibleDescription = resources.GetString( "comboBoxExecuteWhen.AccessibleDescription" );
            this.comboBoxExecuteWhen.AccessibleName = resources.GetString( "comboBoxExecuteWhen.AccessibleName" );
            this.comboBoxExecuteWhen.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "comboBoxExecuteWhen.Anchor" )));
            this.comboBoxExecuteWhen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "comboBoxExecuteWhen.BackgroundImage" )));
            this.comboBoxExecuteWhen.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "comboBoxExecuteWhen.Dock" )));
            this.comboBoxExecuteWhen.Enabled = ((bool)(resources.GetObject( "comboBoxExecuteWhen.Enabled" )));
            this.comboBoxExecuteWhen.Font = ((System.Drawing.Font)(resources.GetObject( "comboBoxExecuteWhen.Font" )));
            this.comboBoxExecuteWhen.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "comboBoxExecuteWhen.ImeMode" )));
            this.comboBoxExecuteWhen.IntegralHeight = ((bool)(resources.GetObject( "comboBoxExecuteWhen.IntegralHeight" )));
            this.comboBoxExecuteWhen.ItemHeight = ((int)(resources.GetObject( "comboBoxExecuteWhen.ItemHeight" )));
            this.comboBoxExecuteWhen.Items.AddRange( new object[] {
                            resources.GetString( "comboBoxExecuteWhen.Items" ),
                            resources.GetString( "comboBoxExecuteWhen.Items1" )} );
            this.comboBoxExecuteWhen.Location = ((System.Drawing.Point)(resources.GetObject( "comboBoxExecuteWhen.Location" )));
            this.comboBoxExecuteWhen.MaxDropDownItems = ((int)(resources.GetObject( "comboBoxExecuteWhen.MaxDropDownItems" )));
            this.comboBoxExecuteWhen.MaxLength = ((int)(resources.GetObject( "comboBoxExecuteWhen.MaxLength" )));
            this.comboBoxExecuteWhen.Name = "comboBoxExecuteWhen";
            this.comboBoxExecuteWhen.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "comboBoxExecuteWhen.RightToLeft" )));
            this.comboBoxExecuteWhen.Size = ((System.Drawing.Size)(resources.GetObject( "comboBoxExecuteWhen.Size" )));
            this.comboBoxExecuteWhen.TabIndex = ((int)(resources.GetObject( "comboBoxExecuteWhen.TabIndex" )));
            this.comboBoxExecuteWhen.Text = resources.GetString( "comboBoxExecuteWhen.Text" );
            this.comboBoxExecuteWhen.Visible = ((bool)(resources.GetObject( "comboBoxExecuteWhen.Visible" )));
            // 
            // checkBoxTimeout
            // 
            this.checkBoxTimeout.AccessibleDescription = resources.GetString( "checkBoxTimeout.AccessibleDescription" );
            this.checkBoxTimeout.AccessibleName = resources.GetString( "checkBoxTimeout.AccessibleName" );
            this.checkBoxTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "checkBoxTimeout.Anchor" )));
            this.checkBoxTimeout.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject( "checkBoxTimeout.Appearance" )));
            this.checkBoxTimeout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "checkBoxTimeout.BackgroundImage" )));
            this.checkBoxTimeout.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "checkBoxTimeout.CheckAlign" )));
            this.checkBoxTimeout.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "checkBoxTimeout.Dock" )));
            this.checkBoxTimeout.Enabled = ((bool)(resources.GetObject( "checkBoxTimeout.Enabled" )));
            this.checkBoxTimeout.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject( "checkBoxTimeout.FlatStyle" )));
            this.checkBoxTimeout.Font = ((System.Drawing.Font)(resources.GetObject( "checkBoxTimeout.Font" )));
            this.checkBoxTimeout.Image = ((System.Drawing.Image)(resources.GetObject( "checkBoxTimeout.Image" )));
            this.checkBoxTimeout.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "checkBoxTimeout.ImageAlign" )));
            this.checkBoxTimeout.ImageIndex = ((int)(resources.GetObject( "checkBoxTimeout.ImageIndex" )));
            this.checkBoxTimeout.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "checkBoxTimeout.ImeMode" )));
            this.checkBoxTimeout.Location = ((System.Drawing.Point)(resources.GetObject( "checkBoxTimeout.Location" )));
            this.checkBoxTimeout.Name = "checkBoxTimeout";
            this.checkBoxTimeout.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "checkBoxTimeout.RightToLeft" )));
            this.checkBoxTimeout.Size = ((System.Drawing.Size)(resources.GetObject( "checkBoxTimeout.Size" )));
            this.checkBoxTimeout.TabIndex = ((int)(resources.GetObject( "checkBoxTimeout.TabIndex" )));
            this.checkBoxTimeout.Text = resources.GetString( "checkBoxTimeout.Text" );
            this.checkBoxTimeout.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "checkBoxTimeout.TextAlign" )));
            this.checkBoxTimeout.Visible = ((bool)(resources.GetObject( "checkBoxTimeout.Visible" )));
            this.checkBoxTimeout.CheckedChanged += new System.EventHandler( this.checkBoxTimeout_CheckedChanged );
            // 
            // labelTimeoutSec
            // 
            this.labelTimeoutSec.AccessibleDescription = resources.GetString( "labelTimeoutSec.AccessibleDescription" );
            this.labelTimeoutSec.AccessibleName = resources.GetString( "labelTimeoutSec.AccessibleName" );
            this.labelTimeoutSec.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "labelTimeoutSec.Anchor" )));
            this.labelTimeoutSec.AutoSize = ((bool)(resources.GetObject( "labelTimeoutSec.AutoSize" )));
            this.labelTimeoutSec.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "labelTimeoutSec.Dock" )));
            this.labelTimeoutSec.Enabled = ((bool)(resources.GetObject( "labelTimeoutSec.Enabled" )));
            this.labelTimeoutSec.Font = ((System.Drawing.Font)(resources.GetObject( "labelTimeoutSec.Font" )));
            this.labelTimeoutSec.Image = ((System.Drawing.Image)(resources.GetObject( "labelTimeoutSec.Image" )));
            this.labelTimeoutSec.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "labelTimeoutSec.ImageAlign" )));
            this.labelTimeoutSec.ImageIndex = ((int)(resources.GetObject( "labelTimeoutSec.ImageIndex" )));
            this.labelTimeoutSec.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "labelTimeoutSec.ImeMode" )));
            this.labelTimeoutSec.Location = ((System.Drawing.Point)(resources.GetObject( "labelTimeoutSec.Location" )));
            this.labelTimeoutSec.Name = "labelTimeoutSec";
            this.labelTimeoutSec.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "labelTimeoutSec.RightToLeft" )));
            this.labelTimeoutSec.Size = ((System.Drawing.Size)(resources.GetObject( "labelTimeoutSec.Size" )));
            this.labelTimeoutSec.TabIndex = ((int)(resources.GetObject( "labelTimeoutSec.TabIndex" )));
            this.labelTimeoutSec.Text = resources.GetString( "labelTimeoutSec.Text" );
            this.labelTimeoutSec.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "labelTimeoutSec.TextAlign" )));
            this.labelTimeoutSec.Visible = ((bool)(resources.GetObject( "labelTimeoutSec.Visible" )));
            // 
            // ProgramEditForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
            this.AccessibleName = resources.GetString( "$this.AccessibleName" );
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject( "$this.AutoScaleBaseSize" )));
            this.AutoScroll = ((bool)(resources.GetObject( "$this.AutoScroll" )));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject( "$this.AutoScrollMargin" )));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject( "$this.AutoScrollMinSize" )));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "$this.BackgroundImage" )));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject( "$this.ClientSize" )));
            this.Controls.Add( this.labelTimeoutSec );
            this.Controls.Add( this.checkBoxTimeout );
            this.Controls.Add( this.comboBoxExecuteWhen );
            this.Controls.Add( this.labelExecuteWhen );
            this.Controls.Add( this.checkBoxDisplayAlert );
            this.Controls.Add( this.textBoxTimeout );
            this.Controls.Add( this.textBoxCommand );
            this.Controls.Add( this.checkBoxWait );
            this.Controls.Add( this.labelCommand );
            this.Controls.Add( this.buttonCancel );
            this.Controls.Add( this.buttonOK );
            this.Enabled = ((bool)(resources.GetObject( "$this.Enabled" )));
            this.Font = ((System.Drawing.Font)(resources.GetObject( "$this.Font" )));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon" )));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "$this.ImeMode" )));
            this.Location = ((System.Drawing.Point)(resources.GetObject( "$this.Location" )));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject( "$this.MaximumSize" )));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject( "$this.MinimumSize" )));
            this.Name = "ProgramEditForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "$this.RightToLeft" )));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject( "$this.StartPosition" )));
            this.Text = resources.GetString( "$this.Text" );
            this.ResumeLayout( false );

        }
        #endregion
    }
}
