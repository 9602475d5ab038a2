using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Point;

namespace CPControls
{
    /// <summary>
    /// A picture in a report header or footer; the image is stored with it as PNG.
    /// </summary>
    public class CPPictureReport : PictureBox, ICPControlReport
    {
        public int Version { get; set; }
        public bool IsMoveable { get; set; }
        public ControlReportMoveDirection MoveDirection { get; set; }
        public ControlReportSection ReportSection { get; set; }
        public CPPoint2D ControlPosition { get; set; }
        public float ControlWidth { get; set; }
        public float ControlHeight { get; set; }
        public ControlReportType ControlType { get; set; }

        public CPPictureReport()
        {
            Version = 1;
            IsMoveable = true;
            MoveDirection = ControlReportMoveDirection.Any;
            ReportSection = ControlReportSection.Header;
            ControlPosition = new CPPoint2D(0, 0);
            ControlWidth = 0;
            ControlHeight = 0;
            ControlType = ControlReportType.Picture;
            this.SizeMode = PictureBoxSizeMode.StretchImage;
            this.Size = new Size(50, 50);
            this.BackColor = Color.LightGray;
        }

        public CPPictureReport(CPPictureReport picture) : this()
        {
            IsMoveable = picture.IsMoveable;
            MoveDirection = picture.MoveDirection;
            ReportSection = picture.ReportSection;
            ControlPosition = new CPPoint2D(picture.ControlPosition.X, picture.ControlPosition.Y);
            ControlWidth = picture.ControlWidth;
            ControlHeight = picture.ControlHeight;
            this.Size = picture.Size;
            this.BackColor = picture.BackColor;
            this.Image = picture.Image == null ? null : new Bitmap(picture.Image);
        }

        /// <summary>
        /// Reads what SerializeOut writes; a version other than 1 reads only the version.
        /// </summary>
        public void SerializeIn(BinaryReader binStream)
        {
            Version = binStream.ReadInt32();
            if (Version == 1)
            {
                ControlType = (ControlReportType)binStream.ReadInt32();
                IsMoveable = binStream.ReadBoolean();
                MoveDirection = (ControlReportMoveDirection)binStream.ReadInt32();
                ReportSection = (ControlReportSection)binStream.ReadInt32();
                ControlPosition = new CPPoint2D();
                ControlPosition.SerializeIn(binStream);
                ControlWidth = (float)binStream.ReadDouble();
                ControlHeight = (float)binStream.ReadDouble();
                int length = binStream.ReadInt32();
                if (length > 0)
                {
                    this.Image = new Bitmap(new MemoryStream(binStream.ReadBytes(length)));
                    this.BackColor = Color.Transparent;
                }
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(Version);
            binStream.Write((int)ControlType);
            binStream.Write(IsMoveable);
            binStream.Write((int)MoveDirection);
            binStream.Write((int)ReportSection);
            ControlPosition.SerializeOut(binStream);
            binStream.Write((double)ControlWidth);
            binStream.Write((double)ControlHeight);
            if (this.Image == null)
            {
                binStream.Write(0);
                return;
            }
            using (MemoryStream png = new MemoryStream())
            {
                this.Image.Save(png, ImageFormat.Png);
                binStream.Write((int)png.Length);
                binStream.Write(png.ToArray());
            }
        }
    }
}
