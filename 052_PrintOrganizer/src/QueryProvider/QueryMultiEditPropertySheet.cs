/*
 * Collects a model name and a print style name into a newly created print style, for applying to
 * several query print definitions at once. The constructor creates an empty print style through a
 * lazily created print style manager and adds a query-setting section to it. The text box and
 * combo box handlers then write straight into that section, setting or clearing its defined flags.
 * Callers read the result through PrintStyle. Closing the form closes the manager, if one was
 * created, and then disposes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;
using Bentley.MicroStation.Print;
using Bentley.Print;

namespace PrintOrganizer.QueryProvider
    {
    ///<summary>
    ///Form for setting the model name and print style name of several query print definitions at once.
    ///</summary>
    internal class QueryMultiEditPropertySheet : Form
       {
        #region variables and constants
        /// <summary>
        /// Set in the constructor; stays null if the manager returns no style, and then every edit
        /// handler does nothing.
        /// </summary>
        private IPrintStyle m_printStyle;
        /// <summary>
        /// The section the handlers write into; null when the style is null or the cast below
        /// fails.
        /// </summary>
        private IQueryPrintStyleSection m_querySettingsSection;
        /// <summary>
        /// Created on first access of PrintStyleManager and closed on FormClosing.
        /// </summary>
        private IPrintStyleManager m_styleMgr;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl m_tabControl;
        private System.Windows.Forms.TabPage m_tabMain;
        private System.Windows.Forms.TabPage m_tabPageAttributes;
        private System.Windows.Forms.TextBox m_textboxModelName;
        private System.Windows.Forms.ComboBox m_comboBoxPrintStyleName;
        private System.Windows.Forms.Label m_labelPrintStyleName;
        private System.Windows.Forms.Label m_labelModelName;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOK;
        #endregion variables and constants

        ///<summary>
        ///Default c'tor
        ///</summary>
        ///<param name="psQueryPrintDefList">The query print definitions to edit.</param>
        public QueryMultiEditPropertySheet(List<IQueryPrintDefinition> psQueryPrintDefList)
           {
           // Must run first, because every control field used below stays null until it returns.
           InitializeComponent();
        
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(MultiEditPropertySheet_HelpRequested);

            //Remove attributes Page as it's not required at this time.
            m_tabControl.TabPages.Remove(m_tabPageAttributes);
            m_tabControl.SelectedTab = m_tabMain;

            SetTitle();

            // This is the first access of PrintStyleManager, so the manager is created here and
            // reused by CreatePrintStyle below.
            PopulatePrintStyleList();

            // It's tabbed.
            m_printStyle = this.PrintStyleManager.CreatePrintStyle();

            if (null != m_printStyle)
                {
                // Add the section that we are interested in.
                m_printStyle.AddSection(PrintStyleSectionType.QuerySetting);
                // The 'as' cast yields null if the section is not an IQueryPrintStyleSection,
                // which the handlers treat as nothing to edit.
                m_querySettingsSection = m_printStyle.GetSection(PrintStyleSectionType.QuerySetting) as IQueryPrintStyleSection;
                }
            }

        private void m_textboxModelName_TextChanged(object sender, EventArgs e)
            {
            if (null == m_querySettingsSection)
                return;

            // An empty box means no model name, so both the flag and the value are cleared rather
            // than storing an empty string.
            if (string.IsNullOrEmpty(m_textboxModelName.Text))
                {
                m_querySettingsSection.IsModelNameDefined = false;
                m_querySettingsSection.ModelName = null;
                return;
                }

            //Update print style
            {
            m_querySettingsSection.ModelName = m_textboxModelName.Text;
            m_querySettingsSection.IsModelNameDefined = true;
            }
            }

        private void m_comboBoxPrintStyleName_SelectedIndexChanged(object sender, EventArgs e)
            {
            if (null == m_querySettingsSection)
                return;

            // The combo box is a drop-down list, so its text is either a listed style name or
            // empty when nothing is selected; empty clears the flag and value as for the model
            // name.
            if (string.IsNullOrEmpty(m_comboBoxPrintStyleName.Text))
                {
                m_querySettingsSection.IsPrintStyleNameDefined = false;
                m_querySettingsSection.PrintStyleName = null;
                return;
                }

            //Update print style
            {
            m_querySettingsSection.PrintStyleName = m_comboBoxPrintStyleName.Text;
            m_querySettingsSection.IsPrintStyleNameDefined = true;
            }
            }

        private void PopulatePrintStyleList()
            {
            m_comboBoxPrintStyleName.Items.Clear();

            // Each PrintStyleName contributes only its Name string, in the order the manager
            // returns them.
            IList<PrintStyleName> printStyles = PrintStyleManager.GetPrintStyleNames(true, true);
            foreach (PrintStyleName printStyleName in printStyles)
                {
                m_comboBoxPrintStyleName.Items.Add(printStyleName.Name);
                }
            }

        private void MultiEditPropertySheet_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
            {
            Utilities.ShowDialogHelp(this, "PrintOrganizerFlexMultiEditPropertySheet");
            hlpevent.Handled = true;
            }

        private void SetTitle()
            {
            this.Text = LocalizableStrings.LABEL_ModifyProperties;
            }

        ///<summary>
        /// Return IPrintStyle object
        ///</summary>
        public Bentley.MicroStation.Print.IPrintStyle PrintStyle
            {
            get
                {
                return m_printStyle;
                }
            }

        /// <summary>
        /// Return an instance of a IPrintStyleManager object.
        /// </summary>
        public Bentley.MicroStation.Print.IPrintStyleManager PrintStyleManager
            {
            get
                {
                if (null != m_styleMgr)
                    return m_styleMgr;

                // One manager then serves both the style list and the created print style for the
                // form's lifetime.
                m_styleMgr = App.PrintManager.CreatePrintStyleManager();
                return m_styleMgr;
                }
            }

        private void MultiEditPropertySheet_FormClosing(object sender, FormClosingEventArgs e)
            {
            // Uses the field rather than the property, so no manager is created just to be closed.
            if (null != m_styleMgr)
                m_styleMgr.Close();
            }

        private void MultiEditPropertySheet_FormClosed(object sender, FormClosedEventArgs e)
            {
            // The form disposes itself once closed; PrintStyle only returns a field, so it can
            // still be read afterwards.
            this.Dispose();
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Builds the controls and wires the TextChanged and SelectedIndexChanged handlers; OK and
        /// Cancel close the dialog only through their DialogResult values as the accept and cancel
        /// buttons.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryMultiEditPropertySheet));
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_tabMain = new System.Windows.Forms.TabPage();
            this.m_textboxModelName = new System.Windows.Forms.TextBox();
            this.m_comboBoxPrintStyleName = new System.Windows.Forms.ComboBox();
            this.m_labelPrintStyleName = new System.Windows.Forms.Label();
            this.m_labelModelName = new System.Windows.Forms.Label();
            this.m_tabPageAttributes = new System.Windows.Forms.TabPage();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_tabControl.SuspendLayout();
            this.m_tabMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.Controls.Add(this.m_tabMain);
            this.m_tabControl.Controls.Add(this.m_tabPageAttributes);
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            // 
            // m_tabMain
            // 
            this.m_tabMain.BackColor = System.Drawing.SystemColors.Control;
            this.m_tabMain.Controls.Add(this.m_textboxModelName);
            this.m_tabMain.Controls.Add(this.m_comboBoxPrintStyleName);
            this.m_tabMain.Controls.Add(this.m_labelPrintStyleName);
            this.m_tabMain.Controls.Add(this.m_labelModelName);
            resources.ApplyResources(this.m_tabMain, "m_tabMain");
            this.m_tabMain.Name = "m_tabMain";
            // 
            // m_textboxModelName
            // 
            resources.ApplyResources(this.m_textboxModelName, "m_textboxModelName");
            this.m_textboxModelName.Name = "m_textboxModelName";
            this.m_textboxModelName.TextChanged += new System.EventHandler(this.m_textboxModelName_TextChanged);
            // 
            // m_comboBoxPrintStyleName
            // 
            this.m_comboBoxPrintStyleName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxPrintStyleName.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboBoxPrintStyleName, "m_comboBoxPrintStyleName");
            this.m_comboBoxPrintStyleName.Name = "m_comboBoxPrintStyleName";
            this.m_comboBoxPrintStyleName.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxPrintStyleName_SelectedIndexChanged);
            // 
            // m_labelPrintStyleName
            // 
            resources.ApplyResources(this.m_labelPrintStyleName, "m_labelPrintStyleName");
            this.m_labelPrintStyleName.Name = "m_labelPrintStyleName";
            // 
            // m_labelModelName
            // 
            resources.ApplyResources(this.m_labelModelName, "m_labelModelName");
            this.m_labelModelName.Name = "m_labelModelName";
            // 
            // m_tabPageAttributes
            // 
            this.m_tabPageAttributes.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_tabPageAttributes, "m_tabPageAttributes");
            this.m_tabPageAttributes.Name = "m_tabPageAttributes";
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnOK
            // 
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            // 
            // QueryMultiEditPropertySheet
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiEditPropertySheet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MultiEditPropertySheet_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MultiEditPropertySheet_FormClosing);
            this.m_tabControl.ResumeLayout(false);
            this.m_tabMain.ResumeLayout(false);
            this.m_tabMain.PerformLayout();
            this.ResumeLayout(false);
            }

       } // class QueryMultiEditPropertySheet
    }    // namespace PrintOrganizer.QueryProvider
