namespace Bentley.MicroStation.Print
    {
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Diagnostics.CodeAnalysis;
    using Bentley.Print;

    // QueryPrintStyleSection Class
    /// <summary>
    ///  The Query PrintStyle section of a PrintStyle.<br/>
    /// </summary>
    public class QueryPrintStyleSection : IQueryPrintStyleSection
        {
        private IPrintStyle         m_owner;
        private bool                m_isCustomPropertiesDefined;
        private List<SettingsCustomProperty> m_customProperties;
        private bool                m_isModelNameDefined;
        private string              m_modelName;
        private bool                m_isPrintStyleNameDefined;
        private string              m_printStyleName;
        private List<string>        m_unprocessedItems;

        /// <summary> Creates an empty Query PrintStyle section. </summary>
        /// <param name="owner">The PrintStyle that contains this settings section.</param>
        public QueryPrintStyleSection (IPrintStyle owner)
            {
            m_owner            = owner;
            m_customProperties = new List<SettingsCustomProperty>();
            m_unprocessedItems = new List<string>();

            Clear();
            }
        #region IPrintStyleSection interface

        /// <summary>
        ///  Clears all settings values within this section and resets the section to the empty state.
        /// </summary>
        /// <returns>true if the section is cleared.</returns>
        public bool Clear()
            {
            ClearData();
            m_unprocessedItems.Clear();

            return true;
            }
        /// <summary>
        ///  Clears all settings data and returns the section to the empty state.
        /// </summary>
        /// <returns>
        ///  true if the section is cleared.
        /// </returns>
        public bool ClearData()
            {
            m_isCustomPropertiesDefined = false;
            m_customProperties.Clear();
            m_isModelNameDefined = false;
            m_modelName = null;
            m_isPrintStyleNameDefined = false;
            m_printStyleName = null;

            return true;
            }
        /// <summary>
        ///  Determines if the section has any setting.<br/>
        /// </summary>
        public bool IsEmpty
            {
            get
                {
                if (m_isCustomPropertiesDefined ||
                    m_isModelNameDefined ||
                    m_isPrintStyleNameDefined)
                    return false;

                return true;
                }
            }
        /// <summary>
        ///  Returns the PrintStyleSectionType.
        /// </summary>
        public PrintStyleSectionType Type
            {
            get { return PrintStyleSectionType.Query; }
            }
        /// <summary>
        ///  Returns the XML name of the Query PrintStyle section.
        /// </summary>
        public string Name
            {
            get { return s_name; }
            }
        /// <summary>
        ///  Returns the PrintStyle that owns this section.
        /// </summary>
        public IPrintStyle Settings
            {
            get { return m_owner; }
            }
        /// <summary>
        ///  Merges the inputSettingsSection into this section.
        /// </summary>
        /// <param name="inputSettingsSection">The input PrintStyle section that is merged into this section.</param>
        /// <returns>
        ///  true if the settings section was merged.
        /// </returns>
        public bool Merge (IPrintStyleSection inputSettingsSection)
            {
            if (inputSettingsSection == null)
                return false;

            // The cast throws if the input section is not a Query section. Null is handled above
            // by returning false.
            IQueryPrintStyleSection  inSection = (IQueryPrintStyleSection)inputSettingsSection;

            /*------------------------------------------------------------------
              Merge
            ------------------------------------------------------------------*/
            MergeCustomProperties(inSection);
            MergeModelName(inSection);
            MergePrintStyleName(inSection);
            MergeUnprocessedItems(inSection);

            return true;
            }
        /// <summary>
        ///  Merges the given Query print style section into this section.
        /// </summary>
        public void MergeCustomProperties (IQueryPrintStyleSection inSection)
            {
            if (inSection == null)
                return;

            bool    merge = false;
            bool    newSectionIsMorePowerful = true;

            if (inSection.IsCustomPropertiesDefined == true)
                {
                // When this section has no custom properties of its own, the list is cleared so
                // stale entries cannot survive next to the incoming ones.
                if (!IsCustomPropertiesDefined)
                    {
                    CustomProperties.Clear ();
                    merge = true;
                    newSectionIsMorePowerful = true;
                    }
                else if (m_owner.Type <= inSection.Settings.Type)
                    {
                    merge = true;
                    newSectionIsMorePowerful = true;
                    }
                else
                    {
                    merge = true;
                    newSectionIsMorePowerful = false;
                    }
                }

            if (merge)
                {
                if (newSectionIsMorePowerful)
                    {
                    foreach (SettingsCustomProperty newSectionCustomProperty in inSection.CustomProperties)
                        CustomProperties.Add (newSectionCustomProperty.Clone () as SettingsCustomProperty);
                    }
                else
                    {
                    // Walking backwards while inserting at index 0 keeps the input's order. For
                    // example, with input [A,B] and existing [X], the result is [A,B,X].
                    for (int iterator = inSection.CustomProperties.Count - 1; iterator >= 0; iterator--)
                        {
                        SettingsCustomProperty newSectionProperty = inSection.CustomProperties [iterator];
                        CustomProperties.Insert (0, newSectionProperty.Clone () as SettingsCustomProperty);
                        }
                    }

                // This sets the defined flag only if the list ended up non-empty. Merging an empty
                // input list leaves the flag false.
                SetCustomPropertiesModified ();
                }
            }
        /// <summary>
        ///  Merges the given Query print style section ModelName into this section.
        /// </summary>
        public void MergeModelName (IQueryPrintStyleSection inSection)
            {
            if (inSection == null)
                return;

            if (inSection.IsModelNameDefined == true)
                {
                // This uses the same rule as custom properties: take the incoming name if ours is
                // undefined, or if the incoming style's Type is not lower than ours. Otherwise
                // ours is kept.
                if (!IsModelNameDefined)
                    ModelName = inSection.ModelName;
                else if (m_owner.Type <= inSection.Settings.Type)
                        ModelName = inSection.ModelName;
                }
            }
        /// <summary>
        ///  Merges the given Query print style section PrintStyleName into this section.
        /// </summary>
        public void MergePrintStyleName (IQueryPrintStyleSection inSection)
            {
            if (inSection == null)
                return;

            if (inSection.IsPrintStyleNameDefined == true)
                {
                if (!IsPrintStyleNameDefined)
                    this.PrintStyleName = inSection.PrintStyleName;
                else if (m_owner.Type <= inSection.Settings.Type)
                    this.PrintStyleName = inSection.PrintStyleName;
                }
            }
        /// <summary>
        ///  Merges the given Query print style section unprocessed items into this section.
        /// </summary>
        public void MergeUnprocessedItems (IQueryPrintStyleSection inSection)
            {
            if (inSection == null)
                return;

            // Items are appended without checking for duplicates, so merging the same section
            // twice writes each item twice.
            if (inSection.UnprocessedItems.Count > 0)
                {
                foreach (string item in inSection.UnprocessedItems)
                    UnprocessedItems.Add (item);
                }
            }//MergeUnprocessedItems

        /// <summary>
        ///  Returns the Query print style section custom properties
        /// </summary>
        public IList<SettingsCustomProperty> CustomProperties
            {
            get { return m_customProperties; }
            }
        /// <summary>
        ///  if the OutputStyleCustomProperties has modified.
        /// </summary>
        public bool IsCustomPropertiesDefined
            {
            get { return m_isCustomPropertiesDefined; }
            set
                {
                // The flag cannot be true while the list is empty. Setting it true on an empty
                // list leaves it false.
                m_isCustomPropertiesDefined = value;
                if (true == value)
                    {
                    if (null == m_customProperties || m_customProperties.Count == 0)
                        m_isCustomPropertiesDefined = false;
                    }
                }
            }
        /// <summary> set the CustomPropertiesDefined to true </summary>
        public void SetCustomPropertiesModified ()
            {
            IsCustomPropertiesDefined = true;
            }
        /// <summary> is Query print style output ModelName defined? </summary>
        public bool IsModelNameDefined
            {
            get { return m_isModelNameDefined; }
            set
                {
                // The flag stays false while no model name is stored. The setter below ignores
                // null, so once a name is set it can only be removed by ClearData.
                m_isModelNameDefined = value;
                if (null == m_modelName)
                    m_isModelNameDefined = false;
                }
            }
        /// <summary> Get / set the Query print style Output Sheet or ModelName </summary>
        public string ModelName
            {
            set
                {
                // A null assignment is ignored rather than clearing the value. An empty string is
                // accepted and counts as defined.
                if (null != value)
                    {
                    m_modelName = value;
                    IsModelNameDefined = true;
                    }
                }
            get { return m_modelName; }
            }
        /// <summary> is Query print style PrintStyleName defined? </summary>
        public bool IsPrintStyleNameDefined
            {
            get { return m_isPrintStyleNameDefined; }
            set
                {
                m_isPrintStyleNameDefined = value;
                if (null == m_printStyleName)
                    m_isPrintStyleNameDefined = false;
                }
            }
        /// <summary> Get / set the Query print style Output Sheet or PrintStyleName </summary>
        public string PrintStyleName
            {
            set
                {
                // Null is ignored the same way as for ModelName.
                if (null != value)
                    {
                    m_printStyleName = value;
                    IsPrintStyleNameDefined = true;
                    }
                }
            get { return m_printStyleName; }
            }

        /// <summary>
        /// Gets the list of unprocessed xml strings within this section.
        /// </summary>
        public IList<string> UnprocessedItems
            {
            get { return m_unprocessedItems; }
            }

        #endregion

        #region Serialization

        /// <summary>
        ///  Initializes the settings using the default settings file.
        /// </summary>
        /// <param name="xmlDoc">The XML doc.</param>
        /// <returns>
        ///  true if the PrintStyleSection is initialized.<br/>
        ///  Clears all settings data if returning false.
        /// </returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "This is the Xml spec.")]
        public bool InitializeFromXmlDocument (XmlDocument xmlDoc)
            {
            XmlElement  sectionElem = null;

            //  find the Query section
            //  XPath 1.0 doesn't have a case insensitive compare, so we'll compare
            //  against lower case so we are sure to handle the case differences.
            sectionElem = (XmlElement) xmlDoc.SelectSingleNode ("//Section[translate(@Name, 'EQRUY', 'eqruy') = 'query']");

            if (null != sectionElem)
                {
                // Only element children are read. Comment, whitespace and text children are skipped.
                foreach (XmlNode childNode in sectionElem.ChildNodes)
                    {
                    XmlElement elem = childNode as XmlElement;
                    if (null == elem)
                        continue;

                    // Tag names are compared ignoring case. A repeated ModelName or PrintStyleName
                    // tag is overwritten by the last one read, while repeated CustomProperties
                    // blocks add to the list.
                    if (String.Compare(elem.Name, QueryPrintStyleSectionXmlTag.PrintStyleName, true) == 0)
                        {
                        this.PrintStyleName = elem.InnerText;
                        }
                    else if (String.Compare(elem.Name, QueryPrintStyleSectionXmlTag.ModelName, true) == 0)
                        {
                        ModelName = elem.InnerText;
                        }                        
                    else if (String.Compare(elem.Name, QueryPrintStyleSectionXmlTag.CustomProperties, true) == 0)
                        {
                        GetCustomPropertiesFromXmlNode (elem);
                        }
                    else
                        {
                        // Unknown child elements are kept as raw XML so that WriteToXmlDocument
                        // can write them back unchanged.
                        UnprocessedItems.Add(elem.OuterXml);
                        }
                    }
                }

            // return false if the document is empty
            if (!IsEmpty || UnprocessedItems.Count > 0)
                return true;

            return false;
            }
        /// <summary>
        ///  Persists the settings to a settings file.
        /// </summary>
        /// <param name="xmlDoc">The XML doc.</param>
        /// <returns>
        ///  true if the settings is saved.<br/>
        /// </returns>
        public bool WriteToXmlDocument (XmlDocument xmlDoc)
            {
            if (xmlDoc == null)
                return false;
            else if (IsEmpty && UnprocessedItems.Count == 0)
                return false;

            XmlElement  settingsSectionElem;
            XmlDocumentFragment frag;

            settingsSectionElem = xmlDoc.CreateElement("Section");
            settingsSectionElem.SetAttribute("Name", "Query");
            // The Section is appended to the root element if the document has one, otherwise it
            // becomes the root.
            if (null != xmlDoc.DocumentElement)
                xmlDoc.DocumentElement.AppendChild(settingsSectionElem);
            else
                xmlDoc.AppendChild(settingsSectionElem);

            if (IsModelNameDefined)
                {
                frag = CreateTextXmlFragment(xmlDoc, QueryPrintStyleSectionXmlTag.ModelName, ModelName);
                settingsSectionElem.AppendChild(frag);
                }

            if (IsPrintStyleNameDefined)
                {
                frag = CreateTextXmlFragment(xmlDoc, QueryPrintStyleSectionXmlTag.PrintStyleName, PrintStyleName);
                settingsSectionElem.AppendChild(frag);
                }

            if (IsCustomPropertiesDefined)
                {
                frag = this.CreateCustomPropertiesXmlFragment(xmlDoc);
                settingsSectionElem.AppendChild (frag);
                }

            // Write the unprocessed items        
            if (UnprocessedItems.Count > 0)
                {
                foreach (string item in UnprocessedItems)
                    {
                    frag = xmlDoc.CreateDocumentFragment();
                    // Setting InnerXml reparses each stored item, so an item that is not
                    // well-formed throws here.
                    frag.InnerXml = item;
                    settingsSectionElem.AppendChild (frag);
                    }
                }

            return true;
            }//WriteToXmlDocument        

        /// <summary>
        /// Creates a single text XML fragment
        /// </summary>
        /// <param name="xmlDoc">Parent XML document</param>
        /// <param name="name">XML element name.</param>
        /// <param name="data">Text to be placed in the new element.</param>
        /// <returns>
        /// A single XML element that contains the text. For example:
        ///   &lt;name&gt;data&lt;/name&gt;
        /// </returns>
        public XmlDocumentFragment CreateTextXmlFragment (XmlDocument xmlDoc, string name, string data)
            {
            // Returns null for any null argument. Callers append the result without checking, so a
            // null Name or Value in a custom property would reach AppendChild(null).
            if ((xmlDoc == null) ||
                      (name == null) ||
                        (data == null))
                return null;

            XmlElement  elem;
            XmlDocumentFragment frag = xmlDoc.CreateDocumentFragment();

            elem = xmlDoc.CreateElement(name);
            XmlText     text = xmlDoc.CreateTextNode(data);
            elem.AppendChild(text);
            frag.AppendChild(elem);

            return frag;
            }
        
        #region Custom Property

        /// <summary>
        /// Creates one CustomProperty element.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        /// <param name="customProperty">The customProperty.</param>
        /// <returns>
        /// A customProperty XML fragment.<br/>
        /// For example:<br/>
        ///   &lt;CustomProperty&gt;<br/>,
        ///     &lt;Name&gt;name&lt;/Name&gt;<br/>,
        ///     &lt;Type&gt;Literal&lt/Type&gt;<br/>,
        ///     &lt;Value&gt;value&lt;/Value&gt;<br/>,
        ///   &lt;/CustomProperty&gt;
        /// </returns>
        public XmlDocumentFragment CreateCustomPropertyXmlFragment(XmlDocument xmlDoc, SettingsCustomProperty customProperty)
            {
            if ((xmlDoc == null) || (customProperty == null))
                return null;

            XmlElement settingsPropertyElem;
            XmlDocumentFragment frag = xmlDoc.CreateDocumentFragment();

            settingsPropertyElem = xmlDoc.CreateElement(QueryPrintStyleSectionXmlTag.CustomProperty);
            
            // Type is written before Name, while the doc example shows Name first. The reader
            // accepts either order.
            XmlDocumentFragment childFrag = CreateTextXmlFragment(xmlDoc, QueryPrintStyleSectionXmlTag.Type, customProperty.Type.ToString());
            settingsPropertyElem.AppendChild(childFrag);

            childFrag = CreateTextXmlFragment(xmlDoc, QueryPrintStyleSectionXmlTag.Name, customProperty.Name);
            settingsPropertyElem.AppendChild(childFrag);

            // Value is written only for Literal properties. A SystemVariable property saves just
            // its name and type.
            if (SettingsCustomPropertyType.Literal == customProperty.Type)
                {
                childFrag = CreateTextXmlFragment(xmlDoc, QueryPrintStyleSectionXmlTag.Value, customProperty.Value);
                settingsPropertyElem.AppendChild(childFrag);
                }
            
            frag.AppendChild(settingsPropertyElem);

            return frag;
            }

        /// <summary>
        ///  Creates a CustomProperties element.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        /// <returns>
        /// An xml CustomProperties fragment containing CustomProperty XmlElements.<br/>
        /// For example:<br/>
        ///   &lt;CustomProperties&gt;<br/>
        ///     CustomProperty elements<br/>
        ///     ....<br/>
        ///   &lt;/CustomProperties&gt;<br/>
        /// </returns>
        XmlDocumentFragment CreateCustomPropertiesXmlFragment(XmlDocument xmlDoc)
            {
            if (xmlDoc == null)
                return null;

            XmlElement settingsElem;
            XmlDocumentFragment frag = xmlDoc.CreateDocumentFragment();

            settingsElem = xmlDoc.CreateElement(QueryPrintStyleSectionXmlTag.CustomProperties);

            foreach (SettingsCustomProperty customProperty in CustomProperties)
                {
                XmlDocumentFragment settingsPropertyFrag = CreateCustomPropertyXmlFragment(xmlDoc, customProperty);
                settingsElem.AppendChild(settingsPropertyFrag);
                }

            frag.AppendChild(settingsElem);
            return frag;
            }

        /// <summary> Initializes the corresponding custom property if the input elment node is a custom property node. </summary>
        /// <param name="xmlNode">The input XmlElement node.</param>
        /// <returns>true if the input node is a custom properties node.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "This is the Xml spec.")]
        private bool GetCustomPropertiesFromXmlNode (XmlNode xmlNode)
            {
            if (null == xmlNode)
                return false;

            SettingsCustomProperty customProperty;
            foreach (XmlNode propertyNode in xmlNode.ChildNodes)
                {
                // Each child of CustomProperties is treated as one property regardless of its tag
                // name. Unrecognized Type text leaves the constructor's default type.
                customProperty = new SettingsCustomProperty();
                foreach (XmlNode childNode in propertyNode.ChildNodes)
                    {
                    if (String.Compare (childNode.Name, QueryPrintStyleSectionXmlTag.Type, true) == 0)
                        {
                        if (String.Compare (childNode.InnerText, SettingsCustomPropertyType.Literal.ToString(), true) == 0)
                            customProperty.Type = SettingsCustomPropertyType.Literal;
                        else if (String.Compare (childNode.InnerText, SettingsCustomPropertyType.SystemVariable.ToString(), true) == 0)
                            customProperty.Type = SettingsCustomPropertyType.SystemVariable;
                        }
                    else if (String.Compare(childNode.Name, QueryPrintStyleSectionXmlTag.Name, true) == 0)
                        {
                        customProperty.Name = childNode.InnerText;
                        }
                    else if (String.Compare (childNode.Name, QueryPrintStyleSectionXmlTag.Value, true) == 0)
                        {
                        customProperty.Value = childNode.InnerText;
                        }
                    }

                // A property is kept only if it has a Literal or SystemVariable type and a Name
                // element. A missing Value is allowed.
                if ( ((SettingsCustomPropertyType.Literal == customProperty.Type) || (SettingsCustomPropertyType.SystemVariable == customProperty.Type))
                    && (null != customProperty.Name))
                    CustomProperties.Add (customProperty);
                }

            // This checks the whole list, not just what was read here, so entries that already
            // existed can also set the defined flag.
            if (CustomProperties.Count > 0)
                SetCustomPropertiesModified ();

            return (CustomProperties.Count > 0);
            }//GetCustomPropertiesFromXmlNode
        #endregion

        #endregion //Serialization

        private static string s_name = "Query";
        }
    }
