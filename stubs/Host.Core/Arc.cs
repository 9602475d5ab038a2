// Stand-in for the host program: an arc element, by its two axis lengths.
namespace Bentley.Internal.MicroStation.Elements
{
    public class Arc : Element
    {
        public Arc (ModelReference model, double primary, double secondary) : base (model, ElementType.Arc)
        {
            Primary = primary;
            Secondary = secondary;
        }

        public double Primary { get; set; }

        public double Secondary { get; set; }
    }
}
