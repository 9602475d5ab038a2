// Stand-in for the EC object framework: names one instance: its schema, class and instance id.
namespace Bentley.EC.Persistence.Query
{
    public class ECKey
    {
        public ECKey (string schemaName, string className, string instanceId)
        {
            SchemaName = schemaName;
            ClassName = className;
            InstanceId = instanceId;
        }

        public string SchemaName { get; private set; }

        public string ClassName { get; private set; }

        public string InstanceId { get; private set; }
    }
}
