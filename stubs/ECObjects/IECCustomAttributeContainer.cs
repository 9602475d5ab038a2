// Stand-in for the EC object framework: what custom attributes (instances of custom-attribute classes) are set on.
namespace Bentley.ECObjects.Schema
{
    public interface IECCustomAttributeContainer
    {
        /// <summary>The custom attribute of that class; null when none is set.</summary>
        Instance.IECInstance GetCustomAttributes (string className);
        void SetCustomAttribute (Instance.IECInstance customAttribute);
        /// <summary>All custom attributes set on the container; null when none is.</summary>
        System.Collections.Generic.IList<Instance.IECInstance> GetCustomAttributeList ();
        void RemoveCustomAttribute (string className);
    }
}
