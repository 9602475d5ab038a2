using System;

namespace Bentley.DTM.Element
{
    /// <summary>
    /// The terrain element's hold on its DTM: a native block holding a GCHandle to the element's data (its DTM,
    /// name, description and display settings). The element's XAttribute holds the block's address.
    /// </summary>
    public struct DTMDataRef
    {
        public IntPtr m_data;
    }

    /// <summary>
    /// The native iterator over a model's terrain elements: the index of the current one and a GCHandle to the
    /// list of their ids.
    /// </summary>
    public struct DTMIterator
    {
        public int m_i;
        public IntPtr m_list;
    }

    /// <summary>
    /// Names one display component of a terrain element: the element, the component's kind and its index.
    /// </summary>
    public struct DTMSubElementId
    {
        public long m_elementId;
        public int m_kind;
        public int m_index;
    }

    /// <summary>
    /// The native block of feature counts of a terrain element's DTM.
    /// </summary>
    public struct DTMFeatureStatisticsInfo
    {
        public long numTriangles;
        public long numPoints;
        public long numFeatures;
        public long numBreaklines;
        public long numContours;
        public long numVoids;
        public long numIslands;
        public long numHoles;
        public long numPointFeatures;
        public bool hasRandomPoints;
    }
}
