namespace Bentley.Rules
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using System.Globalization;

    using Bentley.Rules.UI;

    using Bentley.ECObjects.Instance;
    using Bentley.ECSystem.Session;
    using Bentley.ECSystem.Repository;
    using Bentley.EC.Controls;

    using Bentley.ECObjects.Schema;
    using Bentley.EC.Persistence;
    using Bentley.Exceptions;

    /// <summary>
    /// Since some argument names are used many places, this class allows those values to be read and set
    /// </summary>
    public static class ParameterSelectorContextHelper
    {
        /// <summary>
        /// Filter names written into the context and compared against when reading it back. Reads
        /// compare with exact case, so these spellings are the only ones that map to a filter other
        /// than ShowAll.
        /// </summary>
        private const string SHOWALL = @"ShowAll";
        private const string DONOTSHOWRELATEDPROPERTIES = "DoNotShowRelatedProperties";
        private const string ONLYSHOWRELATEDPROPERTIES = "OnlyShowRelatedProperties";
        private const string DONOTSHOWRELATIONSHIPS = "DoNotShowRelationships";
        private const string ONLYSHOWRELATIONSHIPS = "OnlyShowRelationships";

        /// <summary>
        /// Every matcher ignores case and culture, so a key such as schemaname='X' is found as well
        /// as SchemaName='X'. Compiled matchers are built once and reused for each call.
        /// </summary>
        private static RegexOptions s_regexOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant;

        /// <summary>
        /// The value is word characters, optionally followed by a two-part numeric suffix. For
        /// example, SchemaName='ECRules.01.00' captures ECRules.01.00 and SchemaName='Foo' captures
        /// Foo. A name with any other dots or punctuation is not found.
        /// </summary>
        private static Regex s_schemaNameMatcher = new Regex(@"(?<key>SchemaName)='(?<context>\w+?(\.(\d){2}\.(\d){2})?)'", s_regexOptions);
        /// <summary>
        /// The lazy match stops at the first closing quote. ClassName='A.B' captures A.B, but a
        /// value that contains a quote is cut short there.
        /// </summary>
        private static Regex s_classNameMatcher = new Regex(@"(?<key>ClassName)='(?<context>.+?)'", s_regexOptions);
        private static Regex s_propertyNameMatcher = new Regex(@"(?<key>PropertyName)='(?<context>.+?)'", s_regexOptions);
        /// <summary>
        /// Only the literal text true or false is accepted, in any case, so a key with another
        /// value reads as not found.
        /// </summary>
        private static Regex s_showClassChangeButtonMatcher = new Regex(@"(?<key>ShowClassChangeButton)='(?<context>true|false)'", s_regexOptions);
        private static Regex s_showSchemaChangeButtonMatcher = new Regex(@"(?<key>ShowSchemaChangeButton)='(?<context>true|false)'", s_regexOptions);
        private static Regex s_showConnectionChangeButtonMatcher = new Regex(@"(?<key>ShowConnectionChangeButton)='(?<context>true|false)'", s_regexOptions);
        private static Regex s_returnFullyQualifiedNamesMatcher = new Regex(@"(?<key>ReturnFullyQualifiedNames)='(?<context>true|false)'", s_regexOptions);

        /// <summary>
        /// Only the three known filter names match. Any other value leaves the key invisible to
        /// both the reader and the setters, and a setter then appends a second copy of the key.
        /// </summary>
        private static Regex s_classTypeFilterMatcher = new Regex(@"(?<key>ClassTypeFilter)='(?<context>ShowAll|DoNotShowRelationships|OnlyShowRelationships)'", s_regexOptions);
        private static Regex s_propertyTypeFilterMatcher = new Regex(@"(?<key>PropertyTypeFilter)='(?<context>ShowAll|DoNotShowRelatedProperties|OnlyShowRelatedProperties)'", s_regexOptions);

        private static Regex s_showArrayPropertiesMatcher = new Regex(@"(?<key>ShowArrayProperties)='(?<context>true|false)'", s_regexOptions);
        /// <summary>
        /// Unit names are limited to word characters, so a unit written with a space, dot or symbol
        /// is not read back.
        /// </summary>
        private static Regex s_displayUnitMatcher = new Regex(@"(?<key>DisplayUnit)='(?<context>\w+)'", s_regexOptions);
        private static Regex s_baseUnitMatcher = new Regex(@"(?<key>BaseUnit)='(?<context>\w+)'", s_regexOptions);

        /// <summary>
        /// Tries to get the value based on the given key.
        /// </summary>
        /// <param name="context">The context to look in</param>
        /// <param name="key">The key that was associated with the value</param>
        /// <param name="value">The value that is associated with the key</param>
        /// <returns>Whether it was able to find the key and return the value</returns>
        public static bool TryGetValue(string context, string key, out string value)
        {
            // A fresh matcher is built on every call, with the key inserted into the pattern as
            // typed. Keys containing regex syntax change the pattern.
            return TryGetMatchString(ValueMatcher(key), context, out value);
        }

        /// <summary>
        /// Builds a matcher for an arbitrary key whose value is one or more word characters. It is
        /// shared by TryGetValue and SetValue, so both accept the same value shapes.
        /// </summary>
        private static Regex ValueMatcher(string key)
        {
            string regexExpression = string.Format(CultureInfo.InvariantCulture, @"(?<key>{0})='(?<context>\w+)'", key);
            return new Regex(regexExpression, s_regexOptions);
        }

        /// <summary>
        /// Tries to get the SchemaName from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="schemaName">The SchemaName if found, otherwise it will be an empty string</param>
        /// <returns>Whether it found the SchemaName</returns>
        public static bool TryGetSchemaName(string context, out string schemaName)
        {
            return TryGetMatchString(s_schemaNameMatcher, context, out schemaName);
        }

        /// <summary>
        /// Tries to get the ClassName from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="className">The ClassName if found, otherwise it will be an empty string</param>
        /// <returns>Whether it found the ClassName</returns>
        public static bool TryGetClassName(string context, out string className)
        {
            return TryGetMatchString(s_classNameMatcher, context, out className);
        }

        /// <summary>
        /// Tries to get the PropertyName from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="propertyName">The PropertyName if found, otherwise it will be an empty string</param>
        /// <returns>Whether it found the PropertyName</returns>
        public static bool TryGetPropertyName(string context, out string propertyName)
        {
            return TryGetMatchString(s_propertyNameMatcher, context, out propertyName);
        }

        /// <summary>
        /// Tries to get the ShowClassChangeButtonValue from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="showClassChangeButton">The ShowClassChangeButtonValue if found, otherwise it will be false</param>
        /// <returns>Whether it found the ShowClassChangeButtonValue</returns>
        public static bool TryGetShowClassChangeButtonValue(string context, out bool showClassChangeButton)
        {
            return TryGetMatchBoolean(s_showClassChangeButtonMatcher, context, out showClassChangeButton);
        }

        /// <summary>
        /// Tries to get the ShowSchemaChangeButtonValue from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="showSchemaChangeButton">The ShowSchemaChangeButtonValue if found, otherwise it will be false</param>
        /// <returns>Whether it found the ShowSchemaChangeButtonValue</returns>
        public static bool TryGetShowSchemaChangeButtonValue(string context, out bool showSchemaChangeButton)
        {
            return TryGetMatchBoolean(s_showSchemaChangeButtonMatcher, context, out showSchemaChangeButton);
        }

        /// <summary>
        /// Tries to get the ShowConnectionChangeButtonValue from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="showConnectionChangeButton">The ShowConnectionChangeButtonValue if found, otherwise it will be false</param>
        /// <returns>Whether it found the ShowConnectionChangeButtonValue</returns>
        public static bool TryGetShowConnectionChangeButtonValue(string context, out bool showConnectionChangeButton)
        {
            return TryGetMatchBoolean(s_showConnectionChangeButtonMatcher, context, out showConnectionChangeButton);
        }

        /// <summary>
        /// Tries to get the ClassTypeFilter from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="restrictClasses">The ClassTypeFilter if found, otherwise it will be ShowAll</param>
        /// <returns>Whether it found the ClassTypeFilter</returns>
        public static bool TryGetClassTypeFilter(string context, out ClassTypeFilter restrictClasses)
        {
            // A found value is still reported as true when its case differs from the constants. It
            // then falls through to ShowAll.
            string stringValue = null;
            if (TryGetMatchString(s_classTypeFilterMatcher, context, out stringValue))
            {
                if (stringValue == DONOTSHOWRELATIONSHIPS)
                {
                    restrictClasses = ClassTypeFilter.DoNotShowRelationships;
                }
                else if (stringValue == ONLYSHOWRELATIONSHIPS)
                {
                    restrictClasses = ClassTypeFilter.OnlyShowRelationships;
                }
                else
                {
                    restrictClasses = ClassTypeFilter.ShowAll;
                }

                return true;
            }
            restrictClasses = ClassTypeFilter.ShowAll;
            return false;
        }

        /// <summary>
        /// Tries to get the PropertyTypeFilter from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="restrictProperties">The PropertyTypeFilter if found, otherwise it will be ShowAll</param>
        /// <returns>Whether it found the PropertyTypeFilter</returns>
        public static bool TryGetPropertyTypeFilter(string context, out PropertyTypeFilter restrictProperties)
        {
            // As with the class filter, a found value in another case yields ShowAll with a true
            // result.
            string stringValue = null;
            if (TryGetMatchString(s_propertyTypeFilterMatcher, context, out stringValue))
            {
                if (stringValue == DONOTSHOWRELATEDPROPERTIES)
                {
                    restrictProperties = PropertyTypeFilter.DoNotShowRelatedProperties;
                }
                else if (stringValue == ONLYSHOWRELATEDPROPERTIES)
                {
                    restrictProperties = PropertyTypeFilter.OnlyShowRelatedProperties;
                }
                else
                {
                    restrictProperties = PropertyTypeFilter.ShowAll;
                }
                return true;
            }
            restrictProperties = PropertyTypeFilter.ShowAll;
            return false;
        }

        /// <summary>
        /// Tries to get the ReturnFullyQualifiedNames from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="returnFullyQualifiedNames">The ReturnFullyQualifiedNamesValue if found, otherwise it will be false</param>
        /// <returns>Whether it found the ReturnFullyQualifiedNamesValue</returns>
        public static bool TryGetReturnFullyQualifiedNames(string context, out bool returnFullyQualifiedNames)
        {
            return TryGetMatchBoolean(s_returnFullyQualifiedNamesMatcher, context, out returnFullyQualifiedNames);
        }

        /// <summary>
        /// Tries to get the ShowArrayPropertiesValue from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="showArrayProperties">The ShowArrayPropertiesValue if found, otherwise it will be false</param>
        /// <returns>Whether it found the ShowArrayPropertiesValue</returns>
        public static bool TryGetShowArrayPropertiesValue(string context, out bool showArrayProperties)
        {
            return TryGetMatchBoolean(s_showArrayPropertiesMatcher, context, out showArrayProperties);
        }

        /// <summary>
        /// Tries to get the DisplayUnit from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="unitName">The DisplayUnit if found, otherwise it will be an empty string</param>
        /// <returns>Whether it found the DisplayUnit</returns>
        public static bool TryGetDisplayUnit(string context, out string unitName)
        {
            return TryGetMatchString(s_displayUnitMatcher, context, out unitName);
        }

        /// <summary>
        /// Tries to get the BaseUnit from a given context
        /// </summary>
        /// <param name="context">The context to look through</param>
        /// <param name="unitName">The BaseUnit if found, otherwise it will be an empty string</param>
        /// <returns>Whether it found the BaseUnit</returns>
        public static bool TryGetBaseUnit(string context, out string unitName)
        {
            return TryGetMatchString(s_baseUnitMatcher, context, out unitName);
        }

        /// <summary>
        /// Shared reader. A null or empty source and a missing key both give an empty string and
        /// false. Only the first occurrence of the key is read.
        /// </summary>
        private static bool TryGetMatchString(Regex matcher, string sourceString, out string matchedString)
        {
            if (string.IsNullOrEmpty(sourceString))
            {
                matchedString = "";
                return false;
            }
            Match nameMatch = matcher.Match(sourceString);
            Group nameGroup = nameMatch.Groups["context"];
            if (!nameGroup.Success)
            {
                matchedString = "";
                return false;
            }

            matchedString = nameGroup.Value;
            return true;
        }

        /// <summary>
        /// Returns false with a false value when the key is absent. Otherwise the result is that of
        /// bool.TryParse on the matched text.
        /// </summary>
        private static bool TryGetMatchBoolean(Regex matcher, string sourceString, out bool matchedBoolean)
        {
            string stringValue = null;
            bool returnResult;
            if (TryGetMatchString(matcher, sourceString, out stringValue))
            {
                returnResult = bool.TryParse(stringValue, out matchedBoolean);
                return (returnResult);
            }
            else
            {
                matchedBoolean = false;
                return false;
            }
        }

        /// <summary>
        /// Resolves the schemas a parameter context refers to. A named schema is looked up exactly,
        /// within the connection's schema context when a connection is given and with no schema
        /// context otherwise. A name that cannot be located yields an empty list, not an error.
        /// Without a schema name, every schema of the connection is returned. With neither a name
        /// nor a connection, an ArgumentException is raised.
        /// </summary>
        internal static List<IECSchema> GetSchemasFromContext(RepositoryConnection connection, string parameterContext)
        {
            List<IECSchema> returnSchemas = new List<IECSchema>();

            string schemaName = null;
            if (TryGetSchemaName(parameterContext, out schemaName))
            {
                object schemaContext = null;
                if (null != connection)
                {
                    schemaContext = PersistenceServiceFactory.GetService().GetSchemaContext(connection);
                }
                IECSchema schema = ECObjects.ECObjects.LocateSchema(schemaName, SchemaMatchType.Exact, null, schemaContext);
                if (null != schema)
                {
                    returnSchemas.Add(schema);
                }
            }
            else if (null != connection)
            {
                returnSchemas.AddRange(PersistenceServiceFactory.GetService().GetConnectionSchemas(connection, true));
            }
            else
            {
                ArgumentException argEx = new ArgumentException("The input replacement context does not have a schemaName and no connection has been set.  " + parameterContext, @"parameterContext");
                throw ThrowingPolicy.Apply(argEx);
            }

            return returnSchemas;
        }

        /// <summary>
        /// Wraps GetSchemasFromContext so that a missing name and connection becomes an empty list.
        /// Only ArgumentException is caught, so other failures still propagate. The result is true
        /// only when at least one schema was found.
        /// </summary>
        internal static bool TryGetSchemasFromContext(RepositoryConnection connection, string parameterContext,out List<IECSchema> schemas)
        {
            try
            {
                schemas = GetSchemasFromContext(connection, parameterContext);
            }
            catch (ArgumentException argEx)
            {
                HandlingPolicy.Apply(argEx);
                schemas = new List<IECSchema>();
            }
            return (schemas.Count > 0);
        }

        /// <summary>
        /// Returns false without showing anything when no rule editing session exists. A cancelled
        /// dialog also returns false.
        /// </summary>
        internal static bool TryAskUserForConnection(IWin32Window owner, out RepositoryConnection connection)
        {
            connection = null;
            // The dialog lists connections from the current rule editing session, so the session
            // must be in place before this is called.
            ECSession session = ECPersistenceContext.Current.RuleEditing.Session;
            if (null != session)
            {
                using (SelectRepositoryConnectionForm form = new SelectRepositoryConnectionForm(session))
                {
                    form.Text = LocalizedStrings.SelectAConnectionForSchemaLocation;
                    form.StartPosition = FormStartPosition.CenterParent;

                    form.ShowDialog(owner);
                    if (DialogResult.OK == form.DialogResult)
                    {
                        connection = form.SelectedConnection;
                    }
                }
                // Only a chosen connection is stored as the rule editing connection. A cancel
                // leaves the previously stored connection untouched.
                if (null != connection)
                {
                    ECPersistenceContext.Current.RuleEditing.Connection = connection;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the context, codeSnippet, and returnFullyQualifiedNames from the parameter passed in
        /// </summary>
        /// <param name="parameter">The parameter to read the context from</param>
        /// <param name="context">The context from the parameter</param>
        /// <param name="codeSnippet">The codeSnippet from the parameter</param>
        /// <param name="returnFullyQualifiedName">The fully qualified name from the parameter</param>
        public static void GetContextFromParameter(IECNamedValueContainer parameter, out string context, out string codeSnippet, out bool returnFullyQualifiedName)
        {
            context = "";
            codeSnippet = "";
            // Reads the nested Context property of the ReplacementLocatorContext struct by its
            // access string.
            IECPropertyValue replacementLocatorPropertyValue = parameter["ReplacementLocatorContext.Context"];
            if (!replacementLocatorPropertyValue.IsNull)
            {
                context = replacementLocatorPropertyValue.StringValue;
            }
            IECPropertyValue codeSnippetPropertyValue = parameter["CodeSnippet"];
            if (!codeSnippetPropertyValue.IsNull)
            {
                codeSnippet = codeSnippetPropertyValue.StringValue;
            }
            // Defaults to false when the key is absent or unparsable.
            returnFullyQualifiedName = false;
            TryGetReturnFullyQualifiedNames(context, out returnFullyQualifiedName);
        }

        /// <summary>
        /// Sets the value based on the given key
        /// </summary>
        /// <param name="context">The context to set the key in</param>
        /// <param name="key">The key associated with the value</param>
        /// <param name="value">The value to set</param>
        /// <returns>The newly set context</returns>
        public static string SetValue(string context, string key, string value)
        {
            // The value is written as given. The key is then matched as one or more word
            // characters, so a value with other characters cannot be found again by TryGetValue.
            return SetContextValue(context, value, key, ValueMatcher(key));
        }

        /// <summary>
        /// Sets the SchemaName for a given context
        /// </summary>
        /// <param name="context">The context to set the SchemaName on</param>
        /// <param name="newSchemaName">The new SchemaName</param>
        /// <returns>The context that was changed</returns>
        public static string SetSchemaName(string context, string newSchemaName)
        {
            return SetContextValue(context, newSchemaName, @"SchemaName", s_schemaNameMatcher);
        }

        /// <summary>
        /// Sets the ClassName for a given context
        /// </summary>
        /// <param name="context">The context to set the ClassName on</param>
        /// <param name="newClassName">The new ClassName</param>
        /// <returns>The context that was changed</returns>
        public static string SetClassName(string context, string newClassName)
        {
            return SetContextValue(context, newClassName, @"ClassName", s_classNameMatcher);
        }

        /// <summary>
        /// Sets the PropertyName for a given context
        /// </summary>
        /// <param name="context">The context to set the PropertyName on</param>
        /// <param name="newPropertyName">The new PropertyName</param>
        /// <returns>The context that was changed</returns>
        public static string SetPropertyName(string context, string newPropertyName)
        {
            return SetContextValue(context, newPropertyName, @"PropertyName", s_propertyNameMatcher);
        }

        /// <summary>
        /// Sets the ShowClassChangeButtonValue for a given context
        /// </summary>
        /// <param name="context">The context to set the ShowClassChangeButtonValue on</param>
        /// <param name="newShowClassChangeButtonValue">The new ShowClassChangeButtonValue</param>
        /// <returns>The context that was changed</returns>
        public static string SetShowClassChangeButtonValue(string context, bool newShowClassChangeButtonValue)
        {
            return SetContextValue(context, newShowClassChangeButtonValue, @"ShowClassChangeButton", s_showClassChangeButtonMatcher);
        }

        /// <summary>
        /// Sets the ShowSchemaChangeButtonValue for a given context
        /// </summary>
        /// <param name="context">The context to set the ShowSchemaChangeButtonValue on</param>
        /// <param name="newShowSchemaChangeButtonValue">The new ShowSchemaChangeButtonValue</param>
        /// <returns>The context that was changed</returns>
        public static string SetShowSchemaChangeButtonValue(string context, bool newShowSchemaChangeButtonValue)
        {
            return SetContextValue(context, newShowSchemaChangeButtonValue, @"ShowSchemaChangeButton", s_showSchemaChangeButtonMatcher);
        }

        /// <summary>
        /// Sets the ShowConnectionChangeButtonValue for a given context
        /// </summary>
        /// <param name="context">The context to set the ShowConnectionChangeButtonValue on</param>
        /// <param name="newShowConnectionChangeButtonValue">The new ShowConnectionChangeButtonValue</param>
        /// <returns>The context that was changed</returns>
        public static string SetShowConnectionChangeButtonValue(string context, bool newShowConnectionChangeButtonValue)
        {
            return SetContextValue(context, newShowConnectionChangeButtonValue, @"ShowConnectionChangeButton", s_showConnectionChangeButtonMatcher);
        }

        /// <summary>
        /// Sets the PropertyTypeFilter for a given context
        /// </summary>
        /// <param name="context">The context to set the PropertyTypeFilter on</param>
        /// <param name="propertyRestriction">The new PropertyTypeFilter</param>
        /// <returns>The context that was changed</returns>
        public static string SetPropertyTypeFilter(string context, PropertyTypeFilter propertyRestriction)
        {
            // Any filter value other than the two restricting ones is written as ShowAll.
            string propertyTypeFilter = SHOWALL;
            switch (propertyRestriction)
            {
                case PropertyTypeFilter.DoNotShowRelatedProperties:
                    propertyTypeFilter = DONOTSHOWRELATEDPROPERTIES;
                    break;
                case PropertyTypeFilter.OnlyShowRelatedProperties:
                    propertyTypeFilter = ONLYSHOWRELATEDPROPERTIES;
                    break;
            }
            return SetContextValue(context, propertyTypeFilter, @"PropertyTypeFilter", s_propertyTypeFilterMatcher);
        }

        /// <summary>
        /// Sets the ClassTypeFilter for a given context
        /// </summary>
        /// <param name="context">The context to set the ClassTypeFilter on</param>
        /// <param name="propertyRestriction">The new ClassTypeFilter</param>
        /// <returns>The context that was changed</returns>
        public static string SetClassTypeFilter(string context, ClassTypeFilter propertyRestriction)
        {
            string propertyTypeFilter = SHOWALL;
            switch (propertyRestriction)
            {
                case ClassTypeFilter.DoNotShowRelationships:
                    propertyTypeFilter = DONOTSHOWRELATIONSHIPS;
                    break;
                case ClassTypeFilter.OnlyShowRelationships:
                    propertyTypeFilter = ONLYSHOWRELATIONSHIPS;
                    break;
            }
            return SetContextValue(context, propertyTypeFilter, @"ClassTypeFilter", s_classTypeFilterMatcher);
        }

        /// <summary>
        /// Sets the ReturnFullyQualifiedNames for a given context
        /// </summary>
        /// <param name="context">The context to set the ReturnFullyQualifiedNamesValue on</param>
        /// <param name="newReturnFullyQualifiedNamesValue">The new ReturnFullyQualifiedNamesValue</param>
        /// <returns>The context that was changed</returns>
        public static string SetReturnFullyQualifiedNames(string context, bool newReturnFullyQualifiedNamesValue)
        {
            return SetContextValue(context, newReturnFullyQualifiedNamesValue, @"ReturnFullyQualifiedNames", s_returnFullyQualifiedNamesMatcher);
        }

        /// <summary>
        /// Sets the ShowArrayPropertiesValue for a given context
        /// </summary>
        /// <param name="context">The context to set the ShowArrayPropertiesValue on</param>
        /// <param name="newShowArrayPropertiesValue">The new ShowArrayPropertiesValue</param>
        /// <returns>The context that was changed</returns>
        public static string SetShowArrayPropertiesValue(string context, bool newShowArrayPropertiesValue)
        {
            return SetContextValue(context, newShowArrayPropertiesValue, @"ShowArrayProperties", s_showArrayPropertiesMatcher);
        }

        /// <summary>
        /// Sets the DisplayUnit for a given context
        /// </summary>
        /// <param name="context">The context to set the DisplayUnit on</param>
        /// <param name="newUnitName">The new DisplayUnit</param>
        /// <returns>The context that was changed</returns>
        public static string SetDisplayUnit(string context, string newUnitName)
        {
            return SetContextValue(context, newUnitName, @"DisplayUnit", s_displayUnitMatcher);
        }

        /// <summary>
        /// Sets the BaseUnit for a given context
        /// </summary>
        /// <param name="context">The context to set the BaseUnit on</param>
        /// <param name="newUnitName">The new BaseUnit</param>
        /// <returns>The context that was changed</returns>
        public static string SetBaseUnit(string context, string newUnitName)
        {
            return SetContextValue(context, newUnitName, @"BaseUnit", s_baseUnitMatcher);
        }
        
        /// <summary>
        /// Shared writer. A null context throws, but an empty context gets the pair appended after
        /// a leading space. An empty or null value throws, so a key can never be cleared this way.
        /// When the key is present, every occurrence that matches the key's pattern is rewritten in
        /// place and the key keeps its original case. Otherwise the pair is appended after a single
        /// space. For example, "ClassName='A'" with SchemaName set to S becomes "ClassName='A'
        /// SchemaName='S'".
        /// </summary>
        private static string SetContextValue(string context, string newValue, string newKey, Regex matcher)
        {
            if (null == context)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException(@"context"));
            }
            if (String.IsNullOrEmpty(newValue))
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException(@"newValue"));
            }
            if (matcher.IsMatch(context))
            {
                // The new value becomes part of a regex replacement string, so a dollar sign in it
                // is treated as a substitution token.
                return matcher.Replace(context, "${key}='" + newValue + "'");
            }

            return context + " " + newKey + "='" + newValue + "'";
        }

        /// <summary>
        /// Writes lowercase true or false, which the boolean matchers and bool.TryParse both
        /// accept.
        /// </summary>
        private static string SetContextValue(string context, bool newValue, string newKey, Regex matcher)
        {
            string valueString;
            if (newValue)
            {
                valueString = "true";
            }
            else
            {
                valueString = "false";
            }
            return SetContextValue(context, valueString, newKey, matcher);
        }
    }
}
