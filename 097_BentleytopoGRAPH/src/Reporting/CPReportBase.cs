using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Bentley.topoGRAPH.Resources.Images;
using TortaTix.Point;
using CPControls;
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.Core;

namespace Bentley.topoGRAPH.Reporting
{
    /// <summary>
    /// Generic base report for standard report headers / footers with flexible file export options
    /// and consistent output formatting.
    /// </summary>
    public partial class CPReportBase : Report
    {
        // Space between detail tables (in MM)
        const double spaceTable = 5;

        /// <summary>
        /// Report Name
        /// </summary>
        public string ReportName { get; set; }

        /// <summary>
        /// Print project name
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Print job site
        /// </summary>
        public string JobSite { get; set; }

        /// <summary>
        /// List of contents of each table that will be printed in the Body of the report
        /// </summary>
        public List<CPReportSource> ReportDetails { get; set; }

        /// <summary>
        /// Report Settings
        /// </summary>
        private CPReportingSettings Settings { get; set; }

        /// <summary>
        /// Construct the report 
        /// </summary>
        public CPReportBase(CPReportingSettings settings, String projectName, string jobSite, string reportName, List<CPReportSource> reportDetails)
            : base()
        {
            // The designer must run first so the header and footer sections exist before SetReport
            // sizes them and fills them.
            InitializeComponent();
            
            Settings = settings;
            ReportName = reportName;
            ProjectName = projectName;
            ReportDetails = reportDetails;
            JobSite = jobSite;
            // SetReport needs Settings and ReportName to be assigned first, since it reads both.
            SetReport();
        }

        public void SetReport()
        {
            //Give the Report the Name
            this.Name = this.ReportName;

            //Set the page settings of the report	
            this.pageHeader.Height = Unit.Mm(this.Settings.HeaderHeight);
            this.pageFooter.Height = Unit.Mm(this.Settings.FooterHeight);

            //Set the margins of the page
            this.PageSettings.Margins.Bottom = Unit.Mm(this.Settings.BottomMargin);
            this.PageSettings.Margins.Left = Unit.Mm(this.Settings.LeftMargin);
            this.PageSettings.Margins.Right = Unit.Mm(this.Settings.RightMargin);
            this.PageSettings.Margins.Top = Unit.Mm(this.Settings.TopMargin);

            //Preinstalled Page Sizes
            this.PageSettings.PaperSize = new SizeU(Unit.Mm(this.Settings.PageWidth), Unit.Mm(this.Settings.PageHeight));
            this.PageSettings.Landscape = this.Settings.IsLandscape;

            //Set the size for the page
            if (this.PageSettings.Landscape)
            {
                this.Width = Unit.Mm(this.Settings.PageHeight - this.Settings.LeftMargin - this.Settings.RightMargin);
            }
            else
            {
                this.Width = Unit.Mm(this.Settings.PageWidth - this.Settings.LeftMargin - this.Settings.RightMargin);
            }

            //Set all the Styles and Font of the report
            this.Style.BackgroundColor = System.Drawing.Color.White;
            // The report-wide font is a default. Header fields and group headers copy the full
            // font style, not just its name and size.
            this.Style.Font.Name = this.Settings.ReportFont.Name;
            this.Style.Font.Size = Unit.Point(this.Settings.ReportFont.Size);

            //Check if license is valid
            if (TGLicensingProxy.IsAcademicLicense)
            {
                // Academic licences add the watermark to the page settings, so it shows on every
                // page.
                CreateTextWatermark();
            }

            // The detail section is created here rather than in InitializeComponent, so it only
            // exists once SetReport has run. RenderDetails adds its items to this section and
            // needs it to exist first.
            this.detail = new DetailSection();
            this.Items.Add(this.detail);

            //Add the report items
            this.LoadAllControls(this.Settings.HeaderControls, this.pageHeader);

            //Add the Footer parts
            this.LoadAllControls(this.Settings.FooterControls, this.pageFooter);
        }

        #region ReportMethods

        #region Controls

        private void LoadAllControls(List<ICPControlReport> controls, PageSection section)
        {
            // Clearing first drops the sections that the designer filled, so calling SetReport
            // again does not add duplicate header or footer items.
            section.Items.Clear();

            //Just add the users controls in the settings selected
            foreach (var currentControl in controls)
            {
                // Controls of any other type are ignored without error.
                if (currentControl is CPLabelReport)
                {
                    section.Items.Add(this.CreateField(currentControl as CPLabelReport));
                }
                else if (currentControl is CPPictureReport)
                {
                    section.Items.Add(this.CreatePicture(currentControl as CPPictureReport));
                }
                else if (currentControl is CPLineReport)
                {
                    section.Items.Add(this.CreateLine(currentControl as CPLineReport));
                }
            }
        }

        #endregion Controls

        #region Table

        /// <summary>
        /// Stacks every report source vertically in the detail section, in list order. Each
        /// optional group header is placed above its table.
        /// </summary>
        public void RenderDetails()
        {
            // A null or empty list leaves the detail section without items, and Y stays at its
            // start of 0.
            if (this.ReportDetails == null || this.ReportDetails.Count == 0)
                return;

            //We will print all tables that we have
            Unit locationTableY = new Unit(0, UnitType.Mm);//Always beggins on Y = 0
            Unit locationTableX = new Unit(0, UnitType.Mm);

            foreach (var currentReport in this.ReportDetails)
            {
                // This is reset for every source so that one table's alignment never carries over
                // to the next.
                bool centerAlignment = false;
                //Indentation always starts at 0.
                PointU detailLocation = new PointU(Unit.Mm(0), locationTableY);

                //See if it has a header to print
                if (currentReport != null)
                {
                    // A header is drawn only when it has both a type other than None and non-empty
                    // text. BuildSmallHeader returns null for None, so this check also keeps a
                    // null item out of the detail section.
                    if (currentReport.HeaderGroupType != HeaderGroupType.None && !String.IsNullOrEmpty(currentReport.HeaderGroupText))
                    {
                        //We need to know always ignoring the Report's width
                        //to put the table in the center of the report
                        HtmlTextBox headerGroup = this.BuildSmallHeader(currentReport.HeaderGroupText, currentReport.HeaderGroupType);
                        headerGroup.Location = detailLocation;//Indentation always is 0
                        headerGroup.Anchoring = AnchoringStyles.All;

                        //Adding the Header to the report
                        this.detail.Items.Add(headerGroup);

                        //Add to the location of the next thing to print
                        locationTableY += headerGroup.Size.Height + Unit.Mm(currentReport.HeaderDistance);

                        //Add to the Indentation the way that the next report's content is going to start in the report.
                        detailLocation = new PointU(Unit.Mm(0), locationTableY);
                    }

                    if (currentReport is CPReportDetails)
                    {
                        centerAlignment = ((CPReportDetails)currentReport).CenterAlignment;
                        if (centerAlignment)
                        {
                            //Sum the table size to get the indentation to the center of page
                            Unit tableWidth = new Unit(0, UnitType.Mm);

                            foreach (var reportColumn in ((CPReportDetails)currentReport).ReportColumns)
                            {
                                if (reportColumn.CellStyle.Visible)
                                    tableWidth += reportColumn.Cell.Width;
                            }

                            // The table is centred by splitting the free width evenly, so only
                            // columns whose cell style is visible count toward its width. For
                            // example, a 160 mm report with 100 mm of visible columns starts the
                            // table at X = 30 mm.
                            detailLocation = new PointU((this.Width - tableWidth) /2, locationTableY);
                        }
                        else
                        {
                            //Reset the position so the table starts at X = 0
                            detailLocation = new PointU(Unit.Mm(0), locationTableY);
                        }
                    }
                    else if (currentReport is CPReportDetailsGroup)
                    {
                        List<CPReportDetails> details = ((CPReportDetailsGroup)currentReport).ReportDetails;
                        //Sum the table size to get the indentation to the center of page
                        Unit tablesWidth = new Unit(0, UnitType.Mm);
                        foreach (var detail in details)
                        {
                            // Each table's flag overwrites the previous one, and only tables
                            // flagged for centring add their visible column widths to the group
                            // total.
                            centerAlignment = detail.CenterAlignment;

                            if (centerAlignment)
                            {
                                foreach (var reportColumn in detail.ReportColumns)
                                {
                                    if (reportColumn.CellStyle.Visible)
                                        tablesWidth += reportColumn.Cell.Width;
                                }
                            }
                            else
                            {
                                //Reset the position so the table starts at X = 0
                                detailLocation = new PointU(Unit.Mm(0), locationTableY);
                            }
                        }

                        //We can sum the tables to see the total width of all tables
                        if (centerAlignment)
                        {
                            //Sum the space between the tables
                            tablesWidth +=( details.Count- 1) * new Unit(((CPReportDetailsGroup)currentReport).SpaceBetweenTables, UnitType.Mm);

                            //Get the start of the table group
                            detailLocation = new PointU((this.Width-tablesWidth)/2, locationTableY);
                        }

                    }
                    else
                    {
                        detailLocation = new PointU(Unit.Mm(0), locationTableY);
                    }

                    //Generate the report item
                    ReportItem reportItem = currentReport.GenerateReportItem();

                    reportItem.Location = detailLocation;//Location
                    reportItem.Anchoring = AnchoringStyles.All;//Always fit the report automatically

                    //Add the item to the report
                    this.detail.Items.Add(reportItem);

                    //We have the location of the report in mm, to continue we need to verify if the report has space,after
                    //the table, to put another one
                    locationTableY += reportItem.Size.Height +Unit.Mm(spaceTable);

                    ////Set the table to always be shown together
                    this.detail.KeepTogether = true;
                }
            }
        }

        #endregion Table

        #region CreateHeaders

        /// <summary>
        /// Create a field (TextBox)
        /// </summary>
        private HtmlTextBox CreateField(CPLabelReport cpLabel)
        {
            HtmlTextBox field = new HtmlTextBox();

            field.Value = GetText(cpLabel);

            //Size of the controls
            if (cpLabel.Alignment == ControlReportAlignment.Left)
            {
                field.Size = new SizeU(this.Width, Unit.Mm(cpLabel.ControlHeight));
                field.Style.TextAlign = HorizontalAlign.Left;
                field.Style.VerticalAlign = VerticalAlign.Top;
                //Send the location of the label
                field.Location = new PointU(Unit.Mm(cpLabel.ControlPosition.X), Unit.Mm(cpLabel.ControlPosition.Y));
            }
            else if (cpLabel.Alignment == ControlReportAlignment.Right)
            {
                field.Size = new SizeU(this.Width-Unit.Mm(cpLabel.ControlPosition.X), Unit.Mm(cpLabel.ControlHeight));
                field.Style.TextAlign = HorizontalAlign.Right;
                field.Style.VerticalAlign = VerticalAlign.Top;
                //Send the location of the label
                field.Location = new PointU(Unit.Mm(0), Unit.Mm(cpLabel.ControlPosition.Y));
            }
            else
            {
                field.Size = new SizeU(this.Width, Unit.Mm(cpLabel.ControlHeight));
                field.Style.TextAlign = HorizontalAlign.Center;
                field.Style.VerticalAlign = VerticalAlign.Top;
                field.Location = new PointU(Unit.Mm(0), Unit.Mm(cpLabel.ControlPosition.Y));
            }

            //Passa o nome
            field.Name = cpLabel.Name;

            //Estilo de fonte
            field.Style.Font.Bold = this.Settings.ReportFont.Bold;
            field.Style.Font.Name = this.Settings.ReportFont.Name;
            field.Style.Font.Size = Unit.Point(this.Settings.ReportFont.Size);
            field.Style.Font.Strikeout = this.Settings.ReportFont.Strikeout;
            field.Style.Font.Style = this.Settings.ReportFont.Style;
            field.Style.Font.Underline = this.Settings.ReportFont.Underline;
            field.Style.Font.Italic = this.Settings.ReportFont.Italic;

            return field;
        }

        /// <summary>
        /// Return the text that should be perform based on the type of the control that is
        /// in the designer window (the result will be the value to be shown in report).
        /// </summary>
        private string GetText(CPLabelReport cpLabel)
        {
            switch (cpLabel.Content)
            {
                // Date and time come from the local clock and the current culture's short formats
                // when the text is built, not when the page is printed.
                case ControlReportContent.Date:
                    if(cpLabel.ShowPrompt)
                        return String.Format("{0} {1}", CPReportBaseStrings.DateString, System.DateTime.Now.ToShortDateString());
                    else
                        return String.Format("{0}", System.DateTime.Now.ToShortDateString());

                case ControlReportContent.Hour:
                    if (cpLabel.ShowPrompt)
                        return String.Format("{0} {1}", CPReportBaseStrings.HourString, System.DateTime.Now.ToShortTimeString());
                    else
                        return String.Format("{0}", System.DateTime.Now.ToShortTimeString());

                case ControlReportContent.DateHour:
                    if (cpLabel.ShowPrompt)
                        return String.Format("{0} {1} {2} {3}", CPReportBaseStrings.DateString, System.DateTime.Now.ToShortDateString(), CPReportBaseStrings.HourString, System.DateTime.Now.ToShortTimeString());
                    else
                        return String.Format("{0} - {1}", System.DateTime.Now.ToShortDateString(), System.DateTime.Now.ToShortTimeString());
                case ControlReportContent.Site:
                    if (cpLabel.ShowPrompt)
                        return String.Format("{0} {1}", CPReportBaseStrings.LocalString, this.JobSite);
                    else
                        return String.Format("{0}", this.JobSite);

                // Values starting with "=" are Telerik expressions, so the page number and page
                // count are worked out per page at render time rather than fixed here.
                case ControlReportContent.PageNumber:
                    if (cpLabel.ShowPrompt)
                        return String.Format("='{0}' + ' ' + PageNumber ", CPReportBaseStrings.PageString);
                    else
                        return String.Format("=PageNumber ", CPReportBaseStrings.PageString);

                case ControlReportContent.PageNumberOf:
                    if (cpLabel.ShowPrompt)
                        return String.Format("='{0}' +  PageNumber + ' {1} ' + PageCount", CPReportBaseStrings.PageString, CPReportBaseStrings.of);
                    else
                        return String.Format("=PageNumber + '-' + PageCount", CPReportBaseStrings.of);

                case ControlReportContent.ProjectName:
                    if (cpLabel.ShowPrompt)
                        return String.Format("{0} {1}", CPReportBaseStrings.ProjectString, this.ProjectName);
                    else
                        return String.Format("{0}", this.ProjectName);

                case ControlReportContent.ReportName:
                    // A null report name prints only the prompt word, whatever ShowPrompt is set
                    // to.
                    if(this.ReportName == null)
                        return CPReportBaseStrings.ReportString;
                    else if(cpLabel.ShowPrompt)
                        return String.Format("{0} {1}", CPReportBaseStrings.ReportString, this.ReportName);
                    else
                        return String.Format("{0}", this.ReportName);

                case ControlReportContent.UserText:
                    return cpLabel.Text;

                // The user text is wrapped in single quotes as an expression literal. A quote
                // inside the text would end the literal early.
                case ControlReportContent.Expression:
                    return String.Format("='{0}'", cpLabel.Text);

                default:
                    return string.Empty;

            }
        }
       
        #endregion CreateHeader

        #region PictureBox

        /// <summary>
        /// Create a picture (PictureBox)
        /// </summary>
        private Telerik.Reporting.PictureBox CreatePicture(CPPictureReport cpPicture)
        {
            Telerik.Reporting.PictureBox picture = new Telerik.Reporting.PictureBox();

            picture.Location = this.MmToPointU(cpPicture.ControlPosition);
            picture.MimeType = "image/png";
            picture.Size = this.MmToSizeU(cpPicture.ControlWidth, cpPicture.ControlHeight);
            // Stretch fills the configured size without keeping the image's aspect ratio.
            picture.Sizing = ImageSizeMode.Stretch;
            // A new Bitmap is made from the source image, so the report does not hold the
            // settings' own image object.
            picture.Value = new Bitmap(cpPicture.Image);//Causes the falue is a perfect copy

            return picture;
        }

        #endregion PictureBox

        #region Line

        /// <summary>
        /// Create the line (Black small picture)
        /// </summary>
        private Telerik.Reporting.PictureBox CreateLine(CPLineReport cpLine)
        {
            Telerik.Reporting.PictureBox line = new Telerik.Reporting.PictureBox();
            line.Location = this.MmToPointU(cpLine.ControlPosition);

            //Set the size
            line.Size = new SizeU(Unit.Mm(cpLine.ControlWidth), Unit.Pixel(1));

            //Format the line
            line.Style.BackgroundColor = Color.Black;

            return line;
        }
        #endregion Line

        /// <summary>
        /// Generate the headers with a special size and aspect (depending on the size of the frame tables)
        /// </summary>
        public HtmlTextBox BuildSmallHeader(string text, HeaderGroupType type)
        {
            HtmlTextBox headerGroup = new HtmlTextBox();

            //None head, it should not be generated
            if (type == HeaderGroupType.None)
                return null;

            //Formatação do estilo de fonte
            headerGroup.Style.Font.Bold = this.Settings.ReportFont.Bold;
            headerGroup.Style.Font.Name = this.Settings.ReportFont.Name;
            headerGroup.Style.Font.Size = Unit.Point(this.Settings.ReportFont.Size);
            headerGroup.Style.Font.Strikeout = this.Settings.ReportFont.Strikeout;
            headerGroup.Style.Font.Style = this.Settings.ReportFont.Style;
            headerGroup.Style.Font.Underline = this.Settings.ReportFont.Underline;
            headerGroup.Style.Font.Italic = this.Settings.ReportFont.Italic;

            Unit headerSize = headerGroup.Style.Font.Size;
            
            //Vertical padding
            headerGroup.Style.Padding.Top = Unit.Mm(1);
            headerGroup.Style.Padding.Bottom = Unit.Mm(1);

            // The height is the font size plus 1 mm of padding above and below. A 10 pt font gives
            // about 3.53 mm + 2 mm, roughly 5.5 mm.
            Unit size = headerSize + headerGroup.Style.Padding.Top + headerGroup.Style.Padding.Bottom;

            switch (type)
            {
                case HeaderGroupType.None:
                    headerGroup.Value = text;
                    break;
                
                case HeaderGroupType.TextAndLine:
                // Every type other than None gets the bordered Header1 look.
                default:
                    {
                        headerGroup.Value = text;

                        //Import the border around the text
                        //Define the spacings of the borders
                        headerGroup.Style.BorderWidth.Bottom = Unit.Pixel(1);
                        headerGroup.Style.BorderWidth.Top = Unit.Pixel(1);

                        //Formatação do estilo de borda
                        headerGroup.Style.BorderStyle.Bottom = BorderType.Solid;
                        headerGroup.Style.BorderStyle.Top = BorderType.Solid;
                        headerGroup.Style.BorderStyle.Left = BorderType.Dashed;
                        headerGroup.Style.BorderStyle.Right = BorderType.Dashed;
                    }
                    break;
            }

            // Headers always span the full report width, whatever width the table below them has.
            headerGroup.Size = new SizeU(this.Width, size);

            return headerGroup;
        }

        /// <summary>
        /// Generate the size object well Converting from Millimeters to Inches, to exhibit the Telerik
        /// </summary>
        private PointU MmToPointU(CPPoint2D position) {
            return new Telerik.Reporting.Drawing.PointU(Unit.Mm(position.X), Unit.Mm(position.Y));
        }

        private SizeU MmToSizeU(double width, double height) {
            return new Telerik.Reporting.Drawing.SizeU(Unit.Mm(width), Unit.Mm(height));
        }


        /// <summary>
        /// Format a given string with a given format.
        /// </summary>
        public static string FormatNumber(string s, object value)
        {
            // A null value gives an empty string.
            if (value == null)
                return string.Empty;

            // Strings are returned unchanged, without being parsed or formatted.
            if (value is string)
                return value.ToString();

            double val;
            // Any value whose text parses as a double is formatted as a double. Because this goes
            // through ToString, float and int values usually reach this branch rather than the
            // typed ones below.
            if (double.TryParse(value.ToString(), out val))
            {
                // Infinity and NaN print as an empty cell instead of a symbol.
                if (double.IsInfinity(val) || double.IsNaN(val))
                    return string.Empty;

                return val.ToString(s);
            }

            if (value is float)
            {
                float fVal = (float)value;
                return fVal.ToString(s);
            }
            if (value is int)
            {
                int iVal = (int)value;
                return iVal.ToString(s);
            }

            return value.ToString();
        }

        #endregion ReportMethods

        #region Watermark

        /// <summary>
        /// Creates a text watermark for all report pages.
        /// </summary>
        private void CreateTextWatermark()
        {
            TextWatermark watermark = new TextWatermark();
            watermark.Color = System.Drawing.Color.Red;
            watermark.Font.Bold = true;
            watermark.Font.Italic = false;
            watermark.Font.Name = "Arial";
            watermark.Font.Size = Unit.Point(30);
            watermark.Font.Strikeout = false;
            watermark.Font.Underline = false;
            watermark.Orientation = WatermarkOrientation.Diagonal;
            // The text repeats across the page in rows and columns at 30% opacity, and it is
            // printed on the first and last pages too.
            watermark.Position = Telerik.Reporting.Drawing.WatermarkPosition.RepeatRowsAndColumns;
            watermark.PrintOnFirstPage = true;
            watermark.PrintOnLastPage = true;
            watermark.Text = CPReportBaseStrings.WaterMarkMessage;
            watermark.Opacity = .3;

            this.PageSettings.Watermarks.Add(watermark);
        }

        /// <summary>
        /// This image watermark has the same tiling and opacity as the text one.
        /// </summary>
        private void CreateImageWatermark()
        {
            PictureWatermark watermark = new PictureWatermark();
            watermark.Image = GlobalImages.TG3DBackground;
            watermark.Position = Telerik.Reporting.Drawing.WatermarkPosition.RepeatRowsAndColumns;
            watermark.PrintOnFirstPage = true;
            watermark.PrintOnLastPage = true;
            watermark.Sizing = Telerik.Reporting.Drawing.WatermarkSizeMode.Normal;
            watermark.Opacity = .3;

            this.PageSettings.Watermarks.Add(watermark);
        }

        #endregion Watermark
    }
}
