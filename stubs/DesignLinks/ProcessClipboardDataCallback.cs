// Stand-in for the design-links framework: called once per source tree of the link nodes on the clipboard.
using Bentley.ECObjects.Instance;

namespace Bentley.DesignLinks
{
    public delegate void ProcessClipboardDataCallback (string fileName, string treeName, ECInstanceList monikerInstanceList, object userArg);
}
