// Stand-in for the EC object framework: the handler of an instance's array-count changed event.
namespace Bentley.ECObjects.Instance
{
    public delegate void ECArrayCountChangedHandler (object sender, ECArrayCountChangedEventArgs args);
}
