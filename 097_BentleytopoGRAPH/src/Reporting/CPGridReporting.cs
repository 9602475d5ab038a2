/*
 * Builds a printable Telerik report at runtime from a Janus grid and shows it in an embedded
 * report viewer. The grid passed to the constructor supplies the rows, the column captions and
 * widths, and the font. When the form loads, FillHeader, FillTable and FillFooter each store one
 * report section in a property, and SetReport then puts these sections into the Report and adds A4
 * page settings and a style sheet. Because SetReport reads those properties, it must run after the
 * three Fill methods. Each grid column becomes a table column whose cell shows the data field
 * named by that column's key.
 */
using System;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using CPControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Bentley.topoGRAPH.Reporting
{
    /// <summary>
    /// A dialog form that hosts the report viewer and a Janus command bar set with printing
    /// commands.
    /// </summary>
    public class CPGridReporting : DlgParent
    {
        private System.ComponentModel.IContainer components;
        private Telerik.ReportViewer.WinForms.ReportViewer reportViewer;

        #region Ribbon
        private UICommandManager uiCommandManager1;
        private UIRebar BottomRebar1;
        private UICommand commandPrinting;
        private UIRebar LeftRebar1;
        private UIRebar RightRebar1;
        private UIRebar TopRebar1;
        private UIContextMenu contextMenu;
        private UICommand commandPrinting1;
        #endregion

        /// <summary>
        /// Supplies the data source, column layout and font; it is set once in the constructor and
        /// read only while the form loads.
        /// </summary>
        private CPGridEX Grid { get; set; }

        /// <summary>
        /// The report and its parts are built in the Load handler, so these properties stay null
        /// until that handler has run.
        /// </summary>
        private Report Report { get; set; }
        private PageHeaderSection HeaderSection { get; set; }
        private DetailSection Detail { get; set; }
        private Table Table { get; set; }
        private PageFooterSection FooterSection { get; set; }

        public CPGridReporting(CPGridEX grid)
        {
            InitializeComponent();
            Grid = grid;
        }

        /// <summary>
        /// In the designer the handler returns at once, so no report is built there.
        /// </summary>
        private void CPGridReporting_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;
            Report = new Report();
            // The viewer gets the report while it is still empty; the sections are added to this
            // same object afterwards, and RefreshReport at the end renders the finished report.
            reportViewer.ReportSource = Report;

            FillHeader();
            FillTable();
            FillFooter();

            // Must follow the Fill calls, because it adds HeaderSection, Detail and FooterSection,
            // which are null until those calls run.
            SetReport();

            reportViewer.RefreshReport();
        }

        private void FillHeader()
        {
            HeaderSection = new PageHeaderSection
            {
                Height = Unit.Cm(2d),
                Name = "pageHeaderSection"
            };

            var pictureBoxLogo = new PictureBox
            {
                Location = new PointU(Unit.Cm(0), Unit.Cm(0)),
                MimeType = "image/png",
                Name = "pictureBoxLogo",
                Size = new SizeU(Unit.Cm(4.6), Unit.Cm(1.6)),
                Sizing = ImageSizeMode.Stretch,
                Value = Bentley.topoGRAPH.Resources.Images.GlobalImages.tg3d_logo
            };

            var textBoxAddress = new HtmlTextBox
            {
                Location = new PointU(Unit.Cm(6.4), Unit.Cm(0)),
                Name = "textBoxAddress",
                Size = new SizeU(Unit.Cm(8.2), Unit.Cm(1.6)),
                Value = Bentley.topoGRAPH.Resources.Strings.GlobalStrings.ReportAddress
            };

            HeaderSection.Items.AddRange(new ReportItemBase[] { pictureBoxLogo, textBoxAddress });
        }

        private void FillTable()
        {
            // The table is bound directly to the grid's DataSource, and its column headers repeat
            // on every printed page.
            Table = new Table
            {
                DataSource = Grid.DataSource,
                ColumnHeadersPrintOnEveryPage = true
            };

            Detail = new DetailSection() { Height = Unit.Cm(3) };
            Detail.Items.AddRange(new ReportItemBase[] { Table });
            Detail.Name = "detail";

            // i is both the body column index passed to SetCellContent and the suffix of each cell
            // name (NameDataTextBox0, NameDataTextBox1, ...); heigth is the shared text box height
            // in centimetres.
            int i = 0;
            double heigth = 0.6;

            // Column set captions become header text boxes in Table.Items, sized from the set
            // width in pixels, but unlike columns they get no column group.
            foreach (GridEXColumnSet columnSet in Grid.RootTable.ColumnSets)
            {
                var table = new TextBox
                {
                    Name = columnSet.Key,
                    Size = new SizeU(new Unit(columnSet.Width, UnitType.Pixel), new Unit(heigth, UnitType.Cm)),
                    StyleName = "Normal.TableHeader",
                    Style =
                {
                    TextAlign = HorizontalAlign.Center,
                    BackgroundColor = System.Drawing.Color.DimGray,
                    Color = System.Drawing.Color.White,
                    Font = { Bold = true },
                    VerticalAlign = VerticalAlign.Middle
                },
                    Value = columnSet.Caption,
                    TextWrap = false
                };
                Table.Items.Add(table);
            }

            foreach (GridEXColumn column in Grid.RootTable.Columns)
            {

                // This header box becomes the ReportItem of the column's TableGroup below, so it
                // heads the cell built next.
                var tableItem = new TextBox
                {
                    Name = column.Key,
                    Size = new SizeU(new Unit(column.Width, UnitType.Pixel), new Unit(heigth, UnitType.Cm)),
                    StyleName = "Normal.TableHeader",
                    Style =
                {
                    BackgroundColor = System.Drawing.Color.DimGray,
                    Color = System.Drawing.Color.White,
                    Font = { Bold = true },
                    VerticalAlign = VerticalAlign.Middle
                },
                    Value = column.Caption,
                    TextWrap = false
                };

                // The expression "=Fields." plus the key binds the cell to the data field with the
                // same name; for example, key "Depth" gives "=Fields.Depth".
                var detailItem = new TextBox
                {
                    Name = "NameDataTextBox" + i,
                    Size = new SizeU(new Unit(column.Width, UnitType.Pixel), new Unit(heigth, UnitType.Cm)),
                    Style =
                {
                    BorderStyle = {Default = BorderType.Solid},
                    VerticalAlign = VerticalAlign.Middle
                },
                    StyleName = "Normal.TableBody",
                    Value = "=Fields." + column.Key,
                    TextWrap = false
                };

                // Dimension columns are right-aligned and wrap the column's FormatString in a
                // composite format, so "N2" becomes "{0:N2}"; angle columns are right-aligned
                // without a format, and all other columns are left-aligned.
                if (column.Tag is CPTagColumnDimension)
                {
                    detailItem.Style.TextAlign = HorizontalAlign.Right;
                    detailItem.Format = "{0:" + column.FormatString + "}";
                }
                else if (column.Tag is CPAngleEditBox)
                {
                    detailItem.Style.TextAlign = HorizontalAlign.Right;
                }
                else
                {
                    detailItem.Style.TextAlign = HorizontalAlign.Left;
                }

                // The body column is always 2 cm wide, even though the cell text box is sized from
                // the grid's pixel width; the cell goes into row 0, column i.
                Table.Body.Columns.Add(new TableBodyColumn(Unit.Cm(2)));
                Table.Body.SetCellContent(0, i, detailItem);

                var tableGroup = new TableGroup { ReportItem = tableItem };

                Table.ColumnGroups.Add(tableGroup);
                Table.Items.AddRange(new ReportItemBase[] { tableItem, detailItem });
                i++;
            }

            // A single 0.5 cm body row is added after the loop; every cell set above sits in row 0
            // of it.
            Table.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.5)));

            Table.Location = new PointU(Unit.Cm(0), Unit.Cm(0.2));
            Table.Name = "table1";

            // A Grouping with a null expression makes a detail group, so the body row repeats once
            // for each data record.
            var rowGroup = new TableGroup();
            rowGroup.Groupings.AddRange(new Grouping[] { new Grouping(null) });
            rowGroup.Name = "Detail";

            Table.RowGroups.Add(rowGroup);
            Table.Size = new SizeU(Unit.Cm(4), Unit.Cm(1));
            Table.StyleName = "Normal.TableNormal";
        }

        private void FillFooter()
        {
            // The footer is 3 cm high and holds a single centred HTML text box.
            FooterSection = new PageFooterSection { Height = Unit.Cm(3), Name = "pageFooterSection" };

            // The 16 cm width equals Report.Width, and anchoring to both sides keeps the box
            // stretched across the page.
            var textBoxFooter = new HtmlTextBox
            {
                Anchoring = AnchoringStyles.Left | AnchoringStyles.Right,
                Location = new PointU(Unit.Cm(0.5), Unit.Cm(0.8)),
                Name = "htmlTextBoxFooter",
                Size = new SizeU(Unit.Cm(16), Unit.Cm(0.6)),
                Style =
            {
                Font = { Size = Unit.Point(8) },
                TextAlign = HorizontalAlign.Center,
                VerticalAlign = VerticalAlign.Middle
            },
                Value = Bentley.topoGRAPH.Resources.Strings.GlobalStrings.ReportFooter
            };

            FooterSection.Items.AddRange(new ReportItemBase[] { textBoxFooter });
        }

        private void SetReport()
        {
            Report.Items.AddRange(new ReportItemBase[] { HeaderSection, Detail, FooterSection });
            Report.Name = "Report";
            Report.PageSettings.Margins.Bottom = Unit.Mm(20d);
            Report.PageSettings.Margins.Left = Unit.Mm(20d);
            Report.PageSettings.Margins.Right = Unit.Mm(20d);
            Report.PageSettings.Margins.Top = Unit.Mm(20d);
            Report.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            Report.Style.BackgroundColor = System.Drawing.Color.White;
            // A4 paper is 210 mm wide, and the two 20 mm side margins leave 170 mm, so the 16 cm
            // report width fits inside them.
            Report.Width = Unit.Cm(16);

            // Gives every text item and HTML text box 2 pt of left and right padding.
            var styleLeft = new StyleRule();
            styleLeft.Selectors.AddRange(new ISelector[]
            {
                new TypeSelector(typeof (TextItemBase)),
                new TypeSelector(typeof (HtmlTextBox))
            });

            styleLeft.Style.Padding.Left = Unit.Point(2);
            styleLeft.Style.Padding.Right = Unit.Point(2);

            // Applies only to tables whose StyleName is "Normal.TableNormal", which FillTable sets
            // on its table.
            var styleNormalTableNormal = new StyleRule();
            styleNormalTableNormal.Selectors.AddRange(new ISelector[]
            {
                new StyleSelector(typeof (Table), "Normal.TableNormal")
            });

            styleNormalTableNormal.Style.BorderColor.Default = System.Drawing.Color.Black;
            styleNormalTableNormal.Style.BorderStyle.Default = BorderType.Solid;
            styleNormalTableNormal.Style.BorderWidth.Default = Unit.Pixel(1);
            styleNormalTableNormal.Style.Color = System.Drawing.Color.Black;
            // The grid's font name and size are copied into the style, with the size taken as
            // points, so the table text uses the grid's font.
            styleNormalTableNormal.Style.Font.Name = Grid.Font.Name;
            styleNormalTableNormal.Style.Font.Size = Unit.Point(Grid.Font.Size);
            Report.StyleSheet.AddRange(new StyleRule[] { styleLeft, styleNormalTableNormal });
        }

        #region Generated

        /// <summary>
        /// Disposes the designer component container, when there is one, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the viewer, the command manager with its printing command, a context menu and
        /// four rebars, and hooks Load to the handler that builds the report.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPGridReporting));
            this.reportViewer = new Telerik.ReportViewer.WinForms.ReportViewer();
            this.uiCommandManager1 = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.commandPrinting = new Janus.Windows.UI.CommandBars.UICommand("commandPrinting");
            this.contextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.commandPrinting1 = new Janus.Windows.UI.CommandBars.UICommand("commandPrinting");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.SuspendLayout();
            // 
            // reportViewer
            // 
            resources.ApplyResources(this.reportViewer, "reportViewer");
            this.reportViewer.Name = "reportViewer";
            this.reportViewer.Resources.AllFiles = resources.GetString("reportViewer.Resources.AllFiles");
            this.reportViewer.Resources.BackToolTip = resources.GetString("reportViewer.Resources.BackToolTip");
            this.reportViewer.Resources.CurrentPageToolTip = resources.GetString("reportViewer.Resources.CurrentPageToolTip");
            this.reportViewer.Resources.DocumentMapToolTip = resources.GetString("reportViewer.Resources.DocumentMapToolTip");
            this.reportViewer.Resources.ExportError = resources.GetString("reportViewer.Resources.ExportError");
            this.reportViewer.Resources.ExportToolTip = resources.GetString("reportViewer.Resources.ExportToolTip");
            this.reportViewer.Resources.FirstPageToolTip = resources.GetString("reportViewer.Resources.FirstPageToolTip");
            this.reportViewer.Resources.ForwardToolTip = resources.GetString("reportViewer.Resources.ForwardToolTip");
            this.reportViewer.Resources.GenericMessageBoxCaption = resources.GetString("reportViewer.Resources.GenericMessageBoxCaption");
            this.reportViewer.Resources.LabelOf = resources.GetString("reportViewer.Resources.LabelOf");
            this.reportViewer.Resources.LastPageToolTip = resources.GetString("reportViewer.Resources.LastPageToolTip");
            this.reportViewer.Resources.MissingReportSource = resources.GetString("reportViewer.Resources.MissingReportSource");
            this.reportViewer.Resources.NextPageToolTip = resources.GetString("reportViewer.Resources.NextPageToolTip");
            this.reportViewer.Resources.NoPageToDisplay = resources.GetString("reportViewer.Resources.NoPageToDisplay");
            this.reportViewer.Resources.PageSetupToolTip = resources.GetString("reportViewer.Resources.PageSetupToolTip");
            this.reportViewer.Resources.ParametersToolTip = resources.GetString("reportViewer.Resources.ParametersToolTip");
            this.reportViewer.Resources.PreviousPageToolTip = resources.GetString("reportViewer.Resources.PreviousPageToolTip");
            this.reportViewer.Resources.PrintPreviewToolTip = resources.GetString("reportViewer.Resources.PrintPreviewToolTip");
            this.reportViewer.Resources.PrintToolTip = resources.GetString("reportViewer.Resources.PrintToolTip");
            this.reportViewer.Resources.ProcessingReportMessage = resources.GetString("reportViewer.Resources.ProcessingReportMessage");
            this.reportViewer.Resources.RefreshToolTip = resources.GetString("reportViewer.Resources.RefreshToolTip");
            this.reportViewer.Resources.ReportParametersEmptyStringError = resources.GetString("reportViewer.Resources.ReportParametersEmptyStringError");
            this.reportViewer.Resources.ReportParametersFalseValueLabel = resources.GetString("reportViewer.Resources.ReportParametersFalseValueLabel");
            this.reportViewer.Resources.ReportParametersInputDataError = resources.GetString("reportViewer.Resources.ReportParametersInputDataError");
            this.reportViewer.Resources.ReportParametersInvalidValueText = resources.GetString("reportViewer.Resources.ReportParametersInvalidValueText");
            this.reportViewer.Resources.ReportParametersNoValueText = resources.GetString("reportViewer.Resources.ReportParametersNoValueText");
            this.reportViewer.Resources.ReportParametersNullText = resources.GetString("reportViewer.Resources.ReportParametersNullText");
            this.reportViewer.Resources.ReportParametersPreviewButtonText = resources.GetString("reportViewer.Resources.ReportParametersPreviewButtonText");
            this.reportViewer.Resources.ReportParametersSelectAllText = resources.GetString("reportViewer.Resources.ReportParametersSelectAllText");
            this.reportViewer.Resources.ReportParametersSelectAValueText = resources.GetString("reportViewer.Resources.ReportParametersSelectAValueText");
            this.reportViewer.Resources.ReportParametersTrueValueLabel = resources.GetString("reportViewer.Resources.ReportParametersTrueValueLabel");
            this.reportViewer.Resources.StopProcessing = resources.GetString("reportViewer.Resources.StopProcessing");
            this.reportViewer.Resources.StopToolTip = resources.GetString("reportViewer.Resources.StopToolTip");
            this.reportViewer.Resources.TotalPagesToolTip = resources.GetString("reportViewer.Resources.TotalPagesToolTip");
            this.reportViewer.Resources.ZoomPercentFormat = resources.GetString("reportViewer.Resources.ZoomPercentFormat");
            this.reportViewer.Resources.ZoomToolTip = resources.GetString("reportViewer.Resources.ZoomToolTip");
            this.reportViewer.Resources.ZoomToPageWidth = resources.GetString("reportViewer.Resources.ZoomToPageWidth");
            this.reportViewer.Resources.ZoomToWholePage = resources.GetString("reportViewer.Resources.ZoomToWholePage");
            // 
            // uiCommandManager1
            // 
            resources.ApplyResources(this.uiCommandManager1, "uiCommandManager1");
            this.uiCommandManager1.BottomRebar = this.BottomRebar1;
            this.uiCommandManager1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandPrinting});
            this.uiCommandManager1.ContainerControl = this;
            this.uiCommandManager1.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.contextMenu});
            this.uiCommandManager1.EditContextMenu.ImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("uiCommandManager1.EditContextMenu.ImageList")));
            this.uiCommandManager1.EditContextMenu.Key = resources.GetString("uiCommandManager1.EditContextMenu.Key");
            this.uiCommandManager1.EditContextMenu.LargeImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("uiCommandManager1.EditContextMenu.LargeImageList")));
            this.uiCommandManager1.Id = new System.Guid("0c944e72-f6b4-47d6-af92-1f573dc8a345");
            this.uiCommandManager1.LeftRebar = this.LeftRebar1;
            this.uiCommandManager1.RightRebar = this.RightRebar1;
            this.uiCommandManager1.TopRebar = this.TopRebar1;
            // 
            // BottomRebar1
            // 
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.CommandManager = this.uiCommandManager1;
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // commandPrinting
            // 
            resources.ApplyResources(this.commandPrinting, "commandPrinting");
            this.commandPrinting.Name = "commandPrinting";
            // 
            // contextMenu
            // 
            this.contextMenu.CommandManager = this.uiCommandManager1;
            this.contextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandPrinting1});
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // commandPrinting1
            // 
            resources.ApplyResources(this.commandPrinting1, "commandPrinting1");
            this.commandPrinting1.Name = "commandPrinting1";
            // 
            // LeftRebar1
            // 
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.CommandManager = this.uiCommandManager1;
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.CommandManager = this.uiCommandManager1;
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.CommandManager = this.uiCommandManager1;
            this.TopRebar1.Name = "TopRebar1";
            // 
            // CPGridReporting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reportViewer);
            this.Controls.Add(this.LeftRebar1);
            this.Controls.Add(this.RightRebar1);
            this.Controls.Add(this.TopRebar1);
            this.Controls.Add(this.BottomRebar1);
            this.Name = "CPGridReporting";
            this.Load += new System.EventHandler(this.CPGridReporting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
