// Stand-in for the EC object framework: the value of one property of an instance.
namespace Bentley.ECObjects.Instance
{
    public interface IECPropertyValue
    {
        IECInstance Instance { get; }
        Bentley.ECObjects.Schema.IECProperty Property { get; }
        string AccessString { get; }
        bool IsNull { get; }
        string StringValue { get; set; }
        int IntValue { get; set; }
        double DoubleValue { get; set; }
        object NativeValue { get; set; }
        /// <summary>Throws ECObjectsException.CantConvert when the value cannot be held by the property's type.</summary>
        void Validate (object value);
        Bentley.ECObjects.Schema.IECType Type { get; }
        /// <summary>What holds the value: its instance, or the struct or array value it is a member of.</summary>
        IECValueContainer Container { get; }
        bool IsReadOnly { get; }
        bool IsArray { get; }
        bool IsStruct { get; }
        /// <summary>Neither an array nor a struct.</summary>
        bool IsPrimitive { get; }
        /// <summary>The value as invariant text, members included.</summary>
        /// <summary>The value as the instance XML writes it; setting a primitive value reads that form.</summary>
        string XmlStringValue { get; set; }
        /// <summary>The same value held by another container.</summary>
        IECPropertyValue Clone (IECValueContainer container);
        int ArrayIndex { get; }
        IECValueContainer ContainedValues { get; }
    }
}
