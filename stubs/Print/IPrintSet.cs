// Stand-in for the print API: interface IPrintSet (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintSet : IFolder
    {
        IPrinter Printer { get; set; }
        IFileManager FileManager { get; }
        OutputFileNameExpression OutputFileNameExpression { get; }
        PrintDefNameExpression PrintDefNameExpression { get; }
        IFolder CreateFolder(string folderName);
        bool InitializeFromPrinter(IPrinter printer);
        bool WritePrintSetFile(FileSpec psetFspec, bool incremental);
        bool ReadPrintSetFile(FileSpec psetFspec);
    }
}
