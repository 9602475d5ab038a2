// Stand-in for the Telerik reporting library: selects the items of a type (or derived from it).
using System;

namespace Telerik.Reporting.Drawing
{
    public class TypeSelector : ISelector
    {
        public TypeSelector(Type type) { Type = type; }

        public Type Type { get; }

        public virtual bool Matches(ReportItemBase item) { return Type.IsInstanceOfType(item); }
    }
}
