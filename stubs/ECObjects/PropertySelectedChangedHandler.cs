// Stand-in for the EC property pane: handler of a change of the selected property.
namespace Bentley.ECObjects.UI
{
    public delegate void PropertySelectedChangedHandler (object sender, PropertySelectedChangedEventArgs args);
}
