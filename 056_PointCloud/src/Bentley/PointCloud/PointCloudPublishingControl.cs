using System.Windows.Forms;

namespace Bentley.PointCloud
{
    /// <summary>
    /// The publish dialog's point cloud panel: whether point clouds are published with the design, kept in the
    /// add-in's preferences.
    /// </summary>
    public class PointCloudPublishingControl : UserControl
    {
        private const string PublishPreference = "PublishPointClouds";
        private CheckBox m_publish;

        public PointCloudPublishingControl()
        {
            m_publish = new CheckBox();
            m_publish.Text = Utilities.GetLocalizedString("Publish point clouds");
            m_publish.AutoSize = true;
            m_publish.Checked = "0" != PointCloudApp.AppObject.GetPreference(PublishPreference);
            m_publish.CheckedChanged += delegate { PointCloudApp.AppObject.SetPreference(PublishPreference, m_publish.Checked ? "1" : "0"); };
            Controls.Add(m_publish);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        public bool PublishPointClouds
        {
            get { return m_publish.Checked; }
        }
    }
}
