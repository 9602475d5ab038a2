// Stand-in for the EC object framework: asks the owner of a lightweight array value how many members it holds.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Lightweight
{
    public delegate int ArrayCountDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
}
