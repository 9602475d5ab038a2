// Stand-in for the host program: walks the standard named scales.
using System;

namespace Bentley.Internal.MicroStation
{
    public class ScaleEnumerator : IDisposable
    {
        private static readonly string[] s_names = { "1:1", "1:2", "1:5", "1:10", "1:20", "1:50", "1:100", "1:200", "1:500", "1:1000" };
        private static readonly double[] s_values = { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000 };
        private int m_index = -1;

        public bool MoveNext ()
        {
            return ++m_index < s_names.Length;
        }

        public Scale Current
        {
            get
            {
                double value = s_values[m_index];
                return new Scale (s_names[m_index], ref value);
            }
        }

        public void Dispose ()
        {
        }
    }
}
