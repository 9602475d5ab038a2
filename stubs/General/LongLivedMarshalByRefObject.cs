// Stand-in for the framework's general library: an object reached across application domains that lives as long
// as its domain.
using System;

namespace Bentley.General
{
    public class LongLivedMarshalByRefObject : MarshalByRefObject
    {
        public override object InitializeLifetimeService ()
        {
            return null;
        }
    }
}
