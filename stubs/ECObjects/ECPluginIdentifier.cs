// Stand-in for the EC object framework: names a plug-in: its id and the name shown for it.
namespace Bentley.ECSystem.Extensibility
{
    public class ECPluginIdentifier
    {
        public ECPluginIdentifier (string id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }

        public string Id { get; private set; }

        public string ECPluginID
        {
            get { return Id; }
        }

        public string DisplayName { get; private set; }
    }
}
