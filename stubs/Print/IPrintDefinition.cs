// Stand-in for the print API: interface IPrintDefinition (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintDefinition : IPrintSetItem
    {
        FileSpec SourceFspec { get; set; }
        PrintDefinitionType PrintDefinitionType { get; }
        void Close();
        bool ApplyPrintStyle(IPrintStyle printStyle);
        IDictionary<string, FileSpec> AssociatedFileSpecs { get; }
        int ReplaceStringInAllFspecs(string oldValue, string newValue);
        void UpdateName();
        bool FindSourceHfs(FileSpec sourceFspec);
        bool SourceFileExists(string ufs);
        void UpdateFromSource(UpdateFromSourceParams updateParams);
        bool EnablePropertyChangedEvent { get; set; }
        void SetCustomPropertiesModified();
        string ProjectWorkspace { get; set; }
        string UserWorkspace { get; set; }
    }
}
