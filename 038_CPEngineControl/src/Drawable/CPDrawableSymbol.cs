/*
 * Adds a name, scale and rotation to a point position, all fixed at construction, with the point's
 * infinity checks run first by the base constructor.
 */
using SysaNix;
using TortaTix.Point;
using System;

namespace CPEngineControl.Drawable
{
    public class CPDrawableSymbol : CPDrawablePoint
    {
        public String Name { get; private set; }

        public Double Scale { get; private set; }

        public Double Rotation { get; private set; }

        internal CPDrawableSymbol(string name, double x, double y, double z, double scale, double rotation) : base(x, y, z, DrawableType.Symbol)
        {
            // An empty or null name and a positive-infinity scale or rotation each throw
            // ArgumentException, so IsValid later repeats only the null and infinity tests.
            if (name == null || name == "")
                throw new ArgumentException("Name cannot be empty nor null");
            if (scale == double.PositiveInfinity)
                throw new ArgumentException("scale must be a valid value");
            if (rotation == double.PositiveInfinity)
                throw new ArgumentException("rotation must be a valid value");

            this.Name = name;
            this.Scale = scale;
            this.Rotation = rotation;
        }

        public override bool IsValid()
        {
            return (base.IsValid() && Name != null && Scale != double.PositiveInfinity && Rotation != double.PositiveInfinity);
        }

        public override string ToString()
        {
            // Scale is printed with two decimals and rotation with six, for example "Scale=[1.00]
            // Rotation=[0.785398]".
            return base.ToString() + " Name=[" + Name.ToString() + "] Scale=[" + Scale.ToString("F2") + "] Rotation=[" + Rotation.ToString("F6") + "]";
        }
    }

}
