/*
 * Turns rule condition and action statements into display text or HTML link markup by replacing
 * each {_N_} placeholder in the statement's name or code snippet with a parameter name or an
 * anchor element. The three entry points all go through GetStatementString and differ only in the
 * delegates they pass: one picks the base text (name or snippet), the other renders each
 * placeholder. Placeholders are found with one shared compiled regex and resolved against a
 * dictionary that holds the rule's parameters first and then the statement's own CodeReplacements.
 * Any placeholder left afterwards raises an exception. Link info fields are colon-separated
 * strings built by the Format methods and split again by ParseInfoField.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;

namespace Bentley.Rules
    {
    /// <summary>
    /// A Static helper class that help create the links for RichText boxes that will be used in the designer
    /// </summary>
    public static class RuleComponentLinkHelper
        {
        /// <summary>
        /// Renders one replacement struct to text through the out parameter; both implementations
        /// return the raw "{_N_}" placeholder when the struct is null.
        /// </summary>
        private delegate void GetStringForReplacementDelegate(IECNamedValueContainer replacementStruct, bool includeReplacementIdsInString, int replacementId, out string replacementString);

        /// <summary>
        /// Chooses the base text of a statement, either its display name or its code snippet, that
        /// placeholders are later replaced in.
        /// </summary>
        private delegate string GetStringToReplaceDelegate(IECNamedValueContainer conditionOrAction);
        /// <summary>
        /// Fills the dictionary with one rendered string per needed replacement id; it is handed an
        /// empty dictionary and must add every id in the list.
        /// </summary>
        private delegate void GetCodeReplacementStringsDelegate(IECStructArrayValue codeReplacementArray, List<int> neededReplacementIds, ECRule containingRule, Bentley.Rules.UI.RuleOptions ruleOptions, ref Dictionary<int, string> replacementNameDictionary);

        /// <summary>
        /// The four link-type tags are the first colon-separated segment of an info field, and
        /// ParseInfoField branches on them to decide how to split the rest.
        /// </summary>
        internal const string PARAMETER_LINK_TYPE = "Parameter";
        internal const string PARAMETER_ID_TYPE = "ParameterId";
        internal const string COMBINATION_OPERATOR_LINK_TYPE = "CombinationOperator";
        internal const string ADD_SNIPPET_LINK_TYPE = "AddSnippet";
        /// <summary>
        /// Named group that PARAMETER_REGEX captures the numeric id into; GetParameterIds reads
        /// captures by this name.
        /// </summary>
        internal const string CS_REPLACEMENT_ID_GROUP = "ReplacementId";
        /// <summary>
        /// Matches placeholders such as "{_12_}" and captures "12"; only digits are allowed, so
        /// text like "{_-1_}" or "{_x_}" is never treated as a placeholder.
        /// </summary>
        internal const string PARAMETER_REGEX = @"\{_(?<" + CS_REPLACEMENT_ID_GROUP + @">\d+)_\}";
        /// <summary>
        /// Arguments are element id, info field and visible text; used for the combination-operator
        /// link, whose id is a fresh Guid.
        /// </summary>
        internal const string HTML_LINK = "<a id=\"{0}\" info=\"{1}\">{2}</a>";
        /// <summary>
        /// Argument 0 is the info field and fills both href and info; argument 1 is the id, 2 the
        /// tooltip and 3 the visible text.
        /// </summary>
        internal const string HTML_ID_LINK_TIP = "<a href=\"{0}\" id=\"{1}\" info=\"{0}\" tip=\"{2}\">{3}</a>";
        /// <summary>
        /// Appended after a parameter link when ids are shown; the element id is the parameter id
        /// prefixed with "Id:" so it stays distinct from the main link's id.
        /// </summary>
        internal const string INCLUDE_PARAMETER_ID_LINK_STRING = " (<a href=\"{0}\" id=\"Id:{1}\" info=\"{0}\" tip=\"{2}\">{1}</a>)";

        #region Create and Parse Link and Info fields

        /// <summary>
        /// Example: ("Double", "Property", "Width", true, 3) gives
        /// "Parameter:Double:Property:Width:True:3". The context may itself contain colons, because
        /// ParseInfoField locates the last two fields from the end; typeName and contextType must
        /// not contain colons.
        /// </summary>
        internal static string FormatParameterInfoField(string typeName, string contextType, string context, bool requiresAssignment, int orderNumber)
            {
            StringBuilder sb = new StringBuilder(PARAMETER_LINK_TYPE);
            sb.Append(":");
            sb.Append(typeName);
            sb.Append(":");
            sb.Append(contextType);
            sb.Append(":");
            sb.Append(context);
            sb.Append(":");
            sb.Append(requiresAssignment);
            sb.Append(":");
            sb.Append(orderNumber);
            return sb.ToString();
            }

        /// <summary>
        /// Example: ("Double", "Property", 3) gives "ParameterId:Double:Property:3"; the last
        /// segment is read back by ParseInfoField as orderNumber.
        /// </summary>
        private static string FormatParameterIdInfoField(string typeName, string contextType, int parameterId)
            {
            StringBuilder sb = new StringBuilder(PARAMETER_ID_TYPE);
            sb.Append(":");
            sb.Append(typeName);
            sb.Append(":");
            sb.Append(contextType);
            sb.Append(":");
            sb.Append(parameterId);
            return sb.ToString();
            }

        /// <summary>
        /// Gives e.g. "CombinationOperator:And"; the operator passed in is the already localized
        /// text, and ParseInfoField returns everything after the first colon as typeName.
        /// </summary>
        private static string FormatCombinationOperatorInfoField(string currentOperator)
            {
            return COMBINATION_OPERATOR_LINK_TYPE + ":" + currentOperator;
            }

        /// <summary>
        /// parses the info field from a string back into its components
        /// this string have been created by <seealso cref="FormatParameterInfoField"/>
        /// </summary>
        /// <param name="infoField">the string containting all the data</param>
        /// <param name="linkType">the link type parsed from the info field parameter string</param>
        /// <param name="typeName">the type parsed from the info field parameter string</param>
        /// <param name="contextType">the contextType parsed from the info field parameter string</param>
        /// <param name="context">the context parsed from the info field parameter string</param>
        /// <param name="requiresAssignment">the requiresAssignment parsed from the info field parameter string</param>
        /// <param name="orderNumber">the order number of the the parameter</param>
        /// <returns>true if the string was able to be parsed into its components, false if there was an error</returns>
        public static bool ParseInfoField(string infoField, out string linkType, out string typeName, out string contextType, out string context, out bool requiresAssignment, out int orderNumber)
            {
            // Every out value gets a default first, so each early return of false leaves these
            // values rather than unassigned or partial ones.
            linkType = String.Empty;
            typeName = String.Empty;
            contextType = String.Empty;
            context = String.Empty;
            requiresAssignment = false;
            orderNumber = -1;

            // the infoFieldString takes the for
            // PARAMETER_LINK_TYPE":"TYPE_NAME":"CONTEXT_TYPE":"CONTEXT":"requiresAssignment":"orderNumber; 
            int linkTypeIndex = infoField.IndexOf(':', 0);
            if (linkTypeIndex < 0)
                return false;

            // An unknown leading tag does not return false; it falls through to the final else and
            // throws.
            linkType = infoField.Substring(0, linkTypeIndex);
            if (linkType == PARAMETER_LINK_TYPE)
                {
                // typeName and contextType are cut between consecutive colons scanned from the
                // left, so neither can contain a colon.
                int typeNameIndex = infoField.IndexOf(':', linkTypeIndex+1);
                if (typeNameIndex < 0)
                    return false;

                typeName = infoField.Substring(linkTypeIndex + 1, typeNameIndex - linkTypeIndex - 1);

                int contextTypeIndex = infoField.IndexOf(':', typeNameIndex + 1);
                if (contextTypeIndex < 0)
                    return false;

                contextType = infoField.Substring(typeNameIndex + 1, contextTypeIndex - typeNameIndex - 1);

                // The last colon separates orderNumber, so scanning from the end lets the context
                // segment keep its own colons.
                int orderNumberIndex = infoField.LastIndexOf(':');
                if (orderNumberIndex < 0)
                    return false;

                int contextStringLength = orderNumberIndex - contextTypeIndex - 1;
                // Searches backward over only the characters between the contextType colon and the
                // last colon. Example: "Parameter:Double:Property:A:B:True:3" has colons at 25 and
                // 34, so positions 33 down to 26 are searched, the colon at 29 is found, and
                // context becomes "A:B".
                int requiresAssignmentIndex = infoField.LastIndexOf(':', orderNumberIndex - 1, contextStringLength);
                if (requiresAssignmentIndex < 0)
                    return false;

                context = infoField.Substring(contextTypeIndex + 1, requiresAssignmentIndex - contextTypeIndex - 1);

                // The text between the last two colons must parse as a bool; bool.Parse accepts
                // "True" or "False" in any letter case, which is what FormatParameterInfoField
                // writes.
                String tryRequiresAssignment = infoField.Substring(requiresAssignmentIndex + 1, orderNumberIndex - requiresAssignmentIndex - 1);
                String tryOrderNumber = infoField.Substring(orderNumberIndex + 1);
                try
                    {
                    requiresAssignment = bool.Parse(tryRequiresAssignment);
                    orderNumber = Int32.Parse(tryOrderNumber, CultureInfo.InvariantCulture);
                    }
                catch
                    {
                    // A bad bool or integer resets both numeric outputs, but linkType, typeName,
                    // contextType and context keep their parsed values.
                    requiresAssignment = false;
                    orderNumber = -1;
                    return false;
                    }
                }
            else if (linkType == COMBINATION_OPERATOR_LINK_TYPE)
                {
                // Everything after the first colon, further colons included, becomes typeName.
                typeName = infoField.Substring(linkTypeIndex + 1);
                }
            else if (linkType == ADD_SNIPPET_LINK_TYPE)
                {
                // Same split as the combination operator: the rest of the string after the tag is
                // returned as typeName.
                typeName = infoField.Substring(linkTypeIndex + 1);
                }
            else if (linkType == PARAMETER_ID_TYPE)
                {
                int typeNameIndex = infoField.IndexOf(':', linkTypeIndex + 1);
                if (typeNameIndex < 0)
                    return false;

                typeName = infoField.Substring(linkTypeIndex + 1, typeNameIndex - linkTypeIndex - 1);

                int contextTypeIndex = infoField.IndexOf(':', typeNameIndex + 1);
                if (contextTypeIndex < 0)
                    return false;

                contextType = infoField.Substring(typeNameIndex + 1, contextTypeIndex - typeNameIndex - 1);
                // NumberStyles.None accepts only plain digits; if parsing fails, TryParse sets
                // orderNumber to 0, not -1, and the method still returns true.
                Int32.TryParse(infoField.Substring(contextTypeIndex + 1), NumberStyles.None, CultureInfo.InvariantCulture, out orderNumber); // this is just used to get the parameter Id and should not affect the parsing of the string
                }
            else
                throw ThrowingPolicy.Apply(new ProgrammerException("The input 'infoFieldString' is of an unknown type '" + linkType + "'."));

            // Reached only for the four known tags; the Parameter branch returns false earlier if
            // it lacks the five colons it needs or if its last two fields do not parse.
            return true;
            }

        #endregion

        /// <summary>
        /// Plain code-snippet text with each placeholder replaced by a parameter name, with no
        /// combination operator and default RuleOptions.
        /// </summary>
        internal static string GetDisplayCodeSnippet(ECRule containingRule, IECNamedValueContainer conditionOrAction)
            {
            GetStringToReplaceDelegate displayCodeSnippet = new GetStringToReplaceDelegate(GetStatementCodeSnippetString);
            GetCodeReplacementStringsDelegate displayParameterName = new GetCodeReplacementStringsDelegate(GetCodeReplacementNames);

            return GetStatementString(containingRule, conditionOrAction, displayCodeSnippet, displayParameterName, false, new Bentley.Rules.UI.RuleOptions());
            }

        /// <summary>
        /// Same as the snippet form, but starts from the statement's Name, which falls back to the
        /// snippet when empty.
        /// </summary>
        internal static string GetDisplayNameString(ECRule containingRule, IECNamedValueContainer conditionOrAction)
            {
            GetStringToReplaceDelegate displayDescriptionString = new GetStringToReplaceDelegate(GetStatementNameString);
            GetCodeReplacementStringsDelegate replaceReplacementLinksWithParameterDescriptions = new GetCodeReplacementStringsDelegate(GetCodeReplacementNames);

            return GetStatementString(containingRule, conditionOrAction, displayDescriptionString, replaceReplacementLinksWithParameterDescriptions, false, new Bentley.Rules.UI.RuleOptions());
            }

        /// <summary>
        /// Only this entry point prepends the operator link and renders parameters as anchors; a
        /// null options object is replaced by a default one.
        /// </summary>
        internal static string GetHtmlLinkNameString(ECRule containingRule, IECNamedValueContainer conditionOrAction, Bentley.Rules.UI.RuleOptions ruleOptions)
            {
            if (null == ruleOptions)
                ruleOptions = new Bentley.Rules.UI.RuleOptions();

            GetStringToReplaceDelegate displayStatementNameString = new GetStringToReplaceDelegate(GetStatementNameString);
            GetCodeReplacementStringsDelegate replaceReplacementLinksWithParameterLinks = new GetCodeReplacementStringsDelegate(GetCodeReplacementLinks);

            return GetStatementString(containingRule, conditionOrAction, displayStatementNameString, replaceReplacementLinksWithParameterLinks, true, ruleOptions);
            }


        // we are calling this method one time for each and every single condition and action in the rule
        // this is causing is to create a crapload of RegEx objects, and possibly take a performance hit
        static Regex s_replacementFinder = new Regex(PARAMETER_REGEX, RegexOptions.Compiled); // keep a static instance around so we don't have to keep creating them

        /// <summary>
        /// Both GetStatementString and GetParameterIds share this one compiled instance; Regex
        /// matching methods can be called from several threads at once.
        /// </summary>
        internal static Regex ReplacementFinder { get { return s_replacementFinder; } }

        /// <summary>
        /// Builds the operator prefix (conditions only), appends the base text, collects the
        /// distinct placeholder ids, renders each through the delegate, substitutes them all, then
        /// rejects any placeholder still left. Because substitution runs over the whole builder,
        /// the operator prefix is also searched.
        /// </summary>
        private static string GetStatementString(ECRule containingRule, IECNamedValueContainer conditionOrAction, GetStringToReplaceDelegate getStringToReplace,
                                                GetCodeReplacementStringsDelegate getCodeReplacementStrings, bool prependCombinationOperator, Bentley.Rules.UI.RuleOptions ruleOptions)
            {
            // The null check must come first, because the class check below reads
            // conditionOrAction.ClassDefinition.
            if (null == conditionOrAction)
                throw ThrowingPolicy.Apply(new ArgumentNullException("conditionOrAction"));

            // Holds the operator link, if any, followed by the base text, and all placeholder
            // replacements are made in it.
            StringBuilder owlDescription = new StringBuilder();

            // conditions have a combination operator
            if (ECClassHelper.AreEqual(RuleClasses.RuleConditionStatement, conditionOrAction.ClassDefinition))
                {
                // Actions skip this block, and conditions get an operator only when the caller
                // asks for HTML output.
                if (prependCombinationOperator)
                    {
                    // OperatorString maps "And" or "Or", ignoring case, to localized text and
                    // anything else to empty, so an unknown operator adds no link.
                    string combinationOperator = OperatorString(ContainerHelper.GetStringPropertyValue(conditionOrAction, "CombinationOperator"));
                    if (!String.IsNullOrEmpty(combinationOperator)) // combination may be null for certain action types
                        {
                        string andInfoField = FormatCombinationOperatorInfoField(combinationOperator);
                        // A new Guid is used as the element id on every call, so the same
                        // condition renders with a different id each time.
                        owlDescription.AppendFormat(CultureInfo.InvariantCulture, HTML_LINK, Guid.NewGuid(), andInfoField, combinationOperator);
                        owlDescription.Append(" ");
                        }
                    }
                }
            else if (!ECClassHelper.AreEqual(RuleClasses.RuleActionStatement, conditionOrAction.ClassDefinition)) // actions don't have a combination operator
                {
                // A statement of any class other than exactly RuleConditionStatement or
                // RuleActionStatement is rejected before any text is built.
                throw ThrowingPolicy.Apply(new ClassNotCorrectException("RuleActionStatement or RuleConditionStatement", conditionOrAction.ClassDefinition.Name));
                }

            // get the string of the condition or action code statement
            string nameOrCodeSnippet = getStringToReplace(conditionOrAction);


            // append the string to our description
            owlDescription.Append(nameOrCodeSnippet);

            // create a copy of the snippet with the appropriate replacements
            List<int> replacementIds = GetParameterIds(nameOrCodeSnippet);

            // put the replacements into a dictionary, so we only have to go through all the replacements once
            Dictionary<int, String> replacementDictionary = new Dictionary<int, string>();
            // The cast yields null when CodeReplacements is not a struct array;
            // BuildReplacementDictionary then uses only the rule's parameters.
            getCodeReplacementStrings(conditionOrAction["CodeReplacements"] as IECStructArrayValue, replacementIds, containingRule, ruleOptions, ref replacementDictionary);

            // replace the text in the statement string with the appropriate replacements
            foreach (KeyValuePair<int, String> idReplacepair in replacementDictionary)
                owlDescription = owlDescription.Replace("{_" + idReplacepair.Key + "_}", idReplacepair.Value);

            // StringBuilder.Replace replaces every occurrence, so a placeholder used twice, as in
            // "{_2_} + {_2_}", is replaced in both places by one dictionary entry.
            string statementDefinition = owlDescription.ToString();

            // verify that all replacements were replaced
            if (ReplacementFinder.IsMatch(statementDefinition))
                {
                // Thrown when text still matches the placeholder pattern after substitution, for
                // example when a rendered replacement string itself contains "{_N_}".
                throw ThrowingPolicy.Apply(new ProgrammerException(String.Format(CultureInfo.InvariantCulture, "Replacements missing.  The statement has replacement values that have no matching 'CodeReplacementStatement's.  {0}", nameOrCodeSnippet)));
                }

            return statementDefinition;
            }

        /// <summary>
        /// A null or empty Name both fall back to the code snippet, so the result is empty only
        /// when the snippet is empty too.
        /// </summary>
        internal static string GetStatementNameString(IECNamedValueContainer conditionOrActionInstance)
            {
            // pick the Name, if that is null or empty use the code snippet
            string name = ContainerHelper.GetStringPropertyValue(conditionOrActionInstance, "Name");
            if (String.IsNullOrEmpty(name))
                name = GetStatementCodeSnippetString(conditionOrActionInstance);

            return name;
            }

        /// <summary>
        /// Conditions use CodeSnippet. Actions use LeftCodeSnippet, and when SupportsAssignment is
        /// true they add " = " and RightCodeSnippet; for example "x" and "{_2_}" give "x = {_2_}".
        /// Any other class throws.
        /// </summary>
        private static string GetStatementCodeSnippetString(IECNamedValueContainer conditionOrActionInstance)
            {
            string codeSnippet = "";
            if (conditionOrActionInstance.ClassDefinition.Is(RuleClasses.RuleConditionStatement))
                codeSnippet = ContainerHelper.GetStringPropertyValue(conditionOrActionInstance, "CodeSnippet");
            else if (conditionOrActionInstance.ClassDefinition.Is(RuleClasses.RuleActionStatement))
                {
                codeSnippet = ContainerHelper.GetStringPropertyValue(conditionOrActionInstance, "LeftCodeSnippet");
                if (ContainerHelper.GetBooleanPropertyValue(conditionOrActionInstance, "SupportsAssignment"))
                    {
                    codeSnippet += " = ";
                    codeSnippet += ContainerHelper.GetStringPropertyValue(conditionOrActionInstance, "RightCodeSnippet");
                    }
                }
            else
                throw ThrowingPolicy.Apply(new ClassNotCorrectException("RuleConditionStatement, RuleActionStatement", conditionOrActionInstance.ClassDefinition.Name));

            return codeSnippet;
            }

        /// <summary>
        /// Renders placeholders as plain names; the IncludeParameterIdsInRuleHtmlString option is
        /// passed on as the tryGenerateLocalizedName flag of GetParameterName.
        /// </summary>
        private static void GetCodeReplacementNames(IECStructArrayValue codeReplacementArray, List<int> neededReplacementIds, ECRule containingRule, Bentley.Rules.UI.RuleOptions ruleOptions, ref Dictionary<int, string> replacementNameDictionary)
            {
            GetStringForReplacementDelegate getStringForReplacement = new GetStringForReplacementDelegate(GetParameterName);
            GetCodeReplacementStrings(codeReplacementArray, neededReplacementIds, ruleOptions.IncludeParameterIdsInRuleHtmlString, containingRule, ref replacementNameDictionary, getStringForReplacement);
            }

        /// <summary>
        /// Renders placeholders as HTML anchors; the same option here decides whether an extra id
        /// link follows each parameter link.
        /// </summary>
        private static void GetCodeReplacementLinks(IECStructArrayValue codeReplacementArray, List<int> neededReplacementIds, ECRule containingRule, Bentley.Rules.UI.RuleOptions ruleOptions, ref Dictionary<int, string> replacementLinkDictionary)
            {
            GetStringForReplacementDelegate getStringForReplacement = new GetStringForReplacementDelegate(GetParameterLink);
            GetCodeReplacementStrings(codeReplacementArray, neededReplacementIds, ruleOptions.IncludeParameterIdsInRuleHtmlString, containingRule, ref replacementLinkDictionary, getStringForReplacement);
            }

        /// <summary>
        /// Each needed id must exist in the combined replacement dictionary or a
        /// ProgrammerException is thrown. Ids from GetParameterIds are distinct, so the Add below
        /// does not hit duplicates when the caller passes an empty dictionary.
        /// </summary>
        private static void GetCodeReplacementStrings(IECStructArrayValue codeReplacementArray, List<int> neededReplacementIds, bool includeReplacementIdsInString, ECRule containingRule, ref Dictionary<int, string> replacementLinkDictionary, GetStringForReplacementDelegate getStringForReplacementDelegate)
            {
            // create a dictionary of all possible Replacements, so we can access them by Id
            Dictionary<int, IECNamedValueContainer> replacementDictionary = BuildReplacementDictionary(codeReplacementArray, containingRule);

            // iterate through all the replacements and build a replacement string for each
            foreach (int replacementId in neededReplacementIds)
                {
                IECNamedValueContainer replacement = null;
                if (!replacementDictionary.TryGetValue(replacementId, out replacement))
                    {
                    throw ThrowingPolicy.Apply(new ProgrammerException(String.Format(CultureInfo.InvariantCulture, "The ReplacementId '{0}' does not have a matching parameter.", replacementId)));
                    }

                // get the name/html string of the parameter
                string replacementString = null;
                getStringForReplacementDelegate(replacement, includeReplacementIdsInString, replacementId, out replacementString);

                // add the name/link to the dictionary, so we can put them all in the string at once later
                replacementLinkDictionary.Add(replacementId, replacementString);
                }
            }

        /// <summary>
        /// Rule parameters go in first, so when an id appears both on the rule and in the
        /// statement's CodeReplacements, the rule's entry is kept and the statement's entry is
        /// dropped.
        /// </summary>
        private static Dictionary<int, IECNamedValueContainer> BuildReplacementDictionary(IECStructArrayValue codeReplacementArray, ECRule containingRule)
            {
            Dictionary<int, IECNamedValueContainer> replacementDictionary = new Dictionary<int, IECNamedValueContainer>();

            // add all of the rule parameters to our dictionary first, so the Parameters of the rule take priority
            if (null != containingRule)
                {
                // Duplicate ids among the rule's parameters throw through AddReplacementIfUnique.
                foreach (KeyValuePair<int, IECNamedValueContainer> idParameterPair in containingRule.GetParameters())
                    AddReplacementIfUnique(ref replacementDictionary, idParameterPair.Key, idParameterPair.Value);
                }

            // add all of the condition or action replacements to our dictionary
            if (null != codeReplacementArray)
                {
                // A separate dictionary makes duplicate ids within the statement's own array
                // throw, while an id that only repeats a rule parameter is skipped without error.
                Dictionary<int, IECNamedValueContainer> specificReplacementDictionary = new Dictionary<int, IECNamedValueContainer>();
                for (int i = 0; i < codeReplacementArray.Count; ++i)
                    {
                    // add the replacements to a map so we can access them by id
                    IECNamedValueContainer replacementStruct = codeReplacementArray[i] as IECNamedValueContainer;
                    // Every array entry must carry a ReplacementId; that id is the key
                    // placeholders are matched against.
                    int replacementId = ContainerHelper.GetIntPropertyValue(replacementStruct, "ReplacementId");
                    AddReplacementIfUnique(ref specificReplacementDictionary, replacementId, replacementStruct);
                    }

                // add any keys to our dictionary that weren't already included from our rule parameters
                foreach (KeyValuePair<int, IECNamedValueContainer> idReplacementPair in specificReplacementDictionary)
                    {
                    if (!replacementDictionary.ContainsKey(idReplacementPair.Key))
                        replacementDictionary.Add(idReplacementPair.Key, idReplacementPair.Value);
                    }
                }

            return replacementDictionary;
            }

        /// <summary>
        /// Adds the entry or throws when the id is already present, so one id can never map to two
        /// replacements within the same source.
        /// </summary>
        private static void AddReplacementIfUnique(ref Dictionary<int, IECNamedValueContainer> replacementDictionary, int id, IECNamedValueContainer replacement)
            {
            if (replacementDictionary.ContainsKey(id))
                {
                throw ThrowingPolicy.Apply(new ProgrammerException("Multiple code replacements have the same 'ReplacementId': " + id));
                }
            replacementDictionary.Add(id, replacement);
            }

        /// <summary>
        /// A null struct gives the placeholder back unchanged. Otherwise a localized label is tried
        /// when requested; failing that, Name is used and ReplacementName is the fallback.
        /// ReplacementName must be present even when Name is set, or the method throws.
        /// </summary>
        internal static void GetParameterName(IECNamedValueContainer parameterStruct, bool tryGenerateLocalizedName, int parameterId, out string parameterName)
            {
            if (null == parameterStruct)
                {
                // no replacement has been set, so create a string that will disply the id
                parameterName = "{_" + parameterId + "_}";
                return;
                }

            if (tryGenerateLocalizedName && TryGenerateLocalizedParameterName(parameterStruct, parameterId, out parameterName))
                return;

            IECPropertyValue replacementNameProperty = parameterStruct["ReplacementName"];
            if (null == replacementNameProperty || replacementNameProperty.IsNull)
                {
                throw ThrowingPolicy.Apply(new ProgrammerException("The Replacement '{0}' does not have an ReplacementName"));
                }

            // get the parameter name that will be displayed to the user
            IECPropertyValue nameProperty = parameterStruct["Name"];
            if (null == nameProperty || nameProperty.IsNull)
                parameterName = replacementNameProperty.StringValue;
            else
                parameterName = nameProperty.StringValue;
            }

        /// <summary>
        /// Looks up selector info by the replacement's context type and replacement type and calls
        /// its display-label delegate; true only when the label is non-empty, otherwise the caller
        /// falls back to the stored names.
        /// </summary>
        private static bool TryGenerateLocalizedParameterName(IECNamedValueContainer parameterStruct, int parameterId, out string parameterName)
            {
            string contextType = ContainerHelper.GetStringPropertyValue(parameterStruct, "ReplacementLocatorContext.ContextType");
            string type = ContainerHelper.GetStringPropertyValue(parameterStruct, "ReplacementType");

            ParameterSelectorInfo selectorInfo = ParameterSelectorHelper.Current.GetSelectorInfoFromContextAndType(contextType, type);
            // Exceptions raised while the label delegate runs are handled by the exception
            // policy's ignore scope instead of reaching the caller.
            using (ExceptionPolicyConfiguration.StartIgnoringExceptions())
                {
                parameterName = selectorInfo.ParameterDisplayLabelDelegate(parameterStruct, parameterId, contextType, type);
                }
            return !String.IsNullOrEmpty(parameterName);
            }

        /// <summary>
        /// A null struct gives the placeholder back. Otherwise it builds a parameter anchor whose
        /// info field carries type, context type, context, the assignment flag and the parameter
        /// id, and it may append a second id anchor.
        /// </summary>
        internal static void GetParameterLink(IECNamedValueContainer parameterStruct, bool includeParameterIdInString, int parameterId, out string parameterLink)
            {
            if (null == parameterStruct)
                {
                // no replacement has been set, so create a string that will disply the id
                parameterLink = "{_" + parameterId + "_}";
                return;
                }

            // ReplacementType is the only required property here; a missing or null value throws,
            // while the context values and the assignment flag below default to empty or false.
            IECPropertyValue replacementTypeProperty = parameterStruct["ReplacementType"];
            // if the replacement doesn't have a struct type, then it is not a valid replacement
            // we shouldn't be getting to this point, because when the parameter struct is created, the Type should be set
            if (null == replacementTypeProperty || replacementTypeProperty.IsNull)
                {
                throw ThrowingPolicy.Apply(new ProgrammerException("The Replacement '{0}' does not have an ReplacementType.Type"));
                }

            // get the Replacement Context Type
            string contextType = string.Empty;
            IECPropertyValue replacementContextTypeProperty = parameterStruct["ReplacementLocatorContext.ContextType"];
            if (null != replacementContextTypeProperty && !replacementContextTypeProperty.IsNull)
                contextType = replacementContextTypeProperty.StringValue;

            // get the Replacement Context
            string context = string.Empty;
            IECPropertyValue replacementPropertyAccessProperty = parameterStruct["ReplacementLocatorContext.Context"];
            if (null != replacementPropertyAccessProperty && !replacementPropertyAccessProperty.IsNull)
                context = replacementPropertyAccessProperty.StringValue;

            // requires assignment
            bool requiresAssignment = false;
            IECPropertyValue requiresAssignmentProperty = parameterStruct["SupportsAssignment"];
            if (null != requiresAssignmentProperty && !requiresAssignmentProperty.IsNull)
                requiresAssignment = (bool)requiresAssignmentProperty.NativeValue;

            string displayName = null;
            // Always asks for the localized label first, whatever includeParameterIdInString is,
            // so the link text can differ from the plain-name form.
            RuleComponentLinkHelper.GetParameterName(parameterStruct, true, parameterId, out displayName);
            // Angle brackets become '-' so the name cannot open or close markup inside the anchor;
            // for example "<Width>" becomes "-Width-".
            displayName = displayName.Replace('<', '-');
            displayName = displayName.Replace('>', '-');

            // The tooltip is formatted with the current culture, while the anchor itself is
            // formatted with the invariant culture below.
            string tipStringWithResourceId = String.Format(CultureInfo.CurrentCulture, LocalizedStrings.ParameterIdIs, parameterId);
            // The parameter id is passed as orderNumber, so ParseInfoField later reports that id
            // in its orderNumber output.
            string replacementDescription = FormatParameterInfoField(replacementTypeProperty.StringValue, contextType, context, requiresAssignment, parameterId);
            StringBuilder replacementLinkStringBuilder = new StringBuilder();
            // Produces roughly <a href="Parameter:Double:Property:Width:True:3" id="3" info="same"
            // tip="tooltip">Width</a>.
            replacementLinkStringBuilder.AppendFormat(CultureInfo.InvariantCulture, HTML_ID_LINK_TIP, replacementDescription, parameterId, tipStringWithResourceId, displayName);

            // The optional suffix links to a ParameterId info field and shows the bare id in
            // parentheses, e.g. " (<a ... id="Id:3" ...>3</a>)".
            if (includeParameterIdInString)
                {
                string parameterIdInfoField = FormatParameterIdInfoField(replacementTypeProperty.StringValue, contextType, parameterId);
                replacementLinkStringBuilder.AppendFormat(CultureInfo.CurrentCulture, INCLUDE_PARAMETER_ID_LINK_STRING, parameterIdInfoField, parameterId, LocalizedStrings.SwitchParameterId);
                }
            parameterLink = replacementLinkStringBuilder.ToString();
            }

        /// <summary>
        /// Matches "And" and "Or" ignoring case and returns localized text; any other value gives
        /// an empty string, which callers treat as no operator.
        /// </summary>
        internal static string OperatorString(String combinationOperator)
            {
            if (combinationOperator.Equals("And", StringComparison.OrdinalIgnoreCase))
                {
                return LocalizedStrings.AndString;
                }
            else if (combinationOperator.Equals("Or", StringComparison.OrdinalIgnoreCase))
                {
                return LocalizedStrings.OrString;
                }
            else
                {
                return "";
                }
            }

        /// <summary>
        /// Enum form of the same mapping; any value other than And or Or gives an empty string.
        /// </summary>
        internal static string OperatorString(CombinationOperator m_combinationOperator)
            {
            if (m_combinationOperator == CombinationOperator.And)
                {
                return LocalizedStrings.AndString;
                }
            else if (m_combinationOperator == CombinationOperator.Or)
                {
                return LocalizedStrings.OrString;
                }
            else
                {
                return "";
                }
            }

        /// <summary>
        /// Returns distinct ids in order of first appearance; for example "{_2_} &gt; {_1_} +
        /// {_2_}" gives [2, 1]. Text with no placeholders gives an empty list.
        /// </summary>
        internal static List<int> GetParameterIds(String nameOrCodeSnippet)
            {
            // find all possible replacements in our cs
            MatchCollection replacementMatches = s_replacementFinder.Matches(nameOrCodeSnippet);
            List<int> replacementIds = new List<int>();

            // iterate through the matches, verify they are formatted correctly, and split up the tokens to get the replacement Ids
            foreach (Match replacementMatch in replacementMatches)
                {
                // Matches returns only successful matches, so this skip never fires in practice.
                if (!replacementMatch.Success)
                    continue;

                // The pattern has no repeated group, so each match has exactly one capture.
                foreach (Capture capture in replacementMatch.Groups[CS_REPLACEMENT_ID_GROUP].Captures)
                    {
                    try
                        {
                        // The regex admits any run of digits, so an id too large for Int32, such
                        // as "{_99999999999_}", makes Convert throw; that error is wrapped in a
                        // ProgrammerException that names the statement.
                        int id = Convert.ToInt32(capture.Value, CultureInfo.InvariantCulture);
                        if (!replacementIds.Contains(id))
                            replacementIds.Add(id);
                        }
                    catch (Exception e)
                        {
                        throw ThrowingPolicy.Apply(new ProgrammerException(String.Format(CultureInfo.InvariantCulture, "The replacement id '{0}' in the rule statement '{1}' is not a valid id.", capture.Value, nameOrCodeSnippet), e));
                        }
                    }
                }

            return replacementIds;
            }
        }
    }
