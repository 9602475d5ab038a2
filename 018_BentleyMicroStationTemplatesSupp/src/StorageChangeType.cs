namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Token used to define the storage change type when processing styles or styled elements.
    /// </summary>
    public enum StorageChangeType
        {
        /// <summary>
        /// indicates something is being ADDED to the dgn file
        /// </summary>
        Add = 1,

        /// <summary>
        /// indicates something is being MODIFIED in the dgn file
        /// </summary>
        Update = 2,

        /// <summary>
        /// indicates something has been deleted from the dgn file
        /// </summary>
        Delete = 3,
        }
    }
