// Stand-in for the EC data exchange engine: how a target repository is created (when, and its properties).
using System.Collections.Generic;

namespace Bentley.ECExchange
{
    public class RepositoryCreationInfo
    {
        private readonly Dictionary<string, object> m_properties = new Dictionary<string, object> ();

        public bool CreateOnExchange { get; set; }

        public IDictionary<string, object> Properties
        {
            get { return m_properties; }
        }
    }
}
