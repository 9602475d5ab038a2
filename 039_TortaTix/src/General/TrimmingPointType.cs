namespace TortaTix.General
{
    /// <summary>
    /// Kind of a trimming point, as stored in TrimmingPoint.pointType: 1 for the ends of the
    /// object, 2 for an intersection and 3 for the cursor.
    /// </summary>
    public enum TrimmingPointType
    {
        D3E = 1,
        Intersection = 2,
        Cursor = 3
    }
}
