/*
 * Holds the "Global" section of a print style: an optional prncfg file path, an optional printer
 * name, and raw XML for any other child elements. Each value has a defined flag, and IsEmpty is
 * true only when neither flag is set. XML is read from the first "Section" element whose first
 * attribute is Global, and written back as a Section element named Global. Unknown children are
 * kept as raw XML, so they survive a round trip. Merge applies the input's values according to the
 * owners' Type order, and it appends the input's unprocessed items.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Bentley.MicroStation.Print
    {
    public class GlobalPrintStyleSection : IGlobalPrintStyleSection, IInternalPrintStyleSection
        {
        #region Fields and Properties
        /// <summary>
        /// The owning print style; its Type is compared with the input owner's Type when a merge
        /// decides which value wins.
        /// </summary>
        private IPrintStyle m_owner;
        private bool m_isPrncfgFilePathDefined;
        private string m_prncfgFilePath;
        private bool m_isPrinterNameDefined;
        private string m_printerName;
        /// <summary>
        /// Holds the OuterXml of child elements the reader did not recognise, which are written
        /// back unchanged.
        /// </summary>
        private List<string> m_unprocessedItems;
        private static String s_name = "Global";

        #endregion Fields and Properties

        #region Constructor
        public GlobalPrintStyleSection (IPrintStyle owner)
            {
            m_owner = owner;
            m_unprocessedItems = new List<string> ();
            // Clear resets both defined flags and empties the unprocessed list, so a new section
            // starts empty.
            Clear ();
            }
        #endregion Constructor
        #region Public Medhods
        public virtual bool IsEmpty
            {
            get
                {
                // Unprocessed items do not count here, which is why the reader and writer also
                // check UnprocessedItems.Count.
                if (!m_isPrncfgFilePathDefined && !m_isPrinterNameDefined)
                    return true;
                return false;
                }
            }

        public virtual PrintStyleSectionType Type
            {
            get { return PrintStyleSectionType.Global; }
            }

        public virtual string Name
            {
            get { return s_name; }
            }

        public virtual IPrintStyle Settings
            {
            get { return m_owner; }
            }

        public virtual bool Merge (IPrintStyleSection inputSettingsSection)
            {
            if (null == inputSettingsSection)
                return false;

            // The input must implement IGlobalPrintStyleSection; any other section type makes this
            // cast throw InvalidCastException.
            IGlobalPrintStyleSection inputSection = (IGlobalPrintStyleSection) inputSettingsSection;
            MergePrncfgFilePath(inputSection);
            MergePrinterName(inputSection);
            MergeUnprocessedItems(inputSection);

            return true;
            }
        public virtual bool Clear ()
            {
            ClearData ();
            // Clear differs from ClearData in that it also drops the unprocessed items.
            m_unprocessedItems.Clear ();
            return true;
            }

        public virtual bool ClearData ()
            {
            // Only the flags are reset; the stored path and name strings stay in their fields.
            m_isPrncfgFilePathDefined = false;
            m_isPrinterNameDefined = false;
            return true;
            }

        public virtual bool InitializeFromXmlDocument (XmlDocument xmlDoc)
            {
            XmlNodeList nodes = xmlDoc.GetElementsByTagName ("Section");
            XmlNode globalNode = null;
            foreach (XmlNode node in nodes)
                {
                // Sections are chosen by their first attribute, compared with "Global" ignoring
                // case; only the first match is read.
                if (String.Compare (node.Attributes[0].Value, "Global", true) == 0)
                    {
                    globalNode = node;
                    break;
                    }
                }

            if (null != globalNode)
                {
                // Existing values are not cleared first: matching children overwrite the path and
                // name, and unknown children are appended to the items already held.
                foreach (XmlNode node in globalNode.ChildNodes)
                    {
                    if (String.Compare(node.Name, "PrncfgFilePath", true) == 0)
                        {
                        PrncfgFilePath = node.InnerText;
                        }
                    else if (String.Compare(node.Name, "PrinterName", true) == 0)
                        {
                        PrinterName = node.InnerText;
                        }
                    else
                        {
                        // OuterXml keeps the element's tag and content, so the writer can parse it
                        // back as a fragment.
                        UnprocessedItems.Add (node.OuterXml);
                        }
                    }
                }

            // False means the document gave this section nothing, either because there was no
            // Global section or because it was empty.
            if (IsEmpty && 0 == UnprocessedItems.Count)
                return false;
            
            return true;
            }

        public virtual bool WriteToXmlDocument (XmlDocument xmlDoc)
            {
            if (null == xmlDoc)
                return false;

            // An empty section writes nothing and returns false, which leaves the document
            // unchanged.
            if (IsEmpty && 0 == UnprocessedItems.Count)
                return false;

            XmlElement sectionNode = xmlDoc.CreateElement ("Section");
            sectionNode.SetAttribute ("Name", s_name);
            // The section is added under the document's root element, so the document must already
            // have one.
            xmlDoc.DocumentElement.AppendChild (sectionNode); 

            if (IsPrncfgFilePathDefined)
                {
                XmlElement prncfgFilePathNode = xmlDoc.CreateElement ("PrncfgFilePath");
                sectionNode.AppendChild (prncfgFilePathNode);
                XmlText text = xmlDoc.CreateTextNode (m_prncfgFilePath);
                prncfgFilePathNode.AppendChild (text);
                }

            if (IsPrinterNameDefined)
                {
                XmlElement printerNameNode = xmlDoc.CreateElement ("PrinterName");
                sectionNode.AppendChild (printerNameNode);
                XmlText text = xmlDoc.CreateTextNode (m_printerName);
                printerNameNode.AppendChild (text);
                }

            if (0 < UnprocessedItems.Count)
                {
                foreach (string item in UnprocessedItems)
                    {
                    XmlDocumentFragment docFrag = xmlDoc.CreateDocumentFragment ();
                    // Each stored item is parsed back into nodes so it is written out as elements
                    // and not as escaped text.
                    docFrag.InnerXml = item;
                    sectionNode.AppendChild (docFrag);
                    }
                }

            return true; // writen out successfully
            }

        #endregion Public Medhods
        #region Public Properties
        public virtual bool IsPrncfgFilePathDefined
            {
            get {return m_isPrncfgFilePathDefined;}
            set 
                {
                m_isPrncfgFilePathDefined = value;
                // A defined flag cannot be set while the value is null: setting PrncfgFilePath to
                // null leaves IsPrncfgFilePathDefined false.
                if (value == true && null == m_prncfgFilePath)
                    m_isPrncfgFilePathDefined = false;
                }
            }

        public virtual string PrncfgFilePath
            {
            get {return m_prncfgFilePath;}
            set 
                { 
                m_prncfgFilePath = value;
                // Assigning the path always marks it defined, through the setter above, which
                // still rejects null.
                IsPrncfgFilePathDefined = true;
                }
            }

        public virtual bool IsPrinterNameDefined
            {
            get {return m_isPrinterNameDefined;}
            set 
                {
                m_isPrinterNameDefined = value;
                if (value == true && null == m_printerName)
                    m_isPrinterNameDefined = false;
                }
            }

        public virtual string PrinterName
            {
            get { return m_printerName; }
            set 
                {
                m_printerName = value;
                // As with the path, assigning null leaves the printer name undefined.
                IsPrinterNameDefined = true;
                }
            }

        /// <summary>
        /// This returns the live list, so items added by callers are written out with the section.
        /// </summary>
        public virtual IList<string> UnprocessedItems 
            { 
            get {return m_unprocessedItems;}
            }

        #endregion Public Properties

        #region Merge Methods

    
        public void MergePrncfgFilePath (IGlobalPrintStyleSection inSection)
            {
            // An input without a path changes nothing.
            if (null == inSection || !inSection.IsPrncfgFilePathDefined)
                return;

            if (!IsPrncfgFilePathDefined)                                  // we don't have one, so take other
                PrncfgFilePath = inSection.PrncfgFilePath;
            else if (m_owner.Type <= inSection.Settings.Type)   // are they are in same level
                PrncfgFilePath = inSection.PrncfgFilePath;                   // than take theirs since theirs would be outer see Precedence:Outer - Inner
            }

        public void MergePrinterName (IGlobalPrintStyleSection inSection)
            {
            if (null == inSection || !inSection.IsPrinterNameDefined)
                return;

            if (!IsPrinterNameDefined)                                  // we don't have one, so take other
                PrinterName = inSection.PrinterName;
            else if (m_owner.Type <= inSection.Settings.Type)   // are they are in same level
                PrinterName = inSection.PrinterName;                   // than take theirs since theirs would be outer see Precedence:Outer - Inner
            }

        public void MergeUnprocessedItems (IGlobalPrintStyleSection inSection)
            {
            // Items are appended with no check for duplicates, so merging the same input twice
            // adds its items twice.
            if ((null != inSection) && (0 < inSection.UnprocessedItems.Count))
                {
                foreach (string item in inSection.UnprocessedItems)
                    {
                    UnprocessedItems.Add (item);
                    }
                }
            }

        #endregion Merge Methods
        }   // class GlobalPrintStyleSection
    }   // namespace Bentley.MicroStation.Print
