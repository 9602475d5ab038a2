using System.Collections;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// A title block of a library document: its name and its fields, each a Hashtable of FieldName, FieldID,
    /// FieldType, FieldValue and InstanceID, keyed by "FieldID" + id.
    /// </summary>
    public class SPTitleBlock
    {
        private string m_name;
        private Hashtable m_fields = new Hashtable();

        public SPTitleBlock(string name)
        {
            m_name = name;
        }

        public string Name
        {
            get { return m_name; }
        }

        public Hashtable Fields
        {
            get { return m_fields; }
        }
    }
}
