// Stand-in for the EC object framework: makes the instance of a class that a reader fills.
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public delegate IECInstance CreateInstanceDelegate (IECClass ecClass);
}
