namespace Bentley.PointCloud
{
    /// <summary>The Point Cloud dialog's first tab: the point cloud display styles.</summary>
    public class PointCloudStylesTabPage : PointCloudTabPage
    {
        public PointCloudStylesTabPage()
        {
            Text = Utilities.GetLocalizedString("Styles");
            Name = "Styles";
        }

        public override int GetSortPriority()
        {
            return (int)TabPageSortPriority.TabPageFirst;
        }
    }
}
