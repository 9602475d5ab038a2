// Stand-in for the EC object framework: what a query returns: all or some properties, and related instances.
using System.Collections.Generic;
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence.Query
{
    public class SelectCriteria
    {
        private readonly List<IECProperty> m_selectedProperties = new List<IECProperty> ();
        private readonly List<RelatedInstanceSelectCriteria> m_selectedRelatedInstances = new List<RelatedInstanceSelectCriteria> ();

        public bool SelectAllProperties { get; set; } = true;

        public List<IECProperty> SelectedProperties
        {
            get { return m_selectedProperties; }
            set
            {
                m_selectedProperties.Clear ();
                if (null != value)
                    m_selectedProperties.AddRange (value);
            }
        }

        public List<RelatedInstanceSelectCriteria> SelectedRelatedInstances
        {
            get { return m_selectedRelatedInstances; }
        }
    }
}
