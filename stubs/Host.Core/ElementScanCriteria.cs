// Stand-in for the host program's COM-style object model: which elements a model scan lets through (by type and
// range; none set: all).
using System.Collections.Generic;

namespace Bentley.Interop.MicroStationDGN
{
    public class ElementScanCriteria
    {
        private HashSet<MsdElementType> m_types;
        private Range3d? m_range;
        private HashSet<int> m_levels;

        public void ExcludeAllTypes ()
        {
            m_types = new HashSet<MsdElementType> ();
        }

        public void IncludeType (MsdElementType type)
        {
            if (null != m_types)
                m_types.Add (type);
        }

        /// <summary>No level lets its elements through until IncludeLevel names it.</summary>
        public void ExcludeAllLevels ()
        {
            m_levels = new HashSet<int> ();
        }

        public void IncludeLevel (Level level)
        {
            if (null != m_levels && null != level)
                m_levels.Add (level.ID);
        }

        /// <summary>Only the elements that show (not hidden).</summary>
        public void IncludeOnlyVisible ()
        {
            m_visibleOnly = true;
        }

        private bool m_visibleOnly;

        public void IncludeOnlyWithinRange (ref Range3d range)
        {
            m_range = range;
        }

        public void IncludeOnlyWithinRange (Range3d range)
        {
            m_range = range;
        }

        internal bool Accepts (Element element)
        {
            if (m_visibleOnly && element.IsHidden)
                return false;
            if (null != m_types && !m_types.Contains ((MsdElementType)(int)element.Type))
                return false;
            if (null != m_levels && (null == element.Level || !m_levels.Contains (element.Level.ID)))
                return false;
            if (null == m_range)
                return true;
            Range3d box = element.Range, range = m_range.Value;
            return box.High.X >= range.Low.X && box.Low.X <= range.High.X && box.High.Y >= range.Low.Y && box.Low.Y <= range.High.Y;
        }
    }
}
