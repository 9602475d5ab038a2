// Stand-in for the EC object framework: reads a custom attribute of metadata as a typed object; the attribute's
// class has the name of the type, which is built from the attribute instance.
using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Standards
{
    public static class EncapsulatedECCustomAttribute<TMetadata, TAttribute> where TMetadata : IExtensibleMetadata where TAttribute : class
    {
        public static bool ExistsOn (TMetadata metadata)
        {
            return null != Find (metadata);
        }

        /// <summary>The attribute; null when the metadata has none.</summary>
        public static TAttribute Get (TMetadata metadata)
        {
            IECInstance attribute = Find (metadata);
            return null == attribute ? null : (TAttribute)Activator.CreateInstance (typeof (TAttribute), attribute);
        }

        private static IECInstance Find (TMetadata metadata)
        {
            if (null == metadata || null == metadata.CustomAttributes)
                return null;
            foreach (IECInstance attribute in metadata.CustomAttributes)
                if (attribute.ClassDefinition.Name == typeof (TAttribute).Name)
                    return attribute;
            return null;
        }
    }
}
