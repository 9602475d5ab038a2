// Stand-in for the EC object framework: tells the owner of a lightweight array value to drop all its members.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Lightweight
{
    public delegate void ArrayClearDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
}
