using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;
using Bentley.Exceptions;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// This control provides the user interface for editing rule parameters.
    /// </summary>
    internal partial class RuleParameterEditor : UserControl
    {
        #region Private Fields

        /// <summary>
        /// The rule being edited. It is never null after construction, because InitControl
        /// substitutes an untitled rule when none was given.
        /// </summary>
        ECRule                      m_rule;
        /// <summary>
        /// True only between the selector combo box's DropDown and DropDownClosed events. DrawItem
        /// shows the description tool tip only while it is set.
        /// </summary>
        bool                        m_parameterSelectorDropDownOpen;

        #endregion

        #region Construction

        public RuleParameterEditor()
        {
            InitializeComponent();
            InitControl();
        }

        /// <summary>
        /// Constructs a new RuleParameterEditor and initializes it with the specified rule.
        /// </summary>
        /// <param name="rule">The rule to edit. This parameter cannot be null.</param>
        public RuleParameterEditor(ECRule rule)
        {
            InitializeComponent();
            // SetRule runs first so InitControl creates the untitled rule only when no rule was
            // supplied. A null rule throws here, before that.
            SetRule(rule);
            InitControl();
        }

        /// <summary>
        /// Initializes the display controls to a baseline state.
        /// </summary>
        private void InitControl()
        {
            if (m_rule == null)
            {
                m_rule = new ECRule(LocalizedStrings.UntitledRule);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the rule to edit and refreshes the controls.
        /// </summary>
        /// <param name="rule">The new rule to edit.</param>
        public void SetRule(ECRule rule)
        {
            if (rule == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("rule"));
            }
            m_rule = rule;
            // Passing true keeps the picker at the same position, so a new rule with as many
            // parameters doesn't jump back to the first entry.
            RefreshParameterPickerComboBox(true);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter selector context string text box and label are shown.
        /// </summary>
        /// <value>true to show the controls, false to hide them.</value>
        public bool ShowParameterContextString
        {
            get
            {
                // This reads the text box's Visible, which is also false while this control itself
                // isn't shown.
                return m_parameterSelectorContextTextBox.Visible;
            }
            set
            {
                m_parameterSelectorContextTextBox.Visible = value;
                m_parameterSelectorContextLabel.Visible = value;
            }
        }
        #endregion

        #region Event handling methods

        /// <summary>
        /// Refreshes the controls that display information about the available parameters.
        /// </summary>
        private void RefreshParameterPickerComboBox(bool saveSelectedId)
        {
            // Both index 0 and no selection (-1) fall back to the first entry. For example, index
            // 3 is kept and reselected after the list is rebuilt.
            int selectedId = saveSelectedId && m_parameterPickerComboBox.SelectedIndex > 0
                ? m_parameterPickerComboBox.SelectedIndex
                : 0;
            // Clearing drops the selection, which is why the index is captured above.
            m_parameterPickerComboBox.Items.Clear();

            SortedList<int, IECNamedValueContainer> parameters = m_rule.GetParameters();
            if (parameters.Count == 0)
            {
                m_parameterPickerComboBox.Enabled = false;
                // With no parameters there is nothing to select. The handler is called directly to
                // blank and disable the detail fields.
                m_parameterPickerComboBox_SelectionChangeCommitted(this, new EventArgs());
            }
            else
            {
                m_parameterPickerComboBox.Enabled = true;
            }
            foreach (KeyValuePair<int, IECNamedValueContainer> entry in parameters)
            {
                // Each entry is wrapped anew, so RuleParameter objects from an earlier refresh are
                // no longer in the list.
                RuleParameter param = new RuleParameter(entry.Value);
                m_parameterPickerComboBox.Items.Add(param);
            }

            // The list may have shrunk. For example, a saved index 4 with only 3 parameters falls
            // back to 0.
            if (m_parameterPickerComboBox.Items.Count <= selectedId)
            {
                selectedId = 0;
            }

            // Guards the empty list, where even index 0 is out of range.
            if (m_parameterPickerComboBox.Items.Count > selectedId)
            {
                m_parameterPickerComboBox.SelectedIndex = selectedId;
                m_parameterPickerComboBox_SelectionChangeCommitted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Updates the display when a new selection is made in m_parameterPickerComboBox.
        /// </summary>
        private void m_parameterPickerComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, which takes the else branch that
            // clears and disables every field.
            RuleParameter param = m_parameterPickerComboBox.SelectedItem as RuleParameter;

            if (param != null)
            {
                m_parameterId.Text = String.Format(CultureInfo.CurrentCulture, LocalizedStrings.Id, param.ParameterId);

                m_parameterNameTextBox.Enabled = true;
                m_parameterNameTextBox.Text = param.Name;

                m_parameterSelectorContextTextBox.Enabled = true;
                m_parameterSelectorContextTextBox.Text = param.Context;

                // Type.GetType resolves the stored type name. When it returns null, the type label
                // and selector list are cleared and the selector list is disabled.
                Type paramType = Type.GetType(param.Type);
                if (paramType != null)
                {
                    m_parameterTypeLabel.Text = 
                        String.Format(CultureInfo.CurrentCulture, LocalizedStrings.Type, paramType.FullName);

                    List<ParameterSelectorInfo> selectors = 
                        ParameterSelectorHelper.Current.GetSelectorsThatSupportType(paramType);
                    m_parameterSelectorComboBox.Enabled = true;
                    // Rebuilt for each parameter, because only selectors that support this
                    // parameter's type are offered.
                    m_parameterSelectorComboBox.Items.Clear();
                    foreach (ParameterSelectorInfo info in selectors)
                    {
                        m_parameterSelectorComboBox.Items.Add(info);
                    }
                    
                    ParameterSelectorInfo selectedInfo = 
                        ParameterSelectorHelper.Current.GetSelectorInfoFromContextAndType(param.ContextType, param.Type);
                    // Null when no selector matches the stored context type. Nothing is then
                    // selected in the freshly cleared list.
                    if (selectedInfo != null)
                    {
                        m_parameterSelectorComboBox.SelectedItem = selectedInfo;
                    }
                }
                else
                {
                    m_parameterTypeLabel.Text = string.Empty;
                    m_parameterSelectorComboBox.Items.Clear();
                    m_parameterSelectorComboBox.Enabled = false;
                }
                
                m_relatedParametersTextBox.Enabled = true;
                m_relatedParametersTextBox.Text = GenerateRelatedParametersString(param);
            }
            else
            {
                m_parameterId.Text = string.Empty;

                m_parameterNameTextBox.Text = string.Empty;
                m_parameterNameTextBox.Enabled = false;

                m_parameterTypeLabel.Text = string.Empty;
                m_parameterSelectorComboBox.Items.Clear();
                m_parameterSelectorComboBox.Enabled = false;

                m_relatedParametersTextBox.Text = string.Empty;
                m_relatedParametersTextBox.Enabled = false;

                m_parameterSelectorContextTextBox.Text = string.Empty;
                m_parameterSelectorContextTextBox.Enabled = false;
            }
        }

        /// <summary>
        /// Generates a string listing the ids of a parameter's related parameters.
        /// </summary>
        /// <param name="selectedParameter">The parameter whose related parameter ids are listed.</param>
        private static string GenerateRelatedParametersString(RuleParameter selectedParameter)
        {
            // For example, ids 3, 7 and 12 give "3, 7, 12". No ids give an empty string.
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (int id in selectedParameter.RelatedParameterIds)
            {
                if (first)
                {
                    sb.Append(id);
                    first = false;
                }
                else
                {
                    sb.AppendFormat(CultureInfo.CurrentCulture, ", {0}", id);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Draws an item in the parameter selector combo box.
        /// </summary>
        private void m_parameterSelectorComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The index is -1 when there is no item to draw, such as when nothing is selected.
            if (0 > e.Index)
            {
                return;
            }

            ParameterSelectorInfo info = m_parameterSelectorComboBox.Items[e.Index] as ParameterSelectorInfo;
            if (info != null)
            {
                // The combo box is OwnerDrawFixed, so background, text and focus rectangle are all
                // drawn here. Skipping any of them leaves that part blank.
                e.DrawBackground();
                using (SolidBrush forcolorBrush = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(info.SelectorDisplayLabel, e.Font, forcolorBrush, e.Bounds);
                }

                // Only the highlighted item of an open list shows its description, so the tool tip
                // follows the highlight through the list.
                if ((DrawItemState.Selected == (e.State & DrawItemState.Selected)) && m_parameterSelectorDropDownOpen)
                {
                    m_paramterSelectorComboBoxToolTip.Show(info.SelectorDescription, 
                        m_parameterSelectorComboBox, e.Bounds.Right, e.Bounds.Bottom);
                }
                else
                {
                    m_paramterSelectorComboBoxToolTip.Hide(m_parameterSelectorComboBox);
                }

                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Tracks when the parameter selector's drop down list is open.
        /// </summary>
        private void m_parameterSelectorComboBox_DropDown(object sender, EventArgs e)
        {
            m_parameterSelectorDropDownOpen = true;
        }

        /// <summary>
        /// Tracks when the parameter selector's drop down list is closed.
        /// </summary>
        private void m_parameterSelectorComboBox_DropDownClosed(object sender, EventArgs e)
        {
            m_parameterSelectorDropDownOpen = false;
            // Hidden explicitly so the tool tip shown during drawing doesn't stay on screen after
            // the list closes.
            m_paramterSelectorComboBoxToolTip.Hide(m_parameterSelectorComboBox);
        }

        /// <summary>
        /// Updates the name for the currently selected replacement parameter.
        /// </summary>
        private void m_parameterNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Captured before the refresh, which clears and rebuilds the picker list.
            int selectedIndex = m_parameterPickerComboBox.SelectedIndex;
            RuleParameter param = m_parameterPickerComboBox.SelectedItem as RuleParameter;
            // The comparison stops a loop: the refresh writes the name back into this text box,
            // raising TextChanged again with an equal value.
            if (param != null && param.Name != m_parameterNameTextBox.Text)
            {
                param.Name = m_parameterNameTextBox.Text;
                // Picker entries show the name through ToString, so the list is rebuilt to show
                // the edit.
                RefreshParameterPickerComboBox(true);
                m_parameterPickerComboBox.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// Updates the context string for the currently selected parameter.
        /// </summary>
        private void m_parameterSelectorContextTextBox_TextChanged(object sender, EventArgs e)
        {
            RuleParameter param = m_parameterPickerComboBox.SelectedItem as RuleParameter;
            if (param != null)
            {
                // Written straight through to the parameter. No refresh is needed because picker
                // entries don't show the context.
                param.Context = m_parameterSelectorContextTextBox.Text;
            }
        }

        /// <summary>
        /// Updates the context type for the currently selected parameter.
        /// </summary>
        private void m_parameterSelectorComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int selectedIndex = m_parameterPickerComboBox.SelectedIndex;
            RuleParameter param = m_parameterPickerComboBox.SelectedItem as RuleParameter;

            if (null != param)
            {
                ParameterSelectorInfo info = m_parameterSelectorComboBox.SelectedItem as ParameterSelectorInfo;
                // Only an actual change is written, since the refresh below re-runs the picker
                // handler, which rebuilds this combo box's items.
                if (null != info && param.ContextType != info.SelectorKey)
                {
                    param.ContextType = info.SelectorKey;
                    // Rebuilt because each picker entry's text includes the selector's display
                    // label.
                    RefreshParameterPickerComboBox(true);
                    m_parameterPickerComboBox.SelectedIndex = selectedIndex;
                }
            }
            // Hidden on every commit, whether or not the context type changed.
            m_paramterSelectorComboBoxToolTip.Hide(m_parameterSelectorComboBox);
        }

        /// <summary>
        /// Updates the related replacement ids for the selected parameter.
        /// </summary>
        private void m_relatedParametersTextBox_TextChanged(object sender, EventArgs e)
        {
            RuleParameter param = m_parameterPickerComboBox.SelectedItem as RuleParameter;
            if (param != null)
            {
                // Get all replacement ids listed in the textbox formated as digits followed 
                // optionally by a comma and spaces.
                string idString = m_relatedParametersTextBox.Text;
                // Empty text stores null, which the setter treats as clearing all related ids.
                if (string.IsNullOrEmpty(idString))
                {
                    param.RelatedParameterIds = null;
                    return;
                }
                
                List<int> ids = new List<int>();
                // Matches runs of digits anywhere, so separators are loose. Both "3, 7,,12" and "3
                // x7;12" give 3, 7, 12.
                Regex idPattern = new Regex(@"(?<replacementId>\d+),* *");
                MatchCollection matches = idPattern.Matches(idString);
                foreach (Match match in matches)
                {
                    if (match.Success)
                    {
                        Group replacementId = match.Groups["replacementId"];
                        int id;
                        // A run too large for an int, such as 99999999999, fails TryParse and is
                        // dropped instead of throwing.
                        if (replacementId.Success && 
                            Int32.TryParse(replacementId.Value, out id))
                        {
                            ids.Add(id);
                        }
                    }
                }
                // Order and duplicates are kept as typed. For example, "5, 5, 2" stores 5, 5, 2.
                param.RelatedParameterIds = ids;
            }
        }

        /// <summary>
        /// Regenerates the related parameters string in case it was edited incorrectly.
        /// </summary>
        private void m_relatedParametersTextBox_Leave(object sender, EventArgs e)
        {
            RuleParameter param = m_parameterPickerComboBox.SelectedItem as RuleParameter;
            if (param != null)
            {
                // Writing back the stored ids shows the normalized form, so "3,,7x" becomes "3,
                // 7". This raises TextChanged, which parses the same ids again.
                m_relatedParametersTextBox.Text = GenerateRelatedParametersString(param);
            }
        }

        #endregion
    }

    /// <summary>
    /// Class that wraps a ECNamedValueContainer that is a replacement parameter.
    /// </summary>
    internal class RuleParameter
    {
        IECNamedValueContainer      m_parameter;
        IECPropertyValue            m_parameterId;
        IECArrayValue               m_relatedParameterIds;
        IECPropertyValue            m_name;
        IECPropertyValue            m_type;
        IECPropertyValue            m_parameterContextType;
        IECPropertyValue            m_parameterContext;

        /// <summary>
        /// Initializes an RuleParameter with the specified parameter.
        /// </summary>
        /// <param name="parameter">The replacement parameter to wrap.</param>
        internal RuleParameter(IECNamedValueContainer parameter)
        {
            m_parameter = parameter;
            // Property values are looked up once here. The properties below read and write through
            // them, so edits go straight into the wrapped container.
            m_parameterId = parameter["ReplacementId"];
            m_relatedParameterIds = parameter["RelatedReplacementIds"] as IECArrayValue;
            m_name = parameter["ReplacementName"];
            m_type = parameter["ReplacementType"];
            m_parameterContextType = parameter["ReplacementLocatorContext.ContextType"];
            m_parameterContext = parameter["ReplacementLocatorContext.Context"];
        }

        /// <summary>
        /// Gets the parameter wrapped by the object.
        /// </summary>
        public IECNamedValueContainer Parameter
        {
            get
            {
                return m_parameter;
            }
            set
            {
                m_parameter = value;
            }
        }

        /// <summary>
        /// Gets the ParameterId of the rule parameter.
        /// </summary>
        public int ParameterId
        {
            get
            {
                // A null id reads as -1.
                return m_parameterId.IsNull ? -1 : m_parameterId.IntValue;
            }
            set
            {
                m_parameterId.IntValue = value;
            }
        }

        /// <summary>
        /// Gets the parameter ids of the rule parameter's related parameters.
        /// </summary>
        public List<int> RelatedParameterIds
        {
            get
            {
                // A new list is built on every read, so changing it doesn't change the parameter.
                // Assign the property to store ids. Null array entries are skipped.
                List<int> ids = new List<int>();
                if (!m_relatedParameterIds.IsNull)
                {
                    foreach (IECPropertyValue id in m_relatedParameterIds)
                    {
                        if (!id.IsNull)
                        {
                            ids.Add(id.IntValue);
                        }
                    }
                }
                return ids;
            }
            set
            {
                // Cleared first, so the stored ids are exactly the given list. Null leaves the
                // array empty.
                m_relatedParameterIds.Clear();
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        m_relatedParameterIds[i].IntValue = value[i];
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Name of the rule parameter.
        /// </summary>
        public string Name
        {
            get
            {
                // A null name reads as an empty string. Type, ContextType and Context below do the
                // same.
                return m_name.IsNull ? "" : m_name.StringValue;
            }
            set
            {
                m_name.StringValue = value;
            }
        }

        /// <summary>
        /// Gets the Type of the rule parameter.
        /// </summary>
        public string Type
        {
            get
            {
                return m_type.IsNull ? "" : m_type.StringValue;
            }
            set
            {
                m_type.StringValue = value;
            }
        }

        /// <summary>
        /// Gets the ContextType of the rule parameter.
        /// </summary>
        public string ContextType
        {
            get
            {
                return m_parameterContextType.IsNull ? "" : m_parameterContextType.StringValue;
            }
            set
            {
                m_parameterContextType.StringValue = value;
            }
        }

        /// <summary>
        /// Gets the Context of the rule parameter.
        /// </summary>
        public string Context
        {
            get
            {
                return m_parameterContext.IsNull ? "" : m_parameterContext.StringValue;
            }
            set
            {
                m_parameterContext.StringValue = value;
            }
        }

        /// <summary>
        /// Gets a string representation of the rule parameter.
        /// </summary>
        public override string ToString()
        {
            // Used as the picker combo box's item text: the id, the resolved name and the
            // selector's display label in the localized format.
            StringBuilder sb = new StringBuilder();

            string paramName = null;
            RuleComponentLinkHelper.GetParameterName(Parameter, false, ParameterId, out paramName);
                
            ParameterSelectorInfo info = 
                ParameterSelectorHelper.Current.GetSelectorInfoFromContextAndType(ContextType, Type);

            sb.AppendFormat(CultureInfo.CurrentCulture, 
                LocalizedStrings.ParameterItemFormatString, 
                ParameterId, paramName, info == null ? string.Empty : info.SelectorDisplayLabel);

            return sb.ToString();
        }
    }
}
