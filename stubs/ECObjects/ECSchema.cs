// Stand-in for the EC object framework: a schema holding its classes by name.
using System.Collections.Generic;

namespace Bentley.ECObjects.Schema
{
    public class ECSchema : IECSchema
    {
        private readonly string m_name;
        private readonly List<IECClass> m_classes = new List<IECClass> ();

        public ECSchema (string name)
        {
            m_name = name;
        }

        public ECSchema (string name, int versionMajor, int versionMinor, string namespacePrefix) : this (name)
        {
            m_version = string.Format ("{0:D2}.{1:D2}", versionMajor, versionMinor);
            NamespacePrefix = namespacePrefix;
        }

        private string m_version;
        private readonly List<IECSchema> m_references = new List<IECSchema> ();
        private readonly List<Bentley.ECObjects.Instance.IECInstance> m_customAttributes = new List<Bentley.ECObjects.Instance.IECInstance> ();

        public IList<Bentley.ECObjects.Instance.IECInstance> CustomAttributes
        {
            get { return m_customAttributes; }
        }

        public Bentley.ECObjects.Instance.IECInstance GetCustomAttributes (string className)
        {
            return m_customAttributes.Find (a => a.ClassDefinition.Name == className);
        }

        /// <summary>Applies the custom attribute; one of the same class is replaced.</summary>
        public void SetCustomAttribute (Bentley.ECObjects.Instance.IECInstance customAttribute)
        {
            m_customAttributes.RemoveAll (a => a.ClassDefinition.Name == customAttribute.ClassDefinition.Name);
            m_customAttributes.Add (customAttribute);
        }

        public SupplementalSchemaInfo SupplementalInformation { get; set; }

        public int VersionMajor
        {
            get { return null == m_version ? 0 : int.Parse (m_version.Substring (0, 2)); }
        }

        public int VersionMinor
        {
            get { return null == m_version ? 0 : int.Parse (m_version.Substring (3)); }
        }

        /// <summary>Sets the major version; the minor stays.</summary>
        public void SetVersionMajor (int versionMajor)
        {
            m_version = string.Format ("{0:D2}.{1:D2}", versionMajor, VersionMinor);
        }

        /// <summary>Sets the minor version; the major stays.</summary>
        public void SetVersionMinor (int versionMinor)
        {
            m_version = string.Format ("{0:D2}.{1:D2}", VersionMajor, versionMinor);
        }

        /// <summary>Removes the class of that name; false when the schema has none.</summary>
        public bool RemoveClass (string className)
        {
            return 0 != m_classes.RemoveAll (c => c.Name == className);
        }

        public IECClass[] GetDomainClasses ()
        {
            return m_classes.FindAll (c => c.IsDomainClass && !c.IsStruct && !c.IsCustomAttribute).ToArray ();
        }

        public IECSchema[] GetReferencedSchemas ()
        {
            return m_references.ToArray ();
        }

        /// <summary>Adds a referenced schema; one already held is kept once.</summary>
        public void AddReferencedSchema (IECSchema schema)
        {
            if (!m_references.Contains (schema))
                m_references.Add (schema);
        }

        public string NamespacePrefix { get; set; }

        /// <summary>The class of that name; null when the schema has none.</summary>
        public IECClass GetClass (string className)
        {
            return this[className];
        }

        public string Name
        {
            get { return m_name; }
        }

        public string FullName
        {
            get { return null == m_version ? m_name : m_name + "." + m_version; }
        }

        /// <summary>Frees the spare room of the schema's lists once it is complete.</summary>
        public void TrimToSize ()
        {
            m_classes.TrimExcess ();
            m_references.TrimExcess ();
            m_customAttributes.TrimExcess ();
        }

        /// <summary>Adds the class, unless the schema already holds one of the same name.</summary>
        public void AddClass (IECClass ecClass)
        {
            if (m_classes.Exists (c => c.Name == ecClass.Name))
                return;
            m_classes.Add (ecClass);
            ecClass.Schema = this;
        }

        public IECClass this[string className]
        {
            get { return m_classes.Find (c => c.Name == className); }
        }

        public IECClass[] GetClasses ()
        {
            return m_classes.ToArray ();
        }

        public IEnumerable<IECClass> Classes
        {
            get { return m_classes; }
        }

        private string m_displayLabel;

        public string DisplayLabel
        {
            get { return string.IsNullOrEmpty (m_displayLabel) ? m_name : m_displayLabel; }
            set { m_displayLabel = value; }
        }

        public string Description { get; set; }

        public IECRelationshipClass[] GetRelationshipClasses (IECClass ecClass, RelationshipEndpoint endpoint, IECClass otherClass, IECSchema[] otherSchemas)
        {
            List<IECClass> classes = new List<IECClass> (m_classes);
            foreach (IECSchema schema in otherSchemas ?? new IECSchema[0])
                classes.AddRange (schema.GetClasses ());
            List<IECRelationshipClass> found = new List<IECRelationshipClass> ();
            foreach (IECClass candidate in classes)
            {
                IECRelationshipClass relationship = candidate as IECRelationshipClass;
                if (null == relationship || found.Contains (relationship))
                    continue;
                bool asSource = RelationshipEndpoint.Target != endpoint && relationship.Source.SupportsClass (ecClass) && (null == otherClass || relationship.Target.SupportsClass (otherClass));
                bool asTarget = RelationshipEndpoint.Source != endpoint && relationship.Target.SupportsClass (ecClass) && (null == otherClass || relationship.Source.SupportsClass (otherClass));
                if (asSource || asTarget)
                    found.Add (relationship);
            }
            return found.ToArray ();
        }

        public IEnumerator<IECClass> GetEnumerator ()
        {
            return m_classes.GetEnumerator ();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }
    }
}
