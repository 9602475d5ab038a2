// Stand-in for the Telerik reporting library: a style of the report's style sheet and the items it applies to.
using System.Collections.Generic;

namespace Telerik.Reporting.Drawing
{
    public class StyleRule
    {
        public StyleRule()
        {
            Style = new Style();
            Selectors = new List<ISelector>();
        }

        public Style Style { get; }

        public List<ISelector> Selectors { get; }
    }
}
