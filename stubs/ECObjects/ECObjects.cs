// Stand-in for the EC object framework: the primitive types and the table of installed (extended) types.
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects
{
    public static class ECObjects
    {
        public static readonly IECType StringType = new ECPrimitiveType ("string", typeof (string));
        public static readonly IECType IntegerType = new ECPrimitiveType ("int", typeof (int));
        public static readonly IECType BooleanType = new ECPrimitiveType ("boolean", typeof (bool));
        public static readonly IECType DoubleType = new ECPrimitiveType ("double", typeof (double));
        public static readonly IECType PointType = new ECPrimitiveType ("point3d", typeof (double[]));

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

        private static readonly List<IECSchemaLocater> s_schemaLocaters = new List<IECSchemaLocater> ();

        /// <summary>Adds a locater the framework asks for schemas; adding one twice keeps one.</summary>
        public static void AddSchemaLocater (IECSchemaLocater locater)
        {
            lock (s_schemaLocaters)
                if (!s_schemaLocaters.Contains (locater))
                    s_schemaLocaters.Add (locater);
        }
    }
}
