/*
 * Holds the view settings of the OpenGL engine: scales and their per-axis factors, display
 * toggles, projection, point of view, pixel size, camera and back color. The scale constructor
 * derives the factors from the two scales. SerializeOut writes the fields in a fixed order
 * followed by the camera's own data, and SerializeIn reads them back in that order, but only when
 * the stored version is 1. BackColor is not part of the binary record.
 */
namespace CPEngineControl.OpenGL
{
  using System;
  using SysaNix;
  using CPEngineControl.Interfaces;
  using System.IO;
  using System.Drawing;

  public class CPOpenGLConfig : IEngineConfig
  {
    public int Version { get; set; }
    public double ScaleX { get; set; }
    public double ScaleY { get; set; }
    public double ScaleFactorX { get; set; }
    public double ScaleFactorY { get; set; }
    public bool Shade { get; set; }
    public bool ShowCursor { get; set; }
    public bool ShowAxes { get; set; }
    public bool ShowArcBall { get; set; }
    public CPProjectionType ProjectionType { get; set; }
    public CPPointOfView PointOfView { get; set; }
    public int PixelSize { get; set; }
    public CPCameraGL Camera { get; set; }
    public Color BackColor { get; set; }

    /// <summary>
    /// The defaults are a 1000 by 1000 scale with equal factors, top view, orthogonal projection
    /// and a black background, with cursor, axes and arc ball shown.
    /// </summary>
    public CPOpenGLConfig(int version = 1)
    {
      this.Version = version;
      this.ScaleX = 1000.0;
      this.ScaleY = 1000.0;
      this.ScaleFactorY = 1.0;
      this.ScaleFactorX = 1.0;
      this.Shade = false;
      this.Camera = new CPCameraGL();
      this.PixelSize = 1;
      this.ShowCursor = true;
      this.ShowAxes = true;
      this.ShowArcBall = true;
      this.BackColor = Color.Black;
      this.PointOfView = CPPointOfView.Top;
      this.ProjectionType = CPProjectionType.Orthogonal;
    }

    public CPOpenGLConfig(double scalex, double scaley, CPPointOfView pView, CPProjectionType projectionType, int version = 1)
    {
      this.Version = version;
      this.ScaleX = scalex;
      this.ScaleY = scaley;
      // A zero or negative scale falls back to 1000, which also keeps the ratios below from
      // dividing by zero.
      if (this.ScaleX <= 0)
        this.ScaleX = 1000.0;
      if (this.ScaleY <= 0)
        this.ScaleY = 1000.0;
      // The smaller axis gets a factor of larger over smaller: ScaleX 2000 with ScaleY 1000 gives
      // ScaleFactorY 2. The ratio uses the scales after the fallback above.
      if (this.ScaleX > this.ScaleY)
      {
        this.ScaleFactorX = 1.0;
        this.ScaleFactorY = this.ScaleX / this.ScaleY;
      }
      else if (this.ScaleX < this.ScaleY)
      {
        this.ScaleFactorX = this.ScaleY / this.ScaleX;
        this.ScaleFactorY = 1.0;
      }
      else
      {
        this.ScaleFactorY = 1.0;
        this.ScaleFactorX = 1.0;
      }
      this.Shade = false;
      this.Camera = new CPCameraGL();
      this.PixelSize = 1;
      this.ShowCursor = true;
      this.ShowAxes = true;
      this.ShowArcBall = true;
      this.BackColor = Color.Black;
      this.PointOfView = pView;
      this.ProjectionType = projectionType;
    }

    public void SerializeIn(BinaryReader binStream)
    {
      // For any version other than 1, every field except Version keeps its current value,
      // including the camera.
      this.Version = binStream.ReadInt32();
      if (this.Version == 1)
      {
        this.ScaleX = binStream.ReadDouble();
        this.ScaleY = binStream.ReadDouble();
        this.ScaleFactorX = binStream.ReadDouble();
        this.ScaleFactorY = binStream.ReadDouble();
        this.Shade = binStream.ReadBoolean();
        this.ShowCursor = binStream.ReadBoolean();
        this.ShowAxes = binStream.ReadBoolean();
        this.ShowArcBall = binStream.ReadBoolean();
        this.ProjectionType = (CPProjectionType)binStream.ReadInt32();
        this.PointOfView = (CPPointOfView)binStream.ReadInt32();
        this.PixelSize = binStream.ReadInt32();

        // The camera data follows the pixel size in the stream, so it must be read after the
        // fields above to match SerializeOut.
        this.Camera.SerializeIn(binStream);
      }
    }

    public void SerializeOut(BinaryWriter binStream)
    {
      // The write order must mirror SerializeIn: an int version, four doubles, four booleans,
      // three ints, and then the camera.
      binStream.Write(this.Version);
      binStream.Write(this.ScaleX);
      binStream.Write(this.ScaleY);
      binStream.Write(this.ScaleFactorX);
      binStream.Write(this.ScaleFactorY);
      binStream.Write(this.Shade);
      binStream.Write(this.ShowCursor);
      binStream.Write(this.ShowAxes);
      binStream.Write(this.ShowArcBall);
      binStream.Write((int)this.ProjectionType);
      binStream.Write((int)this.PointOfView);
      binStream.Write(this.PixelSize);

      this.Camera.SerializeOut(binStream);
    }
  }
}
