// Stand-in for the EC object framework: extra parameters a caller passes to a provider operation.
namespace Bentley.EC.Persistence
{
    public interface IExtendedParameters
    {
    }
}
