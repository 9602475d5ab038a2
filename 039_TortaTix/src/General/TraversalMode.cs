namespace TortaTix.General
{
    /// <summary>
    /// How a geometric object is reached when its owner is traversed; passed as the object
    /// version byte of the geometric object.
    /// </summary>
    public enum TraversalMode : byte
    {
        CPTraversalParent = 1
    }
}
