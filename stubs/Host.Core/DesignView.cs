// Stand-in for the host program: the views of the active model (1 to 8), each with the point at its centre. Nothing
// is drawn: a view that is centred prints its new centre (in master units).
using System;
using Bentley.Geometry;

namespace Bentley.Internal.MicroStation
{
    public class DesignView
    {
        private static readonly DesignView[] s_views = new DesignView[8];
        private DPoint3d m_center;

        private DesignView (int number)
        {
            Number = number;
        }

        public int Number { get; private set; }

        /// <summary>The view of that number (1 to 8); null for another number.</summary>
        public static DesignView Get (int number)
        {
            if (number < 1 || number > s_views.Length)
                return null;
            lock (s_views)
                return s_views[number - 1] ?? (s_views[number - 1] = new DesignView (number));
        }

        /// <summary>The point at the view's centre, in units of resolution.</summary>
        public DPoint3d Center
        {
            get { return m_center; }
            set
            {
                m_center = value;
                ModelReference model = ModelReference.Active;
                Console.Out.WriteLine ("View " + Number + " centre: " + model.FormatCoordinate (value.x, false) + ", " + model.FormatCoordinate (value.y, false) + ", " + model.FormatCoordinate (value.z, false));
            }
        }
    }
}
