// Stand-in for the civil base system: a settings file of named sections of named entries, kept as XML
// (<Settings><Section Name=".."><Entry Name=".." Value=".."/></Section></Settings>). Read when created, written by
// SaveSettings.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Bentley.Civil.BCSystem
{
    public class XmlSettings
    {
        private readonly string m_fileName;
        private readonly XElement m_root;

        public XmlSettings (string fileName)
        {
            m_fileName = fileName;
            m_root = File.Exists (fileName) ? XDocument.Load (fileName).Root : new XElement ("Settings");
        }

        private XElement FindEntry (string section, string entry)
        {
            XElement sectionElement = m_root.Elements ("Section").FirstOrDefault (s => (string)s.Attribute ("Name") == section);
            return sectionElement?.Elements ("Entry").FirstOrDefault (e => (string)e.Attribute ("Name") == entry);
        }

        /// <summary>The entry's value; null when the section or entry is not there.</summary>
        public string GetSectionEntryValue (string section, string entry)
        {
            return (string)FindEntry (section, entry)?.Attribute ("Value");
        }

        public void SetSectionEntryValue (string section, string entry, string value)
        {
            XElement entryElement = FindEntry (section, entry);
            if (null == entryElement)
            {
                XElement sectionElement = m_root.Elements ("Section").FirstOrDefault (s => (string)s.Attribute ("Name") == section);
                if (null == sectionElement)
                    m_root.Add (sectionElement = new XElement ("Section", new XAttribute ("Name", section)));
                sectionElement.Add (entryElement = new XElement ("Entry", new XAttribute ("Name", entry)));
            }
            entryElement.SetAttributeValue ("Value", value);
        }

        public void SaveSettings ()
        {
            new XDocument (m_root).Save (m_fileName);
        }
    }
}
