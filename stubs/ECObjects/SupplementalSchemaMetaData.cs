// Stand-in for the EC object framework: what a supplemental schema's "SupplementalSchemaMetaData" custom attribute
// says: the primary schema it supplements and its purpose.
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Standards
{
    public class SupplementalSchemaMetaData
    {
        public enum StandardPurpose
        {
            Units,
            Custom,
        }

        public string PrimarySchemaName { get; private set; }

        public StandardPurpose SupplementalSchemaPurpose { get; private set; }

        /// <summary>The version of the primary schema the supplemental one applies to (-1 when not given).</summary>
        public int PrimarySchemaMajorVersion { get; set; } = -1;

        public int PrimarySchemaMinorVersion { get; set; } = -1;

        /// <summary>True when the schema carries the attribute, i.e. it is a supplemental schema.</summary>
        public static bool IsSupplemental (IECSchema schema)
        {
            SupplementalSchemaMetaData metaData;
            return TryGetFromSchema (schema, out metaData);
        }

        /// <summary>Writes the metadata as the schema's "SupplementalSchemaMetaData" custom attribute, replacing the one it had.</summary>
        public static void SetMetadata (ECSchema schema, SupplementalSchemaMetaData metaData)
        {
            ECClass attributeClass = new ECClass ("SupplementalSchemaMetaData") { IsCustomAttribute = true };
            attributeClass.Add (new ECProperty ("PrimarySchemaName", ECObjects.StringType));
            attributeClass.Add (new ECProperty ("PrimarySchemaMajorVersion", ECObjects.IntegerType));
            attributeClass.Add (new ECProperty ("PrimarySchemaMinorVersion", ECObjects.IntegerType));
            attributeClass.Add (new ECProperty ("Purpose", ECObjects.StringType));
            IECInstance attribute = attributeClass.CreateInstance ();
            attribute["PrimarySchemaName"].StringValue = metaData.PrimarySchemaName;
            attribute["PrimarySchemaMajorVersion"].IntValue = metaData.PrimarySchemaMajorVersion;
            attribute["PrimarySchemaMinorVersion"].IntValue = metaData.PrimarySchemaMinorVersion;
            attribute["Purpose"].StringValue = metaData.SupplementalSchemaPurpose.ToString ();
            schema.SetCustomAttribute (attribute);
        }

        /// <summary>False when the schema carries no such custom attribute (it is not a supplemental schema).</summary>
        public static bool TryGetFromSchema (IECSchema schema, out SupplementalSchemaMetaData metaData)
        {
            metaData = null;
            IECInstance attribute = null == schema ? null : schema.GetCustomAttributes ("SupplementalSchemaMetaData");
            if (null == attribute)
                return false;
            metaData = new SupplementalSchemaMetaData ();
            metaData.PrimarySchemaName = ValueOf (attribute, "PrimarySchemaName");
            metaData.SupplementalSchemaPurpose = "Units" == ValueOf (attribute, "Purpose") ? StandardPurpose.Units : StandardPurpose.Custom;
            int version;
            if (int.TryParse (ValueOf (attribute, "PrimarySchemaMajorVersion"), out version))
                metaData.PrimarySchemaMajorVersion = version;
            if (int.TryParse (ValueOf (attribute, "PrimarySchemaMinorVersion"), out version))
                metaData.PrimarySchemaMinorVersion = version;
            return true;
        }

        private static string ValueOf (IECInstance attribute, string propertyName)
        {
            IECPropertyValue value = attribute.GetPropertyValue (propertyName);
            return null == value || value.IsNull ? null : value.StringValue;
        }
    }
}
