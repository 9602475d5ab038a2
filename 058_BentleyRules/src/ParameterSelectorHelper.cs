/*
 * Keeps a registry of parameter selector forms, picks one for a rule parameter, shows it as a
 * modal dialog and writes the chosen replacement statement back into the rule. Selectors live in
 * one dictionary on a lazily created shared instance and are keyed either by a context name or by
 * a full type name. A parameter info string is parsed into a type name, a context and an id, and
 * that id also finds the existing statement among the rule's parameters. Lookup tries the context,
 * then the type name, then the "Default" entry, and reflection then builds the form, preferring a
 * session constructor. Static helpers walk a rule's conditions, groups and actions to copy values
 * into the CodeReplacements entry with a given ReplacementId. Other static helpers push a new type
 * or schema/class/property context onto related statements and can clear their snippet and name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Session;
using Bentley.Exceptions;
using Bentley.Rules.UI;

namespace Bentley.Rules
    {
    /// <summary>
    /// Class that manages the parameter selectors.
    /// </summary>
    public class ParameterSelectorHelper
        {
        /// <summary>
        /// Lock object used only by Current, so that two threads that both see a null instance
        /// still create it once.
        /// </summary>
        private static object s_parameterSelectorHelperLock = new object();
        /// <summary>
        /// Shared instance; it stays null until Current is first read, which also runs the private
        /// constructor that registers the built-in selectors.
        /// </summary>
        private static ParameterSelectorHelper s_parameterSelectorHelper;
        /// <summary>
        /// Keyed by selector key. Context names such as "ECProperty" and full type names such as
        /// "System.Boolean" share this one map, which lets GetSelectorInfoFromContextAndType try a
        /// context and then a type name against the same keys. The default string comparer is
        /// ordinal and case-sensitive.
        /// </summary>
        private Dictionary<string, ParameterSelectorInfo> m_parameterSelectorForms;

        /// <summary>
        /// Constructor defines the known parameter selectors.
        /// </summary>
        private ParameterSelectorHelper ()
            {
            //Register the selectors....
            m_parameterSelectorForms = new Dictionary<string, ParameterSelectorInfo>();

            // Each registration pairs a key, a localized name and description, a label delegate,
            // the form type that reflection will construct, and the value types that
            // GetSelectorsThatSupportType matches against.
            ParameterSelectorInfo propertyNameSelectorInfo = new ParameterSelectorInfo("ECProperty",
                                                                                       LocalizedStrings.PropertyParameterSelectorDisplayName,
                                                                                       LocalizedStrings.PropertyParameterSelectorDescription,
                                                                                       new GetParameterDisplayLabel(PropertyParameterSelector.GetLocalizedDisplayLabel),
                                                                                       typeof(PropertyParameterSelector),
                                                                                       new Type[] {typeof(string)});
            // Dictionary.Add throws ArgumentException on a duplicate key, so every key registered
            // in this constructor must be distinct.
            m_parameterSelectorForms.Add(propertyNameSelectorInfo.SelectorKey, propertyNameSelectorInfo);

            // The property-value selector also lists only string, so a string request returns it
            // together with the property, class, schema, folder and default selectors.
            ParameterSelectorInfo propertyValueSelectorInfo = new ParameterSelectorInfo("ECPropertyValue",
                                                                                        LocalizedStrings.PropertyValueParameterSelectorDisplayName,
                                                                                        LocalizedStrings.PropertyValueParameterSelectorDescription,
                                                                                        new GetParameterDisplayLabel(ECObjectParameterSelector.GetLocalizedDisplayLabel),
                                                                                        typeof(ECObjectParameterSelector),
                                                                                        new Type[] {typeof(string)});
            m_parameterSelectorForms.Add(propertyValueSelectorInfo.SelectorKey, propertyValueSelectorInfo);

            // Class selector, reached by the "ECClass" context or by a string type request.
            ParameterSelectorInfo classSelectorInfo = new ParameterSelectorInfo("ECClass",
                                                                                LocalizedStrings.ClassParameterSelectorDisplayName,
                                                                                LocalizedStrings.ClassParameterSelectorDescription,
                                                                                new GetParameterDisplayLabel(ClassParameterSelector.GetLocalizedDisplayLabel),
                                                                                typeof(ClassParameterSelector),
                                                                                new Type[] {typeof(string)});
            m_parameterSelectorForms.Add(classSelectorInfo.SelectorKey, classSelectorInfo);

            // Schema selector, reached by the "ECSchema" context or by a string type request.
            ParameterSelectorInfo schemaSelectorInfo = new ParameterSelectorInfo("ECSchema",
                                                                                 LocalizedStrings.SchemaParameterSelectorDisplayName,
                                                                                 LocalizedStrings.SchemaParameterSelectorDescription,
                                                                                 new GetParameterDisplayLabel(SchemaParameterSelector.GetLocalizedDisplayLabel),
                                                                                 typeof(SchemaParameterSelector),
                                                                                 new Type[] {typeof(string)});
            m_parameterSelectorForms.Add(schemaSelectorInfo.SelectorKey, schemaSelectorInfo);

            // Registered with an empty type array, so a type-filtered request never returns it. It
            // can only be reached through its "ECRepository" key or the unfiltered list that a
            // null type gives.
            ParameterSelectorInfo repositorySelectorInfo = new ParameterSelectorInfo("ECRepository",
                                                                                     LocalizedStrings.RepositoryParameterSelectorDisplayName,
                                                                                     LocalizedStrings.RepositoryParameterSelectorDescription,
                                                                                     new GetParameterDisplayLabel(RepositoryParameterSelector.GetLocalizedDisplayLabel),
                                                                                     typeof(RepositoryParameterSelector),
                                                                                     new Type[0]);
            m_parameterSelectorForms.Add(repositorySelectorInfo.SelectorKey, repositorySelectorInfo);

            // "Default" is also the last fallback in GetSelectorInfoFromContextAndType. That
            // indexer lookup only resolves while this key stays registered, so
            // RemoveSelector("Default") leaves unmatched contexts with nothing to fall back on.
            ParameterSelectorInfo defaultSelectorInfo = new ParameterSelectorInfo("Default",
                                                                                  LocalizedStrings.DefaultParameterSelectorDisplayName,
                                                                                  LocalizedStrings.DefaultParameterSelectorDescription,
                                                                                  new GetParameterDisplayLabel(DefaultParameterSelector.GetLocalizedDisplayLabel),
                                                                                  typeof(DefaultParameterSelector),
                                                                                  new Type[] {typeof(Double), typeof(float), typeof(long), typeof(Int32), typeof(Int16), typeof(String)});
            m_parameterSelectorForms.Add(defaultSelectorInfo.SelectorKey, defaultSelectorInfo);

            // Folder selector keyed by "ECFolder" and offered for string values.
            ParameterSelectorInfo directorySelectorInfo = new ParameterSelectorInfo("ECFolder",
                                                                                    LocalizedStrings.FolderParameterSelectorDisplayName,
                                                                                    LocalizedStrings.FolderParameterSelectorDescription,
                                                                                    new GetParameterDisplayLabel(FolderParameterSelector.GetLocalizedDisplayLabel),
                                                                                    typeof(FolderParameterSelector),
                                                                                    new Type[] { typeof(string) });
            m_parameterSelectorForms.Add(directorySelectorInfo.SelectorKey, directorySelectorInfo);

            // Double is also listed by Default, so a request for typeof(double) returns both
            // Default and this unitized selector.
            ParameterSelectorInfo unitizedParameterSelectorInfo = new ParameterSelectorInfo("ECUnitDouble",
                                                                                   LocalizedStrings.UnitizedParameterSelectorDisplayName,
                                                                                   LocalizedStrings.UnitizedParameterSelectorDescription,
                                                                                   new GetParameterDisplayLabel(UnitizedParameterSelector.GetLocalizedDisplayLabel),
                                                                                   typeof(UnitizedParameterSelector),
                                                                                   new Type[] {typeof(Double)});
            m_parameterSelectorForms.Add(unitizedParameterSelectorInfo.SelectorKey, unitizedParameterSelectorInfo);

            // The key is typeof(bool).FullName, "System.Boolean". This entry is reached through
            // the type-name step of the lookup when the parameter's context matches no key.
            ParameterSelectorInfo booleanSelectorInfo = new ParameterSelectorInfo(typeof(bool).FullName,
                                                                                  LocalizedStrings.BooleanParameterSelectorDisplayName,
                                                                                  LocalizedStrings.BooleanParameterSelectorDescription,
                                                                                  new GetParameterDisplayLabel(BooleanParameterSelector.GetLocalizedDisplayLabel),
                                                                                  typeof(BooleanParameterSelector),
                                                                                  new Type[] { typeof(bool) });
            m_parameterSelectorForms.Add(booleanSelectorInfo.SelectorKey, booleanSelectorInfo);

            // Keyed by "System.DateTime", so a DateTime parameter with an unknown context resolves
            // here rather than to Default.
            ParameterSelectorInfo dateTimeSelectorInfo = new ParameterSelectorInfo(typeof(DateTime).FullName,
                                                                                   LocalizedStrings.DateTimeParameterSelectorDisplayName,
                                                                                   LocalizedStrings.DateTimeParameterSelectorDescription,
                                                                                   new GetParameterDisplayLabel(DateTimeParameterSelector.GetLocalizedDisplayLabel),
                                                                                   typeof(DateTimeParameterSelector),
                                                                                   new Type[] { typeof(DateTime) });
            m_parameterSelectorForms.Add(dateTimeSelectorInfo.SelectorKey, dateTimeSelectorInfo);
            }

        /// <summary>
        /// Gets the parameter selector helper.
        /// </summary>
        public static ParameterSelectorHelper Current
            {
            get
                {
                // The first check skips the lock once the instance exists, so later reads cost
                // only a field read.
                if (s_parameterSelectorHelper == null)
                    {
                    lock (s_parameterSelectorHelperLock)
                        {
                        // The second check inside the lock stops a thread that raced past the
                        // first check from replacing the instance another thread just built.
                        if (s_parameterSelectorHelper == null)
                            {
                            s_parameterSelectorHelper = new ParameterSelectorHelper();
                            }
                        }
                    }
                // Never null here: either it was already set or it was set inside the lock.
                return s_parameterSelectorHelper;
                }
            }

        /// <summary>
        /// Adds a new form to the parameter selector information.
        /// </summary>
        /// <param name="selectorInfo">The selector info to add.</param>
        /// <returns>True if the selectorInfo was added, false if the selectorInfo was already in the collection.</returns>
        public bool AddSelector (ParameterSelectorInfo selectorInfo)
            {
            // ThrowingPolicy.Apply returns the exception that is then thrown, so a null
            // selectorInfo never reaches the dictionary.
            if (null == selectorInfo)
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("selectorInfo"));
                }
            // A duplicate key keeps the existing registration and reports false. Replacing a
            // selector therefore takes a RemoveSelector call first.
            if (m_parameterSelectorForms.ContainsKey (selectorInfo.SelectorKey))
                {
                return false;
                }
            m_parameterSelectorForms.Add (selectorInfo.SelectorKey, selectorInfo);
            return true;
            }

        /// <summary>
        /// Removes a form from the parameter selector information.
        /// </summary>
        /// <param name="selectorContextType">Name of selector context to remove.</param>
        /// <returns>True if the named selector was removed, false if no selector by this name was found.</returns>
        public bool RemoveSelector (string selectorContextType)
            {
            if (string.IsNullOrEmpty (selectorContextType))
                {
                throw ThrowingPolicy.Apply (new ArgumentNullException ("selectorContextType"));
                }
            // Dictionary.Remove returns false when the key is absent. An empty key is rejected
            // above with the same ArgumentNullException as a null one.
            return m_parameterSelectorForms.Remove (selectorContextType);
            }

        /// <summary>
        /// Enumerator to look through all the know replacement information.
        /// </summary>
        public IEnumerable<ParameterSelectorInfo> GetSelectorEnumerator
            {
            get
                {
                // The values are read lazily as the caller iterates. Calling AddSelector or
                // RemoveSelector during that loop makes the dictionary enumerator throw
                // InvalidOperationException, and the dictionary does not promise any order.
                foreach (KeyValuePair<string, ParameterSelectorInfo>kvp in m_parameterSelectorForms)
                    {
                    yield return kvp.Value;
                    }
                }
            }

        //***************************************************************************************************************
        #region "Methods that support the editors"

        /// <summary>
        /// list of selectors that support a given data type.
        /// </summary>
        /// <param name="typeToSupport">The type that is to be supported.</param>
        /// <returns>A list of supporting selectors.</returns>
        internal List<ParameterSelectorInfo> GetSelectorsThatSupportType (Type typeToSupport)
            {
            List<ParameterSelectorInfo> list;
            // A null type means no filter: every registered selector is returned.
            if (null != typeToSupport)
                {
                list = new List<ParameterSelectorInfo>();
                foreach (ParameterSelectorInfo info in GetSelectorEnumerator)
                    {
                    // The match is plain equality against the registered types, so subtypes are
                    // not matched. With the built-in entries, typeof(int) finds only Default
                    // because Int32 is listed there, and typeof(decimal) finds none and gives an
                    // empty list.
                    if (info.SupportedTypes.Contains (typeToSupport))
                        {
                        list.Add (info);
                        }
                    }
                }
            else
                {
                // A new list copied from the values, so a caller can change it without touching
                // the registry.
                list = new List<ParameterSelectorInfo> (m_parameterSelectorForms.Values);
                }
            return list;
            }

        /// <summary>
        /// Creates a replacement information instance that will hold the replacement code.
        /// </summary>
        public static IECInstance CreateNewReplacementInstance(string parameterSnippet, string parameterTypeName, bool parameterRequiresAssignment)
            {
            // Builds a fresh CodeReplacementStatement. The same class is later checked by
            // TryGetStartingValue and TrySetParameterValue before they read or write it.
            IECInstance instance = RuleClasses.CodeReplacementStatement.CreateInstance();
            // NativeValue receives the bool directly, while the other three properties are set as
            // strings.
            instance["SupportsAssignment"].NativeValue = parameterRequiresAssignment;
            instance["ReplacementType"].StringValue = parameterTypeName;
            instance["Name"].StringValue = parameterSnippet;
            // The snippet is both the display Name and the CodeSnippet until TrySetParameterValue
            // gives Name a separate display text.
            instance["CodeSnippet"].StringValue = parameterSnippet;
            return instance;
            }

        /// <summary>
        /// Shows the form that manages the display and selection of a replacement.
        /// </summary>
        /// <param name="owner">Form that will own the replacement form.</param>
        /// <param name="showAdvancedOptions">Normally only expected values will be displayed, this flag indicates if 
        ///     advanced configration options should be displayed.</param>
        /// <param name="parameterInfo">String that describes how this code snippet must be processed.</param>
        /// <returns>True if a parameter was selected.</returns>
        public bool TryGetAndSetParameter(IWin32Window owner, ECRule rule, bool showAdvancedOptions, string parameterInfo)
            {
            // A null rule or an empty info string returns false before any form is built or shown.
            if (null == rule)
                {
                return false;
                }
            if (string.IsNullOrEmpty(parameterInfo))
                {
                return false;
                }

            int parameterId = -1;
            IECNamedValueContainer currentParameterInstance = null;
            // The return value is not checked. If parsing fails or the id is not among the rule's
            // parameters, the out value stays null and TryGetParameter runs with a null statement.
            TryGetReplacementStatement(rule, parameterInfo, out currentParameterInstance);
            // The parsed parameter id comes back through the out argument, but only the bool from
            // TryGetParameter reaches the caller.
            return TryGetParameter(owner, rule, showAdvancedOptions, parameterInfo, ref currentParameterInstance, out parameterId);
            }

        public static bool TryGetStartingValue(IECNamedValueContainer parameterStatement, out string startingValue)
            {
            // Reads only from statements whose class is CodeReplacementStatement. Any other
            // container, or null, gives false with a null value.
            if ((null != parameterStatement) &&
                  ECClassHelper.AreEqual(RuleClasses.CodeReplacementStatement, parameterStatement.ClassDefinition))
                {
                IECPropertyValue snippetValue = parameterStatement["CodeSnippet"];
                // IsNull separates an unset snippet from an empty one. An empty string that is set
                // still returns true with "".
                if (!snippetValue.IsNull)
                    {
                    startingValue = snippetValue.StringValue;
                    return true;
                    }
                }
            startingValue = null;
            return false;
            }

        /// <summary>
        /// The reference is not reassigned. The existing statement is updated in place through
        /// SetAsString.
        /// </summary>
        public static bool TrySetParameterValue(ref IECNamedValueContainer parameterStatement, string parameterValue, string displayParameterValue)
            {
            // An empty value is refused, so CodeSnippet is never overwritten with an empty string
            // by this method.
            if (!string.IsNullOrEmpty(parameterValue) &&
                  (null != parameterStatement) &&
                  ECClassHelper.AreEqual(RuleClasses.CodeReplacementStatement, parameterStatement.ClassDefinition))
                {
                parameterStatement.SetAsString("CodeSnippet", parameterValue);
                // Name falls back to the raw value. With value "x.Length", a null display value
                // gives Name "x.Length", while a display value "Length of x" gives that text
                // instead.
                if (string.IsNullOrEmpty(displayParameterValue))
                    {
                    parameterStatement.SetAsString("Name", parameterValue);
                    }
                else
                    {
                    parameterStatement.SetAsString("Name", displayParameterValue);
                    }
                return true;
                }
            return false;
            }

        #endregion
        //****************************************************************************************************
        #region "Methods that support creating the editors."

        public bool TryGetParameter(IWin32Window owner, ECRule rule, bool showAdvancedOptions, string parameterInfo, ref IECNamedValueContainer parameterStatement, out int parameterId)
            {
            parameterId = -1;
            string unusedSnippet;
            string contextType;
            string typeName;
            string displayName;
            bool forAction;
            // Splits the info string into its parts. The snippet part is not needed here, and the
            // type name and context are what select the form below.
            if (!RuleComponentLinkHelper.ParseInfoField(parameterInfo, out unusedSnippet, out typeName, out contextType, out displayName, out forAction, out parameterId))
                {
                return false;
                }
            ConstructorInfo ctor;
            object[] ctorParameters;
            // Fails only when the chosen form type has neither a usable session constructor nor a
            // public parameterless one.
            if (!TryGetConstructorFromContextAndType(typeName, contextType, out ctor, out ctorParameters))
                {
                return false;
                }

            // Modal forms are not disposed when they close, so this using releases the form on
            // every path out of the block, including the early returns and exceptions.
            using (Form replacementForm = ctor.Invoke(ctorParameters) as Form)
                {
                // The as-cast yields null when the registered type does not derive from Form.
                if (null == replacementForm)
                    {
                    return false;
                    }
                // The form must also implement the selector interface, because the dialog's input
                // and result both pass through it.
                IRuleParameterValueSelector selector = replacementForm as IRuleParameterValueSelector;
                if (null == selector)
                    {
                    return false;
                    }

                // Options and parameter info are set before ShowDialog so the form has them when
                // it first builds its contents.
                selector.ShowAdvancedConfigurationOptions = showAdvancedOptions;
                // The statement passed in may be null when no existing replacement was found for
                // the parsed id.
                selector.SetParameterInfo(ECPersistenceContext.Current.RuleEditing.Connection,
                                          rule,
                                          parameterStatement,
                                          contextType,
                                          displayName,
                                          typeName,
                                          forAction);

                // With an owner, the dialog is centred on it and modal to it. Without one,
                // ShowDialog() uses the currently active window as the owner.
                if (null != owner)
                    {
                    replacementForm.StartPosition = FormStartPosition.CenterParent;
                    replacementForm.ShowDialog(owner);
                    }
                else
                    {
                    replacementForm.ShowDialog();
                    }
                // Only OK accepts the result. Cancel or closing the window leaves
                // parameterStatement as it was on entry and returns false.
                if (replacementForm.DialogResult == DialogResult.OK)
                    {
                    // The caller's reference now points at the instance the selector produced,
                    // which may be a different object from the one passed in.
                    parameterStatement = selector.ParameterInstance;
                    return true;
                    }
                }
            return false;
            }

        /// <summary>
        /// Gets a replacement information form for the given type and known context.
        /// </summary>
        internal bool TryGetConstructorFromContextAndType(string typeName, string contextType, 
                                                          out ConstructorInfo constructor, out object[] constructorParameters)
            {
            // The lookup falls back to "Default", so info is found whenever that key is
            // registered, and only the form type is used from it.
            ParameterSelectorInfo info = GetSelectorInfoFromContextAndType(contextType, typeName);
            return GetConstructorFromType(info.SelectorType, out constructor, out constructorParameters);
            }

        private static bool GetConstructorFromType(Type replacementFormType, out ConstructorInfo constructor, out object[] constructorParameters)
            {
            constructor = null;
            constructorParameters = null;
            // When a rule-editing session exists, a public constructor taking ECSession is tried
            // first and gets that session as its argument.
            if (null != ECPersistenceContext.Current.RuleEditing.Session)
                {
                constructor = replacementFormType.GetConstructor(new Type[] { typeof(ECSession) });
                constructorParameters = new object[1];
                constructorParameters[0] = ECPersistenceContext.Current.RuleEditing.Session;
                }
            // This covers both the case with no session and a form type without a session
            // constructor. Example: a form with only an (ECSession) constructor and no active
            // session leaves constructor null after both tries, so the method returns false.
            if (null == constructor)
                {
                // GetConstructor(Type.EmptyTypes) finds only a public parameterless instance
                // constructor.
                constructor = replacementFormType.GetConstructor(Type.EmptyTypes);
                constructorParameters = new object[0];
                }
            if (null == constructor)
                {
                return false;
                }
            return true;
            }

        /// <summary>
        /// Looks through the m_parameterSelectorForms collection to find the best match for the given contextType and typeName.
        /// </summary>
        internal ParameterSelectorInfo GetSelectorInfoFromContextAndType(string contextType, string typeName)
            {
            ParameterSelectorInfo info = null;
            // The context key takes precedence over the type name. Context "ECProperty" with type
            // "System.Boolean" gives the property selector, context "Foo" with "System.Boolean"
            // gives the boolean selector, and both unknown gives Default. Both strings must be
            // non-null, since Dictionary.TryGetValue throws ArgumentNullException for a null key.
            if (!m_parameterSelectorForms.TryGetValue(contextType, out info))
                {
                if (!m_parameterSelectorForms.TryGetValue(typeName, out info))
                    {
                    info = m_parameterSelectorForms["Default"];
                    }
                }
            return info;
            }

        private static bool TryGetReplacementStatement(ECRule rule, string replacementInfo, out IECNamedValueContainer parameterStatement)
            {
            parameterStatement = null;
            int replacementId = -1;
            string unusedSnippet;
            string unusedContext;
            string unusedType;
            string unusedDisplayName;
            bool unusedFlagActions;
            // Only the id is wanted. If the info string does not parse, the out statement stays
            // null.
            if (!RuleComponentLinkHelper.ParseInfoField(replacementInfo, out unusedSnippet, out unusedContext, out unusedType, out unusedDisplayName, out unusedFlagActions, out replacementId))
                {
                return false;
                }

            // GetParameters returns the rule's statements keyed by id, and TryGetValue leaves
            // parameterStatement null when the id is absent.
            return rule.GetParameters().TryGetValue(replacementId, out parameterStatement);
            }

        public static bool TrySetParameter(IECNamedValueContainer ruleInstanceOrComponent, IECInstance parameterInstance, int parameterId)
            {
            if (null == ruleInstanceOrComponent)
                {
                return false;
                }
            if (null == parameterInstance)
                {
                return false;
                }
            // Negative ids are refused, while zero is accepted as a valid id.
            if (0 > parameterId)
                {
                return false;
                }

            // Condition and action statements carry the CodeReplacements array themselves, so they
            // are the leaves of this recursive walk.
            if (ECClassHelper.AreEqual(ruleInstanceOrComponent.ClassDefinition, RuleClasses.RuleConditionStatement) ||
                ECClassHelper.AreEqual(ruleInstanceOrComponent.ClassDefinition, RuleClasses.RuleActionStatement))
                {
                return TrySetCodeStatementReplacement(ruleInstanceOrComponent, parameterInstance, parameterId);
                }

            // An action group recurses into each of its actions through TrySetReplacementInGroup.
            if (ECClassHelper.AreEqual(ruleInstanceOrComponent.ClassDefinition, RuleClasses.RuleActionGroup))
                {
                IECStructArrayValue actions = ruleInstanceOrComponent["Actions"] as IECStructArrayValue;
                return TrySetReplacementInGroup(actions, parameterInstance, parameterId);
                }

            // A condition group is handled like an action group, but through its Conditions array.
            if (ECClassHelper.AreEqual(ruleInstanceOrComponent.ClassDefinition, RuleClasses.RuleConditionGroup))
                {
                IECStructArrayValue conditions = ruleInstanceOrComponent["Conditions"] as IECStructArrayValue;
                return TrySetReplacementInGroup(conditions, parameterInstance, parameterId);
                }

            // Otherwise it must be the Rule itself.
            if (ECClassHelper.AreEqual(ruleInstanceOrComponent.ClassDefinition, RuleClasses.Rule))
                {
                // On a Rule, Conditions is one struct, either a group or a statement, and it is
                // passed back into this method, which dispatches on its class.
                IECStructValue conditions = ruleInstanceOrComponent["Conditions"] as IECStructValue;
                if ((null != conditions) &&
                    !conditions.IsNull &&
                    TrySetParameter(conditions, parameterInstance, parameterId))
                    {
                    // The search stops at the first success, so if the id is found under the
                    // condition the actions are not searched.
                    return true;
                    }

                // The condition hasn't been found so go look at the actions.
                IECStructArrayValue ifActions = ruleInstanceOrComponent["ThenActions.Actions"] as IECStructArrayValue;
                if (TrySetActionReplacement(ifActions, parameterInstance, parameterId))
                    {
                    return true;
                    }

                // Else actions are searched only when neither the condition nor the then-actions
                // held the id.
                IECStructArrayValue elseActions = ruleInstanceOrComponent["ElseActions.Actions"] as IECStructArrayValue;
                if (TrySetActionReplacement(elseActions, parameterInstance, parameterId))
                    {
                    return true;
                    }
                }

            // We didn't find it....
            return false;
            }

        /// <summary>
        /// Attempts to locate and set the matching string statement for a given input string.
        /// </summary>
        /// <param name="snippet">Snippet to be updated.</param>
        /// <param name="replacementInstance">Instance that has the information to use to update the snippet.</param>
        /// <param name="replacementId">Replacement id of the instance to be updated.</param>
        /// <returns>True if the matching replacement was located and updated.</returns>
        private static bool TrySetCodeStatementReplacement(IECNamedValueContainer snippet, IECInstance replacementInstance, int replacementId)
            {
            // A missing or empty CodeReplacements array means this statement cannot hold the id.
            IECStructArrayValue replacements = snippet["CodeReplacements"] as IECStructArrayValue;
            if ((null == replacements) || (0 == replacements.Count))
                {
                // No matching criteria....
                return false;
                }

            // Look to see if the replacementid exists in the array.
            for (int replacementIndex = 0; replacementIndex <replacements.Count; replacementIndex++)
                {
                IECStructValue structValue = replacements[replacementIndex] as IECStructValue;
                IECPropertyValue propertyValue = structValue["ReplacementId"];
                int foundReplacementId;
                // TryGetIntValue fails for an unset or non-integer ReplacementId, and such entries
                // are skipped. Only the first entry with a matching id is updated.
                if (propertyValue.TryGetIntValue(out foundReplacementId) && foundReplacementId == replacementId)
                    {
                    // Values are copied into the struct element in place, so the rule's own array
                    // entry changes and nothing needs to be written back.
                    ContainerHelper.CopyValuesBetweenContainers(structValue, replacementInstance);
                    return true;
                    }
                }

            // Not found so nothing more to do...
            return false;
            }

        /// <summary>
        /// Sets the condition in a group with an instance to update the condition.
        /// </summary>
        /// <param name="conditionOrActionGroup">Condition to update.</param>
        /// <param name="replacementInstance">Instance with information to use on the update.</param>
        /// <returns>True if the condition was found and set.</returns>
        private static bool TrySetReplacementInGroup(IECStructArrayValue conditionOrActionGroup, IECInstance replacementInstance, int replacementId)
            {
            // The flag is OR-accumulated and the loop has no early exit, so every member is
            // visited. For example, if the id appears in two conditions of the group, both are
            // updated and the method returns true.
            bool found = false;
            for (int index = 0; index < conditionOrActionGroup.Count; index++)
                {
                // An element that is not a named-value container becomes null after the cast, and
                // TrySetParameter returns false for it.
                found |= TrySetParameter(conditionOrActionGroup[index] as IECNamedValueContainer, replacementInstance, replacementId);
                }
            return found;
            }

        /// <summary>
        /// Looks to set the replacement in any action.
        /// </summary>
        /// <param name="actions">List of actions to look.</param>
        /// <param name="replacementInstance">Replacement instance to use.</param>
        /// <returns>True if the replacement was set, else false.</returns>
        private static bool TrySetActionReplacement(IECStructArrayValue actions, IECInstance replacementInstance, int replacementId)
            {
            // Null, null-valued and empty arrays all give false without entering the loop.
            if (null != actions && !actions.IsNull && actions.Count > 0)
                {
                for (int index = 0; index < actions.Count; index++)
                    {
                    IECStructValue action = actions[index] as IECStructValue;
                    // Unlike the group walk, this stops at the first action that takes the
                    // replacement, so later actions with the same id are left unchanged.
                    if (TrySetParameter(action, replacementInstance, replacementId))
                        {
                        return true;
                        }
                    }
                }
            return false;
            }

        /// <summary>
        /// Collects the statements whose ids are listed in RelatedReplacementIds of the given
        /// statement. Their order follows that array, and a null rule gives an empty list.
        /// </summary>
        public static IList<IECNamedValueContainer> GetRelatedParameterStatements(ECRule rule, IECNamedValueContainer parameterStatement)
            {
            List<IECNamedValueContainer> relatedParameters =new List<IECNamedValueContainer>();
            if (null != rule)
                {
                IECArrayValue relatedParmeterIds = parameterStatement["RelatedReplacementIds"] as IECArrayValue;
                SortedList<int, IECNamedValueContainer> existingParameters = rule.GetParameters();
                for (int index = 0; index < relatedParmeterIds.Count; index++)
                    {
                    IECNamedValueContainer relatedParameter = null;
                    IECPropertyValue relatedParameterId = relatedParmeterIds[index];
                    // A null id entry is treated as a programming error and throws. The message
                    // includes the statement's XML, which needs the statement to be a struct
                    // value.
                    if ((null == relatedParameterId) || relatedParameterId.IsNull)
                        {
                        throw ThrowingPolicy.Apply(new ProgrammerException("In the replacement \n{0}\nhas a null related replacementId at index '{1}'",
                            ((IECStructValue)parameterStatement).XmlStringValue, index));
                        }

                    // Ids with no matching statement among the rule's parameters are skipped
                    // without error.
                    if (existingParameters.TryGetValue(relatedParameterId.IntValue, out relatedParameter))
                        {
                        relatedParameters.Add(relatedParameter);
                        }
                    }
                }
            return relatedParameters;
            }

        public static void SetTypeOnRelatedItems(ECRule rule, IECNamedValueContainer parameterStatement, Type type, bool removeParameterValuesOnTypeChange)
            {
            // FullName gives the namespace-qualified name, such as "System.Double", the same form
            // used for the boolean and DateTime selector keys.
            string typeName = type.FullName;

            IList<IECNamedValueContainer> relatedParameters = GetRelatedParameterStatements(rule, parameterStatement);

            foreach (IECNamedValueContainer relatedParameter in relatedParameters)
                {
                string currentRelatedReplacementContext = ContainerHelper.GetStringPropertyValue(relatedParameter, "ReplacementType");
                // Only related statements with a different ReplacementType are changed. One that
                // already holds "System.Double" keeps its value even when removal is requested.
                if (currentRelatedReplacementContext != typeName)
                    {
                    relatedParameter.SetAsString("ReplacementType", typeName);
                    if (removeParameterValuesOnTypeChange)
                        {
                        ClearReplacementValue(relatedParameter);
                        }
                    }
                }
            }

        /// <summary>
        /// A property context must hold schema, class and property names, because each of the three
        /// helpers throws ArgumentException when its part is missing from the new context.
        /// </summary>
        public static void SetPropertyParameterContextOnRelatedItems(ECRule rule, IECNamedValueContainer parameterStatement, string propertyClassAndSchemaContext, bool removeParameterValuesOnPropertyChange)
            {
            IList<IECNamedValueContainer> relatedParameters = GetRelatedParameterStatements(rule, parameterStatement);

            foreach (IECNamedValueContainer relatedParameter in relatedParameters)
                {
                string parameterContext = ContainerHelper.GetStringPropertyValue(relatedParameter, "ReplacementLocatorContext.Context");

                // The later helpers use |= rather than ||, so all three run every time, and each
                // can rewrite parameterContext in turn: schema, then class, then property.
                bool contextChange = SetSchemaContextIfChanged(propertyClassAndSchemaContext, ref parameterContext);
                contextChange |= SetClassContextIfChanged(propertyClassAndSchemaContext, ref parameterContext);
                contextChange |= SetPropertyContextIfChanged(propertyClassAndSchemaContext, ref parameterContext);
                
                if (contextChange)
                    {
                    // The context is written back and values cleared only when at least one part
                    // differed, so an unchanged related statement keeps its snippet.
                    relatedParameter.SetAsString("ReplacementLocatorContext.Context", parameterContext);
                    if (removeParameterValuesOnPropertyChange)
                        {
                        ClearReplacementValue(relatedParameter);
                        }
                    }
                }
            }

        /// <summary>
        /// Only schema and class are compared and set here, and this method leaves the property
        /// part of each related context alone.
        /// </summary>
        public static void SetClassParameterContextOnRelatedItems(ECRule rule, IECNamedValueContainer parameterStatement, string classAndSchemaContext, bool removeParameterValuesOnClassChange)
            {
            IList<IECNamedValueContainer> relatedParameters = GetRelatedParameterStatements(rule, parameterStatement);

            foreach (IECNamedValueContainer relatedParameter in relatedParameters)
                {
                string parameterContext = ContainerHelper.GetStringPropertyValue(relatedParameter, "ReplacementLocatorContext.Context");

                // Both helpers always run. A new context without a class name throws from the
                // second helper after the schema may already have been rewritten in the local
                // copy.
                bool contextChange = SetSchemaContextIfChanged(classAndSchemaContext, ref parameterContext);
                contextChange |= SetClassContextIfChanged(classAndSchemaContext, ref parameterContext);
                
                if (contextChange)
                    {
                    relatedParameter.SetAsString("ReplacementLocatorContext.Context", parameterContext);
                    if (removeParameterValuesOnClassChange)
                        {
                        ClearReplacementValue(relatedParameter);
                        }
                    }
                }
            }

        /// <summary>
        /// Only the schema part is compared. A related statement whose schema already matches is
        /// left untouched.
        /// </summary>
        public static void SetSchemaParameterContextOnRelatedItems(ECRule rule, IECNamedValueContainer parameterStatement, string schemaContext, bool removeParameterValuesOnSchemaChange)
            {
            IList<IECNamedValueContainer> relatedParameters = GetRelatedParameterStatements(rule, parameterStatement);

            foreach (IECNamedValueContainer relatedParameter in relatedParameters)
                {
                string parameterContext = ContainerHelper.GetStringPropertyValue(relatedParameter, "ReplacementLocatorContext.Context");

                bool contextChange = SetSchemaContextIfChanged(schemaContext, ref parameterContext);
                
                if (contextChange)
                    {
                    relatedParameter.SetAsString("ReplacementLocatorContext.Context", parameterContext);
                    if (removeParameterValuesOnSchemaChange)
                        {
                        ClearReplacementValue(relatedParameter);
                        }
                    }
                }
            }

        /// <summary>
        /// The new context is validated only when there is a related statement to apply it to, so
        /// with no related statements a context missing its schema raises no error.
        /// </summary>
        private static bool SetSchemaContextIfChanged(string schemaContext, ref string context)
            {
            string currentSchemaName = null;
            string newSchemaName = null;
            if (!ParameterSelectorContextHelper.TryGetSchemaName(schemaContext, out newSchemaName))
                {
                throw ThrowingPolicy.Apply(new ArgumentException("No schema context found in the new context.  Schema context is required to set class context."));
                }
            // A current context with no schema counts as changed. For example, current schema "A"
            // and new "B" rewrite the context and return true, while "A" and "A" return false and
            // leave the context unchanged.
            if (!ParameterSelectorContextHelper.TryGetSchemaName(context, out currentSchemaName) ||
                (newSchemaName != currentSchemaName))
                {
                context = ParameterSelectorContextHelper.SetSchemaName(context, newSchemaName);
                return true;
                }
            return false;
            }

        /// <summary>
        /// Same pattern as the schema helper, applied to the class name. The new context must
        /// contain a class name, or ArgumentException is thrown.
        /// </summary>
        private static bool SetClassContextIfChanged(string classContext, ref string context)
            {
            string currentClassName = null;
            string newClassName = null;
            if (!ParameterSelectorContextHelper.TryGetClassName(classContext, out newClassName))
                {
                throw ThrowingPolicy.Apply(new ArgumentException("No class context found in the new context.  Cannot set class context if it does not exist."));
                }
            // A missing or different class name in the current context is replaced through
            // SetClassName and reported as a change.
            if (!ParameterSelectorContextHelper.TryGetClassName(context, out currentClassName) ||
                (newClassName != currentClassName))
                {
                context = ParameterSelectorContextHelper.SetClassName(context, newClassName);
                return true;
                }
            return false;
            }

        /// <summary>
        /// Same pattern for the property name. It is called only from the property-context method,
        /// after the schema and class steps.
        /// </summary>
        private static bool SetPropertyContextIfChanged(string propertyContext, ref string context)
            {
            string currentPropertyName = null;
            string newPropertyName = null;
            if (!ParameterSelectorContextHelper.TryGetPropertyName(propertyContext, out newPropertyName))
                {
                throw ThrowingPolicy.Apply(new ArgumentException("No property context found in the new context.  Cannot set property context if it does not exist."));
                }
            // A missing or different property name in the current context is replaced and reported
            // as a change.
            if (!ParameterSelectorContextHelper.TryGetPropertyName(context, out currentPropertyName) ||
                (newPropertyName != currentPropertyName))
                {
                context = ParameterSelectorContextHelper.SetPropertyName(context, newPropertyName);
                return true;
                }
            return false;
            }

        /// <summary>
        /// Removes the CodeSnippet and Name values instead of setting them to empty strings. After
        /// this, TryGetStartingValue sees a null snippet and returns false for the statement.
        /// </summary>
        private static void ClearReplacementValue(IECNamedValueContainer replacement)
            {
            IECPropertyValue parameterValue = replacement.FindPropertyValue("CodeSnippet", false, false, false);
            // Each value is removed only if it was found, so clearing a statement that already
            // lacks them does nothing.
            if (null != parameterValue)
                {
                replacement.RemoveValue(parameterValue);
                }
            IECPropertyValue parameterName = replacement.FindPropertyValue("Name", false, false, false);
            if (null != parameterName)
                {
                replacement.RemoveValue(parameterName);
                }
            }

        #endregion
        }
    }
