// Stand-in for the print API: interface IPrinter (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrinter
    {
        string Name { get; }
        PrinterDriver Driver { get; }
        string DefaultExtension { get; }
        bool IsInitialized { get; }
        bool InitializeFromPrncfgFile(FileSpec prncfgFspec);
        void AddRef();
        void Release();
        byte[] GetDevmode();
        byte[] GetDevnames();
        event PropertyValueChangedDelegate OnPropertyValueChanged;
    }
}
