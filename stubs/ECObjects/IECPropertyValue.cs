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
    }
}
