// Stand-in for the EC object framework: an instance named by its class and id, without its values.
using Bentley.ECObjects.Schema;

namespace Bentley.ECSystem
{
    public class ECTypedKey
    {
        public ECTypedKey (IECClass ecClass, string instanceId)
        {
            ECClass = ecClass;
            InstanceId = instanceId;
        }

        public IECClass ECClass { get; private set; }

        public string InstanceId { get; private set; }

        public string ClassName
        {
            get { return null == ECClass ? null : ECClass.Name; }
        }
    }
}
