/*
 * Breaks ECRules into reusable snippet lists and context strings for the rule editor, and converts
 * between SnippetStatement lists and EC value containers. ParseRuleIntoComponents is the main
 * path. It optionally duplicates the rule and reads its conditions and THEN/ELSE actions. It can
 * then fill each snippet's CodeReplacements array with the rule parameters its text refers to.
 * Finally it appends the snippets through AddSnippets under the parsing flags and merges the
 * rule's contexts without repeats. Parameter ids come from FindParameterIdsInStatement, and the
 * menu helper builds parameter pick lists filtered by replacement type and context type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;
using System.Globalization;
using System.Workflow.Activities.Rules;
using System.Windows.Forms;

namespace Bentley.Rules.UI
    {
    /// <summary>
    /// Helper methods for the rule editor
    /// </summary>
    public static class RuleEditorHelper
        {
        /// <summary>
        /// Test the given typename to see if it matches one of the given supported types
        /// </summary>
        /// <param name="typeName">The name of the type is question</param>
        /// <param name="supportedTypes">The list of types to test against</param>
        /// <returns>True if the provided typename matches the full name of one of the given supported types; otherwise, false.</returns>
        public static bool TypeNameMatchesSupportedType (string typeName, params Type[] supportedTypes)
            {
            // Null or empty names never match.
            if (String.IsNullOrEmpty (typeName))
                {
                // no string given, no match
                return false;
                }

            // A null params array only arises when a caller passes null explicitly; an empty array
            // simply falls through to false.
            if (null == supportedTypes)
                {
                // no supported args specified, no match
                return false;
                }

            foreach (Type type in supportedTypes)
                {
                // Ordinal, case-sensitive comparison against Type.FullName, so "System.Int32"
                // matches typeof(int) but "int" does not.
                if (String.Equals (typeName, type.FullName))
                    {
                    return true;
                    }
                }

            return false;
            }

        /// <summary>
        /// Creates snippet statements from the given value containers
        /// </summary>
        /// <param name="statements">Enumeration of statements to create SnippetStatements with</param>
        /// <param name="copyValueContainers">Whether to create copies of the provided statements</param>
        /// <returns>List of new snippet statements</returns>
        public static List<SnippetStatement> CreateSnippetListFromValueContainers (IEnumerable<IECNamedValueContainer> statements, 
                                                                                    bool copyValueContainers)
            {
            // The result is always a new list, empty when statements is null; null entries are
            // skipped, so the count can be lower than the input's.
            List<SnippetStatement> snippets = new List<SnippetStatement> ();
            if (null != statements)
                {
                foreach (IECNamedValueContainer statement in statements)
                    {
                    if (null == statement)
                        {
                        continue;
                        }
                    IECNamedValueContainer addedStatement = null;
                    // Copying creates a fresh instance of the same EC class and copies the values
                    // into it, so the snippet holds its own container; otherwise the snippet wraps
                    // the caller's container itself.
                    if (copyValueContainers)
                        {
                        addedStatement = statement.ClassDefinition.CreateInstance ();
                        ContainerHelper.CopyValuesBetweenContainers (addedStatement, statement);
                        }
                    else
                        {
                        addedStatement = statement;
                        }
                    snippets.Add (new SnippetStatement (addedStatement));
                    }
                }
            return snippets;
            }
        /// <summary>
        /// Creates value containers from the given snippet statements
        /// </summary>
        /// <param name="snippets">Enumeration of snippet statements to create IECNamedValueContainers with</param>
        /// <param name="copyValueContainers">Whether to create copies of the provided statements</param>
        /// <returns>List of new IECSystem containers</returns>
        public static List<IECNamedValueContainer> CreateValueContainerListFromSnippets (IEnumerable<SnippetStatement> snippets, 
                                                                                    bool copyValueContainers)
            {
            // Mirror of CreateSnippetListFromValueContainers: same null handling and copy rule,
            // applied to each snippet's Statement.
            List<IECNamedValueContainer> newStatements = new List<IECNamedValueContainer> ();
            if (null != snippets)
                {
                foreach (SnippetStatement statement in snippets)
                    {
                    if (null == statement)
                        {
                        continue;
                        }
                    IECNamedValueContainer addedStatement = null;
                    if (copyValueContainers)
                        {
                        addedStatement = statement.Statement.ClassDefinition.CreateInstance ();
                        ContainerHelper.CopyValuesBetweenContainers (addedStatement, statement.Statement);
                        }
                    else
                        {
                        addedStatement = statement.Statement;
                        }
                    newStatements.Add (addedStatement);
                    }
                }
            return newStatements;
            }

        internal static void AddMatchingParametersToItemCollection (ECRule rule, string typeName, string contextType, 
                                            int oldParameterId, Menu.MenuItemCollection itemCollection, 
                                            EventHandler itemClickHandler)
            {
            if (String.IsNullOrEmpty (contextType))
                {
                // we don't know the difference between an unspecified context type and a user specified one that we know nothing about.
                // Both of them go in the "unspecified bucket"
                contextType = null;
                }
            // A parameter is listed only if its ReplacementType equals typeName and its locator
            // context type matches. The menu text is the id followed by the parameter name in
            // parentheses, e.g. id 3 gives "3 (name)".
            foreach (KeyValuePair<int, IECNamedValueContainer> id_statement_pair in rule.GetParameters ())
                {
                IECPropertyValue replacementTypeValue = id_statement_pair.Value["ReplacementType"];
                if (InstanceHelper.PropertyValueEquals (replacementTypeValue, typeName) &&
                    ContextTypesMatch (id_statement_pair.Value, contextType))
                    {
                    String parameterNameStatement;
                    RuleComponentLinkHelper.GetParameterName (id_statement_pair.Value, false, id_statement_pair.Key, out parameterNameStatement);
                    MenuItem item = new MenuItem (id_statement_pair.Key + " (" + parameterNameStatement + ")");
                    // The currently bound parameter is marked default and checked so the menu
                    // shows the present choice; an id that no parameter has leaves every item
                    // unchecked.
                    if (id_statement_pair.Key == oldParameterId)
                        {
                        item.DefaultItem = true;
                        item.Checked = true;
                        }
                    // The Tag carries the whole id/parameter pair, so the click handler can read
                    // the chosen parameter from the clicked item.
                    item.Click += new EventHandler (itemClickHandler.Invoke);
                    item.Tag = id_statement_pair;
                    itemCollection.Add (item);
                    }
                }
            }

        static bool ContextTypesMatch (IECNamedValueContainer parameter, string contextType)
            {
            // First tries direct equality between the stored context type and the requested one,
            // as InstanceHelper.PropertyValueEquals defines it.
            IECPropertyValue propertyValue = parameter["ReplacementLocatorContext.ContextType"];

            if (InstanceHelper.PropertyValueEquals (propertyValue, contextType))
                {
                return true;
                }

            // Trace: a request for "Default" also matches a parameter whose stored context type is
            // null or empty. A request for an empty string was turned into null by the caller, so
            // it relies only on the equality test above.
            if (String.Equals (contextType, "Default"))
                {
                // The context type of "Default" is a placeholder meaning nothing has been provided, and matches an empty one too.
                // This is because the context type is a property in the knowledge management ecclass, and the last param of the ECDBConnection.Parse PP function, 
                // which we are using to generate the ECRuleInstance, does not accept null(s).
                if (propertyValue.IsNull || String.IsNullOrEmpty (propertyValue.StringValue))
                    {
                    return true;
                    }
                }
            return false;
            }

        /// <summary>
        /// For each snippet, finds the parameter ids its text references that its CodeReplacements
        /// array does not yet bind. It then copies the matching rule parameters into the array
        /// starting at index Count. Example: the text refers to ids 1 and 2 and the array already
        /// binds 1; only parameter 2 is copied, at index Count.
        /// </summary>
        internal static void CopyParametersFromRuleToSnippets (ECRule rule, ref List<SnippetStatement> snippets)
            {
            if (null == rule)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("rule"));
                }
            if (null == snippets)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("snippets"));
                }

            foreach (SnippetStatement snippet in snippets)
                {
                // Null snippets, or snippets without a statement, are skipped rather than failing
                // the whole list.
                if (null == snippet || null == snippet.Statement)
                    {
                    continue;
                    }

                List<int> unboundIds = FindParameterIdsInStatement (snippet.Statement);
                IECArrayValue codeReplacementsArray = snippet.Statement["CodeReplacements"] as IECArrayValue;
                // Entries whose ReplacementId is null bind nothing and leave the unbound list
                // unchanged.
                foreach (IECPropertyValue pv in codeReplacementsArray)
                    {
                    IECPropertyValue replacementIdValue = (pv as IECNamedValueContainer)["ReplacementId"];
                    if (!replacementIdValue.IsNull)
                        {
                        unboundIds.Remove (replacementIdValue.IntValue);
                        }
                    }
                int nextArrayIndex = codeReplacementsArray.Count;
                foreach (int parameterId in unboundIds)
                    {
                    IECNamedValueContainer parameter;
                    // Ids with no matching rule parameter are skipped and do not advance the write
                    // index, so the copied parameters stay contiguous.
                    if (rule.TryGetParameter (parameterId, out parameter))
                        {
                        ContainerHelper.CopyValuesBetweenContainers (codeReplacementsArray[nextArrayIndex] as IECNamedValueContainer, parameter);
                        nextArrayIndex++;
                        }
                    }
                }
            }
        /// <summary>
        /// Joins the text properties that can hold parameter references, chosen by the statement's
        /// EC class, and lets RuleComponentLinkHelper.GetParameterIds extract the ids. Action
        /// statements contribute both code sides and the name. Condition and code replacement
        /// statements contribute their snippet and name. A whole rule contributes its description.
        /// </summary>
        internal static List<int> FindParameterIdsInStatement (IECNamedValueContainer statement)
            {
            if (null == statement)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("statement"));
                }

            String containerPropertyContents = "";
            if (ECClassHelper.AreEqual (RuleClasses.RuleActionStatement, statement.ClassDefinition))
                {
                containerPropertyContents = ContainerHelper.GetStringPropertyValue (statement, "LeftCodeSnippet");
                containerPropertyContents += ContainerHelper.GetStringPropertyValue (statement, "RightCodeSnippet");
                containerPropertyContents += ContainerHelper.GetStringPropertyValue (statement, "Name");
                }
            else if (ECClassHelper.AreEqual (RuleClasses.RuleConditionStatement, statement.ClassDefinition) ||
                      ECClassHelper.AreEqual (RuleClasses.CodeReplacementStatement, statement.ClassDefinition))
                {
                containerPropertyContents = ContainerHelper.GetStringPropertyValue (statement, "CodeSnippet");
                containerPropertyContents += ContainerHelper.GetStringPropertyValue (statement, "Name");
                }
            else if (ECClassHelper.AreEqual (RuleClasses.Rule, statement.ClassDefinition))
                {
                containerPropertyContents = ContainerHelper.GetStringPropertyValue (statement, "Description");
                }
            else
                {
                // Any other class is rejected; the message joins the three statement class names
                // with the localized word for "or".
                throw ThrowingPolicy.Apply (new ClassNotCorrectException (
                    String.Format (CultureInfo.CurrentCulture, "{0} {3} {1} {3} {2}", 
                                "CodeReplacementStatement", "RuleActionStatement", 
                                "RuleConditionStatement", LocalizedStrings.OrString), 
                    statement.ClassDefinition.Name));
                }
            return RuleComponentLinkHelper.GetParameterIds (containerPropertyContents);
            }
        internal static void ParseRuleIntoComponents (ECRule rule, 
                                                ref List<SnippetStatement> conditionSnippets,
                                                ref List<SnippetStatement> thenActionSnippets,
                                                ref List<SnippetStatement> elseActionSnippets,
                                                ref List<String> contextStrings)
            {
            SnippetParsingOptions parsingOptions = SnippetParsingOptions.All;
            // Convenience overload that parses with SnippetParsingOptions.All.
            ParseRuleIntoComponents (rule, 
                                     ref conditionSnippets,
                                     ref thenActionSnippets, 
                                     ref elseActionSnippets,
                                     ref contextStrings,
                                     parsingOptions);
            }

        internal static void ParseRuleIntoComponents (ECRule rule, 
                                                ref List<SnippetStatement> conditionSnippets,
                                                ref List<SnippetStatement> thenActionSnippets,
                                                ref List<SnippetStatement> elseActionSnippets,
                                                ref List<String> contextStrings, 
                                                SnippetParsingOptions parsingOptions)
            {
            if (null == rule)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("rule"));
                }

            // Null lists passed by ref are replaced with new empty ones, which the caller sees
            // through the ref parameters. The same list may be passed for THEN and ELSE, as
            // AdvancedRuleEditorConfiguration does, so both kinds of action collect in one list.
            if (null == conditionSnippets)
                {
                conditionSnippets = new List<SnippetStatement> ();
                }

            if (null == thenActionSnippets)
                {
                thenActionSnippets = new List<SnippetStatement> ();
                }

            if (null == elseActionSnippets)
                {
                elseActionSnippets = new List<SnippetStatement> ();
                }

            if (null == contextStrings)
                {
                contextStrings = new List<string> ();
                }

            ECRule ruleToParse = rule;
            // With DuplicateParsedSnippets the rule is first rebuilt from its own instance, so the
            // parameter copying below writes into the copy's snippets rather than into the
            // caller's rule.
            if (FlagsAreSet (parsingOptions, SnippetParsingOptions.DuplicateParsedSnippets))
                {
                ruleToParse = new ECRule (rule.ConstructRuleInstance ());
                }

            List<SnippetStatement> tempConditions = ruleToParse.GetConditions ();
            List<SnippetStatement> tempThenActions = ruleToParse.GetThenActions ();
            List<SnippetStatement> tempElseActions = ruleToParse.GetElseActions ();

            if (FlagsAreSet (parsingOptions, SnippetParsingOptions.CopyParametersToSnippets))
                {
                CopyParametersFromRuleToSnippets (ruleToParse, ref tempConditions);
                CopyParametersFromRuleToSnippets (ruleToParse, ref tempThenActions);
                CopyParametersFromRuleToSnippets (ruleToParse, ref tempElseActions);
                }
            // The copy flag is cleared once the parameters are handled here. The remaining flags
            // (skip parentheses, skip duplicates, duplicate snippets) still apply to each snippet
            // in AddSnippets.
            parsingOptions &= ~SnippetParsingOptions.CopyParametersToSnippets;
            AddSnippets (ref conditionSnippets, tempConditions, parsingOptions);
            AddSnippets (ref thenActionSnippets, tempThenActions, parsingOptions);
            AddSnippets (ref elseActionSnippets, tempElseActions, parsingOptions);
            // Contexts are read from the original rule, not from the duplicate.
            AddUniqueContexts (rule.Context, ref contextStrings);
            }


        internal static void AddUniqueContexts (IEnumerable<string> newContextStrings, ref List<String> contextStrings)
            {
            foreach (string context in newContextStrings)
                {
                // Ordinal, case-sensitive check, so "Design" and "design" are both kept. A context
                // repeated within newContextStrings is added once, because later Find calls
                // already see the earlier addition.
                bool uniqueContext = null == contextStrings.Find (delegate (string contextToTest)
                                            {
                                            return String.Equals (contextToTest, context);
                                            });
                if (uniqueContext)
                    {
                    contextStrings.Add (context);
                    }
                }
            }

        internal static void AddSnippets (ref List<SnippetStatement> snippetList,
                                                IEnumerable<SnippetStatement> newSnippets, 
                                                SnippetParsingOptions parsingOptions)
            {
            if (null == snippetList)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("snippetList"));
                }
            if (null == newSnippets)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("newSnippets"));
                }

            // Checks run in order: null and parenthesis snippets are dropped first, then any
            // snippet the list already holds, and only the survivors are duplicated when
            // requested. Because snippetList grows as items are added, repeats within newSnippets
            // are also caught when SkipDuplicateSnippets is set.
            foreach (SnippetStatement newSnippet in newSnippets)
                {
                if (null == newSnippet)
                    {
                    continue;
                    }

                if (FlagsAreSet (parsingOptions, SnippetParsingOptions.SkipParenthesisSnippets) &&
                    (newSnippet.IsCloseParenthesis || newSnippet.IsOpenParenthesis))
                    {
                    continue;
                    }
                if (FlagsAreSet (parsingOptions, SnippetParsingOptions.SkipDuplicateSnippets) &&
                    SnippetExistsInList (snippetList, newSnippet))
                    {
                    // Skip the conditions or actions supplied by the elseActions and thenActions for 
                    // each rule during the import. Any unique conditions or actions that weren't in the old masterlist, 
                    // get added at the end for the user's reference. Note that, even if a rule's THEN action is equivalent to one condition of
                    // another rule, that rule's THEN action is NOT added to the final list... this is to avoid having 2 snippets that look the same
                    // in the editor (one of which may reference the same property @#1 and the other may reference the property @#2, but 
                    // technically they are the same and will be surfaced for later as the same item in the editor).
                    continue;
                    }
                SnippetStatement snippetToAdd = newSnippet;
                if (FlagsAreSet (parsingOptions, SnippetParsingOptions.DuplicateParsedSnippets))
                    {
                    snippetToAdd = newSnippet.Duplicate ();
                    }
                snippetList.Add (snippetToAdd);
                }
            }

        internal static bool SnippetExistsInList (IEnumerable<SnippetStatement> snippetList, SnippetStatement newSnippet)
            {
            if (null == snippetList)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("snippetList"));
                }
            if (null == newSnippet)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("newSnippet"));
                }
            foreach (SnippetStatement oldSnippet in snippetList)
                {
                // Linear scan that returns on the first entry IsSameStatement reports equal; null
                // entries in the list are ignored.
                if (null != oldSnippet && oldSnippet.IsSameStatement (newSnippet, true))
                    {
                    return true;
                    }
                }
            return false;
            }

        static bool FlagsAreSet (SnippetParsingOptions parsingOptions, SnippetParsingOptions expectedFlags)
            {
            // True only when every bit of expectedFlags is set. With options
            // SkipDuplicateSnippets|DuplicateParsedSnippets, testing DuplicateParsedSnippets is
            // true, but a mask that also holds an unset flag is false. A zero mask always yields
            // true.
            return (expectedFlags == (parsingOptions & expectedFlags));
            }
        }
    }
