/*
 * Lets the user type a number or a string for a rule parameter. The text is validated on every
 * edit, and the dialog shows the normalized form, a message and an error icon. On OK, both the
 * normalized replacement text and its display text are written into the parameter.
 * SetParameterInfo resolves the type from its name, reads the stored value, strips its quotes,
 * prevalidates it with unescaping, and then fills the input box. The box's TextChanged handler
 * revalidates with escaping and enables OK only for valid text. ValidateInputString passes the
 * type-specific rules to DefaultReplacementTextHandler and keeps m_validatedReplacementText, the
 * display box and the error provider in step. GetLocalizedDisplayLabel runs the same conversion
 * statically to produce display text for a stored value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;

namespace Bentley.Rules.UI
    {
    public class DefaultParameterSelector : Form, IRuleParameterValueSelector
        {
        /// <summary>
        /// Signature shared by ValidateInputString and the accept-all delegate in
        /// GetLocalizedDisplayLabel, so the static SetParameterInfo can prevalidate with either
        /// one.
        /// </summary>
        private delegate bool ValidationDelegate (ref string textToValidate, bool escapeSlashAndQuote, bool unescapeSlashAndQuote);

        /// <summary>
        /// Set while DefaultReplacementTextHandler runs. A nested ValidateInputString call sees it
        /// and skips the handler.
        /// </summary>
        private bool m_currentlyValidating;
        /// <summary>
        /// Resolved from the parameter type name. It is null when Type.GetType cannot find the
        /// type, and the handler then treats the type as unknown.
        /// </summary>
        private Type m_replacementType;
        /// <summary>
        /// Last valid replacement text. A failed validation leaves it unchanged, and OK is disabled
        /// in that case, so only a validated value gets saved.
        /// </summary>
        private string m_validatedReplacementText;
        private IECNamedValueContainer m_parameterStatement;
        private bool m_showAdvancedConfigurationOptions;

        private IContainer components;
        private Button m_cancelButton;
        private Button m_okButton;
        private TextBox m_replacementTextBox;
        private Label m_replacementLabel;
        private ErrorProvider m_errorProvider;
        private Label m_validatedReplacementLabel;
        private TextBox m_validatedDisplayTextBox;
        private Label m_validationMessageLabel;
        private TextBox m_validationMessageTextBox;

        public DefaultParameterSelector ()
            {
            InitializeComponent ();
            }

        #region Private functions

        /// <summary>
        /// Static core shared by the dialog and by GetLocalizedDisplayLabel. It throws for a
        /// missing type name and resolves the type. It hands back the stored value with its
        /// wrapping quotes removed and processed by the delegate; a value the delegate rejects
        /// becomes the empty string.
        /// </summary>
        private static void SetParameterInfo (IECNamedValueContainer parameterStatement, string parameterTypeName, out Type parameterType, out string startingValue, ValidationDelegate validationDelegate)
            {
            startingValue = "";

            parameterType = typeof (string);
            if (string.IsNullOrEmpty (parameterTypeName))
                {
                throw Bentley.Exceptions.ThrowingPolicy.Apply (new ArgumentNullException ("parameterTypeName"));
                }
            if (!string.IsNullOrEmpty(parameterTypeName))
                parameterType = Type.GetType (parameterTypeName);

            if (ParameterSelectorHelper.TryGetStartingValue (parameterStatement, out startingValue))
                {
                //we need to remove the quotes because we show the input string without quotes in the TextBox
                startingValue = SelectorHelper.RemoveWrappingQuotes (startingValue);

                //we need to prevalidate that the starting value is appropriate for the type
                if (!validationDelegate (ref startingValue, false, true))
                    startingValue = "";
                }
            }

        #endregion

        #region IRuleParameterValueSelector Members

        public bool RequiresConnection
            {
            get
                {
                return false;
                }
            }

        public bool SupportsContextType (string parameterContextType)
            {
            return true;
            }

        /// <summary>
        /// Only the statement and the type name are used. Passing the instance validator means
        /// prevalidation already updates the display box, message and error icon before the input
        /// box is filled.
        /// </summary>
        public void SetParameterInfo (RepositoryConnection connection, ECRule rule, IECNamedValueContainer parameterStatement, string parameterContextType, string parameterContext, string parameterTypeName, bool parameterRequiresAssignment)
            {
            string startingValue;

            //here we need the string instead of the Type in the IRuleParameter because it needs to handle parameters for agents
            SetParameterInfo (parameterStatement, parameterTypeName, out m_replacementType, out startingValue, ValidateInputString);

            //here we need to show the input instead of the prevalidated output
            this.m_replacementTextBox.Text = startingValue;

            // Stored last. The OK handler may replace it through TrySetParameterValue, and
            // ParameterInstance returns the result.
            m_parameterStatement = parameterStatement;
            }

        public IECNamedValueContainer ParameterInstance
            {
            get
                {
                return m_parameterStatement;
                }
            }

        /// <summary>
        /// Accepts six types, the same six that DefaultReplacementTextHandler.ValidateInputString
        /// has branches for.
        /// </summary>
        public bool SupportsType (string parameterType)
            {
            return RuleEditorHelper.TypeNameMatchesSupportedType (parameterType, new Type[]
                {
                    typeof (double),
                    typeof (float),
                    typeof (long),
                    typeof (int),
                    typeof (short),
                    typeof (string)
                });
            }

        public bool ShowAdvancedConfigurationOptions
            {
            get
                {
                return m_showAdvancedConfigurationOptions;
                }
            set
                {
                m_showAdvancedConfigurationOptions = value;
                }
            }

        /// <summary>
        /// Uses an accept-all delegate, because the instance validator needs form controls; the
        /// real check runs afterwards with unescaping. For a double stored as "2.5D", the suffix is
        /// trimmed and the result is "2.5" in the current culture. A string comes back with its
        /// wrapping quotes.
        /// </summary>
        public static string GetLocalizedDisplayLabel (IECNamedValueContainer parameter, int parameterId, string contextType, string typeName)
            {
            string startingValue = "";
            Type displayType;

            //here the string instead of the Type in the IRuleParameter is used because it needs to handle parameters for agents
            SetParameterInfo (parameter, typeName, out displayType, out startingValue, delegate (ref string text, bool escape, bool unescape) { return true; });

            // Starts false, so the unknown-type branch, which never assigns it, makes this method
            // return null.
            bool returnValue = false;
            string errorString = "";
            string validationMessageString = "";
            string validatedDisplayText = "";
            string validatedReplacementText = "";

            DefaultReplacementTextHandler.ValidateInputString (startingValue, false, true, ref returnValue, displayType, ref errorString, ref validationMessageString, ref validatedDisplayText, ref validatedReplacementText);

            if (returnValue)
                return validatedDisplayText;

            return null;
            }

        #endregion

        #region Eventhandler

        private void m_cancelButton_Click (object sender, EventArgs e)
            {
            DialogResult = DialogResult.Cancel;
            Close ();
            }

        /// <summary>
        /// Saves the last valid replacement text together with the display box text. If
        /// TrySetParameterValue fails, the result becomes Cancel, overriding the OK that the
        /// button's own DialogResult has already set.
        /// </summary>
        private void m_okButton_Click (object sender, EventArgs e)
            {
            if (ParameterSelectorHelper.TrySetParameterValue (ref m_parameterStatement, m_validatedReplacementText, this.m_validatedDisplayTextBox.Text))
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Cancel;

            Close ();
            }

        /// <summary>
        /// Revalidates each edit with escaping, so the slashes and quotes of a string are escaped
        /// in the saved form. An empty box enables OK for the string type but not for numbers.
        /// </summary>
        private void m_replacementTextBox_TextChanged (object sender, EventArgs e)
            {
            string textToValidate = this.m_replacementTextBox.Text;

            if (ValidateInputString (ref textToValidate, true, false))
                m_okButton.Enabled = true;
            else
                m_okButton.Enabled = false;
            }

        /// <summary>
        /// Runs the handler for m_replacementType and publishes its results to the form. On success
        /// it stores the replacement text, shows the display text, and rewrites textToValidate to
        /// the replacement form without wrapping quotes; on failure those stay as they were. The
        /// message box and error icon are updated on every call.
        /// </summary>
        private bool ValidateInputString (ref string textToValidate, bool escapeSlashAndQuote, bool unescapeSlashAndQuote)
            {
            bool returnValue = true;
            string errorString = "";
            string validationMessageString = "";
            // Defaults used when the handler is skipped: a nested call then reports the raw text
            // as valid, with that text as both outputs.
            string validatedDisplayText = textToValidate;
            string validatedReplacementText = textToValidate;

            //when text is invalid the event handler wants to reset the text box
            //this function will trigger the message box however and cause the event handler to be called again recursively
            //we want to block this, so we just return from the event handler
            if (!m_currentlyValidating)
                {
                m_currentlyValidating = true;

                DefaultReplacementTextHandler.ValidateInputString (textToValidate, escapeSlashAndQuote, unescapeSlashAndQuote, ref returnValue, m_replacementType, ref errorString, ref validationMessageString, ref validatedDisplayText, ref validatedReplacementText);

                // Cleared as soon as the handler returns, so only calls made while it runs are
                // skipped.
                m_currentlyValidating = false;
                }

            if (returnValue)
                {
                m_validatedReplacementText = validatedReplacementText;

                m_validatedDisplayTextBox.Text = validatedDisplayText;
                // For a double, the replacement "2.5D" comes back unchanged. For a string, only
                // the outer quotes are dropped and the escaping or unescaping just applied is
                // kept.
                textToValidate = SelectorHelper.RemoveWrappingQuotes (validatedReplacementText);
                }

            m_validationMessageTextBox.Text = validationMessageString;

            // An empty error string removes the icon.
            m_errorProvider.SetError (this.m_replacementTextBox, errorString);

            return returnValue;
            }

        /// <summary>
        /// Copies the normalized display, without its quotes, into the input box. This raises
        /// TextChanged and revalidates the text.
        /// </summary>
        private void m_validatedReplacementTextBox_Click (object sender, EventArgs e)
            {
            m_replacementTextBox.Text = SelectorHelper.RemoveWrappingQuotes (this.m_validatedDisplayTextBox.Text);
            }

        private void Form_Shown (object sender, EventArgs e)
            {
            //calling focus before the form is shown is not applied, so the focus is set here
            this.m_replacementTextBox.Focus ();
            }
        #endregion

        #region Designer

        /// <summary>
        /// Releases the designer container, which owns the error provider, only when called from
        /// Dispose.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                components.Dispose ();

            base.Dispose (disposing);
            }

        private void InitializeComponent ()
            {
            // Created first so the error provider can be registered in it for disposal.
            this.components = new Container ();
            ComponentResourceManager resources = new ComponentResourceManager (typeof (DefaultParameterSelector));
            this.m_cancelButton = new Button ();
            this.m_okButton = new Button ();
            this.m_replacementTextBox = new TextBox ();
            this.m_replacementLabel = new Label ();
            this.m_errorProvider = new ErrorProvider (this.components);
            this.m_validatedDisplayTextBox = new TextBox ();
            this.m_validatedReplacementLabel = new Label ();
            this.m_validationMessageTextBox = new TextBox ();
            this.m_validationMessageLabel = new Label ();
            ((ISupportInitialize)(this.m_errorProvider)).BeginInit ();
            this.SuspendLayout ();
            //
            // m_cancelButton
            //
            resources.ApplyResources (this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new EventHandler (this.m_cancelButton_Click);
            //
            // m_okButton
            //
            resources.ApplyResources (this.m_okButton, "m_okButton");
            // Clicking OK sets the form result to OK before the Click handler runs, and the
            // handler may change it to Cancel.
            this.m_okButton.DialogResult = DialogResult.OK;
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new EventHandler (this.m_okButton_Click);
            //
            // m_replacementTextBox
            //
            resources.ApplyResources (this.m_replacementTextBox, "m_replacementTextBox");
            this.m_replacementTextBox.Name = "m_replacementTextBox";
            this.m_replacementTextBox.TextChanged += new EventHandler (this.m_replacementTextBox_TextChanged);
            //
            // m_replacementLabel
            //
            resources.ApplyResources (this.m_replacementLabel, "m_replacementLabel");
            this.m_replacementLabel.Name = "m_replacementLabel";
            //
            // m_errorProvider
            //
            this.m_errorProvider.ContainerControl = this;
            //
            // m_validatedDisplayTextBox
            //
            resources.ApplyResources (this.m_validatedDisplayTextBox, "m_validatedDisplayTextBox");
            this.m_validatedDisplayTextBox.BackColor = SystemColors.Control;
            this.m_validatedDisplayTextBox.BorderStyle = BorderStyle.None;
            this.m_validatedDisplayTextBox.Name = "m_validatedDisplayTextBox";
            // Read-only view of the normalized value; its Click handler copies the value back into
            // the input box.
            this.m_validatedDisplayTextBox.ReadOnly = true;
            this.m_validatedDisplayTextBox.Click += new EventHandler (this.m_validatedReplacementTextBox_Click);
            //
            // m_validatedReplacementLabel
            //
            resources.ApplyResources (this.m_validatedReplacementLabel, "m_validatedReplacementLabel");
            this.m_validatedReplacementLabel.Name = "m_validatedReplacementLabel";
            //
            // m_validationMessageTextBox
            //
            resources.ApplyResources (this.m_validationMessageTextBox, "m_validationMessageTextBox");
            this.m_validationMessageTextBox.BorderStyle = BorderStyle.None;
            this.m_validationMessageTextBox.Name = "m_validationMessageTextBox";
            this.m_validationMessageTextBox.ReadOnly = true;
            //
            // m_validationMessageLabel
            //
            resources.ApplyResources (this.m_validationMessageLabel, "m_validationMessageLabel");
            this.m_validationMessageLabel.Name = "m_validationMessageLabel";
            //
            // DefaultParameterSelector
            //
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add (this.m_validationMessageLabel);
            this.Controls.Add (this.m_validationMessageTextBox);
            this.Controls.Add (this.m_validatedReplacementLabel);
            this.Controls.Add (this.m_validatedDisplayTextBox);
            this.Controls.Add (this.m_replacementLabel);
            this.Controls.Add (this.m_replacementTextBox);
            this.Controls.Add (this.m_cancelButton);
            this.Controls.Add (this.m_okButton);
            this.Name = "DefaultParameterSelector";
            this.ShowIcon = false;
            // Wires Form_Shown, so the input box gets focus when the dialog appears.
            this.Shown += new EventHandler (this.Form_Shown);
            ((ISupportInitialize)(this.m_errorProvider)).EndInit ();
            this.ResumeLayout (false);
            this.PerformLayout ();
            }

        #endregion
        }
    }
