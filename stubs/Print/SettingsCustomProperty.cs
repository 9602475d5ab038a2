// Stand-in for the print API: a custom property of a print style section (name, value and kind).
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class SettingsCustomProperty : ICloneable
    {
        public SettingsCustomProperty()
        {
        }

        public SettingsCustomProperty(SettingsCustomPropertyType type, string name, string value)
        {
            Type = type;
            Name = name;
            Value = value;
        }

        public SettingsCustomPropertyType Type { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
