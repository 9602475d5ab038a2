// Stand-in for the EC object framework: class comparisons and property lookups.
namespace Bentley.ECObjects.Schema
{
    public static class ECClassHelper
    {
        /// <summary>Same class: same name in a schema of the same name (both null counts as equal).</summary>
        public static bool AreEqual (IECClass a, IECClass b)
        {
            if (ReferenceEquals (a, b))
                return true;
            if (null == a || null == b || a.Name != b.Name)
                return false;
            return (null == a.Schema ? null : a.Schema.Name) == (null == b.Schema ? null : b.Schema.Name);
        }

        /// <summary>The class that declares the property: the class itself or the base class it is inherited from.</summary>
        public static IECClass GetOriginClass (IECClass ecClass, IECProperty property)
        {
            for (IECClass candidate = ecClass; null != candidate; candidate = candidate.BaseClass)
                if (ReferenceEquals (candidate.FindLocalProperty (property.Name), property))
                    return candidate;
            return property.ClassDefinition;
        }

        /// <summary>The class's property of that name, base classes included; null when there is none.</summary>
        public static IECProperty FindECProperty (IECClass ecClass, string propertyName)
        {
            return null == ecClass ? null : ecClass[propertyName];
        }
    }
}
