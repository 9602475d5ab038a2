// Stand-in for the EC object framework: the names of the schemas the framework itself ships.
namespace Bentley.ECObjects.Standards
{
    public static class StandardSchemas
    {
        private static readonly string[] s_names = { "Bentley_Standard_CustomAttributes", "Bentley_Standard_Classes", "Bentley_Common_Classes", "EditorCustomAttributes", "Dimension_Schema", "iip_mdb_customAttributes", "KindOfQuantity_Schema", "rdl_customAttributes", "SIUnitSystemDefaults", "Unit_Attributes", "Units_Schema", "USCustomaryUnitSystemDefaults" };

        public static bool IsStandardSchema (string schemaName)
        {
            return System.Array.IndexOf (s_names, schemaName) >= 0;
        }
    }
}
