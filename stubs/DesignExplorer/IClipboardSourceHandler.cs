// Stand-in for the design-explorer framework: what a node offers to the clipboard and drag-and-drop.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface IClipboardSourceHandler
    {
        List<string> GetDataObjectNames (NavigatorNode nodeIn);
        bool CanBeClipboardCopied (NavigatorNode nodeIn);
        bool CanBeClipboardCut (NavigatorNode nodeIn);
    }
}
