// Stand-in for the EC property pane: supplies context-menu items for instances.
namespace Bentley.ECObjects.UI
{
    public interface IECContextMenuProvider
    {
        /// <summary>The entries to add to a menu about to show; null adds none.</summary>
        IECContextMenuEntry[] GetMenuItems (string requestor, string controlType, bool isEditingValue, string category, System.ComponentModel.ICustomTypeDescriptor typeDescriptor, Bentley.ECObjects.Instance.IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor, object control, ContextMenuEntryArray existingEntries);
    }
}
