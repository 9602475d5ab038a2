// Stand-in for the host program's COM-style object model: the eight view windows, numbered from 1.
namespace Bentley.Interop.MicroStationDGN
{
    public class Views
    {
        public int Count
        {
            get { return 8; }
        }

        public View this[int index]
        {
            get
            {
                if (index < 1 || index > Count)
                    throw new System.ArgumentOutOfRangeException ("index");
                return new View (index);
            }
        }
    }
}
