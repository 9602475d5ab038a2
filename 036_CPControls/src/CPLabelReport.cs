/*
 * A WinForms label that stands for one piece of text on a report layout and carries its layout
 * settings: section, position, size, alignment, movement and editing flags, and prompt data. It
 * can be created with defaults or copied from another label, and it saves and loads these settings
 * as binary. SerializeOut and SerializeIn write and read the same fields in the same order, so a
 * field added to one must be added to the other at the same place. At run time it passes mouse
 * hit-testing through to whatever lies beneath it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using SysaNix;
using CPControls;
using TortaTix;
using TortaTix.Point;
using System.IO;

namespace CPControls
{
    public class CPLabelReport : Label , ICPControlReport
    {
        public int Version { get; set; }
        public bool IsMoveable { get; set; }
        public ControlReportAlignment Alignment { get; set; }
        public ControlReportMoveDirection MoveDirection { get; set; }
        public ControlReportSection ReportSection { get; set; }
        public CPPoint2D ControlPosition { get; set; }
        public float ControlWidth { get; set; }
        public float ControlHeight { get; set; }
        public ControlReportType ControlType { get; set; }
        public bool IsEditable { get; set; }
        public ControlReportContent Content { get; set; }
        /// <summary>
        /// Because of the `as` cast, this is null when the label has no parent or its parent is not
        /// a CPDragPanel.
        /// </summary>
        private CPDragPanel DragPanel { get { return this.Parent as CPDragPanel; } }

        public bool ShowPrompt { get; set; }
        public string Prompt { get; set; }
        public string OriginalText { get; set; }
        public bool AcceptPrompt { get; set; }

        public CPLabelReport()
        {
            Version = 1;
            IsEditable = true;
            IsMoveable = true;
            MoveDirection = ControlReportMoveDirection.Any;
            Content = ControlReportContent.UserText;
            this.Text = "User Text";
            // Set after Text so that it holds the default text.
            OriginalText = Text;
            Prompt = "";
            ControlPosition = new CPPoint2D(0, 0);
            ControlWidth = 0;
            ControlHeight = 0;
            ReportSection = ControlReportSection.Header;
            this.BackColor = Color.Transparent;
            Alignment = ControlReportAlignment.Left;
            this.AutoSize = true;
            ControlType = ControlReportType.Text;
            ShowPrompt = false;
            AcceptPrompt = false;
            InitializeComponent();
        }

        /// <summary>
        /// Copies the other label's settings, with three exceptions: Version is reset to 1,
        /// ControlType is always Text, and BackColor is always Transparent. ControlPosition gets a
        /// new point, so moving the copy leaves the source label where it was.
        /// </summary>
        public CPLabelReport(CPLabelReport label)
        {
            Version = 1;
            IsEditable = label.IsEditable;
            IsMoveable = label.IsMoveable;
            MoveDirection = label.MoveDirection;
            Content = label.Content;
            this.Text = label.Text;
            OriginalText = label.OriginalText;
            Prompt = label.Prompt;
            ControlPosition = new CPPoint2D(label.ControlPosition.X, label.ControlPosition.Y);
            ControlWidth = label.ControlWidth;
            ControlHeight = label.ControlHeight;
            ReportSection = label.ReportSection;
            this.BackColor = Color.Transparent;
            Alignment = label.Alignment;
            this.AutoSize = label.AutoSize;
            ControlType = ControlReportType.Text;
            ShowPrompt = label.ShowPrompt;
            AcceptPrompt = label.AcceptPrompt;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        protected override void WndProc(ref Message m)
        {
              // WM_NCHITTEST asks which part of the window is under the cursor. Answering -1
              // (HTTRANSPARENT) at run time sends mouse input to the window underneath, on the
              // same thread. In the designer the label keeps normal hit-testing, so it can still
              // be selected.
              if (m.Msg == 0x0084 && !this.DesignMode) // WM_NCHITTEST             
                    {
                        m.Result = (IntPtr)(-1);
                        return;
                    }   
            base.WndProc(ref m);
        }

        public void SerializeIn(BinaryReader binStream)
        {
            // For any version other than 1, nothing else is read: all other properties keep their
            // values, and the stream is left just after this integer.
            Version = binStream.ReadInt32();
            if (Version == 1)
            {
                ControlType = (ControlReportType)binStream.ReadInt32();
                IsMoveable = binStream.ReadBoolean();
                IsEditable = binStream.ReadBoolean();
                MoveDirection = (ControlReportMoveDirection)binStream.ReadInt32();
                ReportSection = (ControlReportSection)binStream.ReadInt32();
                Content = (ControlReportContent)binStream.ReadInt32();
                Alignment = (ControlReportAlignment)binStream.ReadInt32();
                // A fresh point is created before its fields are read, so the label never shares a
                // point object with another control.
                ControlPosition = new CPPoint2D();
                ControlPosition.SerializeIn(binStream);
                Prompt = binStream.ReadString();
                OriginalText = binStream.ReadString();
                this.Text = binStream.ReadString();
                // Sizes are stored as doubles. Casting back gives the original float exactly,
                // because every float value can be held exactly as a double.
                ControlWidth = (float)binStream.ReadDouble();
                ControlHeight = (float)binStream.ReadDouble();
                ShowPrompt = binStream.ReadBoolean();
                AcceptPrompt = binStream.ReadBoolean();
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            // The saved Version is whatever value the property holds, even if a stream set it to a
            // number other than 1.
            binStream.Write(Version);
            binStream.Write((int)ControlType);
            binStream.Write(IsMoveable);
            binStream.Write(IsEditable);
            binStream.Write((int)MoveDirection);
            binStream.Write((int)ReportSection);
            binStream.Write((int)Content);
            binStream.Write((int)Alignment);
            // ControlPosition, Prompt, OriginalText and Text must be non-null here.
            // BinaryWriter.Write(string) throws on null, and a null point has no SerializeOut to
            // call.
            ControlPosition.SerializeOut(binStream);
            binStream.Write(Prompt);
            binStream.Write(OriginalText);
            binStream.Write(Text);
            binStream.Write((double)ControlWidth);
            binStream.Write((double)ControlHeight);
            binStream.Write(ShowPrompt);
            binStream.Write(AcceptPrompt);
        }
    }
}
