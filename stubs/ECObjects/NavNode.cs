// Stand-in for the EC framework: a node of a repository's navigation tree (a folder or a file), keyed by its
// typed key, carrying the provider's extended data.
using System.Collections;
using Bentley.ECObjects.Instance;

namespace Bentley.EC.Presentation.Navigation
{
    public class NavNode : Bentley.EC.AbstractUI.AUIDisplayItem
    {
        public NavNode (Bentley.ECSystem.ECTypedKey key, string label, bool isFileBacked, bool hasChildren)
        {
            Key = key;
            Label = label;
            IsFileBacked = isFileBacked;
            HasChildren = hasChildren;
        }

        public string Label { get; private set; }

        public bool IsFileBacked { get; private set; }

        public bool HasChildren { get; private set; }

        public string CollapsedImageID { get; set; }
    }
}
