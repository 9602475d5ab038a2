// Stand-in for the print API: interface IPrintStyleManager (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintStyleManager
    {
        IList<PrintStyleName> GetPrintStyleNames(bool includeDesignFile, bool includeDgnLibs);
        IPrintStyle GetPrintStyleByName(PrintStyleName printStyleName);
        void Close();
        IList<IPrintStyle> GetPrintStyles(bool fromDesignFile, bool fromDgnLibs);
        IPrintStyle CreatePrintStyle();
        bool DeletePrintStyleFromActiveDgnFile(IPrintStyle printStyle);
        bool IsPrintStyleReadOnly(IPrintStyle printStyle);
        bool ReloadPrintStyles(bool fromActiveDgnFile, bool fromDgnLibraries);
        bool SavePrintStyleInActiveDgnFile(IPrintStyle printStyle);
    }
}
