// Stand-in for the Janus controls: whether the grid's rows are taken as bound records.
namespace Janus.Windows.GridEX
{
    public enum BoundMode
    {
        Unbound, Bound, Synchronize
    }
}
