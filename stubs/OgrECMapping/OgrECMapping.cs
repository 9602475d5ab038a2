// Stand-in for the OGR-to-EC mapping library (OGR itself is not here): a data source is one shapefile, read by
// NetTopologySuite's shapefile reader; its layer is an EC class (the file's name), the layer's fields its
// properties and a geometry property "Geometry"; each feature is an instance whose id is its feature id (record
// number from 0). Only reads: the data source is never written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Standards;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;

namespace Bentley.OgrECMapping
{
    public class OgrECMapping
    {
        public const string GeometryPropertyName = "Geometry";

        private string m_path;
        private string m_layerName;
        private readonly List<KeyValuePair<string, IECType>> m_fields = new List<KeyValuePair<string, IECType>> ();
        // One entry per record; null for a record marked deleted.
        private readonly List<object[]> m_records = new List<object[]> ();
        private readonly List<NetTopologySuite.Geometries.Geometry> m_geometries = new List<NetTopologySuite.Geometries.Geometry> ();
        private IECSchema m_schema;

        public Dictionary<string, Dictionary<string, UInt32>> SymbologySettings { get; set; }

        public Dictionary<string, string> ElevationPropertyNames { get; set; }

        public Dictionary<string, string> SymbolizationTemplateNames { get; set; }

        /// <summary>The schema BuildSchema made; null before.</summary>
        public IECSchema Schema
        {
            get { return m_schema; }
        }

        /// <summary>Reads the shapefile (with its .dbf); false when it is missing or cannot be read.</summary>
        public bool OpenDataSource (string path, bool openReadOnly)
        {
            if (!File.Exists (path))
                return false;
            try
            {
                using (ShapefileReader reader = Shapefile.OpenRead (path))
                {
                    foreach (DbfField field in reader.Fields)
                        m_fields.Add (new KeyValuePair<string, IECType> (field.Name, FieldType (field)));
                    bool deleted;
                    while (reader.Read (out deleted))
                    {
                        object[] values = null;
                        if (!deleted)
                        {
                            values = new object[reader.Fields.Count];
                            for (int i = 0; i < values.Length; i++)
                                values[i] = reader.Fields[i].IsNull ? null : reader.Fields[i].Value;
                        }
                        m_records.Add (values);
                        m_geometries.Add (deleted ? null : reader.Geometry);
                    }
                }
            }
            catch (Exception)
            {
                DestroyDataSource ();
                return false;
            }
            m_path = path;
            m_layerName = ValidName (Path.GetFileNameWithoutExtension (path));
            return true;
        }

        public void DestroyDataSource ()
        {
            m_path = null;
            m_fields.Clear ();
            m_records.Clear ();
            m_geometries.Clear ();
            m_schema = null;
        }

        /// <summary>The schema of the data source: one class per layer; built on the first call (or when rebuild is true).</summary>
        public IECSchema BuildSchema (bool rebuild)
        {
            if (null != m_schema && !rebuild)
                return m_schema;
            if (null == m_path)
                throw new InvalidOperationException ("No data source is open");
            ECSchema schema = new ECSchema (m_layerName, 1, 0, "ogr");
            ECClass ecClass = new ECClass (m_layerName);
            foreach (KeyValuePair<string, IECType> field in m_fields)
                ecClass.Add (new ECProperty (field.Key, field.Value));
            ecClass.Add (new ECProperty (GeometryPropertyName, Bentley.ECObjects.ECObjects.GeometryType));
            DGNPersistedGeometry.SetNameOfGeometryProperty (ecClass, GeometryPropertyName);
            schema.AddClass (ecClass);
            m_schema = schema;
            return schema;
        }

        /// <summary>Every feature of the layers the query searches.</summary>
        public IOgrInstanceCursor GetInstanceCursorForAllInstancesOfSearchClasses (ECQuery ecQuery)
        {
            IECClass layerClass = BuildSchema (false)[m_layerName];
            List<int> fids = new List<int> ();
            if (ecQuery.SearchClasses.Exists (s => s.Class.Name == layerClass.Name))
                for (int fid = 0; fid < m_records.Count; fid++)
                    if (null != m_records[fid])
                        fids.Add (fid);
            return new OgrInstanceCursor (this, layerClass, fids);
        }

        /// <summary>The features the keys name (class and feature id), in the keys' order; keys naming none are skipped.</summary>
        public IOgrInstanceCursor RetrieveObjectsInECKeyList (IList<ECKey> keys, ECQuery ecQuery)
        {
            if (null == keys)
                throw new ArgumentNullException ("keys");
            IECClass layerClass = BuildSchema (false)[m_layerName];
            List<int> fids = new List<int> ();
            foreach (ECKey key in keys)
            {
                int fid;
                if (key.ClassName == layerClass.Name && int.TryParse (key.InstanceId, out fid) && fid >= 0 && fid < m_records.Count && null != m_records[fid])
                    fids.Add (fid);
            }
            return new OgrInstanceCursor (this, layerClass, fids);
        }

        internal IECInstance CreateInstance (IECClass ecClass, int fid)
        {
            IECInstance instance = ecClass.CreateInstance ();
            instance.InstanceId = fid.ToString (System.Globalization.CultureInfo.InvariantCulture);
            object[] values = m_records[fid];
            for (int i = 0; i < m_fields.Count; i++)
                if (null != values[i])
                    instance[m_fields[i].Key].NativeValue = values[i];
            if (null != m_geometries[fid])
                instance[GeometryPropertyName].NativeValue = new OgrGeometry (m_geometries[fid]);
            return instance;
        }

        private static IECType FieldType (DbfField field)
        {
            switch (field.FieldType)
            {
                case DbfType.Logical:
                    return Bentley.ECObjects.ECObjects.BooleanType;
                case DbfType.Date:
                    return Bentley.ECObjects.ECObjects.DateTimeType;
                case DbfType.Float:
                    return Bentley.ECObjects.ECObjects.DoubleType;
                case DbfType.Numeric:
                    if (field.NumericScale > 0)
                        return Bentley.ECObjects.ECObjects.DoubleType;
                    return field.Length < 10 ? Bentley.ECObjects.ECObjects.IntegerType : Bentley.ECObjects.ECObjects.LongType;
                default:
                    return Bentley.ECObjects.ECObjects.StringType;
            }
        }

        /// <summary>The name with every character that is not a letter, digit or '_' made '_', and '_' put before a leading digit.</summary>
        private static string ValidName (string name)
        {
            StringBuilder builder = new StringBuilder ();
            foreach (char c in name)
                builder.Append (char.IsLetterOrDigit (c) || c == '_' ? c : '_');
            if (0 == builder.Length || char.IsDigit (builder[0]))
                builder.Insert (0, '_');
            return builder.ToString ();
        }
    }
}
