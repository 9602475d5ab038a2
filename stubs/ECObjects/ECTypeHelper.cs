// Stand-in for the EC object framework: what kind of type a property has.
namespace Bentley.ECObjects.Schema
{
    public static class ECTypeHelper
    {
        public static bool AreEqual (IECType a, IECType b)
        {
            if (ReferenceEquals (a, b))
                return true;
            if (null == a || null == b || a.Name != b.Name)
                return false;
            IECArrayType arrayA = a as IECArrayType, arrayB = b as IECArrayType;
            return (null == arrayA) == (null == arrayB) && (null == arrayA || AreEqual (((ECArrayType)arrayA).MemberType, ((ECArrayType)arrayB).MemberType));
        }

        public static bool IsPrimitive (IECType type)
        {
            return type is IECPrimitiveType;
        }

        public static bool IsStruct (IECType type)
        {
            return type is IECClass;
        }

        public static bool IsArray (IECType type)
        {
            return type is IECArrayType;
        }

        /// <summary>An array type, and the type of its members.</summary>
        public static bool IsArray (IECType type, out IECType memberType)
        {
            ECArrayType array = type as ECArrayType;
            memberType = null == array ? null : array.MemberType;
            return null != array;
        }

        public static bool IsInteger (IECType type)
        {
            return type is IECPrimitiveType && (type.Name == "int" || type.Name == "long");
        }

        public static bool IsString (IECType type)
        {
            return type is IECPrimitiveType && type.Name == "string";
        }

        /// <summary>A point type (2D or 3D).</summary>
        public static bool IsCommonGeometry (IECType type)
        {
            return type is IECPrimitiveType && (type.Name == "point2d" || type.Name == "point3d");
        }

        public static bool IsDPoint3D (this IECType type)
        {
            return type is IECPrimitiveType && type.Name == "point3d";
        }

        public static bool IsDPoint3DArray (this IECType type)
        {
            IECType memberType;
            return IsArray (type, out memberType) && IsDPoint3D (memberType);
        }
    }
}
