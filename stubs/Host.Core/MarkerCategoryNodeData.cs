// Stand-in for the host program: the data of one marker category node of a callout's marker tree.
namespace Bentley.Internal.MicroStation.Elements
{
    public class MarkerCategoryNodeData
    {
        public uint xAttributeId;
        public bool isEnabled;
    }
}
