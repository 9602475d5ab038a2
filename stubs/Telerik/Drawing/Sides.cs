// Stand-in for the Telerik reporting library: a value for each side of a box (border styles, widths and colours,
// padding); a side not set takes Default, a Default not set takes what the style sheet or the default gives.
namespace Telerik.Reporting.Drawing
{
    public class Sides<T> where T : struct
    {
        T? def, top, bottom, left, right;
        readonly T fallback;

        public Sides(T fallback) { this.fallback = fallback; }

        public T Default { get { return def ?? fallback; } set { def = value; } }
        public T Top { get { return top ?? Default; } set { top = value; } }
        public T Bottom { get { return bottom ?? Default; } set { bottom = value; } }
        public T Left { get { return left ?? Default; } set { left = value; } }
        public T Right { get { return right ?? Default; } set { right = value; } }

        /// <summary>These sides laid over others: what is set here wins, the rest comes from under.</summary>
        internal Sides<T> Over(Sides<T> under)
        {
            var s = new Sides<T>(fallback);
            s.def = def ?? under.def;
            s.top = top ?? (def.HasValue ? def : under.top);
            s.bottom = bottom ?? (def.HasValue ? def : under.bottom);
            s.left = left ?? (def.HasValue ? def : under.left);
            s.right = right ?? (def.HasValue ? def : under.right);
            return s;
        }
    }
}
