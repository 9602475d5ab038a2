// A print style for the tests, standing in for the print organizer's print style: it holds one CAD section.
using System;
using Bentley.MicroStation.Print;
using Bentley.Print;

namespace Bentley.MicroStation.Print.Tests
{
    public sealed class TestPrintStyle : IPrintStyle
    {
        private CadPrintStyleSection m_cadSection;

        public string Name { get; set; }
        public FileSpec SourceFspec { get; set; }
        public PrintStyleType Type { get; set; }
        public bool SectionExists(PrintStyleSectionType sectionType) { return PrintStyleSectionType.CadPrintSettings == sectionType && null != m_cadSection; }
        public IPrintStyleSection GetSection(PrintStyleSectionType sectionType) { return SectionExists(sectionType) ? m_cadSection : null; }

        public IPrintStyleSection AddSection(PrintStyleSectionType sectionType)
        {
            if (PrintStyleSectionType.CadPrintSettings != sectionType)
                throw new NotSupportedException();
            return m_cadSection = new CadPrintStyleSection(this);
        }

        public bool Clear() { m_cadSection = null; return true; }
        public bool InitializeFromFile(FileSpec sourceFspec) { throw new NotSupportedException(); }
        public bool InitializeFromXml(string xml) { throw new NotSupportedException(); }
        public bool WriteToFile(FileSpec destinationFspec) { throw new NotSupportedException(); }
        public bool Merge(IPrintStyle inputSettings) { throw new NotSupportedException(); }
        public object Clone() { throw new NotSupportedException(); }
        public bool IsEmpty { get { return null == m_cadSection; } }
        public bool IsDefaultStyle { get; set; }
        public int NumSections { get { return null == m_cadSection ? 0 : 1; } }
        public System.Collections.Generic.ICollection<PrintStyleSectionType> SectionTypes { get { return null == m_cadSection ? new PrintStyleSectionType[0] : new[] { PrintStyleSectionType.CadPrintSettings }; } }
        public System.Collections.Generic.ICollection<PrintStyleName> MergeList { get { return new PrintStyleName[0]; } }
        public System.Collections.Generic.IList<string> UnprocessedItems { get { return new string[0]; } }
        public bool RemoveSection(PrintStyleSectionType sectionType) { throw new System.NotSupportedException(); }
        public string WriteToXml() { throw new System.NotSupportedException(); }
    }
}
