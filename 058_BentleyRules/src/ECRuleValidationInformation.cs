#region Using directives

using System;
using System.Text;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel.Compiler;


using Bentley.Exceptions;
#endregion // Using directives

namespace Bentley.Rules
{
    /// <summary>
    /// Holds the result of validating an EC version of a workflow rule.
    /// </summary>
    public class ECRuleValidationInformation
        {
        private bool m_validationSuccessful;
        private RuleValidation m_ruleValidation;
        private ECRule m_ecRule;
        private bool m_ruleIncomplete;
        private bool m_allParamtersSet;
        private bool m_ecParameterValidationFailed;
        private string m_ecParameterValidationFailureMessage;
        private bool m_errorCausedByException;
        private Exception m_exceptionThatCausedError;


        /// <summary>
        /// The parameterless constructor gives an untitled placeholder rule and leaves every flag
        /// false, so ValidationSuccessful is false.
        /// </summary>
        internal ECRuleValidationInformation ()
            {
            m_ecRule = new ECRule (LocalizedStrings.UntitledRule);
            }

        /// <summary>
        /// Initializes new rule validation information instance.
        /// </summary>
        /// <param name="validationSuccessful">Whether the validation succeeded.</param>
        /// <param name="ruleValidation">The validation object holding the workflow validation errors.</param>
        /// <param name="ecRule">The EC rule that was validated.</param>
        /// <param name="ruleIncomplete">Whether the rule is incomplete.</param>
        /// <param name="allParametersSet">Whether all parameters of the rule are set.</param>
        /// <param name="ecParameterValidationFailed">Whether EC parameter validation failed.</param>
        /// <param name="ecParameterValidationFailureMessage">The EC parameter validation failure message.</param>
        /// <param name="errorCausedByException">Whether an exception caused the validation error.</param>
        /// <param name="exceptionThatCausedError">The exception that caused the validation error.</param>
        public ECRuleValidationInformation (bool validationSuccessful, RuleValidation ruleValidation, ECRule ecRule, bool ruleIncomplete, bool allParametersSet, bool ecParameterValidationFailed, string ecParameterValidationFailureMessage, bool errorCausedByException, Exception exceptionThatCausedError)
            {
            // The rule is required because every result refers to the rule it describes.
            if (ecRule == null)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("ecRule"));

            m_validationSuccessful = validationSuccessful;
            m_ruleValidation = ruleValidation;
            m_ecRule = ecRule;
            m_ruleIncomplete = ruleIncomplete;
            m_allParamtersSet = allParametersSet;
            m_ecParameterValidationFailed = ecParameterValidationFailed;
            m_ecParameterValidationFailureMessage = ecParameterValidationFailureMessage;
            m_errorCausedByException = errorCausedByException;
            m_exceptionThatCausedError = exceptionThatCausedError;
            }

        /// <summary>
        /// Returns a string that represents the object
        /// </summary>
        /// <returns>A message describing why the validation failed, or an empty string if it succeeded.</returns>
        public override string ToString ()
            {
            // The checks run in a fixed order of precedence, and only the first matching reason is
            // reported. For example, a rule that is incomplete and also failed its parameter check
            // reports only that it is incomplete.
            if (ValidationSuccessful)
                {
                return String.Empty;
                }

            if (RuleIncomplete)
                {
                return LocalizedStrings.RuleIncompleteMessage;
                }

            // The parameter failure flag is checked after the success flag, so a failed parameter
            // check is never reported for a result that is marked successful.
            if (!AllParametersSet)
                {
                return LocalizedStrings.Invalid_MissingParameterValues;
                }

            if (ECParametersFailedValidation)
                {
                return ECParametersValidationFailureMessage;
                }

            if (ErrorCausedByException)
                {
                return GenerateExceptionMessage ();
                }

            // This fallback assumes Validator is non-null, which holds for the workflow-validation
            // failure result built by TryCreateRule.
            StringBuilder sb = new StringBuilder ();
            sb.AppendLine (LocalizedStrings.WorkflowValidationErrors);

            foreach (ValidationError ve in Validator.Errors)
                {
                sb.AppendLine (ve.ErrorText);
                // Each error is written as its text, then the property name indented by four
                // spaces, then a blank line.
                sb.AppendLine ("    " + ve.PropertyName);
                sb.AppendLine ();
                }

            return sb.ToString ();
            }

        private string GenerateExceptionMessage ()
            {
            StringBuilder sb = new StringBuilder ();
            sb.AppendLine (ExceptionThatCausedError.Message);

            Exception e = ExceptionThatCausedError.InnerException;
            // Each nested level adds two more spaces of indent. The first inner exception gets "
            // --> ", the second "    --> ", and so on.
            int indentLevel = 0;

            while (e != null)
                {
                for (int i = 0; i < indentLevel; i++)
                    sb.Append ("  ");
                
                sb.Append ("  --> ");
                sb.AppendLine (e.Message);
                
                e = e.InnerException;
                indentLevel++;
                }

            return sb.ToString ();
            }

        #region Properties

        /// <summary>
        /// Gets a boolean indicating whether or not the validation was successful or not. If the
        /// validation was successful then the WWF rule object will be non-null.
        /// </summary>
        public bool ValidationSuccessful
            {
            get { return m_validationSuccessful; }
            }

        /// <summary>
        /// Gets the validation object if validation failed, or null otherwise.
        /// </summary>
        public RuleValidation Validator
            {
            get { return m_ruleValidation; }
            }

        /// <summary>
        /// Gets the EC rule that was validated.
        /// </summary>
        public ECRule Rule
            {
            get { return m_ecRule; }
            }

        /// <summary>
        /// Gets a boolean indicating whether or not the rule is incomplete.
        /// </summary>
        public bool RuleIncomplete
            {
            get { return m_ruleIncomplete; }
            }

        /// <summary>
        /// Gets a boolean indicating whether or not all paramters have been resolved.
        /// </summary>
        public bool AllParametersSet
            {
            get { return m_allParamtersSet; }
            }

        /// <summary>
        /// Checks whether or not EC parameter validation had failed.
        /// </summary>
        public bool ECParametersFailedValidation
            {
            get { return m_ecParameterValidationFailed; }
            internal set { m_ecParameterValidationFailed = value; }
            }

        /// <summary>
        /// Gets or sets the EC parameter validation failure message.
        /// </summary>
        public string ECParametersValidationFailureMessage
            {
            get { return m_ecParameterValidationFailureMessage; }
            internal set { m_ecParameterValidationFailureMessage = value; }
            }

        /// <summary>
        /// Exception that caused the fatal error. This can only be set to something other than null if
        /// ErrorCausedByException is true.
        /// </summary>
        public Exception ExceptionThatCausedError
            {
            get { return m_exceptionThatCausedError; }
            }

        /// <summary>
        /// Gets a boolean indicating whether or not an exception caused a fatal error during validation.
        /// </summary>
        public bool ErrorCausedByException
            {
            get { return m_errorCausedByException; }
            }
        #endregion // Properties      
        }
    }
