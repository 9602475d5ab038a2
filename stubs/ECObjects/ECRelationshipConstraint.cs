// Stand-in for the EC object framework: a relationship end; polymorphic and (0..*) unless set otherwise.
using System.Collections.Generic;

namespace Bentley.ECObjects.Schema
{
    public class ECRelationshipConstraint : IECRelationshipConstraint
    {
        private readonly List<IECClass> m_classes = new List<IECClass> ();

        public IList<IECClass> Classes
        {
            get { return m_classes; }
        }

        public bool IsPolymorphic { get; set; } = true;

        public IECRelationshipCardinality Cardinality { get; set; } = new RelationshipCardinality (0, int.MaxValue);

        public IECRelationshipConstraintClass[] GetClasses ()
        {
            return new List<IECClass> (m_classes).ConvertAll (c => (IECRelationshipConstraintClass)new ConstraintClass (c)).ToArray ();
        }

        private class ConstraintClass : IECRelationshipConstraintClass
        {
            private readonly IECClass m_class;

            public ConstraintClass (IECClass ecClass)
            {
                m_class = ecClass;
            }

            public IECClass Class
            {
                get { return m_class; }
            }
        }
    }
}
