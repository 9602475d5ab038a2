/*
 * Shows a modal dialog where the user picks a predefined configuration variable link or types a
 * custom one, and names the link. The constructor builds the designer controls first, then fills
 * the combo box from two parallel resource arrays. It then selects the first entry, which runs the
 * selection handler to fill the link name and variable text. Every change to the variable text
 * runs CustomVariableValidate, which enables OK only when Module1.ParseCfgVarLinkText sets its
 * first output. After the user presses OK, the caller's ShowDialog(ref ...) overload parses that
 * same text again to return the variable, filter and link name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.MicroStation.WinForms.Controls;
using Bentley.Windowing;

using Bentley.Designlinks;
using Bentley.MicroStation.Interop;
using Bentley.Interop.MicroStationDGN;

using System.Resources;

using System.Text;
using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Interop;

using Module1 = c.Module1;

namespace Bentley.DesignLinksApp
{
    #region MVP CfgVarLinkForm
    /// <summary>
    /// Dialog for creating a configuration variable link.
    /// </summary>
    /// Layout:
    ///
    /// <code>
    /// +------------------------------------------------+
    /// | Configuration Variable Link Name      _______  |
    /// |                                                |
    /// |                                                |
    /// | +-Configuration Variable to Link-------------+ |
    /// | |  - Item1                                   | |
    /// | |  - Item2                                   | |
    /// | |  - Item3                                   | |
    /// | |  - ...                                     | |
    /// | |  - Custom                                  | |
    /// | |                                            | |
    /// | +--------------------------------------------+ |
    /// |                                                |
    /// |                                                |
    /// |     Custom Variable Name    ____________       |
    /// |                                                |
    /// |  OK   Cancel                                   |
    /// +------------------------------------------------+
    /// </code>
    public class CfgVarLinkForm : Bentley.MicroStation.WinForms.Adapter
    {
        // Predefined CfgVariable Selections
        string[] m_predefinedNames;
        /// <summary>
        /// Parallel to m_predefinedNames: the entry at each index is the filter for the header at
        /// that index, and the last entry is the custom one.
        /// </summary>
        string[] m_predefinedCfgLinks;

        private System.Windows.Forms.Label m_cfgVarLinkNameLabel;
        /// <summary>
        /// Its Modified flag tells SetLinkName whether the user has typed a name that must not be
        /// overwritten.
        /// </summary>
        private System.Windows.Forms.RichTextBox m_cfgVarLinkName;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Label m_cfgVarLinkVariableLabel;
        private System.Windows.Forms.ComboBox m_cfgVarLinkVariableSelector;
        private System.Windows.Forms.Label m_cfgVarCustomVariableNameLabel;
        /// <summary>
        /// Holds the text that is validated and, on OK, parsed into the returned variable and
        /// filter.
        /// </summary>
        private System.Windows.Forms.RichTextBox m_cfgVarLinkCustomVariableName;
        private System.ComponentModel.Container components;

        public CfgVarLinkForm()
        {
            try
            {
                // InitializeComponent must run first, because CustomInitializeComponent adds items
                // to the combo box it creates.
                InitializeComponent();
                CustomInitializeComponent();
                this.Modal = true;
                this.AttachAsTopLevelForm(DesignLinksApp.Get(), true, this.Text);
                // Moving from no selection to index 0 raises SelectedIndexChanged, so the first
                // predefined entry fills both text boxes and sets the OK button's state before the
                // dialog is shown.
                m_cfgVarLinkVariableSelector.SelectedIndex = 0;
                // The help namespace and topic are read from expanded configuration variables
                // rather than fixed in code.
                String helpNameSpace = MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE");
                String helpTopic = MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_CREATECONFIGVARLINK");
                SetHelpInfo(helpNameSpace, helpTopic);
            }
            catch
            {
                // A partly built form is disposed before the exception is rethrown, so its
                // controls are released.
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Release the components held by the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing, the finally block makes sure the base class is disposed even if
            // releasing the container throws.
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Load the visual components from the resource, localized for the current locale.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CfgVarLinkForm));
            this.m_cfgVarLinkNameLabel = new System.Windows.Forms.Label();
            this.m_cfgVarLinkName = new System.Windows.Forms.RichTextBox();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_cfgVarLinkVariableLabel = new System.Windows.Forms.Label();
            this.m_cfgVarLinkVariableSelector = new System.Windows.Forms.ComboBox();
            this.m_cfgVarCustomVariableNameLabel = new System.Windows.Forms.Label();
            this.m_cfgVarLinkCustomVariableName = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_cfgVarLinkNameLabel
            // 
            resources.ApplyResources(this.m_cfgVarLinkNameLabel, "m_cfgVarLinkNameLabel");
            this.m_cfgVarLinkNameLabel.Name = "m_cfgVarLinkNameLabel";
            // 
            // m_cfgVarLinkName
            // 
            resources.ApplyResources(this.m_cfgVarLinkName, "m_cfgVarLinkName");
            this.m_cfgVarLinkName.Name = "m_cfgVarLinkName";
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.Submit);
            // 
            // m_cancel
            // 
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.Cancelled);
            // 
            // m_cfgVarLinkVariableLabel
            // 
            resources.ApplyResources(this.m_cfgVarLinkVariableLabel, "m_cfgVarLinkVariableLabel");
            this.m_cfgVarLinkVariableLabel.Name = "m_cfgVarLinkVariableLabel";
            // 
            // m_cfgVarLinkVariableSelector
            // 
            resources.ApplyResources(this.m_cfgVarLinkVariableSelector, "m_cfgVarLinkVariableSelector");
            this.m_cfgVarLinkVariableSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cfgVarLinkVariableSelector.FormattingEnabled = true;
            this.m_cfgVarLinkVariableSelector.Name = "m_cfgVarLinkVariableSelector";
            this.m_cfgVarLinkVariableSelector.SelectedIndexChanged += new System.EventHandler(this.ConfigurationVariableSelectionChanged);
            // 
            // m_cfgVarCustomVariableNameLabel
            // 
            resources.ApplyResources(this.m_cfgVarCustomVariableNameLabel, "m_cfgVarCustomVariableNameLabel");
            this.m_cfgVarCustomVariableNameLabel.Name = "m_cfgVarCustomVariableNameLabel";
            // 
            // m_cfgVarLinkCustomVariableName
            // 
            resources.ApplyResources(this.m_cfgVarLinkCustomVariableName, "m_cfgVarLinkCustomVariableName");
            this.m_cfgVarLinkCustomVariableName.Name = "m_cfgVarLinkCustomVariableName";
            this.m_cfgVarLinkCustomVariableName.TextChanged += new System.EventHandler(this.CustomVariableValidate);
            // 
            // CfgVarLinkForm
            // 
            this.AcceptButton = this.m_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancel;
            this.Controls.Add(this.m_cfgVarLinkCustomVariableName);
            this.Controls.Add(this.m_cfgVarCustomVariableNameLabel);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_cfgVarLinkVariableSelector);
            this.Controls.Add(this.m_cfgVarLinkVariableLabel);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cfgVarLinkName);
            this.Controls.Add(this.m_cfgVarLinkNameLabel);
            this.Name = "CfgVarLinkForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Both arrays hold 13 entries in the same order. Each combo item is the header, a space
        /// and the filter, so combo index i always matches array index i; for example, item 0 is
        /// the designs header followed by the designs filter.
        /// </summary>
        private void CustomInitializeComponent()
        {
            System.Resources.ResourceManager resources = DesignLinksApp.ResourceManager;
            m_predefinedNames = new string[]
            { resources.GetString("CFGVARFORM_ItemDesignsHeader"),
              resources.GetString("CFGVARFORM_ItemSheetsHeader"),
              resources.GetString("CFGVARFORM_ItemDrawingsHeader"),
              resources.GetString("CFGVARFORM_ItemPlansHeader"),
              resources.GetString("CFGVARFORM_ItemViewsHeader"),
              resources.GetString("CFGVARFORM_ItemElevationsHeader"),
              resources.GetString("CFGVARFORM_ItemSectionsHeader"),
              resources.GetString("CFGVARFORM_ItemDetailsHeader"),
              resources.GetString("CFGVARFORM_ItemDrawingTitlesHeader"),
              resources.GetString("CFGVARFORM_ItemCellLibraryListHeader"),
              resources.GetString("CFGVARFORM_ItemReferencePathHeader"),
              resources.GetString("CFGVARFORM_ItemDGNLibraryPathHeader"),
              resources.GetString("CFGVARFORM_ItemCustomHeader")
            };

            m_predefinedCfgLinks = new string[]
            { resources.GetString("CFGVARFORM_ItemDesignsFilter"),
              resources.GetString("CFGVARFORM_ItemSheetsFilter"),
              resources.GetString("CFGVARFORM_ItemDrawingsFilter"),
              resources.GetString("CFGVARFORM_ItemPlansFilter"),
              resources.GetString("CFGVARFORM_ItemViewsFilter"),
              resources.GetString("CFGVARFORM_ItemElevationsFilter"),
              resources.GetString("CFGVARFORM_ItemSectionsFilter"),
              resources.GetString("CFGVARFORM_ItemDetailsFilter"),
              resources.GetString("CFGVARFORM_ItemDrawingTitlesFilter"),
              resources.GetString("CFGVARFORM_ItemCellLibraryListFilter"),
              resources.GetString("CFGVARFORM_ItemReferencePathFilter"),
              resources.GetString("CFGVARFORM_ItemDGNLibraryPathFilter"),
              resources.GetString("CFGVARFORM_ItemCustomFilter") };

            String spacer = " ";
            for (int i = 0; i < m_predefinedNames.Length; i++)
            {
                String cfgVarLinkName = m_predefinedNames[i] + spacer + m_predefinedCfgLinks[i];
                m_cfgVarLinkVariableSelector.Items.Add(cfgVarLinkName);
            }
        }

        // Respond to selection change in Cfg Variable combo box
        private void ConfigurationVariableSelectionChanged(object sender, System.EventArgs e)
        {
            // The last index is the custom entry. With 13 names, indices 0 to 11 are predefined,
            // while 12 fails the test 12 < 12 and takes the custom branch.
            int selectedIndex = m_cfgVarLinkVariableSelector.SelectedIndex;
            if (-1 == selectedIndex)
            {
                // nothing is selected
                m_cfgVarLinkCustomVariableName.Enabled = false;
            }
            else if (selectedIndex < m_predefinedNames.Length - 1)
            {
                // For a predefined entry the text box is locked but still filled, so validation
                // and ShowDialog parse the predefined filter the same way they parse typed text.
                m_cfgVarLinkCustomVariableName.Enabled = false;
                SetLinkName(m_predefinedNames[selectedIndex], true);
                m_cfgVarLinkCustomVariableName.Text = m_predefinedCfgLinks[selectedIndex];
                // Called directly because assigning the same text again raises no TextChanged, and
                // the OK state must still match the new selection.
                CustomVariableValidate(sender, e);
            }
            else
            {
                // Clears the link name only if the user has not typed one, and blanks and unlocks
                // the variable box so the user can type a custom variable.
                SetLinkName("", false);
                m_cfgVarLinkCustomVariableName.Text = "";
                m_cfgVarLinkCustomVariableName.Enabled = true;
                CustomVariableValidate(sender, e);
            }
        }

        // Commit the current selections as cfg var; close dialog
        private void Submit(object sender, EventArgs e)
        {
            // The OK button's DialogResult supplies the result; the values are read afterwards in
            // ShowDialog(ref ...).
            Close();
        }

        // Cancel cfg var selection; close dialog
        private void Cancelled(object sender, EventArgs e)
        {
            Close();
        }

        // Disable ok button when customVariableName text box is invalid
        private void CustomVariableValidate(object sender, EventArgs e)
        {
            bool parsableConfigVar = false;
            string dummy1 = null;
            string dummy2 = null;
            // Only whether ParseCfgVarLinkText sets the first output is used here; a null result disables OK, so
            // the dialog cannot be accepted with text that does not parse.
            Module1.ParseCfgVarLinkText(ref dummy1, ref dummy2, m_cfgVarLinkCustomVariableName.Text);
            parsableConfigVar = dummy1 != null;
            m_ok.Enabled = parsableConfigVar;
        }

        /// <summary>
        /// If the result is not OK, the ref arguments are left exactly as the caller passed them.
        /// </summary>
        public DialogResult ShowDialog(ref string cfgVar, ref string filterString, ref string cfgVarLinkName)
        {
            DialogResult result = ShowDialog();

            if (DialogResult.OK != result)
            {
                // User chose not to replace. Nothing to return.
                return result;
            }
            // Set return data.
            Module1.ParseCfgVarLinkText(ref cfgVar, ref filterString, m_cfgVarLinkCustomVariableName.Text);
            // A custom selection leaves the name empty unless the user typed one, and in that case
            // the parsed variable is used as the link name.
            if (string.IsNullOrEmpty(m_cfgVarLinkName.Text))
            {
                cfgVarLinkName = cfgVar; // variable name is just cfg var
            }
            else
            {
                cfgVarLinkName = m_cfgVarLinkName.Text; // custom name
            }

            return DialogResult.OK;
        }

        // Set the default cfg var link name.
        //
        // Sets the cfg var link name to the given name as long as the current
        // link name doesn't have some user-set value.
        //
        // @param name String name to use for the default cfg var link name.
        // @param predefined Predefined Cfg Var name has identical link name
        private void SetLinkName(string name, bool predefined)
        {
            // The name is overwritten when the user has not edited it or when the box is empty.
            // Resetting Modified after a predefined name lets a later selection replace that
            // default.
            if (!m_cfgVarLinkName.Modified ||
                string.IsNullOrEmpty(m_cfgVarLinkName.Text))
            {
                m_cfgVarLinkName.Text = name;
                if (predefined)
                {
                    // Do not allow default names to be considered
                    // modifications.
                    m_cfgVarLinkName.Modified = false;
                }
            }
        }
    }

    #endregion
}
