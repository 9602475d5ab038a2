// Stand-in for the print API: interface IPrintSetItem (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintSetItem
    {
        PrintSetItemType ItemType { get; }
        string Name { get; set; }
        Guid Key { get; }
        IFolder ParentFolder { get; }
        IPrintSet PrintSet { get; }
        IDictionary<string, string> CustomProperties { get; }
        bool IsModified { get; set; }
        IPrintSetItem Copy(bool generateUniqueKey);
        string GetFullName(string separator);
        object GetPropertyValue(string accessString);
        bool SetPropertyValue(string accessString, object propertyValue);
        event PropertyValueChangedDelegate OnPropertyValueChanged;
    }
}
