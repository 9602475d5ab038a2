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

        public string Name
        {
            get { return m_name; }
        }

        public string FullName
        {
            get { return m_name; }
        }

        /// <summary>Adds the class; one of the same name is replaced.</summary>
        public void AddClass (IECClass ecClass)
        {
            m_classes.RemoveAll (c => c.Name == ecClass.Name);
            m_classes.Add (ecClass);
            ecClass.Schema = this;
        }

        public IECClass this[string className]
        {
            get { return m_classes.Find (c => c.Name == className); }
        }

        public IEnumerable<IECClass> Classes
        {
            get { return m_classes; }
        }
    }
}
