namespace TortaTix.PointCloud
{
    /// <summary>
    /// How an interactive object is drawn; passed as the object version byte of the object.
    /// </summary>
    public enum RenderMode
    {
        Paint = 1
    }
}
