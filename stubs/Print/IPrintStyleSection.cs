// Stand-in for the print API: interface IPrintStyleSection (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintStyleSection
    {
        IPrintStyle Settings { get; }
        PrintStyleSectionType Type { get; }
        string Name { get; }
        IList<string> UnprocessedItems { get; }
        bool IsEmpty { get; }
        bool Clear();
        bool Merge(IPrintStyleSection inputSettingsSection);
    }
}
