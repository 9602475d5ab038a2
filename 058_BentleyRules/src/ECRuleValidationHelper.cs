#region Using directives

using System;
using System.Globalization;
using System.Workflow.Activities.Rules;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;

#endregion // Using directives

namespace Bentley.Rules
{
    /// <summary>
    /// Helper class for validating EC versions of worfklow rules sets.
    /// </summary>
    public static class ECRuleValidationHelper
    {
        #region Rules Engine API

        /// <summary>
        /// Gets a value indicating whether the <see cref="ECRuleSet"/> is valid
        /// with regard to its structure (rules are not checked for structural validity).
        /// </summary>
        /// <remarks>
        /// This method is not done in the System.EC.Rules namespace proper because it is needed
        /// by the backend code.
        /// </remarks>
        /// <param name="ecRuleSet">The EC version of the ruleset that needs to be converted.</param>
        /// <param name="ruleSetValidation">Can be null for validation only. Provide a valid object if you
        ///                                 also want the returned rule object to be validated.</param>
        /// <param name="validateECParameters">Set to true to check that all rules without fatal validation errors have all their parameters set.</param>
        /// <param name="removeInactiveRules">If set to true then inactive rules will not be validated or added to the rule set.</param>
        /// <param name="constructedRuleSet">The WWF ruleset object that was constructed.</param>
        /// <param name="validationErrorMessage">Error message if the rules failed to validate correctly.</param>
        /// <returns>
        /// true if the EC ruleset was valid
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown if the ECRuleSet is null.</exception>
        public static bool TryCreateRuleSet (ECRuleSet ecRuleSet, RuleValidation ruleSetValidation, bool validateECParameters, bool removeInactiveRules, out RuleSet constructedRuleSet, out string validationErrorMessage)
            {
            // The null check comes first so that neither out parameter is assigned and nothing is
            // built when the rule set is missing.
            if (ecRuleSet == null)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("ecRuleSet"));
                }

            // Callers receive an empty message, not null, when every rule passes.
            validationErrorMessage = String.Empty;
            // The workflow rule set takes its name, description and chaining from the EC rule set,
            // so the built set keeps those even when it holds no rules.
            constructedRuleSet = new RuleSet (ecRuleSet.Name, ecRuleSet.Description);
            constructedRuleSet.ChainingBehavior = ecRuleSet.ChainingBehavior;

            ECRuleValidationInformation validationInfo = null;

            // Rules are checked in stored order and the first failure stops the loop. A later rule
            // is never examined once an earlier one fails.
            foreach (ECRule ecRule in ecRuleSet.Rules)
                {
                // Inactive rules are skipped only when removeInactiveRules is set. Otherwise they
                // are validated and added like any other rule.
                if (removeInactiveRules && !ecRule.Active)
                    continue;

                // CreateRule always assigns validationInfo, so the check on the next line never
                // reads a null.
                Rule rule = CreateRule (ecRule, ruleSetValidation, validateECParameters, out validationInfo);

                if (!validationInfo.ValidationSuccessful)
                    {
                    // The message names the failing rule and carries the reason text built by
                    // ECRuleValidationInformation.ToString.
                    validationErrorMessage = String.Format (CultureInfo.CurrentCulture, LocalizedStrings.RuleSetValidationFailed, ecRule.Name, validationInfo.ToString ());
                    // On failure, constructedRuleSet keeps the rules added before the failing one,
                    // so callers should rely on the return value rather than on the set.
                    return false;
                    }

                constructedRuleSet.Rules.Add (rule);
                }

            return true;
            }

        /// <summary>
        /// Creates validation information object for an <see cref="ECRule"/>. Configured for use by the validation dialog.
        /// </summary>
        /// <param name="ecRule">The rule to validate.</param>
        /// <param name="ruleValidation">Can be null for validation only. Provide a valid object if you
        ///                              also want the returned rule object to be validated.</param>
        /// <param name="validateECParameters">Set to true to check that all rule have all their parameters set.</param>
        /// <param name="validationInfo">The validation result information.</param>
        /// <returns>
        /// 	the <see cref="Rule"/> corresponding to the validation information that was passed in
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown if the ECRule is null.</exception>
        public static Rule CreateRule (ECRule ecRule, RuleValidation ruleValidation, bool validateECParameters, out ECRuleValidationInformation validationInfo)
            {
            if (ecRule == null)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("ecRule"));

            Rule constructedRule = null;
            string validationErrorMessage = null;
            bool validateECParametersResult = true;

            // The parameter check runs against the schema context of the current persistence
            // context. It runs before the rule is built, and its result is merged into the
            // validation info afterwards.
            if (validateECParameters)
                validateECParametersResult = ValidateECParameters (ecRule, ECPersistenceContext.Current.RuleExecution.SchemaContext, out validationErrorMessage);

            // TryCreateRule always creates a new validation info, so the parameter outcome has to
            // be copied onto it after this call, never before.
            TryCreateRule (ecRule, ruleValidation, out constructedRule, out validationInfo);

            // A parameter failure does not change ValidationSuccessful. It only sets the flag and
            // message that ToString reports, so a rule can count as valid while its parameters
            // failed.
            validationInfo.ECParametersFailedValidation = !validateECParametersResult;
            // When validateECParameters is false this stores null, because validationErrorMessage
            // keeps its initial value.
            validationInfo.ECParametersValidationFailureMessage = validationErrorMessage;

            return constructedRule;
            }

        /// <summary>
        /// Validates an <see cref="ECRule"/> by checking whether or not it can be converted to a valid Workflow.Rule.
        /// </summary>
        /// <param name="ecRule">The rule to validate.</param>
        /// <param name="ruleValidation">Can be null for validation only. Provide a valid object if you
        ///                              also want the returned rule object to be validated.</param>
        /// <param name="validateECParameters">Set to true to check that all rule have all their parameters set.</param>
        /// <param name="validationInfo">The validation information for the rule.</param>
        /// <returns>
        /// true if the rule could be converted to a valid WWF rule
        /// </returns>
        public static bool ValidateRule (ECRule ecRule, RuleValidation ruleValidation, bool validateECParameters, out ECRuleValidationInformation validationInfo)
            {
            // The constructed rule is thrown away and only the validation outcome is used.
            CreateRule (ecRule, ruleValidation, validateECParameters, out validationInfo);

            return validationInfo.ValidationSuccessful;
            }

        /// <summary>
        /// Validates an <see cref="ECRule"/> for EC parameters by verifying whether or not all parameter values
        /// could be resolved in the current schema context.
        /// </summary>
        /// <param name="ecRule">The rule to validate.</param>
        /// <param name="schemaContext">The schema context in which the parameter values are resolved.</param>
        /// <param name="errorMessage">If the validation fails, this variable holds an error message explaining the condition.</param>
        /// <returns>
        /// true if the rule could be validated successfully
        /// </returns>
        public static bool ValidateECParameters (ECRule ecRule, object schemaContext, out string errorMessage)
            {
            if (ecRule == null)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("ecRule"));
                }

            errorMessage = String.Empty;

            // Property parameters are checked first, then class parameters, then schema
            // parameters. The first unresolved value ends the whole check, so only one error
            // message is reported.
            foreach (IECNamedValueContainer propPred in ecRule.GetParametersWithContextTypeEnumerator (ParameterSelectorContextTypes.ECProperty))
                {
                string propAccessor = PropertyAccessHelper.GetFullyQualifiedPropertyAccessor (propPred);

                // Exceptions from resolving a parameter are the expected sign of a bad value. They
                // are caught here, passed to the handling policy, and turned into an error
                // message.
                using (ExceptionPolicyConfiguration.StartIgnoringExceptions ())
                    {
                    try
                        {
                        // Only whether this call throws matters. The container it returns is
                        // ignored.
                        PropertyAccessHelper.Current.GetOrCreatePropertyContainer (null, propAccessor, schemaContext);
                        }
                    catch (Exception e)
                        {
                        HandlingPolicy.Apply (e);
                        errorMessage = String.Format (CultureInfo.CurrentCulture, LocalizedStrings.Invalid_BadECParameterValue, LocalizedStrings.Property, propAccessor);

                        return false;
                        }
                    }
                }

            foreach (IECNamedValueContainer classPred in ecRule.GetParametersWithContextTypeEnumerator (ParameterSelectorContextTypes.ECClass))
                {
                string baseClassQuery;
                string className;
                bool overrideBaseClasses;

                ParameterSelectorContextHelper.GetContextFromParameter (classPred, out baseClassQuery, out className, out overrideBaseClasses);

                // When the parameter does not override its base classes, the class name is
                // qualified with the schema found in the base query, for example
                // "Schema:ClassName". If no schema name can be found, the bare class name is used.
                if (!overrideBaseClasses)
                    {
                    string schemaName = String.Empty;
                    if (ParameterSelectorContextHelper.TryGetSchemaName (baseClassQuery, out schemaName))
                        {
                        className = schemaName + ":" + className;
                        }
                    }

                using (ExceptionPolicyConfiguration.StartIgnoringExceptions ())
                    {
                    try
                        {
                        ClassAccessHelper.Current.GetOrCreateClassContainer (null, className, schemaContext);
                        }
                    catch (Exception e)
                        {
                        HandlingPolicy.Apply (e);
                        errorMessage = String.Format (CultureInfo.CurrentCulture, LocalizedStrings.Invalid_BadECParameterValue, LocalizedStrings.Class, className);

                        return false;
                        }
                    }
                }

            foreach (IECNamedValueContainer schemaPred in ecRule.GetParametersWithContextTypeEnumerator (ParameterSelectorContextTypes.ECSchema))
                {
                string baseSchemaQuery;
                string schemaName;
                bool overrideBaseSchemaQuery;

                ParameterSelectorContextHelper.GetContextFromParameter (schemaPred, out baseSchemaQuery, out schemaName, out overrideBaseSchemaQuery);

                // Schema parameters are checked by lookup rather than by catching an exception. A
                // null from LocateSchema with the latest writeable match counts as a failure.
                if (ECObjects.ECObjects.LocateSchema (schemaName, SchemaMatchType.LatestWriteable, null, schemaContext) == null)
                    {
                    errorMessage = String.Format (CultureInfo.CurrentCulture, LocalizedStrings.Invalid_BadECParameterValue, LocalizedStrings.Schema, schemaName);

                    return false;
                    }
                }

            return true;
            }

        #endregion // Rules Engine API

        #region Internal

        static private bool TryCreateRule (ECRule ecRule, RuleValidation ruleValidation, out Rule wwfRule, out ECRuleValidationInformation validationInfo)
            {
            validationInfo = null;
            wwfRule = null;
          
            // Missing parameter values are checked before any conversion. In that case the info
            // records a failure with no RuleValidation and with RuleIncomplete false.
            bool allParametersSet = ecRule.HasAllParametersSet();
          
            if (!allParametersSet)
            {
                validationInfo = new ECRuleValidationInformation(false, null, ecRule, false, allParametersSet, false, null, false, null);
                return false;
            }

            using (ExceptionPolicyConfiguration.StartIgnoringExceptions ())
                {
                try
                    {
                    // A rule needs at least one condition and at least one then action or else
                    // action. Otherwise it is reported as incomplete and no workflow rule is
                    // built.
                    if (ecRule.GetConditions ().Count < 1 || (ecRule.GetElseActions ().Count < 1 && ecRule.GetThenActions ().Count < 1))
                        {
                        // Unlike the other failure results, this one passes an empty string as the
                        // parameter message.
                        validationInfo = new ECRuleValidationInformation (false, ruleValidation, ecRule, true, allParametersSet, false, String.Empty, false, null);
                        return false;
                        }

                    wwfRule = RuleFactory.CreateRule (ecRule);

                    // The rule is placed in a temporary one-rule set because validation runs on a
                    // RuleSet. That set is then discarded.
                    RuleSet ruleSet = new RuleSet ();

                    ruleSet.Rules.Add (wwfRule);

                    if (ruleValidation != null)
                        {
                        // The caller's RuleValidation is reused across calls, so its errors are
                        // cleared first. Otherwise errors from an earlier rule would be reported
                        // against this one.
                        ruleValidation.Errors.Clear ();

                        bool validationSuccessful = ruleSet.Validate (ruleValidation);

                        if (!validationSuccessful)
                            {
                            validationInfo = new ECRuleValidationInformation (false, ruleValidation, ecRule, false, allParametersSet, false, null, false, null);

                            return false;
                            }
                        else
                            {
                            // The validator is stored as null on success, so Validator is non-null
                            // only when validation fails.
                            validationInfo = new ECRuleValidationInformation (true, null, ecRule, false, allParametersSet, false, null, false, null);

                            return true;
                            }
                        }
                    else
                        {
                        // With no RuleValidation the rule is only converted, so a successful
                        // conversion is reported as valid without any workflow check.
                        validationInfo = new ECRuleValidationInformation (true, null, ecRule, false, allParametersSet, false, null, false, null);
                        return true;
                        }
                    }
                catch (Exception e)
                    {
                    // A conversion or validation exception does not propagate. It is recorded so
                    // that ToString can report it and its inner exceptions.
                    HandlingPolicy.Apply (e);

                    validationInfo = new ECRuleValidationInformation (false, ruleValidation, ecRule, false, allParametersSet, false, null, true, e);
                    return false;
                    }
                }
            }

        #endregion // Internal
        }
    }
