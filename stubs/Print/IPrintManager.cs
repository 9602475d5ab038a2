// Stand-in for the print API: interface IPrintManager (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintManager
    {
        IPrintStyle CreatePrintStyle();
        IPrintStyleManager CreatePrintStyleManager();
        IPrintStyleManager CreatePrintStyleManager(string dgnlibVar);
        IPrinter CreatePrinter();
        IPrintSet CreatePrintSet();
        IFoundationPreferences GetFoundationPreferences();
        IPrinter CreateAndInitializeDefaultPrinter(FileSpec preferredPrncfgFspec, SelectFileDelegate selectFileDelegate, object appData);
        IList<string> GetLevelFilterNamesFromActiveDgn();
        string GetMsDefFirstDir();
        string GetMsPltcfgPathFirstDir();
        string GetMsPrintDefPathFirstDir();
        bool IsJobFile(FileSpec fileHfs);
        bool IsPsetFile(FileSpec fileHfs);
    }
}
