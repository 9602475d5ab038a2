// Stand-in for the units library: the standard units, found by name.
using System;
using System.Collections.Generic;

namespace Bentley.Units.Core
{
    public static class StandardUnits
    {
        public static readonly Unit NONE = new Unit ("NONE", null, 1.0);
        public static readonly Unit METRE = new Unit ("METRE", "LENGTH", 1.0);
        public static readonly Unit MILLIMETRE = new Unit ("MILLIMETRE", "LENGTH", 0.001);
        public static readonly Unit CENTIMETRE = new Unit ("CENTIMETRE", "LENGTH", 0.01);
        public static readonly Unit KILOMETRE = new Unit ("KILOMETRE", "LENGTH", 1000.0);
        public static readonly Unit FOOT = new Unit ("FOOT", "LENGTH", 0.3048);
        public static readonly Unit INCH = new Unit ("INCH", "LENGTH", 0.0254);
        public static readonly Unit SQUARE_METRE = new Unit ("SQUARE_METRE", "AREA", 1.0);
        public static readonly Unit SQUARE_FOOT = new Unit ("SQUARE_FOOT", "AREA", 0.09290304);
        public static readonly Unit KILOGRAM = new Unit ("KILOGRAM", "MASS", 1.0);
        public static readonly Unit GRAM = new Unit ("GRAM", "MASS", 0.001);

        private static readonly Dictionary<string, Unit> s_byName = new Dictionary<string, Unit> (StringComparer.OrdinalIgnoreCase)
        {
            { "NONE", NONE }, { "METRE", METRE }, { "MILLIMETRE", MILLIMETRE }, { "CENTIMETRE", CENTIMETRE }, { "KILOMETRE", KILOMETRE },
            { "FOOT", FOOT }, { "INCH", INCH }, { "SQUARE_METRE", SQUARE_METRE }, { "SQUARE_FOOT", SQUARE_FOOT },
            { "KILOGRAM", KILOGRAM }, { "GRAM", GRAM },
        };

        /// <summary>The standard unit of that name; null when there is none.</summary>
        public static Unit Find (string name)
        {
            Unit unit;
            return null != name && s_byName.TryGetValue (name, out unit) ? unit : null;
        }
    }
}
