// Stand-in for the host program: the display styles of a model usable for views or for clip volumes.
using System.Collections;

namespace Bentley.Internal.MicroStation
{
    public class DisplayStyleList
    {
        private readonly ModelReference m_model;

        public DisplayStyleList (ModelReference model, bool usableForViews, bool usableForClipVolumes)
        {
            m_model = model;
        }

        public ArrayList GetDisplayStyleList ()
        {
            return null == m_model ? new ArrayList () : new ArrayList ((ICollection)m_model.DisplayStyles);
        }
    }
}
