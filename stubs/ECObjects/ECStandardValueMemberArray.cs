// Stand-in for the EC property pane: the standard values offered for a property, in order.
using System.Collections.Generic;

namespace Bentley.ECObjects.UI
{
    public class ECStandardValueMemberArray : List<ECStandardValueMember>
    {
    }
}
