namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// Describes the style type of the Mets and Bounds description
    /// </summary>
    public enum MetesAndBoundsModelType
    {
        /// <summary>
        /// Cross type between the bearing and the distance
        /// </summary>
        AttachmentII = 0,
        /// <summary>
        /// Line type above the bearing and distance description
        /// </summary>
        AttachmentX = 1,
    }
}
