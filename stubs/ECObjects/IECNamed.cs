// Stand-in for the EC object framework: something with a name and a label to show for it.
namespace Bentley.ECObjects
{
    public interface IECNamed
    {
        string Name { get; }
        string DisplayLabel { get; }
    }
}
