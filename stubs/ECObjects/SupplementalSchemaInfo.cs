// Stand-in for the EC object framework: the names of the supplemental schemas applied to a primary schema.
namespace Bentley.ECObjects.Schema
{
    public class SupplementalSchemaInfo
    {
        public SupplementalSchemaInfo (string primarySchemaFullName, string[] supplementalSchemaNames)
        {
            PrimarySchemaFullName = primarySchemaFullName;
            SupplementalSchemaNames = supplementalSchemaNames;
        }

        public string PrimarySchemaFullName { get; private set; }

        /// <summary>Full names ("Name.MM.mm") of the supplemental schemas.</summary>
        public string[] SupplementalSchemaNames { get; private set; }
    }
}
