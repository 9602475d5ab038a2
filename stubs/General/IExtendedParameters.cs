// Stand-in for the EC object framework: extra parameters a caller passes to a provider operation: named values.
using Bentley.Collections;

namespace Bentley.EC.Persistence
{
    public interface IExtendedParameters : IReadAndRemoveNamedValues<object>, IAddAndSetNamedValues<object>
    {
        new object this[string name] { get; set; }
    }
}
