// Stand-in for the Telerik reporting library: a length with its unit (96 pixels, 72 points or 6 picas an inch).
using System;
using System.Globalization;

namespace Telerik.Reporting.Drawing
{
    public struct Unit
    {
        public static readonly Unit Zero = new Unit(0, UnitType.Pixel);

        public Unit(double value, UnitType type)
        {
            Value = value;
            Type = type;
        }

        public Unit(double value) : this(value, UnitType.Pixel) { }

        public double Value { get; }

        public UnitType Type { get; }

        public static Unit Mm(double value) { return new Unit(value, UnitType.Mm); }
        public static Unit Cm(double value) { return new Unit(value, UnitType.Cm); }
        public static Unit Inch(double value) { return new Unit(value, UnitType.Inch); }
        public static Unit Point(double value) { return new Unit(value, UnitType.Point); }
        public static Unit Pixel(double value) { return new Unit(value, UnitType.Pixel); }

        /// <summary>A length given in pixels (96 an inch), expressed in the unit asked for.</summary>
        public static Unit FromPixels(double pixels, UnitType type)
        {
            return new Unit(pixels, UnitType.Pixel).ToUnit(type);
        }

        static double MmPer(UnitType type)
        {
            switch (type)
            {
                case UnitType.Pixel: return 25.4 / 96;
                case UnitType.Point: return 25.4 / 72;
                case UnitType.Pica: return 25.4 / 6;
                case UnitType.Inch: return 25.4;
                case UnitType.Cm: return 10;
                default: return 1;
            }
        }

        /// <summary>The same length in another unit.</summary>
        public Unit ToUnit(UnitType type)
        {
            return type == Type ? this : new Unit(Value * MmPer(Type) / MmPer(type), type);
        }

        internal double Mms { get { return Value * MmPer(Type); } }

        public static Unit operator +(Unit a, Unit b) { return new Unit(a.Value + b.ToUnit(a.Type).Value, a.Type); }
        public static Unit operator -(Unit a, Unit b) { return new Unit(a.Value - b.ToUnit(a.Type).Value, a.Type); }
        public static Unit operator *(Unit a, double n) { return new Unit(a.Value * n, a.Type); }
        public static Unit operator *(double n, Unit a) { return new Unit(a.Value * n, a.Type); }
        public static Unit operator /(Unit a, double n) { return new Unit(a.Value / n, a.Type); }
        public static bool operator <(Unit a, Unit b) { return a.Mms < b.Mms; }
        public static bool operator >(Unit a, Unit b) { return a.Mms > b.Mms; }
        public static bool operator <=(Unit a, Unit b) { return a.Mms <= b.Mms; }
        public static bool operator >=(Unit a, Unit b) { return a.Mms >= b.Mms; }
        public static bool operator ==(Unit a, Unit b) { return a.Mms == b.Mms; }
        public static bool operator !=(Unit a, Unit b) { return a.Mms != b.Mms; }

        public override bool Equals(object obj) { return obj is Unit && (Unit)obj == this; }

        public override int GetHashCode() { return Mms.GetHashCode(); }

        public override string ToString()
        {
            string suffix = Type == UnitType.Pixel ? "px" : Type == UnitType.Point ? "pt" : Type == UnitType.Pica ? "pc"
                : Type == UnitType.Inch ? "in" : Type == UnitType.Cm ? "cm" : "mm";
            return Value.ToString(CultureInfo.CurrentCulture) + suffix;
        }
    }
}
