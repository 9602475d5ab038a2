// Stand-in for the EC object framework: whether a repository takes supplemented schemas, and which supplemental
// schemas it imports with them.
namespace Bentley.EC.Persistence
{
    public class SupportsSupplementedSchemasPolicyAssertion : PolicyAssertion
    {
        public SupportsSupplementedSchemasPolicyAssertion (bool supported, bool importsForUnits, bool importsForCustomPurposes) : base (supported)
        {
            ImportsSupplementalSchemasForUnits = importsForUnits;
            ImportsSupplementalSchemasForCustomPurposes = importsForCustomPurposes;
        }

        public bool Supported
        {
            get { return Value; }
        }

        public bool ImportsSupplementalSchemasForUnits { get; private set; }

        public bool ImportsSupplementalSchemasForCustomPurposes { get; private set; }
    }
}
