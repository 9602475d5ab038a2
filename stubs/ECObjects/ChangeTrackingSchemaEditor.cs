// Stand-in for the EC object framework: edits the schemas of a schema graph (remove or relabel classes and
// properties) and keeps a list of the changes it made.
using System.Collections.Generic;
using System.Linq;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Transformation;

namespace Bentley.EC.SchemaEvolution
{
    public class ChangeTrackingSchemaEditor
    {
        private readonly SchemaGraphNodeDictionary m_graph;
        private readonly List<string> m_changes = new List<string> ();

        public ChangeTrackingSchemaEditor (SchemaGraphNodeDictionary graph)
        {
            m_graph = graph;
        }

        /// <summary>The changes made, one line each ("RemoveClass Plant.01.00:Pump").</summary>
        public IList<string> Changes
        {
            get { return m_changes; }
        }

        /// <summary>Removes the class; with <paramref name="rebaseDerivedClasses"/> the classes derived from it take its base
        /// class and its own properties, else they are removed too. <paramref name="trackChange"/> lists the change.</summary>
        public void RemoveClass (string schemaFullName, string className, bool rebaseDerivedClasses, bool trackChange)
        {
            ECSchema schema = FindSchema (schemaFullName);
            IECClass removed = null == schema ? null : schema[className];
            if (null == removed)
                return;
            schema.RemoveClass (className);
            Track (trackChange, "RemoveClass " + schemaFullName + ":" + className);
            foreach (IECClass derived in DerivedClasses (removed))
            {
                if (!rebaseDerivedClasses)
                {
                    RemoveClass (derived.Schema.FullName, derived.Name, false, trackChange);
                    continue;
                }
                foreach (IECProperty property in removed)
                    if (ReferenceEquals (removed.FindLocalProperty (property.Name), property) && null == derived.FindLocalProperty (property.Name))
                        derived.Add (new ECProperty (property.Name, property.Type) { DisplayLabel = property.DisplayLabel, Description = property.Description });
                derived.AddBaseClass (removed.BaseClass);
            }
        }

        public void RelabelClass (string schemaFullName, string className, string displayLabel)
        {
            ECSchema schema = FindSchema (schemaFullName);
            ECClass ecClass = null == schema ? null : schema[className] as ECClass;
            if (null == ecClass)
                return;
            ecClass.DisplayLabel = displayLabel;
            Track (true, "RelabelClass " + schemaFullName + ":" + className + "=" + displayLabel);
        }

        /// <summary>Removes the class's own property; BaseAndDerived also removes the derived classes' own properties of
        /// that name (their overrides).</summary>
        public void RemoveProperty (string schemaFullName, string className, string propertyName, InheritanceTraversalOption option, bool trackChange)
        {
            foreach (ECClass ecClass in Reach (schemaFullName, className, option))
                if (ecClass.RemoveProperty (propertyName))
                    Track (trackChange, "RemoveProperty " + ecClass.Schema.FullName + ":" + ecClass.Name + "." + propertyName);
        }

        public void RelabelProperty (string schemaFullName, string className, string propertyName, string displayLabel, InheritanceTraversalOption option, bool trackChange)
        {
            foreach (ECClass ecClass in Reach (schemaFullName, className, option))
            {
                IECProperty property = ecClass.FindLocalProperty (propertyName);
                if (null == property)
                    continue;
                property.DisplayLabel = displayLabel;
                Track (trackChange, "RelabelProperty " + ecClass.Schema.FullName + ":" + ecClass.Name + "." + propertyName + "=" + displayLabel);
            }
        }

        private void Track (bool trackChange, string change)
        {
            if (trackChange)
                m_changes.Add (change);
        }

        private List<ECClass> Reach (string schemaFullName, string className, InheritanceTraversalOption option)
        {
            List<ECClass> classes = new List<ECClass> ();
            ECSchema schema = FindSchema (schemaFullName);
            ECClass ecClass = null == schema ? null : schema[className] as ECClass;
            if (null == ecClass)
                return classes;
            classes.Add (ecClass);
            if (InheritanceTraversalOption.BaseAndDerived == option)
                for (int i = 0; i < classes.Count; i++)
                    foreach (IECClass derived in DerivedClasses (classes[i]))
                        if (derived is ECClass && !classes.Contains ((ECClass) derived))
                            classes.Add ((ECClass) derived);
            return classes;
        }

        /// <summary>The classes of the graph's schemas whose base class is that one.</summary>
        private List<IECClass> DerivedClasses (IECClass baseClass)
        {
            List<IECClass> derived = new List<IECClass> ();
            foreach (SchemaGraphNode node in m_graph)
                foreach (IECSchema schema in new[] { node.PrimarySchema }.Concat (node.SupplementalSchemas))
                    foreach (IECClass ecClass in schema.GetClasses ())
                        if (ReferenceEquals (ecClass.BaseClass, baseClass))
                            derived.Add (ecClass);
            return derived;
        }

        private ECSchema FindSchema (string schemaFullName)
        {
            foreach (SchemaGraphNode node in m_graph)
            {
                if (node.PrimarySchema.FullName == schemaFullName)
                    return node.PrimarySchema as ECSchema;
                IECSchema supplemental = node.SupplementalSchemas.Find (s => s.FullName == schemaFullName);
                if (null != supplemental)
                    return supplemental as ECSchema;
            }
            return null;
        }
    }
}
