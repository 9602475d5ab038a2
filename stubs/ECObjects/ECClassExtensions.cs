// Stand-in for the EC object framework: the class comparisons every class answers.
namespace Bentley.ECObjects.Schema
{
    public static class ECClassExtensions
    {
        /// <summary>The class is the other one or derives from it.</summary>
        public static bool Is (this IECClass ecClass, IECClass other)
        {
            if (ECClassHelper.AreEqual (ecClass, other))
                return true;
            if (null == ecClass || null == ecClass.BaseClasses)
                return false;
            foreach (IECClass baseClass in ecClass.BaseClasses)
                if (Is (baseClass, other))
                    return true;
            return false;
        }

        public static bool AreEqual (this IECClass ecClass, IECClass other)
        {
            return ECClassHelper.AreEqual (ecClass, other);
        }
    }
}
