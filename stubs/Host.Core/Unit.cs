// Stand-in for the host program: the units of measure a distance can be shown in.
namespace Bentley.Internal.MicroStation
{
    public class Unit
    {
        private static readonly Unit[] s_units = { new Unit (1, "Meters"), new Unit (2, "Millimeters"), new Unit (3, "Feet"), new Unit (4, "Inches") };

        private Unit (int unitNumber, string plural)
        {
            UnitNumber = unitNumber;
            Plural = plural;
        }

        public int UnitNumber { get; private set; }

        public string Plural { get; private set; }

        public static Unit[] GetAll (UnitSystem unitSystem)
        {
            return GetAll ((int)unitSystem);
        }

        public static Unit[] GetAll (int unitSystem)
        {
            return (Unit[])s_units.Clone ();
        }
    }
}
