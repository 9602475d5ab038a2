// Stand-in for the host program: the host's own add-in, owner of windows that belong to no other add-in.
using System;

namespace Bentley.MicroStation
{
    public sealed class SystemAddIn : AddIn
    {
        private static SystemAddIn s_instance;

        private SystemAddIn () : base (IntPtr.Zero)
        {
        }

        public static SystemAddIn Instance
        {
            get { return s_instance ?? (s_instance = new SystemAddIn ()); }
        }
    }
}
