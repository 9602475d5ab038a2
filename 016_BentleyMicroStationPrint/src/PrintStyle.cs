/*
 * Holds a print style as a list of typed sections and reads and writes it as XML. Loading from a
 * file or a string clears the style, reads the root element's Name and DefaultStyle attributes,
 * and creates a Global or Cad section for each Section element, which the section then fills from
 * the document. Section elements of any other kind are kept as raw XML in UnprocessedItems.
 * Writing builds the root element, lets each section write itself, and then appends the
 * unprocessed items, so unknown sections survive a read and write. Merge combines another style's
 * sections type by type and records its source, and Clone is built on Merge.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Bentley.MicroStation.PrintFoundation;
using Bentley.OSLegacy;
using M = Bentley.MicroStation;
using Bentley.Print;

namespace Bentley.MicroStation.Print
    {
    /*------------------------------------------------------------------------------**//**
    * @bsiclass                                                     7/2009
    +---------------+---------------+---------------+---------------+---------------+------*/
    internal sealed class PrintStyle : IPrintStyle, ICloneable
        {
        /// <summary>
        /// Name a new style carries until one is set or read from XML.
        /// </summary>
        private const string                default_style_name      = "PrintStyle";
        private const string                utf8                    = "utf-8";
        private const string                root_node_name          = "PrintStyle";
        private const string                name_attribute          = "Name";
        private const string                defaultstyle_attribute  = "DefaultStyle";
        /// <summary>
        /// DefaultStyle is written as "1" or "0"; on reading, only a value equal to "1" under a
        /// case-insensitive compare gives true.
        /// </summary>
        private const string                string_false            = "0";
        private const string                string_true             = "1";
        /// <summary>
        /// Section elements are found by tag name, and their first attribute is compared
        /// case-insensitively with these type names.
        /// </summary>
        private const string                section_node_name       = "Section";
        private const string                section_type_global     = "Global";
        private const string                section_type_cad        = "Cad";

        /// <summary>
        /// Holds at most one section per PrintStyleSectionType, because AddSection hands back the
        /// existing section instead of adding a second one.
        /// </summary>
        private List<IPrintStyleSection>    m_sections;
        private FileSpec                    m_sourceFspec;
        private PrintStyleType              m_type;
        private string                      m_name;
        private bool                        m_isDefaultStyle;
        /// <summary>
        /// Gains one entry per successful Merge call, holding the merged style's source path (or
        /// null) and its name.
        /// </summary>
        private List<PrintStyleName>        m_mergeList;
        /// <summary>
        /// Raw outer XML of Section elements this class does not parse; they are re-emitted
        /// unchanged when writing.
        /// </summary>
        private List<string>                m_unprocessedItems;

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public PrintStyle()
            {
            // A new style starts with no sections, no source file, the default type and name, and
            // empty merge and unprocessed lists.
            m_sections = new List<IPrintStyleSection>();
            m_sourceFspec = null;
            m_type = default(PrintStyleType);
            m_name = default_style_name;
            m_isDefaultStyle = false;
            m_mergeList = new List<PrintStyleName>();
            m_unprocessedItems = new List<string>();
            }

        /*------------------------------------------------------------------------------**//**
        * Returns true if there are no sections or all sections are empty
        * @bsimethod                                                    09/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool IsEmpty
            {
            get
                {
                // A style with no sections counts as empty; otherwise a single non-empty section
                // makes the whole style non-empty.
                if (0 == m_sections.Count) return true;
                foreach (IPrintStyleSection section in m_sections)
                    {
                    if (!section.IsEmpty)
                        return false;
                    }
                return true;
                }
            }

        /*------------------------------------------------------------------------------**//**
        * Get/set the file specification of the loaded style.
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public FileSpec SourceFspec
            {
            get { return m_sourceFspec; }
            set { m_sourceFspec = value; }
            }

        /*------------------------------------------------------------------------------**//**
        * Get/set the type of the style.
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public PrintStyleType Type
            {
            get { return m_type; }
            set { m_type = value; }
            }
            
        /*------------------------------------------------------------------------------**//**
        * Get/set the name of the style instance.
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public string Name
            {
            get { return m_name; }
            set { m_name = value; }
            }
        
        /*------------------------------------------------------------------------------**//**
        * Is the style a "default style"?
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool IsDefaultStyle
            {
            get { return m_isDefaultStyle; }
            set { m_isDefaultStyle = value; }
            }
            
        /*------------------------------------------------------------------------------**//**
        * Get the number of sections in the style
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public int NumSections
            {
            get { return m_sections.Count; }
            }

        /*------------------------------------------------------------------------------**//**
        * Get the list of section types in the style.
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public ICollection<PrintStyleSectionType> SectionTypes
            {
            get
                {
                // A fresh list is built on each read, in section order, so changing it does not
                // alter the style.
                List<PrintStyleSectionType> sectionTypes = new List<PrintStyleSectionType>();
                foreach (IPrintStyleSection section in m_sections)
                    {
                    sectionTypes.Add (section.Type);
                    }
                return sectionTypes;
                }
            }
            
        /*------------------------------------------------------------------------------**//**
        * Get list of styles merged to form the style
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public ICollection<PrintStyleName> MergeList
            {
            // Returns the live list, so callers such as Clone can clear and refill it directly.
            get { return m_mergeList; }
            }
            
        /*------------------------------------------------------------------------------**//**
        * Get list of unprocessed items found in file
        * @bsimethod                                                    6/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        public IList<string> UnprocessedItems
            {
            // Also returns the live list, which CreateInstanceFromXmlDocument and Clone add to.
            get { return m_unprocessedItems; }
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    09/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool InitializeFromFile (FileSpec sourceFspec)
            {
            // A null spec, or one with no Ufs path, fails before anything is cleared.
            if (null == sourceFspec || string.IsNullOrEmpty (sourceFspec.Ufs))
                return false;
            // The style is cleared before loading, so an I/O or parse failure leaves it without
            // sections and returns false.
            Clear();

            try
                {
                XmlDocument xmlDoc = new XmlDocument ();
                // A null resolver stops the document from fetching external resources, such as a
                // DTD, while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load (sourceFspec.Ufs);
                // SourceFspec is set to a copy of the spec only after parsing; a failed load keeps
                // the previous value, since Clear does not reset it.
                if (CreateInstanceFromXmlDocument (xmlDoc))
                    SourceFspec = sourceFspec.Clone();
                return true;
                }
            catch {}
            return false;
            }


        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    09/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool WriteToFile (FileSpec destinationFspec)
            {
            if (null == destinationFspec || string.IsNullOrEmpty (destinationFspec.Ufs))
                return false;

            try
                {
                // Any exception while building or saving the document is swallowed and reported as
                // false.
                XmlDocument xmlDoc = CreateXmlDocumentFromInstance ();
                xmlDoc.Save (destinationFspec.Ufs);

                return true;
                }
            catch {}
            return false;
            }


        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    09/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool InitializeFromXml (string xml)
            {
            // Null or empty XML fails before the style is cleared.
            if (string.IsNullOrEmpty (xml))
                return false;
            Clear();

            try
                {
                XmlDocument xmlDoc = new XmlDocument ();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml (xml);
                // Unlike InitializeFromFile, this leaves SourceFspec unchanged.
                return CreateInstanceFromXmlDocument (xmlDoc);
                }
            catch {}
            return false;
            }


        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    09/2010
        +---------------+---------------+---------------+---------------+---------------+------*/
        public string WriteToXml ()
            {
            try
                {
                XmlDocument xmlDoc = CreateXmlDocumentFromInstance ();
                // Returns the whole document, XML declaration included, as one string; any failure
                // gives an empty string instead.
                return xmlDoc.OuterXml;
                }
            catch {}
            return string.Empty;
            }


        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public IPrintStyleSection AddSection (PrintStyleSectionType sectionType)
            {
            // Adding a type that already exists returns the existing section, so no duplicate
            // appears and callers share the same object.
            if (SectionExists (sectionType))
                return GetSection (sectionType);

            IPrintStyleSection newSection = null;

            // Only Global, Cad and Query have section classes, and each new section receives this
            // style as its owner.
            if (PrintStyleSectionType.Global == sectionType)
                newSection = new GlobalPrintStyleSection (this);
            else if (PrintStyleSectionType.Cad == sectionType)
                newSection = new CadPrintStyleSection (this);
            else if (PrintStyleSectionType.Query == sectionType)
                newSection = new QueryPrintStyleSection (this);
 
            // Any other type gives null and leaves the list unchanged.
            if (null == newSection)
                return null;

            m_sections.Add (newSection);
            return newSection;
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool RemoveSection (PrintStyleSectionType sectionType)
            {
            if (0 == m_sections.Count) return false;

            foreach (IPrintStyleSection section in m_sections)
                {
                // The first section of the matching type is cleared and then removed. Returning at
                // once stops the loop from continuing over the changed list.
                if (section.Type == sectionType)
                    {
                    section.Clear ();
                    m_sections.Remove (section);
                    return true;
                    }
                }
            return false;
            }
            
        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public IPrintStyleSection GetSection (PrintStyleSectionType sectionType)
            {
            if (0 == m_sections.Count) return null;

            foreach (IPrintStyleSection section in m_sections)
                {
                if (section.Type == sectionType)
                    return section;
                }
            return null;
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool SectionExists (PrintStyleSectionType sectionType)
            {
            if (0 == m_sections.Count) return false;

            foreach (IPrintStyleSection section in m_sections)
                {
                if (section.Type == sectionType)
                    return true;
                }
            return false;
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool Merge(IPrintStyle inputSettings)
            {
            // A null style, or one with no sections, is not merged and adds nothing to the merge
            // list.
            if (null == inputSettings || 0 == inputSettings.NumSections)
                return false;
            
            IPrintStyleSection thisSection;
            // Each input section is merged into the matching section here, which is created first
            // if it is missing. Example: if this style has Global and the input has Global and
            // Cad, Global merges into the existing section and a new Cad section is added and then
            // merged.
            foreach (PrintStyleSectionType curType in inputSettings.SectionTypes)
                {
                thisSection = null;
                if (SectionExists (curType))
                    {
                    thisSection = GetSection (curType);
                    }
                else
                    {
                    thisSection = AddSection (curType);
                    }
                // AddSection returns null for types it cannot create, and such sections are
                // skipped.
                if (null != thisSection)
                    thisSection.Merge (inputSettings.GetSection (curType));
                }
                
                
            // Keep track of merge list
            if (null != inputSettings.SourceFspec && inputSettings.SourceFspec.IsDefinedUfs)
                m_mergeList.Add (new PrintStyleName (inputSettings.SourceFspec.Ufs, inputSettings.Name));
            else   // e.g. settings from in-memory style
                m_mergeList.Add (new PrintStyleName (null, inputSettings.Name));
 
            return true;
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool Clear()
            {
            // Clear also drops the unprocessed items, but Name, IsDefaultStyle, Type and
            // SourceFspec are kept.
            ClearData ();
            m_unprocessedItems.Clear ();
            return true;
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool ClearData()
            {
            // With no sections this returns false and does nothing further.
            if (0 == m_sections.Count) return false;
            foreach (IPrintStyleSection section in m_sections)
                {
                // Each section is cleared before the list itself is emptied.
                section.Clear ();
                }
            m_sections.Clear ();
            m_mergeList.Clear ();
            return true;
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        public object Clone()
            {
            // Sections are copied by merging this style into an empty one, which reuses the
            // per-section Merge logic.
            IPrintStyle clonedStyle = new PrintStyle ();
            clonedStyle.Name = this.m_name;
            clonedStyle.IsDefaultStyle = this.m_isDefaultStyle;
            // The clone receives the same FileSpec reference rather than a copy.
            clonedStyle.SourceFspec = this.m_sourceFspec;
            clonedStyle.Merge (this);
            
            // Merge(this) has just added an entry for this style itself, so the list is emptied
            // and refilled with copies of this style's own merge entries.
            clonedStyle.MergeList.Clear ();
            foreach (PrintStyleName styleName in this.m_mergeList)
                {
                clonedStyle.MergeList.Add (new PrintStyleName (styleName.SourceFileName, styleName.Name));
                }

            // Unprocessed items are copied so that the clone writes the same unparsed sections.
            clonedStyle.UnprocessedItems.Clear ();
            foreach (string str in this.m_unprocessedItems)
                {
                clonedStyle.UnprocessedItems.Add (str);
                }
            return clonedStyle;
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        private XmlDocument CreateXmlDocumentFromInstance()
            {
            XmlDocument xmlDoc = new XmlDocument ();
            
            // The declaration is inserted while the document has no element yet, so it comes
            // first, ahead of the root appended next.
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration ("1.0", utf8, null);
            xmlDoc.InsertBefore (xmldecl, xmlDoc.DocumentElement);

            XmlElement rootNode = xmlDoc.CreateElement (root_node_name);
            rootNode.SetAttribute (name_attribute, m_name);
            rootNode.SetAttribute (defaultstyle_attribute, (false == m_isDefaultStyle) ? string_false : string_true);
            xmlDoc.AppendChild (rootNode);
            
            // Sections write their own content into xmlDoc through the internal interface, in list
            // order.
            foreach (IPrintStyleSection section in m_sections)
                {
                IInternalPrintStyleSection internalSection = section as IInternalPrintStyleSection;
                internalSection.WriteToXmlDocument (xmlDoc);
                }

            // Each unprocessed item is parsed back from its stored XML and appended to the root
            // after all known sections.
            if (UnprocessedItems.Count > 0)
                {
                foreach (string item in this.UnprocessedItems)
                    {
                    XmlDocumentFragment fragment = xmlDoc.CreateDocumentFragment ();
                    fragment.InnerXml = item;
                    rootNode.AppendChild (fragment);
                    }
                }
            return xmlDoc;
            }

        /*------------------------------------------------------------------------------**//**
        * @bsimethod                                                    7/2009
        +---------------+---------------+---------------+---------------+---------------+------*/
        private bool CreateInstanceFromXmlDocument(XmlDocument xmlDoc)
            {
            if (null == xmlDoc) return false;
            
            IPrintStyleSection sectionObj;

            XmlElement rootNode = xmlDoc.DocumentElement;

            // A missing attribute leaves the current Name or IsDefaultStyle in place, because
            // Clear does not reset either one.
            if (rootNode.HasAttribute (name_attribute))
                {
                m_name = rootNode.GetAttribute (name_attribute);
                }
            if (rootNode.HasAttribute (defaultstyle_attribute))
                {
                string defaultStyleStr = rootNode.GetAttribute (defaultstyle_attribute);
                // Example: "1" gives true; "0", "true" or an empty value give false.
                m_isDefaultStyle = (String.Compare (defaultStyleStr, string_true, true) == 0) ? true : false;
                }

            // GetElementsByTagName returns Section elements at any depth in the document, not only
            // direct children of the root.
            XmlNodeList sectionNodes = xmlDoc.GetElementsByTagName (section_node_name);
            foreach (XmlNode sectionNode in sectionNodes)
                {
                XmlAttributeCollection attColl = sectionNode.Attributes;
                // The section type comes from the element's first attribute, whatever that
                // attribute's name; an element without attributes throws, and the calling
                // Initialize method turns that into false.
                string sectionName = attColl[0].Value;
                sectionObj = null;

                IInternalPrintStyleSection internalPrintStyleSection = null;
                // Only Global and Cad map to sections; any other value, Query included, is stored
                // as raw XML. Because AddSection reuses an existing section, a second Global
                // element initializes the same section again.
                if (String.Compare (sectionName, section_type_global, true) == 0)
                    {
                    sectionObj = AddSection (PrintStyleSectionType.Global);
                    }
                else if (String.Compare (sectionName, section_type_cad, true) == 0)
                    {
                    sectionObj = AddSection (PrintStyleSectionType.Cad);
                    }
                else
                    {
                    UnprocessedItems.Add (sectionNode.OuterXml);
                    }
                if (null != sectionObj)
                    {
                    internalPrintStyleSection = sectionObj as IInternalPrintStyleSection;
                    // The section receives the whole document, not just this element. If it fails
                    // to read, it is removed again.
                    if (false == internalPrintStyleSection.InitializeFromXmlDocument (xmlDoc))
                        RemoveSection (sectionObj.Type);
                    }
                }
            // Returns true once the root has been read, whatever happened to the individual
            // sections.
            return true;
            }
        }
    }
