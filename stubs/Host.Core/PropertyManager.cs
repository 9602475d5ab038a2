// Stand-in for the host program: the property pane's manager, holding the presentation filters it asks.
using System.Collections.Generic;
using Bentley.ECObjects.UI;

namespace Bentley.Properties
{
    public class PropertyManager
    {
        private static readonly PropertyManager s_instance = new PropertyManager ();
        private readonly List<IECPresentationFilter> m_propertyFilters = new List<IECPresentationFilter> ();

        public static PropertyManager Instance
        {
            get { return s_instance; }
        }

        public List<IECPresentationFilter> PropertyFilters
        {
            get { return m_propertyFilters; }
        }
    }
}
