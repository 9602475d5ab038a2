// Stand-in for the print API: interface IFolder (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IFolder : IPrintSetItem
    {
        IPrintSetItems Items { get; }
        int GetPrintDefinitionCount(bool recurseFolders);
        IList<IPrintDefinition> GetPrintDefinitionList(IList<IPrintDefinition> seedList, bool recurseFolders);
        void MoveFromFolder(IFolder sourceFolder, int destinationInsertIndex, IPrintSetItem item);
        void MoveWithinFolder(int sourceIndex, int destinationInsertIndex);
    }
}
