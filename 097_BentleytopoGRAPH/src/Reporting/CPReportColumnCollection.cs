using System.Collections.Generic;
using System.Linq;

namespace Bentley.topoGRAPH.Reporting
{
    /// <summary>
    /// Manages a collection of CPReportColumn. Used for create Reports.
    /// </summary>
    public class CPReportColumnCollection : List<CPReportColumn>
    {
        /// <summary>
        /// Returns the first instance of CPReportColumn in the list that has a PropertyValue equal the argument.
        /// </summary>
        /// <param name="propertyValue"></param>
        /// <returns></returns>
        public CPReportColumn this[string propertyValue]
        {
            // Returns null when no column matches, and only the first match when several columns
            // share a value.
            get { return (this.FirstOrDefault(r => r.PropertyValue == propertyValue)); }
        }
    }


}
