// Stand-in for the EC object framework: schema comparisons.
namespace Bentley.ECObjects.Schema
{
    public static class ECSchemaHelper
    {
        /// <summary>Both null, or the same full name.</summary>
        public static bool AreEqual (IECSchema schema, IECSchema other)
        {
            if (null == schema || null == other)
                return null == schema && null == other;
            return schema.FullName == other.FullName;
        }
    }
}
