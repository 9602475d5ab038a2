// Stand-in for the EC object framework: names one instance: its schema, class and instance id.
namespace Bentley.EC.Persistence.Query
{
    public class ECKey : Bentley.ECObjects.Instance.IECKey
    {
        /// <summary>The key of an instance: its class's schema and name and its id.</summary>
        public ECKey (Bentley.ECObjects.Instance.IECInstance instance)
            : this (instance.ClassDefinition.Schema == null ? null : instance.ClassDefinition.Schema.Name, instance.ClassDefinition.Name, instance.InstanceId)
        {
        }

        public ECKey (string schemaName, string className, string instanceId)
        {
            SchemaName = schemaName;
            ClassName = className;
            InstanceId = instanceId;
        }

        public string SchemaName { get; private set; }

        public string ClassName { get; private set; }

        public string InstanceId { get; private set; }

        public bool Compare (Bentley.ECObjects.Instance.IECKey other)
        {
            ECKey key = other as ECKey;
            if (null == key)
                return null != other && InstanceId == other.InstanceId;
            return SchemaName == key.SchemaName && ClassName == key.ClassName && InstanceId == key.InstanceId;
        }
    }
}
