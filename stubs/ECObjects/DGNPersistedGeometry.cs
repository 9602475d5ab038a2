// Stand-in for the EC object framework: which property of a class holds the geometry its instances are drawn with.
using System.Runtime.CompilerServices;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Standards
{
    public static class DGNPersistedGeometry
    {
        private static readonly ConditionalWeakTable<IECClass, string> s_names = new ConditionalWeakTable<IECClass, string> ();

        /// <summary>The name set for the class; null when none is.</summary>
        public static string GetNameOfGeometryProperty (IECClass ecClass)
        {
            string name;
            return s_names.TryGetValue (ecClass, out name) ? name : null;
        }

        public static void SetNameOfGeometryProperty (IECClass ecClass, string propertyName)
        {
            s_names.Remove (ecClass);
            s_names.Add (ecClass, propertyName);
        }
    }
}
