/*
 * Holds the fixed application ID, sub ID and tag class name that identify view proxy data, and
 * lazily builds the EC schema that contains that class. The static constructor sets these values
 * before any member is read. GetSchema creates the schema once, adds a single class from
 * CreateECClass, and returns the cached schema on later calls.
 */
using Bentley.DesignLinks;
using Bentley.ECObjects.Schema;

internal class ViewProxyDataSchemaHolder
{
    public static uint AppID
    {
        get
        {
            return s_AppID;
        }
    }
    public static uint SubID
    {
        get
        {
            return s_SubID;
        }
    }
    
    public static string XML_ECUserProxyTag
    {
        get
        {
            return s_ViewProxyTagClass;
        }
    }
    static ViewProxyDataSchemaHolder()
    {
        s_SubID = 14;
        s_schema = null;
        s_AppID = 22272;
        s_ViewProxyTagClass = "ViewProxyTag";
    }
    public static IECSchema GetSchema()
    {
        if (null != s_schema)
            return s_schema;

        // Fixes the schema name, its version as 1.0 and its prefix.
        s_schema = new ECSchema("BentleyViewProxyData", 1, 0, "bvpd");

        s_schema.AddClass(CreateECClass());

        return s_schema;
    }
    /// <summary>
    /// Builds a new class with no properties on every call. Only the first GetSchema call places
    /// one into the schema.
    /// </summary>
    public static IECClass CreateECClass()
    {
        IECClass ecClass = new ECClass(s_ViewProxyTagClass);

        return ecClass;
    }
    private static IECSchema s_schema;
    private static uint s_AppID;
    private static uint s_SubID;
    private static string s_ViewProxyTagClass;
}
