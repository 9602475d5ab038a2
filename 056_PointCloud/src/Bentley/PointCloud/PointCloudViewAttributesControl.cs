using System.Windows.Forms;

namespace Bentley.PointCloud
{
    public delegate void StyleChangedHandler();

    /// <summary>
    /// The View Attributes panel's content for one view: the intensity, location and classification settings of the
    /// view's point cloud presentation, laid out left to right with the classification below.
    /// </summary>
    public class PointCloudViewAttributesControl : UserControl
    {
        private int m_index;
        private PointCloudViewAttributesIntensityControl m_intensity;
        private PointCloudViewAttributesLocationControl m_location;
        private PointCloudViewAttributesClassificationControl m_classification;

        public event StyleChangedHandler StyleChanged;

        public PointCloudViewAttributesControl(int viewIndex)
        {
            m_index = viewIndex;
            m_intensity = new PointCloudViewAttributesIntensityControl();
            m_location = new PointCloudViewAttributesLocationControl();
            m_classification = new PointCloudViewAttributesClassificationControl();
            m_location.Left = m_intensity.Right + 6;
            m_classification.Top = System.Math.Max(m_intensity.Bottom, m_location.Bottom) + 6;
            Controls.Add(m_intensity);
            Controls.Add(m_location);
            Controls.Add(m_classification);
        }

        /// <summary>Setting the index loads every part from that view's settings and tells the panel the layout changed.</summary>
        public int ActiveViewIndex
        {
            get { return m_index; }
            set
            {
                m_index = value;
                UpdateList();
                if (null != StyleChanged)
                    StyleChanged();
            }
        }

        public void UpdateList()
        {
            m_intensity.ActiveViewIndex = m_index;
            m_location.SynchItems(m_index);
            m_classification.ActiveViewIndex = m_index;
        }
    }
}
