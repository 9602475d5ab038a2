// Stand-in for the EC object framework: whether a repository takes in (imports) schemas.
namespace Bentley.EC.Persistence
{
    public class SchemaImportPolicyAssertion : PolicyAssertion
    {
        public SchemaImportPolicyAssertion (bool supported) : base (supported)
        {
        }

        public bool Supported
        {
            get { return Value; }
        }
    }
}
