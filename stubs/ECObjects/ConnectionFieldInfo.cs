// Stand-in for the EC object framework: one named field (option) of a repository connection, with its value.
namespace Bentley.ECSystem.Repository
{
    public class ConnectionFieldInfo
    {
        public string ID { get; set; }

        public string Value { get; set; }
    }
}
