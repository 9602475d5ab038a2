// Stand-in for the EC object framework: limits an operation to the providers named (or to all others).
namespace Bentley.ECSystem
{
    public class ProviderFilter : Bentley.Collections.NamedValueAccessor<ProviderFilter, ProviderFilter>
    {
        public ProviderFilter (bool include, string[] ecPluginIds)
        {
            Include = include;
            ECPluginIds = ecPluginIds;
        }

        public bool Include { get; private set; }

        public string[] ECPluginIds { get; private set; }

        public bool Accepts (string ecPluginId)
        {
            return Include == System.Array.IndexOf (ECPluginIds, ecPluginId) >= 0;
        }
    }
}
