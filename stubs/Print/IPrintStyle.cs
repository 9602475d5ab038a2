// Stand-in for the print API: interface IPrintStyle (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintStyle
    {
        string Name { get; set; }
        PrintStyleType Type { get; set; }
        FileSpec SourceFspec { get; set; }
        bool Clear();
        bool InitializeFromFile(FileSpec sourceFspec);
        bool InitializeFromXml(string xml);
        bool WriteToFile(FileSpec destinationFspec);
        IPrintStyleSection GetSection(PrintStyleSectionType sectionType);
        IPrintStyleSection AddSection(PrintStyleSectionType sectionType);
        bool SectionExists(PrintStyleSectionType sectionType);
        bool Merge(IPrintStyle inputSettings);
        object Clone();
        bool IsEmpty { get; }
        bool IsDefaultStyle { get; set; }
        int NumSections { get; }
        ICollection<PrintStyleSectionType> SectionTypes { get; }
        ICollection<PrintStyleName> MergeList { get; }
        IList<string> UnprocessedItems { get; }
        bool RemoveSection(PrintStyleSectionType sectionType);
        string WriteToXml();
    }
}
