// Stand-in for the units library: a unit of measure with its dimension and its factor to the dimension's base unit.
namespace Bentley.Units.Core
{
    public class Unit
    {
        public Unit (string name, string dimension, double factorToBase)
        {
            Name = name;
            Dimension = dimension;
            FactorToBase = factorToBase;
        }

        public string Name { get; private set; }
        public string Dimension { get; private set; }
        public double FactorToBase { get; private set; }

        /// <summary>Units of the same dimension convert into each other.</summary>
        public bool CanConvertBetween (Unit other)
        {
            return null != other && null != Dimension && Dimension == other.Dimension;
        }

        /// <summary>A value in the other unit, expressed in this one.</summary>
        public double ConvertFrom (double value, Unit from)
        {
            return value * from.FactorToBase / FactorToBase;
        }

        public override string ToString ()
        {
            return Name;
        }
    }
}
