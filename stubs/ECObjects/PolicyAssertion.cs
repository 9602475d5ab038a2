// Stand-in for the EC object framework: one stated assertion of a policy and its value.
namespace Bentley.EC.Persistence
{
    public class PolicyAssertion
    {
        public PolicyAssertion (bool value)
        {
            Value = value;
        }

        public bool Value { get; private set; }
    }
}
