using System;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;
using Bentley.UI.Controls.WinForms;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// This control allows a user to choose parameters to set for a rule.  A rule view control is simply a rich text box.  It is a bunch of text content and a text box with which it is displayed in the middle which allows the user to click on spots in the text to change values.  You can set a rule in such a view and then the view will automatically create a bunch of clickable regions (links) based on which parameters are set.
    /// </summary>
    public partial class RuleViewReplaceControl : UserControl
    {
        private ECRule m_rule;
        private bool m_forceReadOnly = false;

        /// <summary>
        /// Creates a new rule view and initializes it to have no rule set in it.
        /// </summary>
        public RuleViewReplaceControl()
        {
            InitializeComponent();
            // Starts in the no-rule state, so ECRule is null and RuleHasAllParametersSet is false
            // until SetRule is called.
            Clear();
        }

        /// <summary>
        /// The text box associated with this control.
        /// </summary>
        public HtmlLinkRichTextBox RuleTextBox
        {
            get
            {
                return m_ruleViewAndEditTextBox;
            }
        }

        /// <summary>
        /// The <see cref="ECRule"/> about whose parameters this view should render.
        /// </summary>
        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ECRule ECRule
        {
            get
            {
                return m_rule;
            }
        }

        /// <summary>
        /// Indicates whether all parameters are set
        /// </summary>
        [Browsable(false), 
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RuleHasAllParametersSet
        {
            get
            {
                // A control with no rule reports false rather than throwing.
                return this.ECRule != null && this.ECRule.HasAllParametersSet();
            }
        }

        /// <summary>
        /// Directions text that prompts the user to take actions to set the parameters in the rule
        /// </summary>
        public string DirectionsText
        {
            get
            {
                return m_directionsLabel.Text;
            }
            set
            {
                // Null or empty values are ignored and the previous text is kept, so the label
                // cannot be blanked through this property.
                if (!String.IsNullOrEmpty(value))
                {
                    m_directionsLabel.Text = value;
                }
            }
        }

        /// <summary>
        /// Flag indicating if rule view should be displayed in read only mode
        /// </summary>
        public Boolean ForceReadOnly
        {
            get
            {
                return m_forceReadOnly;
            }

            set
            {
                // Only an actual change triggers a redraw. Assigning the current value does
                // nothing.
                if (value != m_forceReadOnly)
                {
                    m_forceReadOnly = value;
                    // With no rule loaded there is nothing to redraw, and the new mode takes
                    // effect on the next SetRule.
                    if (this.ECRule != null)
                    {
                        // if the form is currently being displayed, then calling SetRule will cause the view to
                        // be updated with respect to its readonly setting.
                        SetRule(this.ECRule);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the rule that drives the components on the form.
        /// </summary>
        /// <param name="ruleInstance">The <see cref="IECInstance"/> for which to construct and display a rule view.</param>
        /// <exception cref="ArgumentNullException">ruleInstance is null.</exception>
        /// <exception cref="ClassNotCorrectException">ruleInstance is an instance not of class Rule.</exception>
        public void SetRule(IECInstance ruleInstance)
        {
            if (ruleInstance == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleInstance"));
            }
            // Only instances of class Rule are accepted. Any other class is rejected before an
            // ECRule is built.
            if (!ECClassHelper.AreEqual(ruleInstance.ClassDefinition, RuleClasses.Rule))
            {
                throw ThrowingPolicy.Apply(new ClassNotCorrectException("Rule", ruleInstance.ClassDefinition.Name));
            }
            SetRule(new ECRule(ruleInstance));
        }

        /// <summary>
        /// Sets the rule that drives the components on the form.
        /// </summary>
        /// <exception cref="ArgumentNullException">rule is null.</exception>
        public void SetRule(ECRule rule)
        {
            if (rule == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("rule"));
            }
            m_rule = rule;
            // Either flag selects the plain ToString text. Only the editable path loads
            // RuleHtmlString, the markup the text box shows as parameter links.
            if (ForceReadOnly == true || m_rule.ReadOnly == true)
            {
                m_ruleViewAndEditTextBox.Text = m_rule.ToString();
            }
            else
            {
                m_ruleViewAndEditTextBox.Text = m_rule.RuleHtmlString;
            }
            // The box stays enabled in both modes. Typing is blocked by the ReadOnly flag set in
            // the designer, while link clicks still raise LinkClicked.
            m_ruleViewAndEditTextBox.Enabled = true;
        }

        /// <summary>
        /// Clears any rule that may have been loaded in this rule view.
        /// </summary>
        public void Clear()
        {
            m_rule = null;
            m_ruleViewAndEditTextBox.Text = "";
            m_ruleViewAndEditTextBox.Enabled = true;
        }

        private void m_ruleViewAndEditTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Only the rule's own ReadOnly flag is checked here. ForceReadOnly affects only how
            // SetRule renders the text.
            if (m_rule.ReadOnly == true)
            {
                MessageBox.Show(this, LocalizedStrings.RuleIsReadOnly, LocalizedStrings.CanNotEdit,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, 0);
            }
            else
            {
                string linkData = e.LinkText;
                // Keeps the text after the last '#'. For example, "abc#Limit" yields "Limit". With
                // no '#', LastIndexOf returns -1 and the whole text is kept.
                string linkInfo = linkData.Substring(linkData.LastIndexOf('#') + 1);//the substring removes the  url scheme name of the link
                // The parameter work is queued so it runs on this control's UI thread after the
                // click handler has returned.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    ParameterSelectorHelper.Current.TryGetAndSetParameter(this, // this is the owner window that launches any needed dialog
                                                                          m_rule,
                                                                          false,
                                                                          linkInfo);
                    // The text is rebuilt from RuleHtmlString after the selector returns, so the
                    // links show the current values.
                    m_ruleViewAndEditTextBox.Text = m_rule.RuleHtmlString;
                    //allow consumers of this control to end up doing the rest of their work when the parameters are successfully set
                    if (ParameterSet != null)
                    {
                        // Raised after the refresh whether or not a value was set, since the
                        // selector's result is not checked. Handlers get the original click
                        // arguments.
                        ParameterSet(this, e);
                    }
                }));
            }
        }

        /// <summary>
        /// An event fired when any parameter in the rule view has been explicitly set (either through the rule creation or validation forms).
        /// </summary>
        public event EventHandler<LinkClickedEventArgs> ParameterSet;
    }
}
