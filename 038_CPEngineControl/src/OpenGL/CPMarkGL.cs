/*
 * Draws a plus-shaped marker in the XY plane at a fixed point, with arms reaching MarkSize to each
 * side, and can write the stored text at that point through a textured text helper. All values are
 * set once by the constructor, and Draw only reads them while setting the current GL color and
 * line width.
 */
namespace CPEngineControl.OpenGL
{
  using OpenTK.Graphics.OpenGL;
  using System.Drawing;

  internal class CPMarkGL
  {
    private double X { get; set; }
    private double Y { get; set; }
    private double Z { get; set; }
    private string Text { get; set; }
    private Color MarkColor { get; set; }
    private Color NumberColor { get; set; }
    private bool ShowNumber { get; set; }
    private int MarkSize { get; set; }
    private Font TextFont { get; set; }
    public CPMarkGL(double x, double y, double z, string text, Color markColor, int markSize, Color numberColor, Font textFont, bool showNumber)
    {
      this.MarkColor = markColor;
      this.NumberColor = numberColor;
      this.ShowNumber = showNumber;

      this.X = x;
      this.Y = y;
      this.Z = z;
      this.MarkSize = markSize;
      this.TextFont = textFont;
      this.Text = text;
    }

    public void Draw()
    {
      GL.Color3(this.MarkColor);
      GL.LineWidth(1);
      GL.Begin(BeginMode.Lines);
      GL.Vertex3(this.X - this.MarkSize, this.Y, this.Z);
      GL.Vertex3(this.X + this.MarkSize, this.Y, this.Z);
      GL.Vertex3(this.X, this.Y - this.MarkSize, this.Z);
      GL.Vertex3(this.X, this.Y + this.MarkSize, this.Z);
      GL.End();
      if (this.ShowNumber)
      {
        // The cast applies to the font height alone, so the text area is the truncated height
        // times the character count. For example, height 12.6 with text "12" gives 12 * 2 = 24 by
        // 12. A new helper is built on every Draw call.
        CPTexturedTextGL glNumber = new CPTexturedTextGL((int)this.TextFont.GetHeight() * this.Text.Length, (int)this.TextFont.GetHeight(), this.TextFont);
        glNumber.DrawText(this.X, this.Y, 1.0, this.Text, this.NumberColor);
      }
    }
  }
}
