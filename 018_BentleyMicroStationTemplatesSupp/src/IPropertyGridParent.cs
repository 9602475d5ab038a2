namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Interface defining the required methods for parent windows of the property grid
    /// </summary>
    public interface IPropertyGridParent
        {
        #region methods
        /// <summary>
        /// clears the grid and un-initializes it
        /// </summary>
        void ClearPropertyGrid();

        /// <summary>
        /// Synchronizes the property grids data with the underlying EC instance data.
        /// </summary>
        void SyncyPropertyGridData();
        #endregion
        }
    }
