// Stand-in for the EC presentation framework: the fields (columns) a content model shows.
using System.Collections.Generic;

namespace Bentley.EC.Presentation.PresentationElements
{
    public class ContentGroup
    {
        public List<FieldDisplayInfo> FieldDisplayInfos { get; set; } = new List<FieldDisplayInfo> ();

        /// <summary>The queries that give the group's rows.</summary>
        public List<Bentley.EC.Persistence.Query.ECQuery> Queries { get; set; } = new List<Bentley.EC.Persistence.Query.ECQuery> ();
    }
}
