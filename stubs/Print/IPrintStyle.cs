// Stand-in for the print API: interface IPrintStyle (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintStyle
    {
        string Name { get; set; }
        PrintStyleSectionType Type { get; }
        FileSpec SourceFspec { get; set; }
        void Clear();
        bool InitializeFromFile(FileSpec sourceFspec);
        bool InitializeFromXml(string xml);
        bool WriteToFile(FileSpec destinationFspec);
        IPrintStyleSection GetSection(PrintStyleSectionType sectionType);
        IPrintStyleSection AddSection(PrintStyleSectionType sectionType);
        bool SectionExists(PrintStyleSectionType sectionType);
        bool Merge(IPrintStyle inputSettings);
        object Clone();
    }
}
