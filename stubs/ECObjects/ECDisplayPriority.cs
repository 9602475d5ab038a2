// Stand-in for the EC property pane: the standard display priorities (higher shows first) categories are placed by.
namespace Bentley.ECObjects.UI
{
    public enum ECDisplayPriority
    {
        Low = 100000,
        Normal = 200000,
        High = 300000,
    }
}
