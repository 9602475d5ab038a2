// Stand-in for the Telerik reporting library: a report: its sections (Items), page settings, width and style sheet.
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class Report : ReportItemBase, ISupportInitialize
    {
        public Report()
        {
            PageSettings = new PageSettings();
            StyleSheet = new List<StyleRule>();
            Width = Unit.Cm(16);
            UnitOfMeasure = UnitType.Cm;
        }

        public PageSettings PageSettings { get; private set; }

        public Unit Width { get; set; }

        public UnitType UnitOfMeasure { get; set; }

        public List<StyleRule> StyleSheet { get; private set; }

        /// <summary>The name of documents rendered from it (else its Name).</summary>
        public string DocumentName { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
