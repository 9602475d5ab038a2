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

        public int GetClassCount ()
        {
            return m_classes.Count;
        }

        /// <summary>More than one instance may stand at this end: the upper limit is above one.</summary>
        public bool IsMultiple
        {
            get { return Cardinality.UpperLimit > 1; }
        }

        public string RoleLabel { get; set; }

        public void AddClass (IECClass ecClass)
        {
            m_classes.Add (ecClass);
        }

        public bool ContainsClass (IECClass ecClass)
        {
            return m_classes.Contains (ecClass);
        }

        public bool SupportsClass (IECClass ecClass)
        {
            foreach (IECClass allowed in m_classes)
                if (IsPolymorphic ? ecClass.Is (allowed) : ECClassHelper.AreEqual (ecClass, allowed))
                    return true;
            return false;
        }

        private readonly List<Instance.IECInstance> m_customAttributes = new List<Instance.IECInstance> ();

        public Instance.IECInstance GetCustomAttributes (string className)
        {
            return m_customAttributes.Find (a => a.ClassDefinition.Name == className);
        }

        public void SetCustomAttribute (Instance.IECInstance customAttribute)
        {
            RemoveCustomAttribute (customAttribute.ClassDefinition.Name);
            m_customAttributes.Add (customAttribute);
        }

        /// <summary>The custom attributes set on this end; null when none is.</summary>
        public IList<Instance.IECInstance> GetCustomAttributeList ()
        {
            return 0 == m_customAttributes.Count ? null : new List<Instance.IECInstance> (m_customAttributes);
        }

        public void RemoveCustomAttribute (string className)
        {
            m_customAttributes.RemoveAll (a => a.ClassDefinition.Name == className);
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
