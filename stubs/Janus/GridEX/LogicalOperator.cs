// Stand-in for the Janus controls: how filter conditions are joined.
namespace Janus.Windows.GridEX
{
    public enum LogicalOperator
    {
        And, Or
    }
}
