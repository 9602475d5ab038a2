// Stand-in for the EC object framework: the handler of an instance's property value changed event.
namespace Bentley.ECObjects.Instance
{
    public delegate void ECPropertyValueChangedHandler (object sender, ECPropertyValueChangedEventArgs args);
}
