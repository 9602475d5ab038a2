/*
 * Four point-cloud colouring options; SingleColor is 0, the default value.
 */
namespace CPGraphic.Document.Settings
{
    public enum PointCloudColorOption
    {
        SingleColor,
        ColorRange,
        Bands,
        ByPoint
    }
}
