using System.Windows.Forms;
using Bentley.PointCloud;

public partial class MPointCloudMstnGCS
{
    /// <summary>
    /// The coordinate system of an import's source (true) or destination (false); none is chosen
    /// until one is picked.
    /// </summary>
    public MPointCloudMstnGCS(bool isSource) : this()
    {
        m_isSource = isSource;
    }

    /// <summary>Leaves the point cloud with no coordinate system.</summary>
    public unsafe void FillWithEmptyGCS()
    {
        if (null != m_pPointCloudMstnGCS)
            m_pPointCloudMstnGCS->Gcs = null;
    }

    /// <summary>Shows whether a coordinate system is held.</summary>
    public unsafe void DisplayMstnGCSDetail()
    {
        string text = null == GetMstnGCSCP() ? Utilities.GetLocalizedString("NoGCS") : Utilities.GetLocalizedString("DetailGCS");
        MessageBox.Show(text, Utilities.GetLocalizedString("DetailGCS"));
    }

    /// <summary>
    /// The coordinate system picked in the host's coordinate-system dialog; this one when nothing
    /// is picked (the host stand-in has no such dialog, so nothing is picked).
    /// </summary>
    public MPointCloudMstnGCS GetMstnGCSFromCoordinateDialog()
    {
        return this;
    }
}
