// Stand-in for the host program: walks the elements of an element list.
namespace Bentley.Internal.MicroStation.Elements
{
    public interface IIterator
    {
        bool MoveNextElement ();

        Element CurrentElement { get; }
    }
}
