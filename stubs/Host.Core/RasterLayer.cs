// Stand-in for the host program: one layer of a layered raster (a PDF page's layer, or a map server's layer with its
// style), and whether the attachment displays it.
namespace Bentley.Internal.MicroStation.Elements
{
    public class RasterLayer
    {
        public string Name { get; set; } = "";
        public string Title { get; set; } = "";
        public string StyleName { get; set; } = "";
        public string StyleTitle { get; set; } = "";
        public bool Opaque { get; set; }
        public bool Displayed { get; set; } = true;
    }
}
