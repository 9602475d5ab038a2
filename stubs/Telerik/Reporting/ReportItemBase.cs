// Stand-in for the Telerik reporting library: what reports, sections and items share (name, style, child items).
using System.Collections.Generic;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public abstract class ReportItemBase
    {
        protected ReportItemBase()
        {
            Style = new Style();
            Items = new List<ReportItemBase>();
            Visible = true;
        }

        /// <summary>An item not visible is left out of the rendered report.</summary>
        public bool Visible { get; set; }

        public string Name { get; set; }

        /// <summary>The name of the style sheet rules (StyleSelector) that apply to this item.</summary>
        public string StyleName { get; set; }

        public Style Style { get; private set; }

        public List<ReportItemBase> Items { get; private set; }

        /// <summary>Kept on one page when it fits on one.</summary>
        public bool KeepTogether { get; set; }
    }
}
