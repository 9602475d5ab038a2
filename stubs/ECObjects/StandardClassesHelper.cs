// Stand-in for the EC object framework: the classes of the standard classes schema.
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Standards
{
    public static class StandardClassesHelper
    {
        private static IECClass s_instanceCountClass;

        /// <summary>The InstanceCount class: ECSchemaName, ECClassName and Count.</summary>
        public static IECClass InstanceCountClass
        {
            get
            {
                if (null == s_instanceCountClass)
                {
                    ECSchema schema = new ECSchema ("Bentley_Standard_Classes", 1, 0, "bsca");
                    ECClass instanceCount = new ECClass ("InstanceCount");
                    instanceCount.Add (new ECProperty ("ECSchemaName", ECObjects.StringType));
                    instanceCount.Add (new ECProperty ("ECClassName", ECObjects.StringType));
                    instanceCount.Add (new ECProperty ("Count", ECObjects.IntegerType));
                    schema.AddClass (instanceCount);
                    s_instanceCountClass = instanceCount;
                }
                return s_instanceCountClass;
            }
        }
    }
}
