// Stand-in for the EC object framework: the primitive types and the table of installed (extended) types.
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects
{
    public static class ECObjects
    {
        public static readonly ECPrimitiveType StringType = new ECPrimitiveType ("string", typeof (string));
        public static readonly ECPrimitiveType IntegerType = new ECPrimitiveType ("int", typeof (int));
        public static readonly ECPrimitiveType BooleanType = new ECPrimitiveType ("boolean", typeof (bool));
        public static readonly ECPrimitiveType DoubleType = new ECPrimitiveType ("double", typeof (double));
        public static readonly ECPrimitiveType PointType = new ECPrimitiveType ("point3d", typeof (Bentley.Geometry.DPoint3d));
        public static readonly ECPrimitiveType BinaryType = new ECPrimitiveType ("binary", typeof (byte[]));
        public static readonly ECPrimitiveType LongType = new ECPrimitiveType ("long", typeof (long));
        public static readonly ECPrimitiveType DateTimeType = new ECPrimitiveType ("dateTime", typeof (DateTime));
        public static readonly ECPrimitiveType GeometryType = new ECPrimitiveType ("Bentley.Geometry.Common.IGeometry", typeof (Bentley.Geometry.Common.IGeometry));

        private static readonly Dictionary<string, IECType> s_installedTypes = new Dictionary<string, IECType> ();

        public static IECType GetInstalledType (string name)
        {
            IECType type;
            lock (s_installedTypes)
                return s_installedTypes.TryGetValue (name, out type) ? type : null;
        }

        public static void AddInstalledType (string name, IECType type)
        {
            lock (s_installedTypes)
                s_installedTypes[name] = type;
        }

        /// <summary>Splits "Name.MM.mm" into name and version; a name without version gets 0.0.</summary>
        public static void ParseFullSchemaName (out string schemaName, out int versionMajor, out int versionMinor, string fullName)
        {
            string[] parts = (fullName ?? "").Split ('.');
            versionMajor = versionMinor = 0;
            if (parts.Length >= 3 && int.TryParse (parts[parts.Length - 2], out versionMajor) && int.TryParse (parts[parts.Length - 1], out versionMinor))
                schemaName = string.Join (".", parts, 0, parts.Length - 2);
            else
            {
                versionMajor = versionMinor = 0;
                schemaName = fullName;
            }
        }

        private static readonly List<IECSchemaLocater> s_schemaLocaters = new List<IECSchemaLocater> ();

        /// <summary>Adds a locater the framework asks for schemas; adding one twice keeps one.</summary>
        public static void AddSchemaLocater (IECSchemaLocater locater)
        {
            lock (s_schemaLocaters)
                if (!s_schemaLocaters.Contains (locater))
                    s_schemaLocaters.Add (locater);
        }

        /// <summary>The schema a locater has for "Name.MM.mm" (or "Name"); null when none has it. Exact asks for that
        /// version, the other match types take any version the locater gives for the name.</summary>
        /// <summary>The schema of that name and version a locater has; null when none has it.</summary>
        public static IECSchema LocateSchema (string name, int versionMajor, int versionMinor, SchemaMatchType matchType, IECSchema contextSchema, object context)
        {
            if (context is IEnumerable<IECSchema>)
                foreach (IECSchema schema in (IEnumerable<IECSchema>)context)
                    if (schema.Name == name && schema.VersionMajor == versionMajor && (SchemaMatchType.Exact == matchType ? schema.VersionMinor == versionMinor : schema.VersionMinor >= versionMinor))
                        return schema;
            return LocateSchema (string.Format ("{0}.{1:00}.{2:00}", name, versionMajor, versionMinor), matchType, contextSchema, context);
        }

        public static IECSchema LocateSchema (string fullName, SchemaMatchType matchType, IECSchema contextSchema, object context)
        {
            string[] parts = (fullName ?? "").Split ('.');
            int major = 0, minor = 0;
            if (parts.Length >= 3)
            {
                int.TryParse (parts[parts.Length - 2], out major);
                int.TryParse (parts[parts.Length - 1], out minor);
            }
            string name = parts.Length >= 3 ? string.Join (".", parts, 0, parts.Length - 2) : fullName;
            if (context is IEnumerable<IECSchema>)
                foreach (IECSchema schema in (IEnumerable<IECSchema>)context)
                    if (schema.FullName == fullName || (parts.Length < 3 && schema.Name == fullName))
                        return schema;
            IECSchemaLocater[] locaters;
            lock (s_schemaLocaters)
                locaters = s_schemaLocaters.ToArray ();
            foreach (IECSchemaLocater locater in locaters)
            {
                IECSchema schema = locater.LocateSchema (name, major, minor);
                if (null != schema)
                    return schema;
            }
            return null;
        }

        /// <summary>The class "Schema:Class" or "Class" names: looked up in the schema context's schemas, the default schema, then
        /// the locaters; null when none has it.</summary>
        public static IECClass ResolveClass (string classAccessor, object schemaContext, IECSchema defaultSchema)
        {
            int colon = classAccessor.LastIndexOf (':');
            string schemaName = colon < 0 ? null : classAccessor.Substring (0, colon);
            string className = classAccessor.Substring (colon + 1);
            List<IECSchema> schemas = new List<IECSchema> ();
            if (schemaContext is IEnumerable<IECSchema>)
                schemas.AddRange ((IEnumerable<IECSchema>)schemaContext);
            if (null != defaultSchema)
                schemas.Add (defaultSchema);
            foreach (IECSchema schema in schemas)
                if ((null == schemaName || schema.Name == schemaName || schema.FullName == schemaName) && null != schema.GetClass (className))
                    return schema.GetClass (className);
            IECSchema located = null == schemaName ? null : LocateSchema (schemaName, SchemaMatchType.Latest, defaultSchema, schemaContext);
            return null == located ? null : located.GetClass (className);
        }

        /// <summary>The invariant-culture number of the text; 0 when it is none.</summary>
        public static double StringToDouble (string value)
        {
            double result;
            return double.TryParse (value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : 0.0;
        }

        /// <summary>Reads "x,y,z" (a missing coordinate is 0).</summary>
        public static void StringToPoint (out Bentley.Geometry.DPoint3d point, string value)
        {
            string[] parts = (value ?? "").Split (',');
            point = new Bentley.Geometry.DPoint3d (parts.Length > 0 ? StringToDouble (parts[0]) : 0, parts.Length > 1 ? StringToDouble (parts[1]) : 0, parts.Length > 2 ? StringToDouble (parts[2]) : 0);
        }
    }
}
