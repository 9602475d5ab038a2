// Stand-in for the EC object framework: how a connection field is shown and which values it takes.
namespace Bentley.ECSystem.Repository
{
    public class ConnectionFormatFieldInfo
    {
        public string ID { get; set; }
        public string DisplayName { get; set; }
        public bool IsCredential { get; set; }
        public bool AllowCustomValue { get; set; }
        public bool IsAdvanced { get; set; }
        /// <summary>The labels shown, paired by position with Values.</summary>
        public string[] DisplayValues { get; set; }
        public string[] Values { get; set; }
    }
}
