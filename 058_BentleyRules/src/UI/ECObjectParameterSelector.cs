/*
 * Lets a user edit one rule parameter whose context is an EC property value. The form shows the
 * property's label and data type next to an EC property editor for the value. SetParameterInfo
 * stores the rule, connection and parameter, then SynchForm finds the schema, class and property
 * (from related parameter statements first, then from the parameter's own context) and seeds the
 * editor from the stored value or from the bare property definition. While the user types,
 * IsValidEntry decides whether OK is enabled by running the property's type converter on the text.
 * On OK, CorrectNativeValue normalises the value, quoting string values, and
 * ParameterSelectorHelper writes it back into the parameter, which ParameterInstance then exposes;
 * GetLocalizedDisplayLabel rebuilds such a value statically to get a display string without
 * opening the form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.EC.Persistence.Operations;
using Bentley.EC.PresentationDesign;

using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.UI.MultiPropertyGrid;
using Bentley.ECObjects.UI.Shell;
using Bentley.ECObjects.Rules;

using Bentley.ECSystem.Repository;

using Bentley.EC.Controls;

using Bentley.Exceptions;

namespace Bentley.Rules.UI
    {
    public partial class ECObjectParameterSelector : Form, IRuleParameterValueSelector
        {
        /// <summary>
        /// The parameter being edited. It is passed by ref to
        /// ParameterSelectorHelper.TrySetParameterValue on OK, so the instance read back through
        /// ParameterInstance may be one set by that call.
        /// </summary>
        private IECNamedValueContainer  m_parameterStatement;
        /// <summary>
        /// Held only for the ShowAdvancedConfigurationOptions property; nothing else in this class
        /// reads it.
        /// </summary>
        private bool                    m_showAdvancedConfigurationOptions;

        /// <summary>
        /// May be null. When set, SynchForm asks the persistence service for a schema context from
        /// it; otherwise the schema lookup runs without one.
        /// </summary>
        private RepositoryConnection    m_connection;
        /// <summary>
        /// Used by GetParameterValues to find the parameter statements related to
        /// m_parameterStatement.
        /// </summary>
        private ECRule                  m_rule;
        /// <summary>
        /// Created in code rather than in InitializeComponent and hosted in the right-hand panel of
        /// m_splitContainer, beside the "Value:" label.
        /// </summary>
        private ECPropertyValueEditorControl m_ecPropertyValueEditorControl;
        
        public ECObjectParameterSelector()
            {
            InitializeComponent();
            // OK starts disabled and only the editor's change handlers below enable it, so an
            // untouched dialog can be left only by Cancel or by closing it.
            m_ok.Enabled = false;

            m_ecPropertyValueEditorControl = new Bentley.EC.Controls.ECPropertyValueEditorControl();
            this.m_ecPropertyValueEditorControl.Editor = null;
            this.m_ecPropertyValueEditorControl.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_ecPropertyValueEditorControl.Location = new System.Drawing.Point(16, 33);
            this.m_ecPropertyValueEditorControl.Name = "m_ecPropertyValueEditorControl";
            this.m_ecPropertyValueEditorControl.Size = new System.Drawing.Size(233, 22);
            this.m_ecPropertyValueEditorControl.StringValue = "ecPropertyValueEditorControl";
            this.m_ecPropertyValueEditorControl.TabIndex = 0;
            this.m_ecPropertyValueEditorControl.TabStop = true;
            this.m_ecPropertyValueEditorControl.Text = "ecPropertyValueEditorControl";
            this.m_ecPropertyValueEditorControl.Dock = DockStyle.Fill;
            this.m_ecPropertyValueEditorControl.AlwaysGetStringFromTypeConverter = true;

            // Enables OK once the editor holds a non-null value. This handler never disables OK
            // again; that is left to the TextChanged handler.
            m_ecPropertyValueEditorControl.AfterChange += delegate(System.Object sender, ValueChangeEventArgs e)
                {
                if(m_ecPropertyValueEditorControl.PropertyValue.IsNull == false )
                    m_ok.Enabled = true;
                };

            // Rechecks the typed text on every edit, so OK tracks whether the current text
            // converts to the property's type.
            m_ecPropertyValueEditorControl.TextBox.TextChanged += delegate(Object sender, EventArgs e) 
                {
                m_ok.Enabled = IsValidEntry();
                };
                                                 
            // When the form is created inside the Visual Studio designer process, the editor is
            // not added and the empty panel is tinted instead, so the designer never builds the EC
            // editor.
            if (InVisualStudio())
                {
                m_splitContainer.Panel2.BackColor = System.Drawing.Color.Lavender;
                }
            else
                {
                m_splitContainer.Panel2.Controls.Add(m_ecPropertyValueEditorControl);
                }
            }

        /// <summary>
        /// Returns false for empty text and true for any text of a string-typed property, since
        /// such text needs no conversion. For other types the text goes through the property's type
        /// converter: a non-null result is valid, while a FormatException shows its message, clears
        /// the text and returns false. Clearing the text raises TextChanged again, which re-enters
        /// here, finds the text empty and leaves OK disabled. With no converter, the text is
        /// accepted.
        /// </summary>
        private bool IsValidEntry()
            {
            if(String.IsNullOrEmpty(m_ecPropertyValueEditorControl.TextBox.Text))
                return false;

            IECPropertyValue pv = m_ecPropertyValueEditorControl.PropertyValue;

            // Checks the type by its runtime class name, the same test that CorrectNativeValue,
            // GetPropertyValue and SynchForm use.
            if("ECStringType" == pv.Type.GetType().Name)
                return true;

            ITypeDescriptorContext ctx;
            TypeConverter tc = ECMultiInstancePropertyAdapter.GetTypeConverter(pv, out ctx);
            if (tc != null)
                {
                try
                    {
                    object converted = tc.ConvertFromString(ctx, m_ecPropertyValueEditorControl.TextBox.Text);
                    return converted != null;
                    }
                catch (FormatException e)
                    {
                    MessageBox.Show(e.Message, LocalizedStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                    m_ecPropertyValueEditorControl.TextBox.Text = String.Empty;
                    return false;
                    }
                }
            return true;
            }
            
        /// <summary>
        /// Compares the current process name with "devenv", ignoring case, so the constructor can
        /// skip hosting the editor at design time.
        /// </summary>
        private static bool InVisualStudio()
            {
            string process = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            return StringComparer.OrdinalIgnoreCase.Equals("devenv", process);
            }

        /// <summary>
        /// If the editor value has no string form, nothing happens and the dialog stays open.
        /// Otherwise the string of the normalised native value and the displayed string go to
        /// TrySetParameterValue, and the dialog closes with OK on success or Cancel on failure.
        /// </summary>
        private void m_ok_Click(object sender, EventArgs e)
            {
            IECPropertyValue pv = m_ecPropertyValueEditorControl.PropertyValue;
            string propertyValue;
            if (pv.TryGetStringValue(out propertyValue))
                {
                object theNativeValue = CorrectNativeValue(pv);
                if (ParameterSelectorHelper.TrySetParameterValue(ref m_parameterStatement, theNativeValue.ToString(), propertyValue))
                    {
                    DialogResult = DialogResult.OK;
                    }
                else
                    {
                    DialogResult = DialogResult.Cancel;
                    }

                Close();
                }
            }

        /// <summary>
        /// Starts from the value's NativeValue and, when both a type converter and a string form
        /// exist, replaces it with the converter's result for that string. For string properties
        /// the result is wrapped in double quotes unless the typed string already starts and ends
        /// with one: abc becomes "abc", while "abc" is kept as the converter returns it. Without a
        /// converter or a string form, NativeValue is returned unchanged.
        /// </summary>
        private static object CorrectNativeValue(IECPropertyValue ecPropertyValue)
            {
            object theNativeValue = ecPropertyValue.NativeValue;

            ITypeDescriptorContext ctx;
            TypeConverter theTypeConverter = ECMultiInstancePropertyAdapter.GetTypeConverter(ecPropertyValue, out ctx);

            if (theTypeConverter != null)
                {
                string theStringValue;
                if (ecPropertyValue.TryGetStringValue(out theStringValue))
                    {
                    theNativeValue = theTypeConverter.ConvertFromString(ctx, theStringValue);

                    if ("ECStringType" == ecPropertyValue.Type.GetType().Name)
                        {
                        if (!theStringValue.StartsWith("\"", StringComparison.Ordinal) || !theStringValue.EndsWith("\"", StringComparison.Ordinal))
                            {
                            theNativeValue = "\"" + theNativeValue + "\"";
                            }
                        }
                    }
                }

            return theNativeValue;
            }

        /// <summary>
        /// Sets Cancel explicitly, in addition to the button's own DialogResult, and then closes.
        /// </summary>
        private void m_cancel_Click(object sender, EventArgs e)
            {
            DialogResult = DialogResult.Cancel;
            Close();
            }

        /// <summary>
        /// Returns null when the parameter has no starting value, when that value is empty, or when
        /// no property value can be built for it. Otherwise it returns the library's default
        /// display string for the rebuilt value. Only the parameter argument is read.
        /// </summary>
        public static string GetLocalizedDisplayLabel(IECNamedValueContainer parameter, int parameterId, string contextType, string typeName)
            {
            string propertyValue = null;
            if (ParameterSelectorHelper.TryGetStartingValue(parameter, out propertyValue))
                {
                if (String.IsNullOrEmpty(propertyValue))
                    {
                    return null;
                    }

                IECPropertyValue ecPropertyValue = GetPropertyValue(parameter, propertyValue);
                if (ecPropertyValue == null)
                    {
                    return null;
                    }

                return PropertyValueUtility.GetDefaultDisplayString(ecPropertyValue);
                }

            return null;
            }

        /// <summary>
        /// Static counterpart of SynchForm. It reads the schema, class and property names from the
        /// parameter's own context only, and takes the schema context from the current rule-editing
        /// connection because there are no instance fields to use. A missing schema or class name
        /// throws, while a missing property name or an unlocated schema yields null.
        /// </summary>
        private static IECPropertyValue GetPropertyValue(IECNamedValueContainer parameter, string propertyValue)
            {
            string stuff;
            string propInfo;
            bool isReference;
            ParameterSelectorContextHelper.GetContextFromParameter(parameter, out stuff, out propInfo, out isReference);

            string schemaName;
            ParameterSelectorContextHelper.TryGetSchemaName(stuff, out schemaName);
            string className;
            ParameterSelectorContextHelper.TryGetClassName(stuff, out className);
            string propName;
            ParameterSelectorContextHelper.TryGetPropertyName(stuff, out propName);

            if (String.IsNullOrEmpty(schemaName))
                {
                throw ThrowingPolicy.Apply(new ProgrammerException("schemaName"));
                }

            if (String.IsNullOrEmpty(className))
                {
                throw ThrowingPolicy.Apply(new ProgrammerException("className"));
                }

            if (String.IsNullOrEmpty(propName))
                {
                return null;
                }

            object schemaContext = null;
            if (null != ECPersistenceContext.Current.RuleEditing.Connection)
                {
                schemaContext = PersistenceServiceFactory.GetService().GetSchemaContext(ECPersistenceContext.Current.RuleEditing.Connection);
                }

            // Uses the latest compatible version of the named schema; schemaContext stays null
            // when there is no rule-editing connection.
            IECSchema schema = ECObjects.ECObjects.LocateSchema(schemaName, SchemaMatchType.LatestCompatible, null, schemaContext);
            if (null == schema)
                {
                return null;
                }

            IECClass iecClass = schema.GetClass(className);
            // A fresh instance serves only as a holder that turns the stored text into a typed
            // property value.
            IECInstance ecInstance = iecClass.CreateInstance();
            IECProperty memberProperty = ecInstance[propName].Property;
            // Calculated properties are not assigned, so for them the returned value is whatever
            // the new instance holds.
            if (!ECObjects.Standards.EncapsulatedECCustomAttribute<IECProperty, ECObjects.Standards.CalculatedECPropertySpecification>.ExistsOn(memberProperty))
                {
                string propertyValueToUse = propertyValue;
                // For string properties one pair of surrounding quotes is removed, so "abc" is set
                // as abc. A single quote character on its own is kept as it is, where Substring(1, -1)
                // would throw.
                if ("ECStringType" == ecInstance[propName].Type.GetType().Name)
                    {
                    if (propertyValue.Length > 1 && propertyValue.StartsWith("\"", StringComparison.Ordinal) && propertyValue.EndsWith("\"", StringComparison.Ordinal))
                        {
                        propertyValueToUse = propertyValue.Substring(1, propertyValue.Length - 2);
                        }
                    }

                // A read-only property is cleared to null before the string is set.
                if (ecInstance[propName].IsReadOnly)
                    {
                    ecInstance[propName].SetToNull();
                    }

                ecInstance.SetAsString(propName, propertyValueToUse);
                }
            
            return ecInstance.GetPropertyValue(propName);
            }

        #region IRuleParameterValueSelector Members

        /// <summary>
        /// Returns the parameter as left by the last OK, including any change made by
        /// TrySetParameterValue.
        /// </summary>
        public IECNamedValueContainer ParameterInstance
            {
            get 
                {
                return m_parameterStatement;
                }
            }

        /// <summary>
        /// Always false. A null connection is accepted, and schemas are then located without a
        /// repository schema context.
        /// </summary>
        public bool RequiresConnection
            {
            get 
                { 
                return false;
                }
            }

        /// <summary>
        /// Must be called before the form is shown: it stores the inputs that SynchForm and the
        /// Load handler read, then fills the form at once. Only connection, rule and
        /// parameterStatement are kept; the context, type-name and assignment arguments are not
        /// read.
        /// </summary>
        public void SetParameterInfo(RepositoryConnection connection, ECRule rule, IECNamedValueContainer parameterStatement, string parameterContextType, string parameterContext, string parameterTypeName, bool parameterRequiresAssignment)
            {
            m_rule = rule;
            m_connection = connection;
            m_parameterStatement = parameterStatement;            

            SynchForm();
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
        /// Accepts only the exact, case-sensitive context type "ECPropertyValue".
        /// </summary>
        public bool SupportsContextType(string parameterContextType)
            {
            if( parameterContextType.Equals("ECPropertyValue") == true)
                return true;

            return false;
            }

        /// <summary>
        /// Delegates to RuleEditorHelper with string as the supported type.
        /// </summary>
        public bool SupportsType(string parameterType)
            {
            return RuleEditorHelper.TypeNameMatchesSupportedType(parameterType, typeof(string));
            }

        #endregion

        /// <summary>
        /// Throws when the schema or class name is missing or the schema cannot be located. When
        /// only the property name is missing it returns quietly and leaves the editor
        /// uninitialised; the Load handler reports that case and cancels. Otherwise it sets the
        /// window title from the property's display label. The data type label comes from, in order
        /// of preference, the type's display label, the primitive type's CLR type name, or the
        /// type's ToString.
        /// </summary>
        private void SynchForm()
            {
            string propName;
            string propVal;
            string schemaName;
            string className;
            string parameterDisplayName;
            GetParameterValues(out schemaName, out className, out propName, out propVal, out parameterDisplayName);

            if (String.IsNullOrEmpty(schemaName))
                {
                throw ThrowingPolicy.Apply(new ProgrammerException("schemaName"));
                }

            if (String.IsNullOrEmpty(className))
                {
                throw ThrowingPolicy.Apply(new ProgrammerException("className"));
                }

            if (String.IsNullOrEmpty(propName))
                return;

            // get the ec propery info

            object schemaContext = null;
            if (null != m_connection)
                schemaContext = PersistenceServiceFactory.GetService().GetSchemaContext(m_connection);

            Bentley.ECObjects.Schema.IECSchema schema = ECObjects.ECObjects.LocateSchema(schemaName, SchemaMatchType.LatestCompatible, null, schemaContext);
            if (null == schema)
                {
                throw ThrowingPolicy.Apply(new ProgrammerException(string.Format(CultureInfo.CurrentCulture, "Could not locate schema {0}", schemaName)));
                }

            Bentley.ECObjects.Schema.IECClass ecClass = schema.GetClass(className);
            Bentley.ECObjects.Schema.IECProperty ecProp = ECClassHelper.FindECProperty(ecClass, propName);
            if (null != ecProp)
                {
                this.Text = String.Format(CultureInfo.CurrentCulture, LocalizedStrings.ECObjectParameterSelectorTitle, ecProp.DisplayLabel);
                }

            if (null != ecProp && !String.IsNullOrEmpty(ecProp.Type.DisplayLabel))
                {
                this.m_dataType.Text = ecProp.Type.DisplayLabel;
                }
            else if (null != ecProp && ecProp.Type is IECPrimitiveType)
                {
                this.m_dataType.Text = ((IECPrimitiveType)ecProp.Type).NativeCLRType.Name;
                }
            else if (null != ecProp)
                {
                this.m_dataType.Text = ecProp.Type.ToString();
                }                 

            bool isCalculated = ECObjects.Standards.EncapsulatedECCustomAttribute<IECProperty, ECObjects.Standards.CalculatedECPropertySpecification>.ExistsOn(ecProp);
            // With no stored value, the editor is initialised from the property definition alone.
            // With a stored value, it is initialised from a fresh instance carrying that value.
            // A property missing from the class initialises neither.
            if (String.IsNullOrEmpty(propVal) == false && null != ecProp)
            {
                // Applies the same string handling as GetPropertyValue: one pair of surrounding
                // quotes is stripped, so a stored "abc" shows as abc, and single-character values
                // are kept as they are. Here the read-only clearing applies only to string
                // properties.
                IECInstance ecInstance = ecClass.CreateInstance();
                string propertyValueToUse = propVal;
                if (!isCalculated)
                {
                if ("ECStringType" == ecInstance[propName].Type.GetType().Name)
                    {
                    if (propVal.Length > 1 && propVal.StartsWith("\"", StringComparison.Ordinal) && propVal.EndsWith("\"", StringComparison.Ordinal))
                        {
                        propertyValueToUse = propVal.Substring(1, propVal.Length - 2);
                        }

                    if (ecInstance[propName].IsReadOnly)
                        {
                        ecInstance[propName].SetToNull();
                        }
                    }
                    ecInstance.SetAsString(propName, propertyValueToUse);
                }
                IECPropertyValue ecPropertyValue = ecInstance.GetPropertyValue(propName);
                
                m_ecPropertyValueEditorControl.InitializeControl(ecPropertyValue);
                }
            else
                {
                if (ecProp != null)
                    {
                    m_ecPropertyValueEditorControl.InitializeControl(ecProp);
                    }
                }
            // Calculated properties can be viewed but not typed into.
            m_ecPropertyValueEditorControl.TextBox.ReadOnly = isCalculated;
            }

        /// <summary>
        /// Walks the statements related to the parameter in order, letting each one overwrite the
        /// schema, class, property and replacement names, and stops at the first that supplies all
        /// three names. For each related parameter, its own property entry is used first, else the
        /// name parsed from its context. The property value always comes from the parameter itself.
        /// If no related statement was complete, the schema, class and property names are re-read
        /// from the parameter's own context, while replacementName keeps the value from the last
        /// related statement seen, or stays empty when there were none.
        /// </summary>
        private void GetParameterValues(out string schemaName, out string className, out string propertyName, out string propertyValue, out string replacementName)
            {
            schemaName = string.Empty;
            className = string.Empty;
            propertyName = string.Empty;
            propertyValue = string.Empty;
            replacementName = string.Empty;

            IList<IECNamedValueContainer> ecClassParameterStatements = ParameterSelectorHelper.GetRelatedParameterStatements(m_rule, m_parameterStatement);
            string contextType;
            bool isReference;

            foreach (IECNamedValueContainer relatedParameter in ecClassParameterStatements)
                {
                ParameterSelectorContextHelper.GetContextFromParameter(relatedParameter, out contextType, out propertyName, out isReference);
                if (String.IsNullOrEmpty(propertyName))
                    {
                    ParameterSelectorContextHelper.TryGetPropertyName(contextType, out propertyName);
                    }

                ParameterSelectorContextHelper.TryGetSchemaName(contextType, out schemaName);
                ParameterSelectorContextHelper.TryGetClassName(contextType, out className);

                replacementName = relatedParameter["ReplacementName"].StringValue;

                if (!String.IsNullOrEmpty(schemaName) && !String.IsNullOrEmpty(className) && !String.IsNullOrEmpty(propertyName))
                    break;
                }

            ParameterSelectorContextHelper.GetContextFromParameter(m_parameterStatement, out contextType, out propertyValue, out isReference);

            if (!String.IsNullOrEmpty(schemaName) && !String.IsNullOrEmpty(className) && !String.IsNullOrEmpty(propertyName))
                return;

            ParameterSelectorContextHelper.TryGetSchemaName(contextType, out schemaName);
            ParameterSelectorContextHelper.TryGetClassName(contextType, out className);
            ParameterSelectorContextHelper.TryGetPropertyName(contextType, out propertyName);
            }

        /// <summary>
        /// Reruns the lookup when the form loads. If no property name was found, it shows an error
        /// naming the related parameter by its replacement name and closes with Cancel before the
        /// dialog can be used.
        /// </summary>
        private void ECObjectParameterSelector_Load(object sender, EventArgs e)
            {
            string propertyName;
            string propertyValue;
            string schemaName;
            string className;
            string parameterDisplayName = string.Empty;
            GetParameterValues(out schemaName, out className, out propertyName, out propertyValue, out parameterDisplayName);
            if (String.IsNullOrEmpty(propertyName))
                {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.RelatedParameterNotSelected, parameterDisplayName), LocalizedStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                DialogResult = DialogResult.Cancel;
                Close();
                return;
                }
            }
        }
    }
