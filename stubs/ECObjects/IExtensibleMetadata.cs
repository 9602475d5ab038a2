// Stand-in for the EC object framework: schema metadata (a class, a property) that carries custom attributes.
using System.Collections.Generic;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Schema
{
    public interface IExtensibleMetadata
    {
        /// <summary>The custom attribute instances, each named by its class.</summary>
        IList<IECInstance> CustomAttributes { get; }
    }
}
