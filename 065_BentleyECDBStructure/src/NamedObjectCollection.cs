using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Bentley.EC.DBStructure
{
    /// <summary>
    /// Ordered collection of named objects; names are unique without regard to case, as database
    /// object names are.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class NamedObjectCollection : IEnumerable
    {
        private readonly List<NamedObject> _items = new List<NamedObject>();

        /// <summary>
        /// Type of the elements; its name is the element tag written for each of them.
        /// </summary>
        protected Type ElementType { get; set; }

        public int Count
        {
            get { return _items.Count; }
        }

        public NamedObject this[int index]
        {
            get { return _items[index]; }
        }

        /// <summary>
        /// Null when no object has the name.
        /// </summary>
        public NamedObject this[string name]
        {
            get { return _items.Find(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        /// <summary>
        /// Adds an object; a second object of the same name throws.
        /// </summary>
        public void Add(NamedObject namedObject)
        {
            if (Contains(namedObject.Name))
                throw new ArgumentException(string.Format(LocalizedStrings.Object0AlreadyExists, namedObject.Name));
            _items.Add(namedObject);
        }

        /// <summary>
        /// Removes the object of that name and returns it; null when there is none.
        /// </summary>
        public NamedObject Remove(string name)
        {
            NamedObject namedObject = this[name];
            if (namedObject != null)
                _items.Remove(namedObject);
            return namedObject;
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary>
        /// Creates an empty element to read from XML.
        /// </summary>
        protected abstract NamedObject CreateObject();

        /// <summary>
        /// Writes one element per object, named after the element type.
        /// </summary>
        protected internal void WriteXml(XmlWriter writer)
        {
            foreach (NamedObject namedObject in _items)
            {
                writer.WriteStartElement(ElementType.Name);
                namedObject.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the elements up to the end tag of the enclosing element, where the reader stays.
        /// </summary>
        protected internal void ReadXml(XmlReader reader)
        {
            while (reader.NodeType == XmlNodeType.Element)
            {
                NamedObject namedObject = CreateObject();
                namedObject.ReadXml(reader);
                Add(namedObject);
                XmlHelper.GoToNextTag(reader);
            }
        }
    }
}
