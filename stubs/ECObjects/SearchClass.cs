// Stand-in for the EC object framework: a class a query searches, with or without its subclasses.
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence.Query
{
    public class SearchClass
    {
        public SearchClass (IECClass ecClass, bool isPolymorphic)
        {
            Class = ecClass;
            IsPolymorphic = isPolymorphic;
        }

        public IECClass Class { get; private set; }

        public bool IsPolymorphic { get; private set; }
    }
}
