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
        object Clone();
        double ConvertUnits(double value, Bentley.Print.Units fromUnits, Bentley.Print.Units toUnits);
        Destination Destination { get; set; }
        string DriverLongName { get; }
        ICollection<IPrinterForm> Forms { get; }
        bool InitializeFromPrncfgType(PrinterDriverConfigurationType prncfgType, IntPtr devmode, IntPtr devnames);
        bool IsAutoOpenPrintFile { get; set; }
        bool IsSystemPrinter { get; }
        int MaxCopies { get; }
        ICollection<string> PaperSources { get; }
        IPrintStyle PrintStyle { get; set; }
        string PrintStyleName { get; }
        FileSpec PrncfgFspec { get; }
        bool SetDeviceInfo(byte[] devmode, byte[] devnames);
        bool SetDeviceInfo(IPrinter sourcePrinter);
        bool InitializeFromPrncfgType(PrinterDriverConfigurationType prncfgType);
        string SystemPrinterName { get; set; }
        int SystemPrinterCopies { get; set; }
        string DefaultOutputFile { get; }
        Bentley.Geometry.DPoint2d RoundPaperSize(Bentley.Geometry.DPoint2d size, Bentley.Print.Units fromUnits, Bentley.Print.Units toUnits);
        bool SupportsColor { get; }
        bool SupportsCopies { get; }
        bool SupportsOrientation { get; }
        bool SupportsOrigin { get; }
    }
}
