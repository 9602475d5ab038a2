namespace ModelManager
{
    /// <summary>The model manager's state; the state is the first field (ProjectChangeListener reads it so).</summary>
    internal struct ModelManagerData
    {
        public ModelManagerState state;
        public int collectedModelCount;
    }
}
