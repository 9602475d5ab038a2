// Stand-in for the host program's property manager: the element property enabler, here only its wrapper of a link
// that an element carries (the link's node and the model of the element), which link property enablers are handed.
namespace Bentley.Properties
{
    public class MstnElementPropertyEnabler
    {
        public class LinkElementWrapper
        {
            public LinkElementWrapper (Bentley.DesignLinks.ILinkTreeNode linkNode, System.IntPtr modelRef)
            {
                LinkNode = linkNode;
                ModelRef = modelRef;
            }

            public Bentley.DesignLinks.ILinkTreeNode LinkNode { get; private set; }
            public System.IntPtr ModelRef { get; private set; }
        }
    }
}
