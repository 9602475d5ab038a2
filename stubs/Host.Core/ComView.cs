// Stand-in for the host program's COM-style object model: a view window, by its number (1 is the first view).
namespace Bentley.Interop.MicroStationDGN
{
    public class View
    {
        public View (int index)
        {
            Index = index;
        }

        public int Index { get; private set; }

        /// <summary>The view input goes to: the stand-in's first view.</summary>
        public bool IsSelected
        {
            get { return 1 == Index; }
        }

        /// <summary>The view's rotation: the stand-in's views look straight down (top view).</summary>
        public Matrix3d Rotation
        {
            get { return Matrix3d.Identity; }
        }

        /// <summary>No drawing engine: redrawing shows nothing.</summary>
        public void Redraw ()
        {
        }
    }
}
