using System;
using System.Globalization;
using System.Linq;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;
using System.Collections.Generic;

namespace Bentley.Rules
    {
    /// <summary>
    /// A static helper class to provide helpful methods on conditions and actions
    /// </summary>
    public static class RuleConditionActionHelper
        {
        static string OPEN_PARENTHESIS = "(";
        static string CLOSE_PARENTHESIS = ")";

        /// <summary>
        /// Create a default representation of a close parenthesis to be used in a rule condition
        /// </summary>
        /// <param name="combinationOperator">the operator that joins this condition with the previous condition</param>
        /// <returns>an unordered condition representing a close parenthesis</returns>
        public static IECInstance NewCloseParenthesis(CombinationOperator combinationOperator)
            {
            // The parenthesis is stored in both Name and CodeSnippet, so IsOpenParenthesis and
            // IsCloseParenthesis recognise it through either property.
            IECInstance condition = RuleClasses.RuleConditionStatement.CreateInstance();
            condition.SetAsString("Name", CLOSE_PARENTHESIS);
            condition.SetAsString("CodeSnippet", CLOSE_PARENTHESIS);
            condition.SetAsString("CombinationOperator", RuleFactory.GetOperatorAsString(combinationOperator));
            return condition;
            }

        /// <summary>
        /// Create a default representation of an open parenthesis to be used in a rule condition
        /// </summary>
        /// <param name="combinationOperator">the operator that joins this condition with the previous condition</param>
        /// <returns>an unordered condition representing an open parenthesis</returns>
        public static IECInstance NewOpenParenthesis(CombinationOperator combinationOperator)
            {
            // Mirrors NewCloseParenthesis; the marker goes into both Name and CodeSnippet so
            // either property identifies it.
            IECInstance condition = RuleClasses.RuleConditionStatement.CreateInstance();
            condition.SetAsString("Name", OPEN_PARENTHESIS);
            condition.SetAsString("CodeSnippet", OPEN_PARENTHESIS);
            condition.SetAsString("CombinationOperator", RuleFactory.GetOperatorAsString(combinationOperator));
            return condition;
            }

        internal static bool IsOpenParenthesis(IECNamedValueContainer condition)
            {
            return AreAnyPropertiesEqualTo(OPEN_PARENTHESIS, condition, "CodeSnippet", "Name");
            }

        internal static bool IsCloseParenthesis(IECNamedValueContainer condition)
            {
            return AreAnyPropertiesEqualTo(CLOSE_PARENTHESIS, condition, "CodeSnippet", "Name");
            }

        /// <summary>
        /// Returns true as soon as any listed property holds exactly the expected string, compared
        /// ordinally and case-sensitively. Returns false for null or for anything that is not a
        /// RuleConditionStatement, so actions are never treated as parentheses.
        /// </summary>
        private static bool AreAnyPropertiesEqualTo(string expectedValue, IECNamedValueContainer condition, params string[] propertyAccessors)
            {
            if (null == condition)
                return false;

            if (!ECClassHelper.AreEqual(RuleClasses.RuleConditionStatement, condition.ClassDefinition))
                return false;

            String value = null;

            foreach (String propertyAccessor in propertyAccessors)
                {
                IECPropertyValue pValue = condition.GetPropertyValue(propertyAccessor);
                // A missing property or a non-string value is skipped rather than treated as a
                // mismatch, so the next accessor still gets checked.
                if (null != pValue && pValue.TryGetStringValue(out value) && value.Equals(expectedValue))
                    return true;
                }
            return false;
            }

        /// <summary>
        /// Check a rule condition or action to see if it satisfies the parameter requirements needed for the rule
        /// </summary>
        /// <param name="codeStatement">the rule condition or action that needs to be checked</param>
        /// <param name="containingRule">the rule that the condition or action belongs to</param>
        /// <returns>true if the condition or action has all of its replacements set, false otherwise</returns>
        public static bool HasAllParametersSet(IECNamedValueContainer codeStatement, ECRule containingRule)
            {
            return HasAllParameterStatements(codeStatement,  containingRule, true);
            }

        /// <summary>
        /// Check a rule condition or action to see if it satisfies the parameter requirements needed for the rule
        /// </summary>
        /// <param name="codeStatement">the rule condition or action that needs to be checked</param>
        /// <param name="containingRule">the rule that the condition or action belongs to</param>
        /// <returns>true if the condition or action has all of its replacements, false otherwise</returns>
        public static bool HasAllParameters(IECNamedValueContainer codeStatement, ECRule containingRule)
            {
            return HasAllParameterStatements(codeStatement, containingRule, false);
            }

        /// <summary>
        /// When onlyReturnTrueIfParametersAreSet is true, each referenced parameter must also have
        /// a value; when false, it only has to exist. Null input throws, and a class other than
        /// condition or action throws.
        /// </summary>
        internal static bool HasAllParameterStatements(IECNamedValueContainer codeStatement, ECRule containingRule, bool onlyReturnTrueIfParametersAreSet)
            {
            if (null == codeStatement)
                throw ThrowingPolicy.Apply(new ArgumentNullException("codeStatement"));

            string theCodeSnippet = "";
            if (ECClassHelper.AreEqual(RuleClasses.RuleConditionStatement, codeStatement.ClassDefinition))
                {
                // A condition with no readable CodeSnippet cannot reference any parameter, so it
                // passes.
                if (!codeStatement["CodeSnippet"].TryGetStringValue(out theCodeSnippet))
                    return true;
                }
            else if (ECClassHelper.AreEqual(RuleClasses.RuleActionStatement, codeStatement.ClassDefinition))
                {
                string leftString = null;
                bool hasLeftString = codeStatement["LeftCodeSnippet"].TryGetStringValue(out leftString);

                string rightString = null;
                bool hasRightString = codeStatement["RightCodeSnippet"].TryGetStringValue(out rightString);

                // An action with neither snippet references nothing and passes.
                if (!hasLeftString && !hasRightString)
                    return true;
                // The two snippets are concatenated only to collect ids, so a placeholder on
                // either side counts. For example, "{_1_}" and "{_2_}" give ids 1 and 2.
                if (hasLeftString)
                    theCodeSnippet = leftString;
                if (hasRightString)
                    theCodeSnippet += rightString;
                }
            else
                throw ThrowingPolicy.Apply(new ClassNotCorrectException("RuleActionStatement or RuleConditionStatement", codeStatement.ClassDefinition.Name));

            List<int> replacementIds = RuleComponentLinkHelper.GetParameterIds(theCodeSnippet);
            if (0 == replacementIds.Count)
                return true; // they don't use any parameters, so they are fine

            // The rule's own parameter table takes precedence, and the statement's
            // CodeReplacements are not consulted in this branch.
            if (null != containingRule)
                {// if we can use the the containing rule to evaluate if our parameters exist, use that
                foreach (int id in replacementIds)
                    {
                    if (!containingRule.ParameterExists(id, onlyReturnTrueIfParametersAreSet))
                        return false;
                    }
                return true;
                }
            else // otherwise we need to use the Replacments on the condition and action to evaluate our needs
                return ReplacementsForCodeStatementExist(codeStatement, theCodeSnippet, replacementIds, onlyReturnTrueIfParametersAreSet);
            }


        /// <summary>
        /// Looks up CodeReplacements on the instance that owns an embedded struct, or on the
        /// statement itself. A missing array, a null array, or fewer entries than needed ids all
        /// fail.
        /// </summary>
        private static bool ReplacementsForCodeStatementExist(IECNamedValueContainer codeStatement, string codeSnippet, List<int> replacementIds, bool onlyReturnTrueIfReplacementHasValueSet)
            {
            IECStructArrayValue replacements = null;
            IECStructValue conditionOrAction = codeStatement as IECStructValue;
            // if the codeStatement is embedded in another structArray, then the CodeReplacements we want are in the conditionStatement
            if (null != conditionOrAction && null != conditionOrAction.Instance)
                {
                IECInstance condition = conditionOrAction.Instance;
                replacements = condition["CodeReplacements"] as IECStructArrayValue;
                }
            else // if we have a condition or an action, then the CodeReplacements are in the codeStatement
                replacements = codeStatement["CodeReplacements"] as IECStructArrayValue;

            if (null == replacements || replacements.IsNull)
                return false;

            // Duplicate ids are removed from replacementIds, so with fewer entries than that list,
            // at least one id cannot be covered.
            if (replacements.Count < replacementIds.Count)
                return false;

            int replacementsFound = 0;
            for (int i = 0; i < replacements.Count; i++)
                {
                IECStructValue codeReplacement = replacements[i] as IECStructValue;
                // Any entry that is not a struct fails the whole check.
                if (null == codeReplacement)
                    return false;

                IECPropertyValue replacementIdProperty = codeReplacement["ReplacementId"];
                // if we found a replacement that doesn't have the id set, there is an error with the rule not being consistent
                if (replacementIdProperty.IsNull)
                    throw ThrowingPolicy.Apply(new ProgrammerException(string.Format(CultureInfo.InvariantCulture, "The replacement with 'CodeSnippet' propety: '{0}' does not have a replacement Id set.", codeSnippet)));

                int replacementId = replacementIdProperty.IntValue;
                // Entries whose id is not referenced are ignored. However, two entries sharing a
                // referenced id are both counted, which the count comparison below relies on
                // catching.
                if (replacementIds.Contains(replacementId))
                    {
                    if (!onlyReturnTrueIfReplacementHasValueSet || RuleFactory.ParameterElement.HasReplacementSnippetSet(codeReplacement))
                        replacementsFound++;
                    }
                }

            //we may have found duplicate replacements, so count == in case the counts 
            //were the same but a unique value meant that we don't have all the replacements we need
            if (replacementsFound != replacementIds.Count)
                return false;

            return true;
            }
        }
    }
