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
    }
}
