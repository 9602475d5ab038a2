using System;
using System.Xml;

namespace Bentley.EC.DBStructure
{
    /// <summary>
    /// Base of every structure object: a name, written as the "name" attribute of its element.
    /// </summary>
    [CLSCompliant(false)]
    public class NamedObject
    {
        protected const string _NameAttr = "name";

        private string _name;

        public NamedObject(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyModified();
            }
        }

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Reports a change of this object to its owner; the base reports nowhere.
        /// </summary>
        internal virtual void NotifyModified()
        {
        }

        /// <summary>
        /// Writes the attributes of this object; the caller has written its start element.
        /// </summary>
        protected internal virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(_NameAttr, _name);
        }

        /// <summary>
        /// Reads the attributes of this object; the reader stays on its start element.
        /// </summary>
        protected internal virtual void ReadXml(XmlReader reader)
        {
            _name = XmlHelper.GetAttribute(reader, _NameAttr, true);
        }
    }
}
