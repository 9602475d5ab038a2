// Stand-in for the host program: a native view port that draws one glyph of a font at its size (stubs/native/ustation.c).
using System.Runtime.InteropServices;

namespace Bentley.Ustn.Text
{
    [StructLayout (LayoutKind.Sequential)]
    public unsafe struct FontGlyphViewPort
    {
        public int Width;
        public int Height;

        [DllImport ("ustation.dll", EntryPoint = "fontGlyphViewPort_create")]
        public static extern FontGlyphViewPort* Create (int width, int height);

        [DllImport ("ustation.dll", EntryPoint = "fontGlyphViewPort_free")]
        public static extern void Free (FontGlyphViewPort* viewPort);

        /// <summary>Draws the glyph into Width * Height grey bytes (255 paper, 0 ink); 0, or an error when the font has no such glyph.</summary>
        [DllImport ("ustation.dll", EntryPoint = "fontGlyphViewPort_render")]
        public static extern int Render (FontGlyphViewPort* viewPort, RscFont* font, uint charCode, byte* pixels);
    }
}
