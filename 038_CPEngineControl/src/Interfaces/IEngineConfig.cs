/*
 * Describes the view settings an engine configuration holds: X and Y scales and scale factors,
 * shading, cursor, axes and arcball visibility, background colour, projection type, point of view
 * and pixel size. SerializeIn and SerializeOut move these settings through a binary stream.
 */
using System.IO;
using System.Drawing;

namespace CPEngineControl.Interfaces
{
    public interface IEngineConfig
    {
        #region properties

        double ScaleX { get; set; }
        double ScaleY { get; set; }
        double ScaleFactorX { get; set; }
        double ScaleFactorY { get; set; }
        bool Shade { get; set; }
        bool ShowCursor { get; set; }
        bool ShowAxes { get; set; }
        bool ShowArcBall { get; set; }
        Color BackColor { get; set; }
        CPProjectionType ProjectionType { get; set; }
        CPPointOfView PointOfView { get; set; }
        int PixelSize { get; set; }

        #endregion

        #region methods

        void SerializeIn(BinaryReader binStream);

        void SerializeOut(BinaryWriter binStream);

        #endregion
    }
}
