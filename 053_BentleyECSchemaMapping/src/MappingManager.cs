using System;
using System.Collections.Specialized;
using System.IO;
using Bentley.EC.DBStructure;

namespace Bentley.EC.SchemaMapping
{
	/// <summary>
	/// The folder of mapping files: MappingFolder/schema full name/target application/mapping.xml.
	/// The folder is the environment variable EC_MAPPING_FOLDER, else "Mappings" beside this assembly.
	/// </summary>
	[CLSCompliant(false)]
	public class MappingManager
	{
		private const string mExtension = ".xml";
		private static MappingManager s_instance;

		private MappingManager()
		{
			MappingFolder = Environment.GetEnvironmentVariable("EC_MAPPING_FOLDER");
			if (string.IsNullOrEmpty(MappingFolder))
				MappingFolder = Path.Combine(Path.GetDirectoryName(new Uri(typeof(MappingManager).Assembly.EscapedCodeBase).LocalPath), "Mappings");
		}

		public static MappingManager Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new MappingManager();
				return s_instance;
			}
		}

		public string MappingFolder { get; set; }

		public StringCollection GetMappedSchemas()
		{
			return SubNames(MappingFolder, false);
		}

		public StringCollection GetMappedTargetApplications(string schemaName)
		{
			return schemaName == null ? new StringCollection() : SubNames(Path.Combine(MappingFolder, schemaName), false);
		}

		public StringCollection GetMappings(string schemaName, string targetApplication)
		{
			if (schemaName == null || targetApplication == null)
				return new StringCollection();
			return SubNames(Path.Combine(Path.Combine(MappingFolder, schemaName), targetApplication), true);
		}

		public string GetMappingFileName(string schemaName, string targetApplication, string mapping)
		{
			return Path.Combine(Path.Combine(Path.Combine(MappingFolder, schemaName), targetApplication), mapping + mExtension);
		}

		public void LoadMapping(string schemaName, string targetApplication, string mapping, out ECSchemaMap schemaMap, DatabaseCollection databases)
		{
			new MappingDocument().LoadDocument(File.OpenRead(GetMappingFileName(schemaName, targetApplication, mapping)), schemaName, null, out schemaMap, databases);
		}

		public void SaveMapping(string targetApplication, string mapping, ECSchemaMap schemaMap, DatabaseCollection databases)
		{
			string fileName = GetMappingFileName(schemaMap.ECSchemaFullName, targetApplication, mapping);
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			new MappingDocument().SaveDocument(File.Create(fileName), schemaMap, databases);
		}

		private static StringCollection SubNames(string folder, bool files)
		{
			StringCollection names = new StringCollection();
			if (!Directory.Exists(folder))
				return names;
			foreach (string path in files ? Directory.GetFiles(folder, "*" + mExtension) : Directory.GetDirectories(folder))
				names.Add(files ? Path.GetFileNameWithoutExtension(path) : Path.GetFileName(path));
			return names;
		}
	}
}
