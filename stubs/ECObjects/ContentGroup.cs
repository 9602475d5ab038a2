// Stand-in for the EC presentation framework: the fields (columns) a content model shows.
using System.Collections.Generic;

namespace Bentley.EC.Presentation.PresentationElements
{
    public class ContentGroup
    {
        public List<FieldDisplayInfo> FieldDisplayInfos { get; set; } = new List<FieldDisplayInfo> ();
    }
}
