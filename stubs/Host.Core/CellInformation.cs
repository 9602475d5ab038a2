// Stand-in for the host program's COM-style object model: what a cell library tells of one of its cells.
namespace Bentley.Interop.MicroStationDGN
{
    public class CellInformation
    {
        public CellInformation (string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
