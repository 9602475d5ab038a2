// Stand-in for the EC framework: a model, a named collection of instances.
using System.Collections.Generic;

namespace Bentley.ECObjects.Instance
{
    public interface IECModel : IEnumerable<IECInstance>
    {
        string FullName { get; }
        string Name { get; }
        void AddInstance(IECInstance instanceToAdd);
        IECInstance GetInstance(string searchInstanceID);
        ICollection<IECInstance> GetInstances();
        void RemoveInstance(IECInstance instanceToRemove);
    }
}
