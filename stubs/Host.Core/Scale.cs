// Stand-in for the host program: a named scale.
namespace Bentley.Internal.MicroStation
{
    public class Scale
    {
        public Scale (string displayName, ref double value)
        {
            DisplayName = displayName;
            Value = value;
        }

        public string DisplayName { get; set; }

        public double Value { get; set; }

        /// <summary>The scale of that factor: named 1:factor (the stand-in's scale list holds every factor).</summary>
        public static Scale FindByFactor (double factor)
        {
            return new Scale ("1:" + factor.ToString (System.Globalization.CultureInfo.InvariantCulture), ref factor);
        }
    }
}
