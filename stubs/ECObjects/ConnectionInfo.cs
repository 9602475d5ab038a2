// Stand-in for the EC object framework: the option fields a repository connection is opened with.
namespace Bentley.ECSystem.Repository
{
    public class ConnectionInfo
    {
        public ConnectionFieldInfo[] Fields { get; set; } = new ConnectionFieldInfo[0];

        /// <summary>The value of the field of that id; null when there is none.</summary>
        public string GetFieldValue (string id)
        {
            ConnectionFieldInfo field = GetField (id);
            return null == field ? null : System.Convert.ToString (field.Value);
        }

        /// <summary>The field of that id; null when there is none.</summary>
        public ConnectionFieldInfo GetField (string id)
        {
            foreach (ConnectionFieldInfo field in Fields ?? new ConnectionFieldInfo[0])
                if (null != field && field.ID == id)
                    return field;
            return null;
        }
    }
}
