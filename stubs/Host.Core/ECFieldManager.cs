// Stand-in for the host program's fields library: the manager of the handlers that give field values.
using System.Collections.Generic;

namespace BentleyECFields
{
    public class ECFieldManager
    {
        private static readonly ECFieldManager s_instance = new ECFieldManager ();
        private readonly List<object> m_handlers = new List<object> ();

        public static ECFieldManager Instance
        {
            get { return s_instance; }
        }

        public List<object> Handlers
        {
            get { return m_handlers; }
        }
    }
}
