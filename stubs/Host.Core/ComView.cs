// Stand-in for the host program's COM-style object model: a view window, by its number (1 is the first view).
namespace Bentley.Interop.MicroStationDGN
{
    public class View
    {
        public View (int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }
}
