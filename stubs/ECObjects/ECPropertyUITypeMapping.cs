// Stand-in for the EC property pane: maps a pane editor or converter class to the pane's type registry.
using System;

namespace Bentley.ECObjects.UI
{
    public class ECPropertyUITypeMapping<T> where T : class
    {
        public Type MappedType
        {
            get { return typeof (T); }
        }

        public T Create ()
        {
            return (T)Activator.CreateInstance (typeof (T), true);
        }
    }
}
