using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.Exceptions;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Logging;
using Bentley.Ustn;

namespace Bentley.MicroStation.XmlInstanceCore
    {
    public partial class XmlInstanceECSchema
        {
        public unsafe XmlInstanceECSchema(IntPtr modelRefP)
            {
            // A zero model means the active one, as for the default constructor.
            _dgnModelRefP = IntPtr.Zero == modelRefP ? Bentley.Ustn.Elements.Tools_ModelRef.GetActive() : (DgnModelRef*) modelRefP;
            _loadedSchemas = new Dictionary<string, IECSchema>();
            }

        /// <summary>The schema of that full name: from the cache, else stored in the file (and then cached); null when neither has it.</summary>
        public unsafe IECSchema ReadSchema(string schemaFullName, ValueType elementRef)
            {
            var schema = this[schemaFullName];
            if (null != schema)
                return schema;
            foreach (var stored in XmlInstanceECXAttributes.GetSchemas(_dgnModelRefP))
                {
                if (stored.FullName == schemaFullName)
                    {
                    AddSchemaInCache(schemaFullName, stored);
                    return stored;
                    }
                }
            return null;
            }

        /// <summary>The loaded schema of that name; the name may be full ("Name.MM.mm") or plain.</summary>
        public IECSchema GetLoadedSchema(string schemaName)
            {
            var schema = this[schemaName];
            if (null != schema)
                return schema;
            foreach (var loaded in _loadedSchemas.Values)
                if (loaded.Name == schemaName)
                    return loaded;
            return ReadSchema(schemaName, IntPtr.Zero);
            }

        public string SerializeSchema(string schemaFullName)
            {
            return SerializeSchema(schemaFullName, IntPtr.Zero);
            }

        public bool SaveSchema(string schemaFullName, string schemaLocation)
            {
            return SaveSchema(schemaFullName, schemaLocation, IntPtr.Zero);
            }

        /// <summary>Reads the schema file, checks its version and caches it under its full name.</summary>
        internal IECSchema LoadSchemaFromFile(string schemaFullPath, int schemaMajorVersion, int schemaMinorVersion)
            {
            if (!File.Exists(schemaFullPath))
                throw ThrowingPolicy.Apply(new FileNotFoundException(string.Format(XmlInstanceCoreLogger.GetLocalizedString("SCHEMA_FILE_NOT_FOUND"), schemaFullPath), schemaFullPath));
            IECSchema schema;
            using (var stream = File.OpenRead(schemaFullPath))
                using (var reader = new ECSchemaXmlStreamReader(stream))
                    schema = reader.Deserialize();
            if (schema.VersionMajor != schemaMajorVersion || schema.VersionMinor != schemaMinorVersion)
                throw ThrowingPolicy.Apply(new Exception(string.Format(XmlInstanceCoreLogger.GetLocalizedString("SCHEMA_VERSION_MISMATCH"), schema.FullName, schemaMajorVersion, schemaMinorVersion)));
            AddSchemaInCache(schema.FullName, schema);
            return schema;
            }

        /// <summary>Appends the path to the ';'-separated environment variable unless it already holds it.</summary>
        internal static void AddPathToEnvironment(string path, string variableName)
            {
            var current = System.Environment.GetEnvironmentVariable(variableName) ?? string.Empty;
            foreach (var part in current.Split(';'))
                if (string.Equals(part.Trim(), path, StringComparison.OrdinalIgnoreCase))
                    return;
            System.Environment.SetEnvironmentVariable(variableName, current.Length == 0 ? path : current + ";" + path);
            }
        }

    /// <summary>The core's logger and its localized strings.</summary>
    public static class XmlInstanceCoreLogger
        {
        static readonly ILogger s_log = Bentley.ECSystem.Logging.LoggerManager.CreateLogger("XmlInstanceCore");
        static readonly ResourceManager s_strings = new ResourceManager("Bentley.MicroStation.XmlInstanceCore.Strings", typeof(XmlInstanceCoreLogger).Assembly);

        public static ILogger Log
            {
            get { return s_log; }
            }

        public static string GetLocalizedString(string key)
            {
            return s_strings.GetString(key) ?? key;
            }
        }

    /// <summary>Schemas and instances kept as XAttributes of the design file (through ECXAttributes).</summary>
    public static class XmlInstanceECXAttributes
        {
        public static unsafe IList<IECSchema> GetSchemas(DgnModelRef* modelRefP)
            {
            IList<string> errors;
            var schemas = Bentley.ECXAttributes.ECXAttributes.DiscoverStoredSchemas(new IntPtr(modelRefP), 7, 100, out errors);
            foreach (var error in errors)
                XmlInstanceCoreLogger.Log.info(error);
            return schemas;
            }

        internal static ModelReference GetModel(IntPtr modelRefP)
            {
            var model = IntPtr.Zero == modelRefP ? ModelReference.Active : ModelReference.FromHandle(modelRefP);
            if (null == model)
                throw ThrowingPolicy.Apply(new ArgumentException(XmlInstanceCoreLogger.GetLocalizedString("INVALID_MODEL"), "modelRefP"));
            return model;
            }

        /// <summary>The XAttributes that hold instances of the element (element id) or, for 0, of the model; for an element
        /// the model doesn't have, none when orNone, else ArgumentException.</summary>
        internal static IList<XAttribute> GetHolder(ModelReference model, long elementId, bool orNone = false)
            {
            if (0 == elementId)
                return model.XAttributes;
            var element = Element.FromElementId(elementId);
            if (null == element || element.GetModelReference() != model)
                return orNone ? new XAttribute[0] : throw ThrowingPolicy.Apply(new ArgumentException(string.Format(XmlInstanceCoreLogger.GetLocalizedString("ELEMENT_NOT_FOUND"), elementId)));
            return element.XAttributes;
            }

        /// <summary>The design file's id of an instance: "elementId:xattributeId" (element 0: the model).</summary>
        internal static string MakeId(long elementId, uint xAttributeId)
            {
            return string.Format("{0}:{1}", elementId, xAttributeId);
            }

        internal static bool ParseId(string instanceId, out long elementId, out uint xAttributeId)
            {
            elementId = 0;
            xAttributeId = 0;
            var parts = (instanceId ?? string.Empty).Split(':');
            return parts.Length == 2 && long.TryParse(parts[0], out elementId) && uint.TryParse(parts[1], out xAttributeId);
            }

        internal static int FindIndex(IList<XAttribute> holder, uint handlerId, uint xAttributeId)
            {
            for (int i = 0; i < holder.Count; i++)
                if (holder[i].HandlerId == handlerId && holder[i].ID == xAttributeId)
                    return i;
            return -1;
            }

        /// <summary>Adds the instance to the holder under a new id and returns the design file's id.</summary>
        internal static string Store(IList<XAttribute> holder, long elementId, uint handlerId, IECInstance instance)
            {
            uint id = 1;
            foreach (var xAttribute in holder)
                id = Math.Max(id, xAttribute.ID + 1);
            instance.InstanceId = MakeId(elementId, id);
            holder.Add(new XAttribute(handlerId, id, Bentley.ECXAttributes.ECXAttributes.SerializeInstance(instance)));
            return instance.InstanceId;
            }
        }
    }
