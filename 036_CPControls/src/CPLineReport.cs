using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Point;

namespace CPControls
{
    /// <summary>
    /// A horizontal rule in a report header or footer. DockLeft and DockRight stretch it to the
    /// page's left and right margins.
    /// </summary>
    public class CPLineReport : Control, ICPControlReport
    {
        public int Version { get; set; }
        public bool IsMoveable { get; set; }
        public ControlReportMoveDirection MoveDirection { get; set; }
        public ControlReportSection ReportSection { get; set; }
        public CPPoint2D ControlPosition { get; set; }
        public float ControlWidth { get; set; }
        public float ControlHeight { get; set; }
        public ControlReportType ControlType { get; set; }
        public bool DockLeft { get; set; }
        public bool DockRight { get; set; }

        public CPLineReport()
        {
            Version = 1;
            IsMoveable = true;
            MoveDirection = ControlReportMoveDirection.Any;
            ReportSection = ControlReportSection.Header;
            ControlPosition = new CPPoint2D(0, 0);
            ControlWidth = 0;
            ControlHeight = 0;
            ControlType = ControlReportType.Line;
            this.Height = 3;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        public CPLineReport(CPLineReport line) : this()
        {
            IsMoveable = line.IsMoveable;
            MoveDirection = line.MoveDirection;
            ReportSection = line.ReportSection;
            ControlPosition = new CPPoint2D(line.ControlPosition.X, line.ControlPosition.Y);
            ControlWidth = line.ControlWidth;
            ControlHeight = line.ControlHeight;
            DockLeft = line.DockLeft;
            DockRight = line.DockRight;
            this.Width = line.Width;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.Black, 0, this.Height / 2, this.Width, this.Height / 2);
            base.OnPaint(e);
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
                DockLeft = binStream.ReadBoolean();
                DockRight = binStream.ReadBoolean();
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
            binStream.Write(DockLeft);
            binStream.Write(DockRight);
        }
    }
}
