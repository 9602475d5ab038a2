using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using OpenTK;
using OpenTK.Graphics.OpenGL;


namespace CPEngineControl.OpenGL
{
    /// <summary>
    /// OpenGL definition of how text is to be displayed
    /// </summary>
    class CPTexturedTextGL
    {
        #region Member Variables

        private Font TextFont { get; set; }
        /// <summary>
        /// GDI picture that stores the text
        /// </summary>
        private Bitmap TextBitmap { get; set; }

        /// <summary>
        /// All the text in the texture
        /// </summary>
        private List<String> StringLines { get; set; }
        /// <summary>
        /// Colour of each string line
        /// </summary>
        private List<Color> StringColours { get; set; }
        /// <summary>
        /// 2D positions for each text in the GDI drawing
        /// </summary>
        private List<PointF> Positions;


        /// <summary>
        /// OpenGL naming number of the texture
        /// </summary>
        private int TextureId { get; set; }
        #endregion

        /// <summary>
        /// Initialisation of the member variables
        /// </summary>
        /// <param name="width">Drawing width</param>
        /// <param name="height">Drawing height</param>
        /// <param name="font">Font for GDI drawing (optional, null to leave as default)</param>
        public CPTexturedTextGL(int width, int height, Font font = null)
        {
            Positions = new List<PointF>();
            StringLines = new List<String>();
            StringColours = new List<Color>();
            // The bitmap size fixes the texture size and the size of the quad drawn in world
            // units.
            TextBitmap = new Bitmap(width, height);

            // Create the texture
            CreateTexture();

            // Display font setup
            if (font == null)
                TextFont = new Font(FontFamily.GenericSansSerif, 8);
            else
                TextFont = font;
        }

        /// <summary>
        /// Creates a texture from the GDI drawing surface
        /// </summary>
        private void CreateTexture()
        {
            // Needs a current OpenGL context; the texture is allocated once here and later only
            // updated in place.
            TextureId = GL.GenTexture();

            GL.BindTexture(TextureTarget.Texture2D, TextureId);
            BitmapData BitmapData = TextBitmap.LockBits(new Rectangle(0, 0, TextBitmap.Width,
                TextBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // GDI stores 32bpp ARGB as B,G,R,A in memory, which is why the source format is Bgra.
            GL.TexImage2D(TextureTarget.Texture2D, 0,
                PixelInternalFormat.Rgba, BitmapData.Width, BitmapData.Height,
                0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                PixelType.UnsignedByte, BitmapData.Scan0);

            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);

            // Bits stay locked until the upload finishes, since OpenGL reads straight from Scan0.
            TextBitmap.UnlockBits(BitmapData);
        }

        /// <summary>
        /// OpenGL texture deletion
        /// </summary>
        public void Delete()
        {
            if (TextureId > 0)
                GL.DeleteTexture(TextureId);
        }

        /// <summary>
        /// Updates the GDI display and then updates the texture in OpenGL
        /// </summary>
        /// <param name="text">Text to write</param>
        /// <param name="position">Position in the display</param>
        /// <param name="color">Text colour</param>
        public void AddLine(string text, PointF position, Color color)
        {
            StringLines.Add(text);
            Positions.Add(position);
            StringColours.Add(color);
            using (Graphics graphics = Graphics.FromImage(TextBitmap))
            {
                // The whole bitmap is cleared and every stored line is redrawn, so lines
                // accumulate for the life of this object.
                graphics.Clear(Color.FromArgb(0, color.R, color.G, color.B));
                // Single-bit rendering gives hard text edges, so pixels are either fully opaque or
                // fully clear for the alpha test.
                graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixel;

                for (int i = 0; i < StringLines.Count; i++)
                {
                    SolidBrush stringBrush = new SolidBrush(StringColours[i]);
                    graphics.DrawString(StringLines[i], TextFont, stringBrush, Positions[i]);
                }
            }

            // Update the texture in OpenGL
            BitmapData BitmapData = TextBitmap.LockBits(new Rectangle(0, 0, TextBitmap.Width,
                TextBitmap.Height),
                ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // Binds this object's texture to Texture2D and updates it.
            GL.BindTexture(TextureTarget.Texture2D, TextureId);
            GL.TexSubImage2D(TextureTarget.Texture2D, 0, 0, 0, TextBitmap.Width,
                TextBitmap.Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                PixelType.UnsignedByte, BitmapData.Scan0);
            TextBitmap.UnlockBits(BitmapData);
        }

        /// <summary>
        /// Draws the texture on-screen with a matching XYZ location in the world
        /// </summary>
        /// <param name="X">Position in world space</param>
        /// <param name="Y">Position in world space</param>
        /// <param name="Z">Position in world space</param>
        public void Draw(double X, double Y, double Z)
        {
            GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (float)TextureEnvMode.Modulate);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Enable(EnableCap.Blend);
            // Source factor One assumes colour already weighted by alpha; cleared pixels have zero
            // alpha and are also dropped by the alpha test.
            GL.BlendFunc(BlendingFactorSrc.One, BlendingFactorDest.OneMinusSrcAlpha);
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, TextureId);
            GL.Color3(Color.Transparent);

            GL.Enable(EnableCap.AlphaTest);
            GL.AlphaFunc(AlphaFunction.Greater, 0);

            GL.Begin(BeginMode.Quads);
            // Texture coordinates flip V so the bitmap, stored top row first, shows upright with Y
            // pointing up.
            GL.TexCoord2(0, 1);
            GL.Vertex3(X, Y, Z);
            GL.TexCoord2(1, 1);
            // One bitmap pixel becomes one world unit, so a 64 by 16 bitmap covers 64 by 16 in
            // world space.
            GL.Vertex3(X + TextBitmap.Width, Y, Z);
            GL.TexCoord2(1, 0);
            GL.Vertex3(X + TextBitmap.Width, Y + TextBitmap.Height, Z);
            GL.TexCoord2(0, 0);
            GL.Vertex3(X, Y + TextBitmap.Height, Z);
            GL.End();

            GL.Disable(EnableCap.AlphaTest);
            GL.Disable(EnableCap.Texture2D);
            GL.Disable(EnableCap.Blend);
        }

        /// <summary>
        /// Sends text of a certain colour to the correct GL spot
        /// </summary>
        /// <param name="X">Location in the world</param>
        /// <param name="Y">Location in the world</param>
        /// <param name="Z">Location in the world</param>
        /// <param name="text">Text to show</param>
        /// <param name="color">Colour of the text</param>
        public void DrawText(double X, double Y, double Z, String text, Color color)
        {
            AddLine(text, new PointF(0, 0), color);
            Draw(X, Y, Z);
            // The texture is deleted after one draw, so this object cannot be drawn again
            // afterwards.
            Delete();
        }
    }
}
