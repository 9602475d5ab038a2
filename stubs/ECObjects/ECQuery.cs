// Stand-in for the EC object framework: a query: classes searched, where clause, select clause, result limit.
using System.Collections.Generic;
using System.Xml;
using Bentley.Collections;
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence.Query
{
    public class ECQuery : IExtendable
    {
        private readonly List<SearchClass> m_searchClasses = new List<SearchClass> ();
        private OptimizedDictionary<object> m_extendedData;

        public ECQuery (params IECClass[] searchClasses)
        {
            foreach (IECClass ecClass in searchClasses)
                m_searchClasses.Add (new SearchClass (ecClass, true));
            WhereClause = new WhereCriteria ();
            SelectClause = new SelectCriteria ();
            MaxResults = -1;
        }

        public List<SearchClass> SearchClasses
        {
            get { return m_searchClasses; }
        }

        public WhereCriteria WhereClause { get; set; }

        public SelectCriteria SelectClause { get; set; }

        /// <summary>The properties the results are sorted by, first one first.</summary>
        public List<OrderByItem> OrderBy { get; } = new List<OrderByItem> ();

        /// <summary>Most instances returned; -1 for no limit.</summary>
        public int MaxResults { get; set; }

        /// <summary>Writes the query as an ECQuery element: its limit and the classes it searches.</summary>
        public void WriteXml (XmlWriter writer, IExtendedParameters extendedParameters)
        {
            writer.WriteStartElement ("ECQuery");
            writer.WriteAttributeString ("MaxResults", MaxResults.ToString (System.Globalization.CultureInfo.InvariantCulture));
            foreach (SearchClass searchClass in m_searchClasses)
            {
                writer.WriteStartElement ("SearchClass");
                writer.WriteAttributeString ("schema", null == searchClass.Class.Schema ? "" : searchClass.Class.Schema.Name);
                writer.WriteAttributeString ("class", searchClass.Class.Name);
                writer.WriteAttributeString ("polymorphic", searchClass.IsPolymorphic ? "true" : "false");
                writer.WriteEndElement ();
            }
            writer.WriteEndElement ();
        }

        /// <summary>Reads an ECQuery element; its classes are looked up by schema and class name in the schemas given.</summary>
        /// <summary>Reads the query's limit and classes from XML, its classes resolved in the QueryDeserializationSchemaContext entry's schemas.</summary>
        public void ReadXml (XmlReader reader, IExtendedParameters extendedParameters)
        {
            object context = null;
            if (null != extendedParameters)
                QueryDeserializationSchemaContext.TryGetFrom (extendedParameters, out context);
            ECQuery read = ReadXml (reader, context as IEnumerable<IECSchema>);
            MaxResults = read.MaxResults;
            SearchClasses.Clear ();
            SearchClasses.AddRange (read.SearchClasses);
        }

        public static ECQuery ReadXml (XmlReader reader, IEnumerable<IECSchema> schemas)
        {
            ECQuery query = new ECQuery ();
            reader.MoveToContent ();
            string maxResults = reader.GetAttribute ("MaxResults");
            if (!string.IsNullOrEmpty (maxResults))
                query.MaxResults = int.Parse (maxResults, System.Globalization.CultureInfo.InvariantCulture);
            if (reader.IsEmptyElement)
                return query;
            while (reader.Read ())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "ECQuery")
                    break;
                if (reader.NodeType != XmlNodeType.Element || reader.Name != "SearchClass")
                    continue;
                string schemaName = reader.GetAttribute ("schema"), className = reader.GetAttribute ("class");
                IECClass found = null;
                foreach (IECSchema schema in schemas ?? new IECSchema[0])
                    if (schema.Name == schemaName && null != (found = schema[className]))
                        break;
                if (null == found)
                    throw new XmlException ("Unknown class " + schemaName + ":" + className);
                query.SearchClasses.Add (new SearchClass (found, reader.GetAttribute ("polymorphic") != "false"));
            }
            return query;
        }

        public IReadAndRemoveNamedValues<object> ExtendedData
        {
            get { return OptimizedDictionary<object>.GetToReadAndRemoveNamedValues (m_extendedData); }
        }

        public IAddAndSetNamedValues<object> ExtendedDataValueSetter
        {
            get { return OptimizedDictionary<object>.GetToAddAndSetNamedValues (ref m_extendedData); }
        }
    }
}
