using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence.Rules;
using Bentley.EC.PresentationServices;
using Bentley.ECObjects.Instance;
using Bentley.EC.Persistence;
using Bentley.Geometry;
using Bentley.EC.ElementWrapperServices;
using Bentley.ECSystem.Repository;
using Bentley.EC.Data;
using Bentley.EC.Persistence.DataAccess;
using Bentley.EC.PresentationRules;
using Bentley.Exceptions;
using Bentley.Collections;

namespace Bentley.Rules.UI
    {
    #region BooleanParameterSelector
    /// <summary>
    /// Represents a form for specifying a bool value.
    /// </summary>
    public class BooleanParameterSelector : Form, IRuleParameterValueSelector
        {
        IECNamedValueContainer m_parameterStatement;
        bool m_validatedBooleanValue;
        bool m_showAdvancedConfigurationOptions;
        private IContainer components;
        private ComboBox m_booleanComboBox;
        private Label m_booleanComboBoxLabel;
        private Button m_cancelButton;
        private Button m_okButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="BooleanParameterSelector"/> class.
        /// </summary>
        public BooleanParameterSelector ()
            {
            InitializeComponent ();
            // The order matters. SetParameterInfo maps true to index 0 and false to index 1.
            m_booleanComboBox.Items.Add (LocalizedStrings.TrueString);
            m_booleanComboBox.Items.Add (LocalizedStrings.FalseString);
            m_booleanComboBox.SelectedIndex = 0;
            }

        #region IRuleParameterValueSelector Members
        /// <summary>
        /// Gets a value indicating whether the selector requires a connection to specify the value.
        /// </summary>
        /// <value>A value indicating whether the selector requires a connection to specify the value.</value>
        /// <remarks>A boolean selector does not require a connection.</remarks>
        public bool RequiresConnection
            {
            get { return false; }
            }

        /// <summary>
        /// Indicates if the selector supports the given context type.
        /// </summary>
        /// <param name="parameterContextType">Context type for the parameter, which can be used to return a specialization of the selector for this context type. For example a 'Schema' context type may use a different selector than an 'ECProperty' context type.</param>
        /// <returns></returns>
        public bool SupportsContextType (string parameterContextType)
            {
            return true;
            }

        /// <summary>
        /// Initializes the value selector with information about the parameter the selector is related to.
        /// </summary>
        /// <param name="connection">ECDb connection to the ECDb the parameter is being set on. May be null if the selector reports true for RequiresConnection property.</param>
        /// <param name="rule">The parent Presentation Rule to the parameter.</param>
        /// <param name="parameterStatement">The parameter's statement object in the presentation rule statement tree. Can be used to set the parameter value. Use with caution on parameterized statements.</param>
        /// <param name="parameterContextType">The name of the context type for the parameter. May be an empty string. Context types can be used by different selector UIs. Context types used by the .NET ECPresentation are "Schema" and "ECProperty".</param>
        /// <param name="parameterContext">The context for the parameter. Each type of context type will have its own context. The .NET ECPresentation defines contexts for "Schema" and "ECProperty", through its ContextHelper class.</param>
        /// <param name="parameterTypeName">The type name for the parameter. May be an empty string. This can be used to help set the default value for a parameter.</param>
        /// <param name="parameterRequiresAssignment">Indicates whether the parameter type requires an expression to specify the value. For example, a schema or class type does not require expression, a bool type does.</param>
        public void SetParameterInfo (RepositoryConnection connection, ECRule rule, IECNamedValueContainer parameterStatement, string parameterContextType, string parameterContext, string parameterTypeName, bool parameterRequiresAssignment)
            {
            string parsedValue = null;
            if (ParameterSelectorHelper.TryGetStartingValue (parameterStatement, out parsedValue))
                {
                bool boolValue;
                // bool.TryParse accepts "true" or "false" in any case, with surrounding white
                // space. On failure it sets boolValue to false, so an unreadable value shows and
                // stores false.
                if (bool.TryParse (parsedValue, out boolValue))
                    m_validatedBooleanValue = boolValue;
                else
                    m_validatedBooleanValue = false;
                // Index 0 is true and index 1 is false, matching the order in which the
                // constructor adds the items.
                if (boolValue)
                    m_booleanComboBox.SelectedIndex = 0;
                else
                    m_booleanComboBox.SelectedIndex = 1;
                }
            else
                m_validatedBooleanValue = true;
            m_parameterStatement = parameterStatement;
            }

        /// <summary>
        /// Gets the Instance Value Container that represents the parameter that is associated with this Selector.
        /// </summary>
        /// <value>The Instance Value Container of the parameter.</value>
        public IECNamedValueContainer ParameterInstance
            {
            get
                {
                return m_parameterStatement;
                }
            }

        /// <summary>
        /// Indicates if the selector supports the given parameter type.
        /// </summary>
        /// <param name="parameterType">Type name for the parameter, which can be used to return a specialization for this type. This type name will not be the name of its derived type, but the name of the interface type that defines it. For example, the type name may be "IECClass", not "ECClass". While not strongly typed, it should be safe to look for any of the ECObjects types supplied by the presentation rules engine.</param>
        /// <returns></returns>
        public bool SupportsType (string parameterType)
            {
            return RuleEditorHelper.TypeNameMatchesSupportedType (parameterType, typeof (bool));
            }

        /// <summary>
        /// Gets or sets a value indicating whether the selector should display advanced configuration options.
        /// </summary>
        /// <value>If true, the selector should display advanced instructions options.  If false, only simple configuration options should be displayed.</value>
        /// <remarks>Not all selector implementations will use this setting.</remarks>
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
        /// Gets the display label to use for an assigned parameter value. 
        /// </summary>
        /// <param name="parameter">The parameter to retrieve the display label for.</param>
        /// <param name="parameterId">The id of the parameter to retrieve the display label for.</param>
        /// <param name="contextType">The name of the context type for the parameter. May be an empty string. Context types can be used by different selector UIs.</param>
        /// <param name="typeName">The type name for the parameter. May be an empty string. This can be used to help set the default value for a parameter.</param>
        /// <returns>Returns null or an empty string if the value cannot be determined at this time. Otherwise it is used in the
        /// statement tree to display the value of this parameter.</returns>
        /// <remarks>An implementation for a boolean type selector can check the string value of the parameter and return it if a bool.</remarks>
        public static string GetLocalizedDisplayLabel (IECNamedValueContainer parameter, int parameterId, string contextType, string typeName)
            {
            string parsedValue = null;
            bool parsedBool;
            // Returns null when there is no starting value or it is not a bool, so the statement
            // tree shows no label.
            if (ParameterSelectorHelper.TryGetStartingValue (parameter, out parsedValue) && bool.TryParse (parsedValue, out parsedBool))
                return parsedBool ? LocalizedStrings.TrueString : LocalizedStrings.FalseString;
            return null;
            }

        #endregion

        private void m_okButton_Click (object sender, EventArgs e)
            {
            // The stored value is always the lowercase invariant "true" or "false", whatever the
            // UI language. The localized item text is passed only as the display string.
            if (ParameterSelectorHelper.TrySetParameterValue (ref m_parameterStatement, GetBooleanAsString (m_validatedBooleanValue), (string)m_booleanComboBox.SelectedItem))
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Cancel;
            Close ();
            }

        /// <summary>
        /// Lowercase text that bool.TryParse reads back in GetLocalizedDisplayLabel, for example
        /// true becomes "true".
        /// </summary>
        internal static string GetBooleanAsString (bool result)
            {
            return result ? "true" : "false";
            }

        private void m_cancelButton_Click (object sender, EventArgs e)
            {
            DialogResult = DialogResult.Cancel;
            Close ();
            }

        private void m_booleanComboBox_SelectionChangedCommitted (object sender, EventArgs e)
            {
            // Any text other than the localized true string counts as false. The list holds only
            // the two items, so this covers both cases.
            if ((string)m_booleanComboBox.SelectedItem == LocalizedStrings.TrueString)
                {
                m_validatedBooleanValue = true;
                }
            else
                {
                m_validatedBooleanValue = false;
                }
            }

        #region Designer
        protected override void Dispose (bool disposing)
            {
            if (disposing && null != components)
                components.Dispose ();
            base.Dispose (disposing);
            }

        private void InitializeComponent ()
            {
            ComponentResourceManager resources = new ComponentResourceManager (typeof (BooleanParameterSelector));
            m_booleanComboBox = new ComboBox ();
            m_booleanComboBoxLabel = new Label ();
            m_cancelButton = new Button ();
            m_okButton = new Button ();
            SuspendLayout ();

            // DropDownList keeps the text limited to the two items, which the selection handler
            // relies on.
            m_booleanComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_booleanComboBox.FormattingEnabled = true;
            resources.ApplyResources (m_booleanComboBox, "m_booleanComboBox");
            m_booleanComboBox.Name = "m_booleanComboBox";
            m_booleanComboBox.SelectionChangeCommitted += new EventHandler (m_booleanComboBox_SelectionChangedCommitted);

            resources.ApplyResources (m_booleanComboBoxLabel, "m_booleanComboBoxLabel");
            m_booleanComboBoxLabel.Name = "m_booleanComboBoxLabel";

            resources.ApplyResources (m_cancelButton, "m_cancelButton");
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.Name = "m_cancelButton";
            m_cancelButton.UseVisualStyleBackColor = true;
            m_cancelButton.Click += new EventHandler (m_cancelButton_Click);

            resources.ApplyResources (m_okButton, "m_okButton");
            m_okButton.Name = "m_okButton";
            m_okButton.UseVisualStyleBackColor = true;
            m_okButton.Click += new EventHandler (m_okButton_Click);

            // Enter runs the OK click handler, so the value is written before the form closes.
            AcceptButton = m_okButton;
            resources.ApplyResources (this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_cancelButton;
            Controls.Add (m_okButton);
            Controls.Add (m_cancelButton);
            Controls.Add (m_booleanComboBoxLabel);
            Controls.Add (m_booleanComboBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "BooleanParameterSelector";
            ShowIcon = false;
            ResumeLayout (false);
            PerformLayout ();
            }
        #endregion
        }
        #endregion

    #region PropertyParameterSelector
    /// <summary>
    /// Represents a form for specifying an ECProperty value or property specifier string.
    /// </summary>
    public class PropertyParameterSelector : Form, IRuleParameterValueSelector
        {
        RepositoryConnection m_connection;
        List<IECSchema> m_schemas;
        IECClass m_ecClass;
        ECRule m_rule;
        IECNamedValueContainer m_parameterStatement;
        bool m_returnFullyQualifiedName;
        /// <summary>
        /// Starts true. Once ShowClassChangeButton is set to false, ShowSchemaChangeButton no
        /// longer brings the plain class button back.
        /// </summary>
        private bool m_classChangeEnabled = true;
        ClassTypeFilter m_classTypeFilter;
        private bool m_showAdvancedConfigurationOptions;
        private IContainer components;
        private Button m_cancelButton;
        private PropertyTreeView m_propertyTreeView;
        private ToolStrip m_toolStrip;
        private Button m_okButton;
        private Label m_classNameLabel;
        private ToolStripLabel m_searchLabel;
        private ToolStripTextBox m_propertySearchTextBox;
        private ToolStripSplitButton m_changeClassOrSchemaSplitButton;
        private ToolStripMenuItem changeSchemaToolStripMenuItem;
        private ToolStripButton m_clearSearchButton;
        private ToolStripButton m_changeClassButton;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyParameterSelector"/> class.
        /// </summary>
        public PropertyParameterSelector ()
            {
            InitializeComponent ();

            // Setting the class to null puts the "select a class" prompt in the label.
            Class = null;
            }
        #endregion

        #region IRuleParameterValueSelector Implementation
        /// <summary>
        /// Gets a value indicating whether the selector requires a connection to specify the value.
        /// </summary>
        /// <value>A value indicating whether the selector requires a connection to specify the value.</value>
        /// <remarks>A property selector does not require a connection.</remarks>
        public bool RequiresConnection
            {
            get { return false; }
            }

        /// <summary>
        /// Indicates if the selector supports the given context type.
        /// </summary>
        /// <param name="parameterContextType">Context type for the parameter, which can be used to return a specialization of the selector for this context type. For example a 'Schema' context type may use a different selector than an 'ECProperty' context type.</param>
        /// <returns></returns>
        public bool SupportsContextType (string parameterContextType)
            {
            // The comparison is ordinal and case sensitive. A null or empty context type gives
            // false.
            if ("ECProperty".Equals(parameterContextType))
                return true;
            return false;
            }

        /// <summary>
        /// Initializes the value selector with information about the parameter the selector is related to.
        /// </summary>
        /// <param name="connection">Connection to the ECDb the parameter's value is being set for. May be null if the selector reports true for RequiresConnection property.</param>
        /// <param name="rule">The parent Presentation Rule to the parameter.</param>
        /// <param name="parameterStatement">The parameter's statement object in the presentation rule statement tree. Can be used to set the parameter value. Use with caution on parameterized statements.</param>
        /// <param name="parameterContextType">The name of the context type for the parameter. May be an empty string. Context types can be used by different selector UIs. Context types used by the .NET ECPresentation are "ECSchema" and "ECProperty".</param>
        /// <param name="parameterContext">The context for the parameter. Each type of context type will have its own context. The .NET ECPresentation defines contexts for "ECSchema" and "ECProperty", through its ContextHelper class.</param>
        /// <param name="parameterTypeName">The type name for the parameter. May be an empty string. This canbe used to help set the default value for  a parameter.</param>
        /// <param name="parameterRequiresAssignment">Indicates whether the parameter type requires an expression to specify the value. For example, a schema or class type does not require expression, a bool type does.</param>
        public void SetParameterInfo (RepositoryConnection connection, ECRule rule, IECNamedValueContainer parameterStatement, string parameterContextType, string parameterContext, string parameterTypeName, bool parameterRequiresAssignment)
            {
            // Keep around the schema and class name in the context for initialization later, after the connection is resolved
            if (parameterContext == null)
                {
                // A null context is rejected before any field is assigned, so a failed call leaves
                // the selector unchanged.
                throw ThrowingPolicy.Apply (new ArgumentNullException ("parameterContext"));
                }

            // A connection is kept only if it is currently open. Otherwise m_connection is left as
            // it was, and the user is asked for one further down.
            if (null != connection && RepositoryConnectionServiceFactory.GetService ().GetState (connection, null) == RepositoryConnectionState.Open)
                m_connection = connection;

            m_rule = rule;
            m_parameterStatement = parameterStatement;

            // The first parse runs with whatever connection was accepted above, which may be none.
            // Schemas and flags that depend on the connection are therefore resolved again below
            // once one is obtained.
            ParseAndSetContext(parameterContext);

            if (null == m_connection)
                {
                if (ParameterSelectorContextHelper.TryAskUserForConnection (this, out m_connection))
                    {
                    // Parsing again with the new connection lets the schemas resolve and allows
                    // the schema change button to appear, since that button requires a connection.
                    ParseAndSetContext (parameterContext);
                    }
                }
            }

        private void ParseAndSetContext(string parameterContext)
            {
            //Find the schemas and set the class display if possible, with the connection and the schema in the parameter
            ParameterSelectorContextHelper.TryGetSchemasFromContext(m_connection, parameterContext, out m_schemas);

            bool boolValue;
            if (ParameterSelectorContextHelper.TryGetReturnFullyQualifiedNames (parameterContext, out boolValue))
                ReturnFullyQualifiedPropertyName = boolValue;
            if (ParameterSelectorContextHelper.TryGetShowClassChangeButtonValue (parameterContext, out boolValue))
                ShowClassChangeButton = boolValue;
            // This runs after the class change flag is applied. The schema setter settles the
            // visibility of both buttons, and it reads m_classChangeEnabled, which the line above
            // may have cleared.
            if (ParameterSelectorContextHelper.TryGetShowSchemaChangeButtonValue (parameterContext, out boolValue))
                ShowSchemaChangeButton = boolValue && (null != m_connection);
            if (ParameterSelectorContextHelper.TryGetShowArrayPropertiesValue (parameterContext, out boolValue))
                m_propertyTreeView.ShowArrayProperties = boolValue;
            PropertyTypeFilter filter;
            if (ParameterSelectorContextHelper.TryGetPropertyTypeFilter (parameterContext, out filter))
                RestrictDisplayedProperties = filter;

            // If the context does not name a filter, relationship classes are hidden in the class
            // dialog.
            if (!ParameterSelectorContextHelper.TryGetClassTypeFilter (parameterContext, out m_classTypeFilter))
                m_classTypeFilter = ClassTypeFilter.DoNotShowRelationships;

            string parsedValue = null;
            // The class name is looked up only in the first schema of the list. If the lookup
            // finds nothing, the label keeps its previous text and the tree shows no class.
            if (ParameterSelectorContextHelper.TryGetClassName (parameterContext, out parsedValue) && m_schemas.Count > 0)
                {
                Class = m_schemas[0].GetClass (parsedValue);
                if (null != Class)
                    {
                    m_propertyTreeView.Class = Class;

                    // A value already stored in the statement takes precedence. The property name
                    // recorded in the context is used only when there is no starting value.
                    if (ParameterSelectorHelper.TryGetStartingValue (m_parameterStatement, out parsedValue) || ParameterSelectorContextHelper.TryGetPropertyName (parameterContext, out parsedValue))
                        {
                        // The flag tells the tree whether the stored specifier is in fully
                        // qualified form, so it can find and check the matching property.
                        m_propertyTreeView.CheckPropertyWithSpecifierString (parsedValue, ReturnFullyQualifiedPropertyName);
                        }
                    }
                }
            }

        /// <summary>
        /// Gets the Instance Value Container that represents the parameter that is associated with this Selector.
        /// </summary>
        /// <value>The Instance Value Container of the parameter.</value>
        public IECNamedValueContainer ParameterInstance
            {
            get
                {
                return m_parameterStatement;
                }
            }

        /// <summary>
        /// Indicates if the selector supports the given parameter type.
        /// </summary>
        /// <param name="parameterType">Type name for the parameter, which can be used to return a specialization for this type. This type name will not be the name of its derived type, but the name of the interface type that defines it. For example, the type name may be "IECClass", not "ECClass". While not strongly typed, it should be safe to look for any of the ECObjects types supplied by the presentation rules engine.</param>
        /// <returns></returns>
        public bool SupportsType (string parameterType)
            {
            return RuleEditorHelper.TypeNameMatchesSupportedType (parameterType, typeof (string));
            }

        /// <summary>
        /// Gets or sets a value indicating whether the selector should display advanced configuration options.
        /// </summary>
        /// <value>If true, the selector should display advanced instructions options.  If false, only simple configuration options should be displayed.</value>
        /// <remarks>Not all selector implementations will use this setting.</remarks>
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
        /// Gets the display label to use for an assigned parameter value. 
        /// </summary>
        /// <param name="parameter">The parameter to retrieve the display label for.</param>
        /// <param name="parameterId">The id of the parameter to retrieve the display label for.</param>
        /// <param name="contextType">The name of the context type for the parameter. May be an empty string. Context types can be used by different selector UIs.</param>
        /// <param name="typeName">The type name for the parameter. May be an empty string. This can be used to help set the default value for a parameter.</param>
        /// <returns>Returns null or an empty string if the value cannot be determined at this time. Otherwise it is used in the
        /// statement tree to display the value of this parameter.</returns>
        /// <remarks>
        /// The relationship string display (e.g. "List.ID PhysicalElement(Source)") used in the property tree and parameter selector can be returned with this implementation.
        /// </remarks>
        public static string GetLocalizedDisplayLabel (IECNamedValueContainer parameter,int parameterId, string contextType, string typeName)
            {
            try
                {
                string ecPropertyStringValue = PropertyAccessHelper.GetFullyQualifiedPropertyAccessor (parameter);

                // The property is resolved against the schema context of the current rule
                // execution, not against a connection.
                object schemaContext = ECPersistenceContext.Current.RuleExecution.SchemaContext;
                PropertyContainer propertyContainer = PropertyAccessHelper.Current.GetOrCreatePropertyContainer (null, ecPropertyStringValue, schemaContext);

                if (null != propertyContainer && null != propertyContainer.Property)
                    {
                    string schemaName, className;
                    bool isRelated;
                    ParameterSelectorContextHelper.GetContextFromParameter (parameter, out schemaName, out className, out isRelated);

                    if (isRelated)
                        return propertyContainer.PropertySpecifierDisplayString;

                    return propertyContainer.Property.DisplayLabel;
                    }
                return null;
                }
            catch (Exception e)
                {
                HandlingPolicy.Apply (e);
                return null;
                }
            }
        #endregion

        void m_cancelButton_Click (object sender, EventArgs e)
            {
            DialogResult = DialogResult.Cancel;
            Close ();
            }

        void m_okButton_Click (object sender, EventArgs e)
            {
            // With nothing checked the click is ignored and the dialog stays open without a
            // result.
            if (m_propertyTreeView.CheckedPropertyContainer.Count < 1)
                return;

            PropertyContainer propertyContainer = m_propertyTreeView.CheckedPropertyContainer[0];
            IECProperty ecProperty = propertyContainer.Property;
            // The fully qualified form is returned only when it is requested and the tree is not
            // in common-properties mode. In that mode the short specifier is always used.
            string returnValue = propertyContainer.PropertySpecifierString (ReturnFullyQualifiedPropertyName && !CommonPropertiesMode);

            // Set the property name in the parameter context
            string context = ContainerHelper.GetStringPropertyValue(m_parameterStatement, "ReplacementLocatorContext.Context");
            context = ParameterSelectorContextHelper.SetPropertyName (context, ecProperty.Name);
            if (null != m_parameterStatement)
                m_parameterStatement.SetAsString("ReplacementLocatorContext.Context", context);

            // Apply the ECProperty selection to the statement (UI tools work with the members by value, not reference)
            if (ParameterSelectorHelper.TrySetParameterValue (ref m_parameterStatement, returnValue, propertyContainer.PropertySpecifierDisplayString))
                {
                // Related items get the CLR type of the chosen property, which keeps them in step
                // with this parameter. See GetSystemTypeOfProperty for the mapping.
                ParameterSelectorHelper.SetTypeOnRelatedItems (m_rule, m_parameterStatement, GetSystemTypeOfProperty (ecProperty),true);

                ParameterSelectorHelper.SetPropertyParameterContextOnRelatedItems (m_rule, m_parameterStatement, context, true);
                DialogResult = DialogResult.OK;
                }
            else
                {
                DialogResult = DialogResult.Cancel;
                }

            Close ();
            }

        /// <summary>
        /// Maps a property to a type for related items. A primitive gives its native CLR type, an
        /// array gives IECArrayType and a struct gives IECClass. Any other kind gives null.
        /// </summary>
        static Type GetSystemTypeOfProperty(IECProperty property)
            {
            if (property.Type is IECPrimitiveType)
                return ((IECPrimitiveType)property.Type).NativeCLRType;
            else if (property.Type is IECArrayType)
                return typeof(IECArrayType);
            else if (property.Type is IECClass)
                return typeof(IECClass);
            return null;
            }

        void PropertyTreeView_AfterCheck (object sender, TreeViewEventArgs e)
            {
            EnableOrDisableOkButton ();
            }

#region Class Selector Button
        void EnableOrDisableOkButton ()
            {
            // The OK button is enabled only while a property is checked. It is rechecked after a
            // check, a class or schema change and a search change, since each of these can alter
            // what is checked.
            if (m_propertyTreeView.CheckedProperties.Count > 0)
                {
                m_okButton.Enabled = true;
                }
            else
                {
                m_okButton.Enabled = false;
                }
            }

        void m_changeClassButton_Click (object sender, EventArgs e)
            {
            ChangeClass ();
            EnableOrDisableOkButton ();
            }

        void ChangeClass ()
            {
            using (ClassParameterSelector classSelector = new ClassParameterSelector ())
                {
                // The starting schema comes from the tree's current class if there is one,
                // otherwise from the first listed schema.
                IECSchema curSchema = null;
                if (null != m_propertyTreeView.Class)
                    curSchema = m_propertyTreeView.Class.Schema;
                else if (m_schemas.Count > 0)
                    curSchema = m_schemas[0];
                else
                    {
                    // When there is no schema to start from, the user picks one first.
                    // ChangeSchema then calls ChangeClass itself with the new schema, and
                    // curSchema stays null here, so this call shows no class dialog of its own.
                    ChangeSchema ();
                    }
                if (null != curSchema)
                    {
                    classSelector.Schema = curSchema;
                    classSelector.CheckedClass = m_propertyTreeView.Class;
                    classSelector.ShowChangeSchemaButton = ShowSchemaChangeButton;
                    classSelector.RestrictDisplayClasses = m_classTypeFilter;
                    classSelector.Connection = m_connection;
                    classSelector.StartPosition = FormStartPosition.CenterParent;

                    classSelector.ShowDialog (this);
                    if (DialogResult.OK == classSelector.DialogResult)
                        {
                        // Only the tree's class and the label are updated from the dialog. The
                        // schema full name and class name go into the context so the next
                        // SetParameterInfo restores this class.
                        m_propertyTreeView.Class = classSelector.CheckedClass;

                        if (null != m_parameterStatement)
                            {
                            string context = ContainerHelper.GetStringPropertyValue(m_parameterStatement, "ReplacementLocatorContext.Context");
                            context = ParameterSelectorContextHelper.SetSchemaName (context, classSelector.CheckedClass.Schema.FullName);
                            context = ParameterSelectorContextHelper.SetClassName (context, classSelector.CheckedClass.Name);
                            m_parameterStatement.SetAsString ("ReplacementLocatorContext.Context", context);
                            }

                        m_classNameLabel.Text = classSelector.CheckedClass.DisplayLabel;
                        }
                    }
                }
            }
#endregion
#region Schema Selector Button
        void m_changeSchema_Click (object sender, EventArgs e)
            {
            ChangeSchema ();
            EnableOrDisableOkButton ();
            }

        void ChangeSchema ()
            {
            using (SchemaParameterSelector schemaSelector = new SchemaParameterSelector ())
                {
                IECSchema curSchema = null;
                if (null != m_propertyTreeView.Class)
                    {
                    curSchema = m_propertyTreeView.Class.Schema;
                    }

                // The connection is fixed for this dialog, so switching connections is not
                // offered.
                schemaSelector.Connection = m_connection;
                schemaSelector.CheckedSchema = curSchema;
                schemaSelector.ShowChangeConnectionButton = false;
                schemaSelector.StartPosition = FormStartPosition.CenterParent;

                schemaSelector.ShowDialog (this);

                if (DialogResult.OK == schemaSelector.DialogResult)
                    {
                    curSchema = schemaSelector.CheckedSchema;
                    if (null != curSchema)
                        {
                        // Schemas are compared by FullName. Picking the schema that is already
                        // shown changes nothing and does not reopen the class dialog.
                        if (null == m_propertyTreeView.Class || m_propertyTreeView.Class.Schema.FullName != curSchema.FullName)
                            {
                            // The chosen schema goes to index 0 and the older ones stay behind it.
                            // Since the tree's class is cleared next, ChangeClass takes
                            // m_schemas[0] and opens the class dialog on the new schema.
                            if (null != m_schemas && m_schemas.Count > 0)
                                m_schemas.Insert(0, curSchema);
                            else
                                {
                                m_schemas = new List<IECSchema>();
                                m_schemas.Add (curSchema);
                                }

                            // The class must be cleared before ChangeClass. Otherwise ChangeClass
                            // would start from the old class's schema instead of the one just
                            // inserted.
                            m_propertyTreeView.Class = null;
                            ChangeClass();
                            }
                        }
                    }
                }
            }
        #endregion

        #region TreeView Search

        private void m_propertySearchTextBox_TextChanged (object sender, EventArgs e)
            {
            // The filter can hide or uncheck the current choice, so the OK state is recomputed.
            m_propertyTreeView.PropertyFilterString = m_propertySearchTextBox.Text;
            EnableOrDisableOkButton ();
            }

        private void m_clearSearchButton_Click (object sender, EventArgs e)
            {
            // Setting the text raises TextChanged, which clears the tree filter and refreshes the
            // OK button.
            m_propertySearchTextBox.Text = "";
            }
        #endregion

        private void m_propertyTreeView_DoubleClick(object sender, EventArgs e)
            {
            // A double click or choice in the tree goes through the same checks as the OK button,
            // and only while it is enabled.
            if (m_okButton.Enabled)
                m_okButton_Click (this, new EventArgs ());
            }

        #region Designer Properties
        private IECClass Class
            {
            get { return m_ecClass; }
            set 
                {
                m_ecClass = value;

                if (null != value)
                    {
                    m_classNameLabel.Text = value.DisplayLabel;
                    }
                else
                    {
                    m_classNameLabel.Text = LocalizedStrings.SelectAClass;
                    }
                }
            }

        public bool ShowClassChangeButton
            {
            get
                {
                // True if either button that can change the class is visible.
                return m_changeClassOrSchemaSplitButton.Visible || m_changeClassButton.Visible;
                }
            set
                {
                if (value)
                    {
                    // The split button already changes the class with its main click, so the plain
                    // class button is shown only when the split button is hidden.
                    if (m_changeClassOrSchemaSplitButton.Visible)
                        m_changeClassButton.Visible = false;//don't show both buttons at the same time
                    else
                        m_changeClassButton.Visible = true;
                    m_classChangeEnabled = true;//we only enable class change buttons if schema change is disabled
                    }
                else
                    m_changeClassOrSchemaSplitButton.Visible =
                        m_changeClassButton.Visible = m_classChangeEnabled = false;
                }
            }

        public bool ShowSchemaChangeButton
            {
            get
                {
                return m_changeClassOrSchemaSplitButton.Visible;
                }
            set
                {
                bool show = value;
                // Without a connection there is nothing to pick a schema from, so the split button
                // stays hidden whatever value is set.
                if (null == m_connection)
                    show = false;//don't show schema change buttons if there is no connection
                m_changeClassOrSchemaSplitButton.Visible = show;
                // The plain class button replaces the split button only while class change is
                // still enabled.
                m_changeClassButton.Visible = !show && m_classChangeEnabled;
                }
            }
        public PropertyTypeFilter RestrictDisplayedProperties
            {
            get { return m_propertyTreeView.RestrictDisplayedProperties; }
            set { m_propertyTreeView.RestrictDisplayedProperties = value; }
            }

        public bool ReturnFullyQualifiedPropertyName
            {
            get { return m_returnFullyQualifiedName; }
            set { m_returnFullyQualifiedName = value; }
            }

        internal bool CommonPropertiesMode
            {
            get { return m_propertyTreeView.CommonPropertiesMode; }
            set { m_propertyTreeView.CommonPropertiesMode = value; }
            }

        public IECProperty SelectedProperty
            {
            get
                {
                // The tree is single select, so the first checked property is the choice. Returns
                // null when nothing is checked.
                if (m_propertyTreeView.CheckedProperties.Count > 0)
                    return m_propertyTreeView.CheckedProperties[0];
                return null;
                }
            }
        #endregion

        #region Designer
        protected override void Dispose (bool disposing)
            {
            if (disposing && null != components)
                components.Dispose ();
            base.Dispose (disposing);
            }

        private void InitializeComponent ()
            {
            // This form creates the components container, so Dispose frees the components
            // registered in it.
            components = new Container ();
            ComponentResourceManager resources = new ComponentResourceManager (typeof (PropertyParameterSelector));
            m_classNameLabel = new Label ();
            m_okButton = new Button ();
            m_cancelButton = new Button ();
            m_propertyTreeView = new PropertyTreeView ();
            m_toolStrip = new ToolStrip ();
            m_searchLabel = new ToolStripLabel ();
            m_propertySearchTextBox = new ToolStripTextBox ();
            m_changeClassOrSchemaSplitButton = new ToolStripSplitButton ();
            changeSchemaToolStripMenuItem = new ToolStripMenuItem ();
            m_clearSearchButton = new ToolStripButton ();
            m_changeClassButton = new ToolStripButton ();
            m_toolStrip.SuspendLayout ();
            SuspendLayout ();

            resources.ApplyResources (m_classNameLabel, "m_classNameLabel");
            m_classNameLabel.Name = "m_classNameLabel";

            resources.ApplyResources (m_okButton, "m_okButton");
            m_okButton.Name = "m_okButton";
            m_okButton.UseVisualStyleBackColor = true;
            m_okButton.Click += new EventHandler (m_okButton_Click);

            resources.ApplyResources (m_cancelButton, "m_cancelButton");
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.Name = "m_cancelButton";
            m_cancelButton.UseVisualStyleBackColor = true;
            m_cancelButton.Click += new EventHandler (m_cancelButton_Click);

            resources.ApplyResources (m_propertyTreeView, "m_propertyTreeView");
            m_propertyTreeView.CheckPropertiesByDefault = false;
            m_propertyTreeView.Class = null;
            m_propertyTreeView.CommonPropertiesMode = false;
            m_propertyTreeView.Name = "m_propertyTreeView";
            m_propertyTreeView.PropertyFilterString = null;
            m_propertyTreeView.RestrictDisplayedProperties = PropertyTypeFilter.ShowAll;
            m_propertyTreeView.ShowArrayProperties = false;
            m_propertyTreeView.ShowNodeToolTips = true;
            m_propertyTreeView.ShowStructProperties = false;
            // Single selection without check boxes. The OK handler and SelectedProperty read only
            // element 0.
            m_propertyTreeView.TreeDisplayMode = TreeDisplayMode.SingleSelectNoCheckBoxes;
            m_propertyTreeView.AfterCheck += new TreeViewEventHandler (PropertyTreeView_AfterCheck);
            m_propertyTreeView.PropertyChosenEvent += new EventHandler (m_propertyTreeView_DoubleClick);

            m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            m_toolStrip.Items.AddRange (new ToolStripItem[] { m_searchLabel, m_propertySearchTextBox, m_changeClassOrSchemaSplitButton, m_clearSearchButton, m_changeClassButton });
            resources.ApplyResources (m_toolStrip, "m_toolStrip");
            m_toolStrip.Name = "m_toolStrip";
            m_toolStrip.Stretch = true;

            m_searchLabel.Name = "m_searchLabel";
            resources.ApplyResources (m_searchLabel, "m_searchLabel");

            m_propertySearchTextBox.BorderStyle = BorderStyle.FixedSingle;
            m_propertySearchTextBox.Name = "m_propertySearchTextBox";
            resources.ApplyResources (m_propertySearchTextBox, "m_propertySearchTextBox");
            m_propertySearchTextBox.TextChanged += new EventHandler (m_propertySearchTextBox_TextChanged);

            m_changeClassOrSchemaSplitButton.Alignment = ToolStripItemAlignment.Right;
            m_changeClassOrSchemaSplitButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_changeClassOrSchemaSplitButton.DropDownItems.AddRange (new ToolStripItem[] { changeSchemaToolStripMenuItem });
            resources.ApplyResources (m_changeClassOrSchemaSplitButton, "m_changeClassOrSchemaSplitButton");
            m_changeClassOrSchemaSplitButton.Name = "m_changeClassOrSchemaSplitButton";
            // The main part of the split button changes the class, and its drop-down item changes
            // the schema.
            m_changeClassOrSchemaSplitButton.ButtonClick += new EventHandler (m_changeClassButton_Click);

            changeSchemaToolStripMenuItem.Name = "changeSchemaToolStripMenuItem";
            resources.ApplyResources (changeSchemaToolStripMenuItem, "changeSchemaToolStripMenuItem");
            changeSchemaToolStripMenuItem.Click += new EventHandler (m_changeSchema_Click);

            m_clearSearchButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_clearSearchButton.ForeColor = SystemColors.ControlText;
            resources.ApplyResources (m_clearSearchButton, "m_clearSearchButton");
            m_clearSearchButton.Name = "m_clearSearchButton";
            m_clearSearchButton.Click += new EventHandler (m_clearSearchButton_Click);

            m_changeClassButton.Alignment = ToolStripItemAlignment.Right;
            m_changeClassButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources (m_changeClassButton, "m_changeClassButton");
            m_changeClassButton.Name = "m_changeClassButton";
            m_changeClassButton.Click += new EventHandler (m_changeClassButton_Click);

            AcceptButton = m_okButton;
            resources.ApplyResources (this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_cancelButton;
            Controls.Add (m_cancelButton);
            Controls.Add (m_okButton);
            Controls.Add (m_classNameLabel);
            Controls.Add (m_toolStrip);
            Controls.Add (m_propertyTreeView);
            Name = "PropertyParameterSelector";
            ShowIcon = false;
            m_toolStrip.ResumeLayout (false);
            m_toolStrip.PerformLayout ();
            ResumeLayout (false);
            PerformLayout ();
            }
        #endregion
        }
        #endregion
    
    /// <summary>
    /// A list of choices with OK and Cancel; OK writes the chosen item's value into the parameter
    /// statement. The selectors below fill the list.
    /// </summary>
    public abstract class ListParameterSelector : Form, IRuleParameterValueSelector
        {
        protected readonly ListBox m_list = new ListBox ();
        IECNamedValueContainer m_parameterStatement;

        protected ListParameterSelector ()
            {
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            ok.Click += (sender, e) => { DialogResult = null == m_list.SelectedItem ? DialogResult.None : OnOk (); };
            m_list.Dock = DockStyle.Fill;
            m_list.FormattingEnabled = true;
            m_list.Format += (sender, e) => e.Value = GetItemLabel (e.ListItem);
            Controls.Add (m_list);
            Controls.Add (ok);
            Controls.Add (cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ShowIcon = false;
            }

        public RepositoryConnection Connection { get; set; }

        public virtual bool RequiresConnection { get { return true; } }

        public IECNamedValueContainer ParameterInstance { get { return m_parameterStatement; } }

        public bool ShowAdvancedConfigurationOptions { get; set; }

        public virtual bool SupportsContextType (string parameterContextType) { return true; }

        public bool SupportsType (string parameterType)
            {
            return RuleEditorHelper.TypeNameMatchesSupportedType (parameterType, new Type[] { typeof (string) });
            }

        public void SetParameterInfo (RepositoryConnection connection, ECRule rule, IECNamedValueContainer parameterStatement, string parameterContextType, string parameterContext, string parameterTypeName, bool parameterRequiresAssignment)
            {
            Connection = connection;
            m_parameterStatement = parameterStatement;
            FillList (parameterContext);
            string startingValue;
            if (ParameterSelectorHelper.TryGetStartingValue (parameterStatement, out startingValue))
                foreach (object item in m_list.Items)
                    if (GetItemValue (item) == startingValue)
                        m_list.SelectedItem = item;
            }

        /// <summary>The starting value of the parameter is its label.</summary>
        public static string GetLocalizedDisplayLabel (IECNamedValueContainer parameter, int parameterId, string contextType, string typeName)
            {
            string startingValue;
            return ParameterSelectorHelper.TryGetStartingValue (parameter, out startingValue) ? startingValue : null;
            }

        protected abstract void FillList (string parameterContext);

        protected abstract string GetItemValue (object item);

        protected abstract string GetItemLabel (object item);

        /// <summary>Without a parameter statement the choice is only kept (dialog use); else it is written there.</summary>
        protected virtual DialogResult OnOk ()
            {
            if (null == m_parameterStatement)
                return DialogResult.OK;
            return ParameterSelectorHelper.TrySetParameterValue (ref m_parameterStatement, GetItemValue (m_list.SelectedItem), GetItemLabel (m_list.SelectedItem)) ? DialogResult.OK : DialogResult.Cancel;
            }
        }

    /// <summary>Picks a schema of the connection (or of the context's schema name); the value is its full name.</summary>
    public class SchemaParameterSelector : ListParameterSelector
        {
        public IECSchema CheckedSchema
            {
            get { return m_list.SelectedItem as IECSchema; }
            set { SetSchemas (null == value ? new List<IECSchema> () : new List<IECSchema> { value }); m_list.SelectedItem = value; }
            }

        public bool ShowChangeConnectionButton { get; set; }

        protected override void OnLoad (EventArgs e)
            {
            if (null != Connection && 0 == m_list.Items.Count)
                FillList (null);
            base.OnLoad (e);
            }

        protected override void FillList (string parameterContext)
            {
            List<IECSchema> schemas;
            if (null != parameterContext && ParameterSelectorContextHelper.TryGetSchemasFromContext (Connection, parameterContext, out schemas))
                SetSchemas (schemas);
            else if (null != Connection)
                SetSchemas (PersistenceServiceFactory.GetService ().GetConnectionSchemas (Connection, true));
            }

        void SetSchemas (List<IECSchema> schemas)
            {
            IECSchema selected = m_list.SelectedItem as IECSchema;
            foreach (IECSchema schema in schemas)
                if (!m_list.Items.Contains (schema))
                    m_list.Items.Add (schema);
            m_list.SelectedItem = selected;
            }

        protected override string GetItemValue (object item) { return ((IECSchema)item).FullName; }

        protected override string GetItemLabel (object item) { return ((IECSchema)item).DisplayLabel; }
        }

    /// <summary>Picks a class of a schema; the value is the class name.</summary>
    public class ClassParameterSelector : ListParameterSelector
        {
        IECSchema m_schema;

        public override bool RequiresConnection { get { return false; } }

        public IECSchema Schema
            {
            get { return m_schema; }
            set { m_schema = value; FillClasses (); }
            }

        public IECClass CheckedClass
            {
            get { return m_list.SelectedItem as IECClass; }
            set { m_list.SelectedItem = value; }
            }

        public bool ShowChangeSchemaButton { get; set; }

        public ClassTypeFilter RestrictDisplayClasses { get; set; }

        protected override void OnLoad (EventArgs e)
            {
            FillClasses ();
            base.OnLoad (e);
            }

        protected override void FillList (string parameterContext)
            {
            List<IECSchema> schemas;
            if (ParameterSelectorContextHelper.TryGetSchemasFromContext (Connection, parameterContext, out schemas))
                Schema = schemas[0];
            }

        void FillClasses ()
            {
            IECClass selected = CheckedClass;
            m_list.Items.Clear ();
            if (null == m_schema)
                return;
            foreach (IECClass ecClass in m_schema)
                {
                bool isRelationship = ecClass is IECRelationshipClass;
                if ((ClassTypeFilter.DoNotShowRelationships == RestrictDisplayClasses && isRelationship) ||
                    (ClassTypeFilter.OnlyShowRelationships == RestrictDisplayClasses && !isRelationship))
                    continue;
                m_list.Items.Add (ecClass);
                }
            m_list.SelectedItem = selected;
            }

        protected override string GetItemValue (object item) { return ((IECClass)item).Name; }

        protected override string GetItemLabel (object item) { return ((IECClass)item).DisplayLabel; }
        }

    /// <summary>Picks the repository of the connection; the value is its location.</summary>
    public class RepositoryParameterSelector : ListParameterSelector
        {
        protected override void FillList (string parameterContext)
            {
            m_list.Items.Clear ();
            if (null != Connection)
                m_list.Items.Add (Connection.RepositoryIdentifier);
            }

        protected override string GetItemValue (object item) { return ((RepositoryIdentifier)item).Location; }

        protected override string GetItemLabel (object item) { return ((RepositoryIdentifier)item).Location; }
        }

    /// <summary>Picks a folder below the starting folder (or the current one); the value is its path.</summary>
    public class FolderParameterSelector : ListParameterSelector
        {
        public override bool RequiresConnection { get { return false; } }

        protected override void FillList (string parameterContext)
            {
            string startingValue;
            string root = ParameterSelectorHelper.TryGetStartingValue (ParameterInstance, out startingValue) && System.IO.Directory.Exists (startingValue)
                ? System.IO.Path.GetDirectoryName (System.IO.Path.GetFullPath (startingValue).TrimEnd (System.IO.Path.DirectorySeparatorChar)) ?? startingValue
                : Environment.CurrentDirectory;
            m_list.Items.Clear ();
            m_list.Items.Add (root);
            m_list.Items.AddRange (System.IO.Directory.GetDirectories (root));
            }

        protected override string GetItemValue (object item) { return (string)item; }

        protected override string GetItemLabel (object item) { return (string)item; }
        }

    /// <summary>Takes a number with its unit ("2.5 m"); the value is the number, the unit is shown.</summary>
    public class UnitizedParameterSelector : ListParameterSelector
        {
        readonly TextBox m_valueBox = new TextBox { Dock = DockStyle.Top };

        public UnitizedParameterSelector ()
            {
            Controls.Add (m_valueBox);
            m_valueBox.TextChanged += (sender, e) => { m_list.Items.Clear (); m_list.Items.Add (m_valueBox.Text); m_list.SelectedIndex = 0; };
            }

        public override bool RequiresConnection { get { return false; } }

        protected override void FillList (string parameterContext)
            {
            string startingValue;
            m_valueBox.Text = ParameterSelectorHelper.TryGetStartingValue (ParameterInstance, out startingValue) ? startingValue : "0";
            }

        protected override DialogResult OnOk ()
            {
            double value;
            string number = GetItemValue (m_list.SelectedItem);
            if (!double.TryParse (number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value))
                return DialogResult.None;
            return base.OnOk ();
            }

        protected override string GetItemValue (object item) { return ((string)item).Trim ().Split (' ')[0]; }

        protected override string GetItemLabel (object item) { return ((string)item).Trim (); }
        }
}
