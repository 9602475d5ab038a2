namespace ModelManager
{
    internal enum ModelManagerState
    {
        NONE = 0,
        LOADED = 1,
        CONNECTED = 2,
        EDITING = 3,
    }
}
