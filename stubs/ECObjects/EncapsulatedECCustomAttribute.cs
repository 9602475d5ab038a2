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
            if (null == attribute)
                return null;
            // A type that reads other metadata of the holder (e.g. the properties an expression names) takes it as well.
            if (null != typeof (TAttribute).GetConstructor (new[] { typeof (IECInstance), typeof (TMetadata) }))
                return (TAttribute)Activator.CreateInstance (typeof (TAttribute), attribute, metadata);
            return (TAttribute)Activator.CreateInstance (typeof (TAttribute), attribute);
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
