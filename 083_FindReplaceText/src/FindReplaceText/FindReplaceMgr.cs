using System.Runtime.InteropServices;

namespace FindReplaceText
{
    /// <summary>Where a search looks for text.</summary>
    public enum Mode
    {
        ACTIVE_MODEL = 0,
        ACTIVE_SELECTION = 1,
        FENCE = 2,
    }

    /// <summary>
    /// The add-in's native manager: a 96-byte block whose fields the dialog and Module1 read by offset. Offsets 4, 12
    /// and 88 hold 32-bit pointers: the text modify state, the saved view and the match collector.
    /// </summary>
    [StructLayout (LayoutKind.Explicit, Size = 96)]
    public struct FindReplaceMgr
    {
        [FieldOffset (4)] public int m_state;
        [FieldOffset (8)] public Mode m_mode;
        [FieldOffset (12)] public int m_savedView;
        [FieldOffset (16)] public bool m_searchRegex;
        [FieldOffset (17)] public bool m_matchCase;
        [FieldOffset (18)] public bool m_wholeWord;
        [FieldOffset (19)] public bool m_searchInCells;
        [FieldOffset (76)] public bool m_animateRotate;
        [FieldOffset (77)] public bool m_animatePan;
        [FieldOffset (78)] public bool m_animateZoom;
        [FieldOffset (79)] public bool m_searchInsideFence;
        [FieldOffset (80)] public double m_searchSpeed;
        [FieldOffset (88)] public int m_collector;
        [FieldOffset (92)] public bool m_restoreView;
        [FieldOffset (93)] public bool m_modifying;
    }

    /// <summary>
    /// The native state of a running search (allocated by the host, read by its GetFoundCount/GetReplaceCount): the
    /// counts, then the element and the span of the current match.
    /// </summary>
    [StructLayout (LayoutKind.Explicit, Size = 24)]
    public struct TextModifyState
    {
        [FieldOffset (0)] public int m_foundCount;
        [FieldOffset (4)] public int m_replaceCount;
        [FieldOffset (8)] public long m_elementId;
        [FieldOffset (16)] public int m_position;
        [FieldOffset (20)] public int m_length;
    }

    /// <summary>The view as it was before a search moved it: its origin and extent.</summary>
    public struct ViewGeomInfo
    {
        public Bentley.Geometry.DPoint3d m_origin;
        public Bentley.Geometry.DPoint3d m_delta;
    }
}
