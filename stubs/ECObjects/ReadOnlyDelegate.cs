// Stand-in for the EC object framework: asks the owner of a lightweight value whether it is read-only.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Lightweight
{
    public delegate bool ReadOnlyDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
}
