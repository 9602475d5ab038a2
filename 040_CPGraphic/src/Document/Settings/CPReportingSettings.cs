/*
 * Holds the page and header/footer layout for printed reports: page size and orientation, four
 * margins, header and footer heights, a font, and two lists of report controls. A new instance
 * either gets an A4 portrait layout with a default set of header and footer controls built by
 * CreateDefaultSettings, or copies another instance, cloning its controls through
 * CreateListControls. SerializeOut writes the base object data, then both control lists (each as a
 * count followed by a type tag and payload per control), then the scalar fields. SerializeIn reads
 * them back in the same order, so the two methods must always change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;


using SysaNix;
using TortaTix.Point;
using TortaTix;

using CPControls;

namespace CPGraphic.Document.Settings
{
    using Font = System.Drawing.Font;

    public class CPReportingSettings : CPObject
    {
        /// <summary>
        /// Typed view of Parent; the cast throws if Parent is some other CPObject type, which
        /// matters because CreateDefaultSettings reads CompanyName through it.
        /// </summary>
        public CPSettings ParentSettings
        {
            get { return ((CPSettings)Parent); }
            set { Parent = value; }
        }

        public List<ICPControlReport> HeaderControls { get; set; }
        public List<ICPControlReport> FooterControls { get; set; }
        public Font ReportFont { get; set; }
        public float HeaderHeight{ get; set; }
        public float FooterHeight { get; set; }
        /// <summary>
        /// Expected to hold at least four entries in left, top, right, bottom order; the four
        /// margin properties below index into it directly and throw if it is shorter. Every
        /// constructor and SerializeIn fills exactly four.
        /// </summary>
        public List<float> Margins { get; set; }
        public float LeftMargin
        {
            get { return Margins[0]; }
            set { Margins[0]=value; }
        }
        public float TopMargin
        {
            get { return Margins[1]; }
            set { Margins[1] = value; }
        }
        public float RightMargin
        {
            get { return Margins[2]; }
            set { Margins[2] = value; }
        }
        public float BottomMargin
        {
            get { return Margins[3]; }
            set { Margins[3] = value; }
        }
        public bool IsLandscape { get; set; }
        /// <summary>
        /// PageWidth and PageHeight default to 210 by 297, the A4 portrait size in millimetres,
        /// matching Format; IsLandscape is stored separately and these values are not swapped here.
        /// </summary>
        public string Format { get; set; }
        public float PageHeight { get; set; }
        public float PageWidth { get; set; }

        /// <summary>
        /// Builds a default layout. Parent is assigned first because CreateDefaultSettings reads
        /// the company name through ParentSettings, so parentObj must be a CPSettings.
        /// </summary>
        public CPReportingSettings(CPObject parentObj) 
            : base(ObjectType.Undefined, 1)
        {
            Parent = parentObj;
            HeaderControls = new List<ICPControlReport>();
            FooterControls = new List<ICPControlReport>();           
            // Heights and margins use the same units as the page size, and all four margins start
            // at 20.
            HeaderHeight = 30;
            FooterHeight = 20;
            ReportFont = new Font("Segoe UI", 9);
            Margins = new List<float>(4);
            Margins.Add(20);
            Margins.Add(20);
            Margins.Add(20);
            Margins.Add(20);
            IsLandscape = false;
            Format = "A4";
            PageWidth = 210;
            PageHeight = 297;

            // Must run after ReportFont is set, because the default controls size themselves from
            // the font.
            CreateDefaultSettings();
        }


        /// <summary>
        /// With a source, every field is copied and each control is cloned rather than shared, so
        /// the two instances do not hold the same control objects; with null it falls back to the
        /// same defaults as the other constructor.
        /// </summary>
        public CPReportingSettings(CPObject parentObj, CPReportingSettings settings) 
            : base(ObjectType.Undefined, 1)
        {
            Parent = parentObj;
            HeaderControls = new List<ICPControlReport>();
            FooterControls = new List<ICPControlReport>();

            if (settings!=null)
            {
                CreateListControls(settings.HeaderControls, HeaderControls);
                CreateListControls(settings.FooterControls, FooterControls);
                // Only the family and size are carried into the new Font.
                ReportFont=new Font(settings.ReportFont.FontFamily,settings.ReportFont.Size);
                HeaderHeight = settings.HeaderHeight;
                FooterHeight = settings.FooterHeight;
                // Margins are rebuilt through the source's named properties, so the source's list
                // must already hold four entries.
                Margins = new List<float>(4);
                Margins.Add(settings.LeftMargin);
                Margins.Add(settings.TopMargin);
                Margins.Add(settings.RightMargin);
                Margins.Add(settings.BottomMargin);
                IsLandscape = settings.IsLandscape;
                Format = settings.Format;
                PageWidth = settings.PageWidth;
                PageHeight = settings.PageHeight;
            }
            else
            {
                HeaderHeight = 30;
                FooterHeight = 20;
                ReportFont = new Font("Segoe UI", 9);
                Margins = new List<float>(4);
                Margins.Add(20);
                Margins.Add(20);
                Margins.Add(20);
                Margins.Add(20);
                IsLandscape = false;
                Format = "A4";
                PageWidth = 210;
                PageHeight = 297;

                CreateDefaultSettings();
            }
        }

        /// <summary>
        /// Appends to controlsDest a copy of each control in controlsOrg, made with the copy
        /// constructor of its concrete type; a control that is none of label, picture or line is
        /// not copied. Items already in controlsDest are kept.
        /// </summary>
        void CreateListControls(List<ICPControlReport> controlsOrg, List<ICPControlReport> controlsDest)
        {
            foreach (ICPControlReport item in controlsOrg)
            {
                if (item is CPLabelReport)
                {
                    var label = new CPLabelReport(item as CPLabelReport);
                    controlsDest.Add(label);
                }
                else if (item is CPPictureReport)
                {
                    var pic = new CPPictureReport(item as CPPictureReport);
                    controlsDest.Add(pic);
                }
                else if (item is CPLineReport)
                {
                    var line = new CPLineReport(item as CPLineReport);
                    controlsDest.Add(line);
                }
            }
        }
        /// <summary>
        /// Fills the header with six right-aligned labels in two rows and a horizontal rule under
        /// each row, and the footer with a rule and an editable text label. Rows sit at vertical
        /// positions 10 and 19, and the rules 6 below them at 16 and 25. The lists are appended to,
        /// not cleared.
        /// </summary>
        void CreateDefaultSettings()
        {
            int controlSpacerMargin = 6;
            int line1 = 10;
            int line2 = line1 + controlSpacerMargin;
            int line3 = 19;
            int line4 = line3 + controlSpacerMargin;

            // Converts the font size from points to millimetres (1 point is 1/72 inch, 1 inch is
            // 25.4 mm): the default 9 pt font gives 9 * 25.4 / 72 = 3.175, used as each label's
            // height and as its width per character.
            float fontSize = (float)(ReportFont.Size * 25.4 / 72);

            CPLabelReport label1 = new CPLabelReport();
            label1.IsEditable = true;
            label1.IsMoveable = true;
            label1.MoveDirection = ControlReportMoveDirection.Any;
            label1.Content = ControlReportContent.UserText;
            // Editable free-text label seeded with the parent's company name; OriginalText keeps a
            // copy of the starting text alongside Text.
            label1.Text = ParentSettings.CompanyName;
            label1.OriginalText = label1.Text;
            label1.Prompt = "";
            label1.ControlPosition = new CPPoint2D(0, line1);
            label1.ReportSection = ControlReportSection.Header;
            label1.Alignment = ControlReportAlignment.Right;
            label1.ControlHeight = fontSize;
            // Width is estimated as one font height per character: a 12-character name at 3.175
            // gives 38.1.
            label1.ControlWidth = label1.Text.Length * fontSize;
            label1.ShowPrompt = false;
            label1.AcceptPrompt = false;
            HeaderControls.Add(label1);

            // Labels 2 to 6 are not editable; each carries a content kind (report name, project,
            // site, date, page number) with a placeholder string in Text and a caption in Prompt.
            // All of them accept a prompt, and label2 is the only one with ShowPrompt false.
            CPLabelReport label2 = new CPLabelReport();
            label2.IsEditable = false;
            label2.IsMoveable = true;
            label2.MoveDirection = ControlReportMoveDirection.Any;
            label2.Content = ControlReportContent.ReportName;
            label2.Text = SettingsStrings.VariableReportName;
            label2.OriginalText = label2.Text;
            label2.Prompt = SettingsStrings.ReportString;
            label2.ControlPosition = new CPPoint2D(0, line3);
            label2.ReportSection = ControlReportSection.Header;
            label2.Alignment = ControlReportAlignment.Right;
            label2.ControlHeight = fontSize;
            label2.ControlWidth = label2.Text.Length * fontSize;
            label2.ShowPrompt = false;
            label2.AcceptPrompt = true;
            HeaderControls.Add(label2);


            CPLabelReport label3 = new CPLabelReport();
            label3.IsEditable = false;
            label3.IsMoveable = true;
            label3.MoveDirection = ControlReportMoveDirection.Any;
            label3.Content = ControlReportContent.ProjectName;
            label3.Text = SettingsStrings.VariableProjectName;
            label3.OriginalText = label3.Text;
            label3.Prompt = SettingsStrings.ProjectString;
            // Labels share rows: label1, label3 and label5 are at 10, while label2, label4 and
            // label6 are at 19, all with X of 0 and right alignment.
            label3.ControlPosition = new CPPoint2D(0, line1);
            label3.ReportSection = ControlReportSection.Header;
            label3.Alignment = ControlReportAlignment.Right;
            label3.ControlHeight = fontSize;
            label3.ControlWidth = label3.Text.Length * fontSize;
            label3.ShowPrompt = true;
            label3.AcceptPrompt = true;
            HeaderControls.Add(label3);


            CPLabelReport label4 = new CPLabelReport();
            label4.IsEditable = false;
            label4.IsMoveable = true;
            label4.MoveDirection = ControlReportMoveDirection.Any;
            label4.Content = ControlReportContent.Site;
            label4.Text = SettingsStrings.VariableJobSite;
            label4.OriginalText = label4.Text;
            label4.Prompt = SettingsStrings.JobString;
            label4.ControlPosition = new CPPoint2D(0, line3);
            label4.ReportSection = ControlReportSection.Header;
            label4.Alignment = ControlReportAlignment.Right;
            label4.ControlHeight = fontSize;
            label4.ControlWidth = label4.Text.Length * fontSize;
            label4.ShowPrompt = true;
            label4.AcceptPrompt = true;
            HeaderControls.Add(label4);
            
            
            CPLabelReport label5 = new CPLabelReport();
            label5.IsEditable = false;
            label5.IsMoveable = true;
            label5.MoveDirection = ControlReportMoveDirection.Any;
            label5.Content = ControlReportContent.Date;
            label5.Text = SettingsStrings.VariableDate;
            label5.OriginalText = label5.Text;
            label5.Prompt = SettingsStrings.DateString;
            label5.ControlPosition = new CPPoint2D(0, line1);
            label5.ReportSection = ControlReportSection.Header;
            label5.Alignment = ControlReportAlignment.Right;
            label5.ControlHeight = fontSize;
            label5.ControlWidth = label5.Text.Length * fontSize;
            label5.ShowPrompt = true;
            label5.AcceptPrompt = true;
            HeaderControls.Add(label5);
            
            
            CPLabelReport label6 = new CPLabelReport();
            label6.IsEditable = false;
            label6.IsMoveable = true;
            label6.MoveDirection = ControlReportMoveDirection.Any;
            label6.Content = ControlReportContent.PageNumber;
            label6.Text = SettingsStrings.VariablePageNumber;
            label6.OriginalText = label6.Text;
            label6.Prompt = SettingsStrings.PageString;
            label6.ControlPosition = new CPPoint2D(0, line3);
            label6.ReportSection = ControlReportSection.Header;
            label6.Alignment = ControlReportAlignment.Right;
            label6.ControlHeight = fontSize;
            label6.ControlWidth = label6.Text.Length * fontSize;
            label6.ShowPrompt = true;
            label6.AcceptPrompt = true;
            HeaderControls.Add(label6);

            // First header rule, at line2 (16), 6 below the first label row; the second rule
            // repeats this at line4 (25).
            CPLineReport line1Header = new CPLineReport();
            line1Header.IsMoveable = true;
            line1Header.MoveDirection = ControlReportMoveDirection.Any;
            line1Header.ControlPosition = new CPPoint2D(0, line2);
            line1Header.ReportSection = ControlReportSection.Header;
            line1Header.ControlWidth = 500;
            line1Header.DockLeft = true;
            line1Header.DockRight = true;
            HeaderControls.Add(line1Header);

            CPLineReport line2Header = new CPLineReport();
            line2Header.IsMoveable = true;
            line2Header.MoveDirection = ControlReportMoveDirection.Any;
            line2Header.ControlPosition = new CPPoint2D(0, line4);
            line2Header.ReportSection = ControlReportSection.Header;
            line2Header.ControlWidth = 500;
            line2Header.DockLeft = true;
            line2Header.DockRight = true;
            HeaderControls.Add(line2Header);


            // Footer rule at position 10; the footer text label below it starts one unit lower, at
            // 11.
            CPLineReport line1Footer = new CPLineReport();
            line1Footer.IsMoveable = true;
            line1Footer.MoveDirection = ControlReportMoveDirection.Any;
            line1Footer.ControlPosition = new CPPoint2D(0, line1);
            line1Footer.ReportSection = ControlReportSection.Header;
            line1Footer.ControlWidth = 500;
            line1Footer.DockLeft = true;
            line1Footer.DockRight = true;
            FooterControls.Add(line1Footer);

            CPLabelReport label7 = new CPLabelReport();
            label7.IsEditable = true;
            label7.IsMoveable = true;
            label7.MoveDirection = ControlReportMoveDirection.Any;
            label7.Content = ControlReportContent.UserText;
            // Text is the company-name resource string followed by a fixed suffix, and its width
            // is computed from that full length.
            label7.Text = SettingsStrings.CompanyName + " - ©1998-2013";
            label7.OriginalText = label7.Text;
            label7.Prompt = "";
            label7.ControlPosition = new CPPoint2D(0, 11);
            label7.ReportSection = ControlReportSection.Footer;
            label7.Alignment = ControlReportAlignment.Right;
            label7.ControlHeight = fontSize;
            label7.ControlWidth = label7.Text.Length * fontSize;
            label7.ShowPrompt = false;
            label7.AcceptPrompt = false;
            FooterControls.Add(label7);
        }

        /// <summary>
        /// Restores fields only when Version is 1 after base.SerializeIn runs; for any other
        /// version the object keeps what the constructor set. Reads must follow the exact order
        /// SerializeOut writes. Both control lists are replaced with fresh lists, so the default
        /// controls created by the constructor are discarded.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                HeaderControls = new List<ICPControlReport>();
                SerializeList(HeaderControls, binStream);

                FooterControls = new List<ICPControlReport>();
                SerializeList(FooterControls, binStream);

                // The font is rebuilt from its family name and size alone, matching what
                // SerializeOut stores.
                string fontName = binStream.ReadString();
                float fontSize = (float)binStream.ReadDouble();
                ReportFont = new Font(fontName, fontSize);

                // Values were written as doubles and are narrowed back to float.
                HeaderHeight = (float)binStream.ReadDouble();
                FooterHeight = (float)binStream.ReadDouble();

                // Refilled in left, top, right, bottom order, matching SerializeOut, so the margin
                // properties index the right entries.
                Margins = new List<float>();
                Margins.Add((float)binStream.ReadDouble());
                Margins.Add((float)binStream.ReadDouble());
                Margins.Add((float)binStream.ReadDouble());
                Margins.Add((float)binStream.ReadDouble());

                IsLandscape = binStream.ReadBoolean();
                Format = binStream.ReadString();

                PageWidth = (float)binStream.ReadDouble();
                PageHeight = (float)binStream.ReadDouble();
            }
        }

        /// <summary>
        /// Reads a control count, then for each control an int type tag followed by that control's
        /// own data, appending a new label, picture or line to controls. It is the reading
        /// counterpart of the two loops in SerializeOut.
        /// </summary>
        void SerializeList(List<ICPControlReport> controls, BinaryReader binStream)
        {
            int controlCount = binStream.ReadInt32();
            for (int ci = 0; ci < controlCount; ci++)
            {
                ControlReportType controlType = (ControlReportType)binStream.ReadInt32();
                if (controlType == ControlReportType.Text)
                {
                    var label = new CPLabelReport();
                    label.SerializeIn(binStream);
                    controls.Add(label);
                }
                else if (controlType == ControlReportType.Picture)
                {
                    var pic = new CPPictureReport();
                    pic.SerializeIn(binStream);
                    controls.Add(pic);
                }
                else if (controlType == ControlReportType.Line)
                {
                    var line = new CPLineReport();
                    line.SerializeIn(binStream);
                    controls.Add(line);
                }
            }
        }


        /// <summary>
        /// Writes the base data, then each control list as its count followed, per control, by its
        /// ControlType as an int and its own payload, then the font, heights, margins, orientation,
        /// format and page size. Floats are widened to double. Any change here needs the same
        /// change in SerializeIn.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(HeaderControls.Count);
            foreach (ICPControlReport control in HeaderControls)
            {
                binStream.Write((int)control.ControlType);
                control.SerializeOut(binStream);
            }

            binStream.Write(FooterControls.Count);
            foreach (ICPControlReport control in FooterControls)
            {
                binStream.Write((int)control.ControlType);
                control.SerializeOut(binStream);
            }

            // Only the family name and size of the font are written.
            binStream.Write(ReportFont.FontFamily.Name);
            binStream.Write((double)ReportFont.Size);
            binStream.Write((double)HeaderHeight);
            binStream.Write((double)FooterHeight);
            binStream.Write((double)LeftMargin);
            binStream.Write((double)TopMargin);
            binStream.Write((double)RightMargin);
            binStream.Write((double)BottomMargin);

            binStream.Write(IsLandscape);
            binStream.Write(Format);
            binStream.Write((double)PageWidth);
            binStream.Write((double)PageHeight);
        }
        
    }
}
