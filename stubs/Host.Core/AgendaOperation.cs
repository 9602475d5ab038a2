// Stand-in for the host program: what an element-set tool does with its agenda.
namespace Bentley.Ustn
{
    public enum AgendaOperation
    {
        None = 0,
        Modify = 1,
        Delete = 2,
    }
}
