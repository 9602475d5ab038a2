// The print manager and print style of the print organizer (016, not built), for the tests: the style holds the
// Global section and reads and writes it as XML.
using System.Xml;
using Bentley.MicroStation.Print;
using Bentley.Print;

namespace Bentley.MicroStation.Print.Tests
{
    public sealed class TestPrintManager : IPrintManager
    {
        public IPrintStyle CreatePrintStyle() { return new TestPrintStyle(); }
        public IPrintStyleManager CreatePrintStyleManager() { return new PrintStyleManager(); }
        public IPrintStyleManager CreatePrintStyleManager(string dgnlibVar) { throw new System.NotSupportedException(); }
        public IPrinter CreatePrinter() { return new Printer(); }
        public IPrintSet CreatePrintSet() { throw new System.NotSupportedException(); }
        public IFoundationPreferences GetFoundationPreferences() { return new PrintFoundationPreferences(); }
        public IPrinter CreateAndInitializeDefaultPrinter(FileSpec preferredPrncfgFspec, SelectFileDelegate selectFileDelegate, object appData) { throw new System.NotSupportedException(); }
        public System.Collections.Generic.IList<string> GetLevelFilterNamesFromActiveDgn() { throw new System.NotSupportedException(); }
        public string GetMsDefFirstDir() { throw new System.NotSupportedException(); }
        public string GetMsPltcfgPathFirstDir() { throw new System.NotSupportedException(); }
        public string GetMsPrintDefPathFirstDir() { throw new System.NotSupportedException(); }
        public bool IsJobFile(FileSpec fileHfs) { throw new System.NotSupportedException(); }
        public bool IsPsetFile(FileSpec fileHfs) { throw new System.NotSupportedException(); }
    }

    public sealed class TestPrintStyle : IPrintStyle
    {
        private GlobalPrintStyleSection m_global;

        public TestPrintStyle() { m_global = new GlobalPrintStyleSection(this); }
        public string Name { get; set; }
        public PrintStyleType Type { get; set; }
        public FileSpec SourceFspec { get; set; }
        public GlobalPrintStyleSection Global { get { return m_global; } }
        public bool Clear() { m_global.Clear(); return true; }
        public IPrintStyleSection GetSection(PrintStyleSectionType sectionType) { return PrintStyleSectionType.Global == sectionType ? m_global : null; }
        public IPrintStyleSection AddSection(PrintStyleSectionType sectionType) { return GetSection(sectionType); }
        public bool SectionExists(PrintStyleSectionType sectionType) { return PrintStyleSectionType.Global == sectionType; }
        public bool Merge(IPrintStyle inputSettings) { return m_global.Merge(inputSettings.GetSection(PrintStyleSectionType.Global)); }
        public object Clone() { return MemberwiseClone(); }
        public bool IsEmpty { get { return m_global.IsEmpty; } }
        public bool IsDefaultStyle { get; set; }
        public int NumSections { get { return 1; } }
        public System.Collections.Generic.ICollection<PrintStyleSectionType> SectionTypes { get { return new[] { PrintStyleSectionType.Global }; } }
        public System.Collections.Generic.ICollection<PrintStyleName> MergeList { get { return new PrintStyleName[0]; } }
        public System.Collections.Generic.IList<string> UnprocessedItems { get { return m_global.UnprocessedItems; } }
        public bool RemoveSection(PrintStyleSectionType sectionType) { throw new System.NotSupportedException(); }
        public string WriteToXml() { throw new System.NotSupportedException(); }
        public bool InitializeFromFile(FileSpec sourceFspec) { return InitializeFromXml(System.IO.File.ReadAllText(sourceFspec.Hfs)); }

        public bool InitializeFromXml(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            Name = document.DocumentElement.GetAttribute("Name");
            return m_global.InitializeFromXmlDocument(document);
        }

        public bool WriteToFile(FileSpec destinationFspec)
        {
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateElement("PrintStyle")).Attributes.Append(document.CreateAttribute("Name")).Value = Name;
            m_global.WriteToXmlDocument(document);
            document.Save(destinationFspec.Hfs);
            return true;
        }
    }
}
