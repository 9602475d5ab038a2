// Stand-in for the EC property pane: supplies context-menu items for instances.
namespace Bentley.ECObjects.UI
{
    public interface IECContextMenuProvider
    {
    }
}
