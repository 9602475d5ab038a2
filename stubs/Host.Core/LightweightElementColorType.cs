// Stand-in for the host program: the lightweight type of element colour properties (a colour table index), its
// value got and set through the caller's delegates.
using Bentley.ECObjects.Lightweight;

namespace Bentley.Properties
{
    public class LightweightElementColorType : LightweightValueType<int>
    {
        public LightweightElementColorType (ValueDelegate getter, SetDelegate setter) : base ("ElementColor", getter, setter)
        {
        }

        /// <summary>A colour type whose instances (their instance data) each keep their own colour, 0 until set.</summary>
        public LightweightElementColorType (string displayLabel, string description, string toolTip)
            : this (new System.Collections.Generic.Dictionary<object, int> ())
        {
            DisplayLabel = displayLabel;
            Description = description;
            ToolTip = toolTip;
        }

        private LightweightElementColorType (System.Collections.Generic.Dictionary<object, int> values)
            : base ("ElementColor",
                    (instanceData, propertyData, arrayIndex, propVal) => values.TryGetValue (instanceData ?? propertyData, out int value) ? value : 0,
                    (instanceData, propertyData, arrayIndex, propVal, value) => values[instanceData ?? propertyData] = value)
        {
        }

        public new string DisplayLabel { get; set; }

        public string Description { get; set; }

        public string ToolTip { get; set; }
    }
}
