using System;
using Bentley.ECObjects;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Schema;
using Bentley.Common.Serialization;

namespace Bentley.Rules
{
    /// <summary>
    /// An <see cref="IECSchemaLocater"/> that can return the rule ECSchema.
    /// </summary>
    public class RuleSchemaLocater : IECSchemaLocater
    {
        /// <summary>
        /// Locates an <see cref="IECSchema">ECSchema</see>.
        /// </summary>
        /// <param name="schemaName">String name of the ECSchema to locate.</param>
        /// <param name="versionMajor">Major version of the <see cref="IECSchema">ECSchema</see> to locate.</param>
        /// <param name="versionMinor">Minor version of the ECSchema to locate</param>
        /// <param name="matchType">The <see cref="SchemaMatchType">match requirements</see> for the desired ECSchema.</param>
        /// <param name="parentSchema">The schema requesting the locate operation.</param>
        /// <param name="context">A context object that can be used to refine the search.</param>
        /// <returns>The <see cref="IECSchema">ECSchema</see> if found, <see langword="null"/> otherwise.</returns>
        public IECSchema LocateSchema(String schemaName, Int32 versionMajor, Int32 versionMinor, SchemaMatchType matchType, IECSchema parentSchema, Object context)
        {
            // Only the "ECRules" schema name is served, with ordinal case-sensitive matching.
            // Other names return null so the next locater can try.
            if ("ECRules" != schemaName)
            {
                return null; // that's not us
            }

            // we only handle exact, latest and latest compatible matches because we only ever have one version
            if (SchemaMatchType.Exact == matchType)
            {
                return RuleClasses.RuleSchema();
            }
            else if (SchemaMatchType.Latest == matchType && 1 == versionMajor)
            {
                return RuleClasses.RuleSchema();
            }
            else if (SchemaMatchType.LatestCompatible == matchType && 1 == versionMajor && 0 == versionMinor)
            {
                return RuleClasses.RuleSchema();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The framework's lookup by name and version; the rules schema has only one version.
        /// </summary>
        IECSchema IECSchemaLocater.LocateSchema(String schemaName, Int32 versionMajor, Int32 versionMinor)
        {
            return LocateSchema(schemaName, versionMajor, versionMinor, SchemaMatchType.Exact, null, null);
        }

        /// <summary>
        /// Priority used when no priority is specified on a context.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>0</returns>
        public int GetPriority(object context)
        {
            // Constant priority 0 for every context.
            return 0;
        }
    }
}
