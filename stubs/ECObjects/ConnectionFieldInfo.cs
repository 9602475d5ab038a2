// Stand-in for the EC object framework: one named field (option) of a repository connection, with its value.
namespace Bentley.ECSystem.Repository
{
    public class ConnectionFieldInfo
    {
        public ConnectionFieldInfo ()
        {
        }

        public ConnectionFieldInfo (string id, string value)
        {
            ID = id;
            Value = value;
        }

        public string ID { get; set; }

        public string Value { get; set; }
    }
}
