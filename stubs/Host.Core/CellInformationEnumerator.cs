// Stand-in for the host program's COM-style object model: the cells of the attached library, in order.
namespace Bentley.Interop.MicroStationDGN
{
    public class CellInformationEnumerator
    {
        private readonly string[] m_names;
        private int m_index = -1;

        public CellInformationEnumerator (string[] names)
        {
            m_names = names;
        }

        public bool MoveNext ()
        {
            if (m_index < m_names.Length)
                ++m_index;
            return m_index < m_names.Length;
        }

        public void Reset ()
        {
            m_index = -1;
        }

        public CellInformation Current
        {
            get { return new CellInformation (m_names[m_index]); }
        }
    }
}
