/*
 * Edits a rule's description in a regex-link text box, with toolbar toggles between custom and
 * generated text and between an editable view and an HTML preview. Every text change is written
 * straight back to the rule's Description, and m_settingDescription tells that handler whether the
 * change came from the user or from SetRule. Right-click menus insert, retarget or remove
 * parameter placeholders of the form "{_n_}" by rewriting the whole text. The menu and preview
 * handlers read m_rule with no null check, so a rule must be set through the constructor or
 * SetRule before they run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Instance;
using Bentley.Exceptions;
using Bentley.UI.Controls.WinForms;

namespace Bentley.Rules.UI
{
    internal partial class RuleDescriptionControl : UserControl
    {
        /// <summary>
        /// The rule being edited; it receives every description change through the TextChanged
        /// handler.
        /// </summary>
        private ECRule m_rule;
        /// <summary>
        /// Preview view, created in code rather than by the designer; it is swapped into the
        /// container in place of the editable text box.
        /// </summary>
        private HtmlLinkRichTextBox m_ruleLinkTextBox;
        /// <summary>
        /// Text the user last typed, used to restore the custom description after the generated one
        /// has been shown.
        /// </summary>
        private string m_lastEnteredRuleDescription;
        /// <summary>
        /// True only while SetRule assigns text during a non-resetting call, so that programmatic
        /// text is not recorded as user input.
        /// </summary>
        private bool m_settingDescription;

        /// <summary>
        /// Constructs an RuleDescriptionControl for display/validation of parameter replacement strings.
        /// </summary>
        public RuleDescriptionControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it registers a matcher on the
            // designer-created text box.
            InitDescriptionTextBox();
        }

        /// <summary>
        /// Constructs an RuleDescriptionControl and associates it with the parameter.
        /// </summary>
        /// <param name="rule">The rule to associate with the control.</param>
        public RuleDescriptionControl(ECRule rule)
        {
            InitializeComponent();
            InitDescriptionTextBox();
            if (rule != null)
            {
                // Reset the history so the undo buffer and last entered text start from this rule.
                SetRule(rule, true, false);
            }
        }

        private void InitDescriptionTextBox()
        {
            m_linkByRegexTextBox.AddLinkMatcher(RuleComponentLinkHelper.ReplacementFinder);
            m_ruleLinkTextBox = new HtmlLinkRichTextBox();
            m_ruleLinkTextBox.Dock = DockStyle.Fill;
            // Clicking anywhere in the preview returns to edit mode.
            m_ruleLinkTextBox.Click += new EventHandler(m_linkByRegexTextBox_Click);
        }

        void m_linkByRegexTextBox_Click(object sender, EventArgs e)
        {
            m_editDescriptionToolStripButton_Click(sender, e);
        }

        /// <summary>
        /// Associates the specified rule with the control.
        /// </summary>
        /// <param name="rule">The rule to associate with the control.</param>
        /// <param name="resetDescriptionHistory">Whether the last entered description and the undo history are reset.</param>
        /// <param name="showGeneratedDescription">Whether the generated description is shown instead of the rule's description.</param>
        public void SetRule(ECRule rule, bool resetDescriptionHistory, bool showGeneratedDescription)
        {
            SetRule (rule, resetDescriptionHistory, showGeneratedDescription, null);
        }

        private void SetRule(ECRule rule, bool resetDescriptionHistory, bool showGeneratedDescription, string generatedDescription)
        {
            if (rule == null)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("rule"));
            m_rule = rule;
            if (resetDescriptionHistory)
            {
                // A null description is stored as "" so the custom view never holds null.
                m_lastEnteredRuleDescription = m_rule.Description == null ? "" : m_rule.Description;
                // Prevents undo from restoring the previous rule's text.
                m_linkByRegexTextBox.ClearUndo ();
            }
            SetDescriptionButtons (showGeneratedDescription);
            // With reset true the flag stays false, so the assignment below is recorded as the
            // user's last entry; with reset false the entry is kept.
            m_settingDescription = !resetDescriptionHistory;
            // An empty or null generatedDescription falls back to text built from the rule's
            // components.
            if (showGeneratedDescription)
                m_linkByRegexTextBox.Text = string.IsNullOrEmpty (generatedDescription) 
                                                ? m_rule.BuildDescriptionTextFromComponents ()
                                                : generatedDescription;
            else
                m_linkByRegexTextBox.Text = m_rule.Description;
            m_settingDescription = false;
            // SetRule needs m_ruleLinkTextBox to exist, so InitDescriptionTextBox must run first.
            m_ruleLinkTextBox.Text = m_rule.RuleHtmlString;
        }

        /// <summary>
        /// Runs after the text box's own recoloring, and not at all when Text is set to its current
        /// value.
        /// </summary>
        private void m_linkByRegexTextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_rule != null)
            {
                // Also runs for generated text, so showing the generated view overwrites the
                // rule's Description.
                m_rule.Description = m_linkByRegexTextBox.Text;
            }
            if (!m_settingDescription)
            {
                m_lastEnteredRuleDescription = m_linkByRegexTextBox.Text;
                // A user edit switches the toolbar to the custom description.
                SetDescriptionButtons (false);
            }
        }

        private void m_linkByRegexTextBox_RegexLinkClickedEvent(object sender, RegexLinkClickedEventArgs e)
        {
            ContextMenu menu = new ContextMenu();
            // The click data rides on the menu so submenu items can reach it through
            // GetContextMenu.
            menu.Tag = e;

            int replacementIndex = -1;
            // A missing group comes back unsuccessful rather than null; for example a value of "3"
            // gives 3, while "x" leaves -1 and no menu is shown.
            Group replacementIndexGroup = e.MatchAtClick.Groups["ReplacementId"];
            if (replacementIndexGroup != null && replacementIndexGroup.Success)
            {
                if (!Int32.TryParse (replacementIndexGroup.Value, out replacementIndex))
                    replacementIndex = -1;
            }
            if (replacementIndex < 0)
                return;

            // Only a right click adds items.
            if (e.MouseClickEventArgs.Button == MouseButtons.Right)
            {
                IECNamedValueContainer replacementParameter = null;
                if (m_rule.GetParameters ().TryGetValue (replacementIndex, out replacementParameter))
                {
                    MenuItem changeParameterType = new MenuItem(LocalizedStrings.ChangeParameterInDescription);
                    menu.MenuItems.Add (changeParameterType);
                    string type = ContainerHelper.GetStringPropertyValue (replacementParameter, "ReplacementType");
                    string contextType = ContainerHelper.GetStringPropertyValue (replacementParameter, "ReplacementLocatorContext.ContextType");
                    // RegexLinkMenuItemChange_Click casts each item's Tag to a parameter key/value
                    // pair, so the items added here must carry one.
                    RuleEditorHelper.AddMatchingParametersToItemCollection (m_rule, type, contextType, replacementIndex,
                                                                            changeParameterType.MenuItems, RegexLinkMenuItemChange_Click);
                }
                MenuItem removeParameterLink = new MenuItem(LocalizedStrings.RemoveParameterFromDescription);
                // The remove item keeps the click data in its own Tag as well as on the menu.
                removeParameterLink.Tag = e;
                removeParameterLink.Click += RegexLinkMenuItemRemove_Click;
                menu.MenuItems.Add (removeParameterLink);
            }

            menu.Show (this, e.MouseClickEventArgs.Location);
        }

        void RegexLinkMenuItemRemove_Click(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            RegexLinkClickedEventArgs eArgs = item.Tag as RegexLinkClickedEventArgs;
            // The match offsets are from the click, so the text must not have changed since the
            // menu opened.
            int startIndex = eArgs.MatchAtClick.Index;
            int length = eArgs.MatchAtClick.Length;
            // Cuts the matched span out; for "a {_2_} b" with index 2 and length 5 the result is
            // "a  b".
            string currentDescription = m_linkByRegexTextBox.Text.Substring (0, startIndex);
            currentDescription += m_linkByRegexTextBox.Text.Substring (startIndex + length);
            m_linkByRegexTextBox.Text = currentDescription;
        }

        void RegexLinkMenuItemChange_Click(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item == null)
                return;

            // GetContextMenu walks up from the submenu item to the menu that holds the click data.
            ContextMenu menu = item.GetContextMenu();
            RegexLinkClickedEventArgs eArgs = menu.Tag as RegexLinkClickedEventArgs;
            KeyValuePair<int, IECNamedValueContainer> param = (KeyValuePair<int, IECNamedValueContainer>)item.Tag;
            if (eArgs != null)
            {
                int startIndex = eArgs.MatchAtClick.Index;
                int length = eArgs.MatchAtClick.Length;
                // Replaces the matched span with the chosen key; key 4 turns "x {_2_} y" into "x
                // {_4_} y".
                System.Text.StringBuilder builder = new System.Text.StringBuilder(m_linkByRegexTextBox.Text.Substring(0, startIndex));
                builder.Append("{_");
                builder.Append(param.Key);
                builder.Append("_}");
                builder.Append(m_linkByRegexTextBox.Text.Substring(startIndex + length));
                m_linkByRegexTextBox.Text = builder.ToString();
            }
        }

        private void m_linkByRegexTextBox_RegexLinkNotClickedEvent(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Left clicks outside a link do nothing here.
            if (e.Button != MouseButtons.Right)
                return;

            ContextMenu menu = new ContextMenu();
            // The mouse arguments are kept so the insert handler can find the caret position of
            // the original click.
            menu.Tag = e;
            // This first item only heads the list and has no click handler.
            MenuItem insertParameterLink = new MenuItem(LocalizedStrings.InsertParameterInDescription);
            menu.MenuItems.Add(insertParameterLink);
            foreach (KeyValuePair<int, IECNamedValueContainer> param in m_rule.GetParameters())
            {
                string paramString;
                RuleComponentLinkHelper.GetParameterName(param.Value, false, param.Key, out paramString);
                // Each entry reads like "2 (name)", and its Tag holds the parameter pair used by
                // the click handler.
                insertParameterLink = new MenuItem(param.Key.ToString() + " (" + paramString + ")");
                insertParameterLink.Tag = param;
                insertParameterLink.Click += NoRegexLinkMenuItem_Click;
                menu.MenuItems.Add(insertParameterLink);
            }
            menu.Show (m_linkByRegexTextBox, e.Location);
        }

        void NoRegexLinkMenuItem_Click(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item != null)
            {
                ContextMenu menu = item.GetContextMenu();
                MouseEventArgs args = menu.Tag as MouseEventArgs;
                KeyValuePair<int, IECNamedValueContainer> param = (KeyValuePair<int, IECNamedValueContainer>)item.Tag;
                if (args != null)
                {
                    // Uses the point of the right click, not the point where the menu item was
                    // chosen; index 5 in "Hello world" with key 2 gives "Hello{_2_} world".
                    int index = m_linkByRegexTextBox.GetCharIndexFromPosition(new System.Drawing.Point(args.X, args.Y));
                    m_linkByRegexTextBox.Text = m_linkByRegexTextBox.Text.Insert(index, "{_" + param.Key + "_}");
                }
            }
        }

        private void m_generatedDescriptionButton_Click(object sender, EventArgs e)
        {
            SetRule (m_rule, false, true);
            SetDescriptionButtons (true);
        }

        private void m_customDescriptionButton_Click(object sender, EventArgs e)
        {
            // Shows the last entered text by passing it as the generated text; when that text is
            // empty the built description appears instead.
            SetRule (m_rule, false, true, m_lastEnteredRuleDescription);
            SetDescriptionButtons (false);
        }

        private void SetDescriptionButtons (bool switchToGeneratedDescription)
        {
            m_generatedDescriptionButton.Checked = switchToGeneratedDescription;
            m_customDescriptionButton.Checked = !switchToGeneratedDescription;
        }

        private void m_previewDescriptionToolStripButton_Click(object sender, EventArgs e)
        {
            m_previewDescriptionToolStripButton.Checked = true;
            m_editDescriptionToolStripButton.Checked = false;
            m_descriptionContainer.Controls.Remove(m_linkByRegexTextBox);

            // The preview is refreshed from the rule on each switch, since edits go to the rule
            // and not to the preview box.
            m_ruleLinkTextBox.Text = m_rule.RuleHtmlString;
            m_descriptionContainer.Controls.Add(m_ruleLinkTextBox);
        }

        private void m_editDescriptionToolStripButton_Click(object sender, EventArgs e)
        {
            m_previewDescriptionToolStripButton.Checked = false;
            m_editDescriptionToolStripButton.Checked = true;
            m_descriptionContainer.Controls.Remove(m_ruleLinkTextBox);
            // Re-adding puts the editor back into the container that the preview occupied.
            m_descriptionContainer.Controls.Add(m_linkByRegexTextBox);
        }
    }
}
