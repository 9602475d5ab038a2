// Stand-in for the EC object framework: asks the owner of a lightweight value whether it is null.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Lightweight
{
    public delegate LWIsNullReturnValue IsNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
}
