// Stand-in for the DWG library: marks a property with the kind of unit its value is in.
namespace Teigha.Runtime
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class UnitTypeAttribute : System.Attribute
    {
        public UnitTypeAttribute(UnitType unitType) { UnitType = unitType; }

        public UnitType UnitType { get; }
    }
}
