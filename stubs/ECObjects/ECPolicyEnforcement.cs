// Stand-in for the EC object framework: whether a policy is enforced or only advised.
namespace Bentley.EC.Persistence
{
    public enum ECPolicyEnforcement
    {
        Enforce,
        Advise,
    }
}
