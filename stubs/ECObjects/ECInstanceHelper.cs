// Stand-in for the EC object framework: instance helpers; copies one property value onto another.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects
{
    public static class ECInstanceHelper
    {
        /// <summary>Sets the target value (found by access string, related ones included) to the source's; a null
        /// source value clears the target.</summary>
        public static void CopyPropertyValue (IECInstance sourceInstance, string sourceAccessString, IECInstance targetInstance, string targetAccessString)
        {
            IECPropertyValue source = sourceInstance.FindPropertyValue (sourceAccessString, true, true, true);
            IECPropertyValue target = targetInstance.FindPropertyValue (targetAccessString, true, true, true);
            if (null == source || null == target)
                return;
            if (source.IsNull)
                targetInstance.RemoveValue (target);
            else
                target.NativeValue = source.NativeValue;
        }
    }
}
