using CPGraphic.Document;

namespace Bentley.topoGRAPH.Tg98Converter
{
    /// <summary>
    /// Drawing Info for particlar legacy result
    /// </summary>
    public class DrawingInfo
    {
        /// <summary>
        /// Drawing Scale
        /// </summary>
        public int drawingScale;

        /// <summary>
        /// Sections Graphic Document
        /// </summary>
        public CPGraphDoc SectionsGraphDoc;

        /// <summary>
        /// Profile Graphic Document
        /// </summary>
        public CPGraphDoc ProfileGraphDoc;

        /// <summary>
        /// Defaults to scale 1000, with no sections or profile document until a conversion sets
        /// one.
        /// </summary>
        public DrawingInfo()
        {
            drawingScale = 1000;
            SectionsGraphDoc = null;
            ProfileGraphDoc = null;
        }
    }
}
