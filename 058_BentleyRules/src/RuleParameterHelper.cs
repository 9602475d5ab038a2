using System;
using System.Collections.Generic;
using Bentley.Collections;
using Bentley.Common.Serialization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.Exceptions;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Exceptions;


namespace Bentley.Rules
{
    /// <summary>
    /// Static helpers that collect the distinct code snippets of a rule's "ECClass" and
    /// "ECProperty" parameters. Results keep first-seen order and are case-sensitive, since
    /// List.Contains uses default string equality.
    /// </summary>
    public static class RuleParameterHelper
    {
        /// <summary>
        /// Gets all the ECClass and ECProperty accessors from the ruleSet parameter.
        /// </summary>
        /// <param name="ruleSet">The rule set to get the ECClass and ECProperty accessors from.</param>
        /// <param name="uniqueClassAccessors">The list of unique ECClass accessors.</param>
        /// <param name="uniquePropertyAccessors">The list of unique ECProperty accessors.</param>
        public static void GetClassAndPropertyAccessors(ECRuleSet ruleSet, out List<string> uniqueClassAccessors, out List<string> uniquePropertyAccessors)
        {
            if (ruleSet == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSet"));
            }

            uniqueClassAccessors = new List<string>();
            uniquePropertyAccessors = new List<string>();

            // Both lists are shared across all rules, so a snippet used by several rules appears
            // once. An empty rule set yields two empty lists, not nulls.
            foreach (ECRule rule in ruleSet.Rules)
            {
                // Collects class snippets first, then property snippets, so each out list fills
                // independently.
                GetClassAndPropertyAccesorsFromRule(rule, ref uniqueClassAccessors, ref uniquePropertyAccessors);
            }
        }

        /// <summary>
        /// Gets all the ECClass and ECProperty accessors from the rule parameter.
        /// </summary>
        /// <param name="rule">The rule to get the ECClass and ECProperty accessors from.</param>
        /// <param name="uniqueClassAccessors">The list of unique ECClass accessors.</param>
        /// <param name="uniquePropertyAccessors">The list of unique ECProperty accessors.</param>
        public static void GetClassAndPropertyAccessors(ECRule rule, out List<string> uniqueClassAccessors, out List<string> uniquePropertyAccessors)
        {
            if (rule == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("rule"));
            }

            uniqueClassAccessors = new List<string>();
            uniquePropertyAccessors = new List<string>();

            GetClassAndPropertyAccesorsFromRule(rule, ref uniqueClassAccessors, ref uniquePropertyAccessors);
        }

        /// <summary>
        /// The lists are passed by ref only so the callee can append to them; neither list is ever
        /// reassigned here.
        /// </summary>
        private static void GetClassAndPropertyAccesorsFromRule(ECRule rule, ref List<string> uniqueClassAccessors, ref List<string> uniquePropertyAccessors)
        {
            // gather up any ECClass accessors
            AddUniqueReplacementCodeSnippets(rule, "ECClass", ref uniqueClassAccessors);

            // gather up any ECProperty accessors
            AddUniqueReplacementCodeSnippets(rule, "ECProperty", ref uniquePropertyAccessors);
        }

        private static void AddUniqueReplacementCodeSnippets(ECRule rule, string contextType, ref List<string> uniqueCodeSnippets)
        {
            IEnumerable<IECNamedValueContainer> parametersForContextType = rule.GetParametersWithContextTypeEnumerator(contextType);
            IECPropertyValue codeSnippetAccessor;
            string codeSnippet;

            // iterate over the Parameters list in the rule and pull out the unique Code Snippets
            foreach (IECNamedValueContainer param in parametersForContextType)
            {
                codeSnippetAccessor = param["CodeSnippet"];
                // Parameters without a CodeSnippet property, or with a null value, add nothing.
                if (null != codeSnippetAccessor && !codeSnippetAccessor.IsNull)
                {
                    codeSnippet = codeSnippetAccessor.StringValue;
                    // A linear Contains per snippet makes this quadratic in the number of distinct
                    // snippets. That cost is acceptable for rule-sized inputs.
                    if (!uniqueCodeSnippets.Contains(codeSnippet))
                    {
                        uniqueCodeSnippets.Add(codeSnippet);
                    }
                }
            }
        }
    }
}
