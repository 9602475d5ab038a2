// Stand-in for the Janus controls: how a filter condition compares a cell with its value.
namespace Janus.Windows.GridEX
{
    public enum ConditionOperator
    {
        Equal, NotEqual, Contains, BeginsWith, EndsWith
    }
}
