using System;
using System.Collections.Generic;
using System.Xml;

namespace Bentley.EC.SchemaMapping
{
	/// <summary>
	/// Mapping of one EC schema onto database tables: a class map per mapped class, keyed by class
	/// full name.
	/// </summary>
	[CLSCompliant(false)]
	public class ECSchemaMap
	{
		private const string mSchemaAttr = "schema";
		private readonly Dictionary<string, ECClassMap> m_classMaps = new Dictionary<string, ECClassMap>();

		public string ECSchemaFullName { get; set; }

		public Dictionary<string, ECClassMap> ClassMaps
		{
			get { return m_classMaps; }
		}

		public void Add(ECClassMap classMap)
		{
			m_classMaps.Add(classMap.FullClassName, classMap);
		}

		/// <summary>
		/// Writes the attributes and class maps; the caller has written the start element.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(mSchemaAttr, ECSchemaFullName);
			foreach (ECClassMap classMap in m_classMaps.Values)
				classMap.WriteXml(writer);
		}

		/// <summary>
		/// Reads from the start element to its end tag, where the reader stays.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			ECSchemaFullName = reader.GetAttribute(mSchemaAttr);
			m_classMaps.Clear();
			if (reader.IsEmptyElement)
				return;
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.EndElement)
					return;
				if (reader.NodeType == XmlNodeType.Element)
				{
					ECClassMap classMap = new ECClassMap();
					classMap.ReadXml(reader);
					Add(classMap);
				}
			}
		}
	}

	/// <summary>
	/// Mapping of one class onto a table: the column holding the instance id and a property map per
	/// mapped property. A relationship class also names the columns holding its source and target ids.
	/// </summary>
	[CLSCompliant(false)]
	public class ECClassMap
	{
		private const char mSeparator = ':';
		private readonly List<ECPropertyMap> m_propertyMaps = new List<ECPropertyMap>();

		public string FullClassName { get; set; }
		public string DatabaseName { get; set; }
		public string TableName { get; set; }
		public string KeyColumn { get; set; }
		public string SourceColumn { get; set; }
		public string TargetColumn { get; set; }
		public States State { get; set; }

		public List<ECPropertyMap> PropertyMaps
		{
			get { return m_propertyMaps; }
		}

		public bool IsRelationshipMap
		{
			get { return !string.IsNullOrEmpty(SourceColumn) && !string.IsNullOrEmpty(TargetColumn); }
		}

		public ECPropertyMap GetPropertyMap(string propertyName)
		{
			return m_propertyMaps.Find(p => p.PropertyName == propertyName);
		}

		public static string BuildFullName(string schemaName, string className)
		{
			return schemaName + mSeparator + className;
		}

		public static string GetSchemaName(string fullName)
		{
			int i = fullName.LastIndexOf(mSeparator);
			return i < 0 ? string.Empty : fullName.Substring(0, i);
		}

		public static string GetClassName(string fullName)
		{
			return fullName.Substring(fullName.LastIndexOf(mSeparator) + 1);
		}

		public static string ClassFullName(Bentley.ECObjects.Schema.IECClass ecClass)
		{
			return BuildFullName(ecClass.Schema.FullName, ecClass.Name);
		}

		internal void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("ECClassMap");
			writer.WriteAttributeString("class", FullClassName);
			writer.WriteAttributeString("database", DatabaseName);
			writer.WriteAttributeString("table", TableName);
			writer.WriteAttributeString("keyColumn", KeyColumn);
			if (IsRelationshipMap)
			{
				writer.WriteAttributeString("sourceColumn", SourceColumn);
				writer.WriteAttributeString("targetColumn", TargetColumn);
			}
			writer.WriteAttributeString("state", State.ToString());
			foreach (ECPropertyMap propertyMap in m_propertyMaps)
				propertyMap.WriteXml(writer);
			writer.WriteEndElement();
		}

		internal void ReadXml(XmlReader reader)
		{
			FullClassName = reader.GetAttribute("class");
			DatabaseName = reader.GetAttribute("database");
			TableName = reader.GetAttribute("table");
			KeyColumn = reader.GetAttribute("keyColumn");
			SourceColumn = reader.GetAttribute("sourceColumn");
			TargetColumn = reader.GetAttribute("targetColumn");
			State = (States)Enum.Parse(typeof(States), reader.GetAttribute("state") ?? States.Active.ToString());
			if (reader.IsEmptyElement)
				return;
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.EndElement)
					return;
				if (reader.NodeType == XmlNodeType.Element)
				{
					ECPropertyMap propertyMap = new ECPropertyMap();
					propertyMap.ReadXml(reader);
					m_propertyMaps.Add(propertyMap);
				}
			}
		}
	}

	/// <summary>
	/// Mapping of one property onto columns. Several columns are combined by the named column
	/// processor with its parameters.
	/// </summary>
	[CLSCompliant(false)]
	public class ECPropertyMap
	{
		private readonly ListOfColumns m_columns = new ListOfColumns();
		private readonly Dictionary<string, string> m_parameters = new Dictionary<string, string>();

		public string PropertyName { get; set; }
		public States State { get; set; }
		public string ProcessorName { get; set; }

		public ListOfColumns Columns
		{
			get { return m_columns; }
		}

		public Dictionary<string, string> Parameters
		{
			get { return m_parameters; }
		}

		internal void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("ECPropertyMap");
			writer.WriteAttributeString("property", PropertyName);
			writer.WriteAttributeString("state", State.ToString());
			if (!string.IsNullOrEmpty(ProcessorName))
				writer.WriteAttributeString("processor", ProcessorName);
			foreach (string column in m_columns)
			{
				writer.WriteStartElement("Column");
				writer.WriteAttributeString("name", column);
				writer.WriteEndElement();
			}
			foreach (KeyValuePair<string, string> parameter in m_parameters)
			{
				writer.WriteStartElement("Parameter");
				writer.WriteAttributeString("name", parameter.Key);
				writer.WriteAttributeString("value", parameter.Value);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		internal void ReadXml(XmlReader reader)
		{
			PropertyName = reader.GetAttribute("property");
			State = (States)Enum.Parse(typeof(States), reader.GetAttribute("state") ?? States.Active.ToString());
			ProcessorName = reader.GetAttribute("processor");
			if (reader.IsEmptyElement)
				return;
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.EndElement)
					return;
				if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Column")
					m_columns.Add(reader.GetAttribute("name"));
				else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Parameter")
					m_parameters[reader.GetAttribute("name")] = reader.GetAttribute("value");
			}
		}
	}

	/// <summary>
	/// Names of the columns a property is mapped onto, in order.
	/// </summary>
	public class ListOfColumns : List<string>
	{
	}

	/// <summary>
	/// Whether a mapping is used.
	/// </summary>
	public enum States
	{
		Active,
		Inactive
	}

	/// <summary>
	/// Gives the actual tables one stored table stands for (a pattern may match several).
	/// </summary>
	[CLSCompliant(false)]
	public delegate string[] GetActualTableNames(DBSchemaProvider schemaProvider, string tableName, string namePattern);
}
