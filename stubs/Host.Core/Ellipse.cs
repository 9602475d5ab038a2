// Stand-in for the host program: an ellipse element, by its two axis lengths.
namespace Bentley.Internal.MicroStation.Elements
{
    public class Ellipse : Element
    {
        public Ellipse (ModelReference model, double primary, double secondary) : base (model, ElementType.Ellipse)
        {
            Primary = primary;
            Secondary = secondary;
        }

        public double Primary { get; set; }

        public double Secondary { get; set; }
    }
}
