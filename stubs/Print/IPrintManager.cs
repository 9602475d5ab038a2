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
        IPrinter CreatePrinter();
        IPrintSet CreatePrintSet();
        IFoundationPreferences GetFoundationPreferences();
    }
}
