// Stand-in for the Telerik reporting library: selects the items of a type whose StyleName is the given one.
using System;

namespace Telerik.Reporting.Drawing
{
    public class StyleSelector : TypeSelector
    {
        public StyleSelector(Type type, string styleName) : base(type) { StyleName = styleName; }

        public StyleSelector(string styleName) : this(typeof(ReportItemBase), styleName) { }

        public string StyleName { get; }

        public override bool Matches(ReportItemBase item) { return base.Matches(item) && item.StyleName == StyleName; }
    }
}
