/*
 * Shows a generated report in a modal preview form with paging, zoom, print preview, printing,
 * filtering and export. The constructor picks a filter dialog from the report type and reference
 * object, starts a 100 ms polling timer, and calls ReportCreator. ReportCreator builds the report
 * rows through CPReportingDataFactory, wraps them in a new CPReportBase and hands that to the
 * embedded viewer. The filter, clear-filter and page-setup actions rebuild the report through
 * ReportCreator, passing either the filter's delegate or null for the full data. The timer and
 * EnableCommands keep the page counter and navigation commands in step with the viewer, and
 * ExportFile renders the current report to bytes and writes them to a file the user chooses.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Bentley.Internal.MicroStation;

using SysaNix;
using CPControls;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document;
using CPGraphic.Document.Settings;

using System;
using System.Linq;
using System.Text;
using Bentley.MicroStation.WinForms.Core;

using Bentley.topoGRAPH.Reporting.Filters;
using Telerik.Reporting;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Telerik.Reporting.Processing;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.CalendarCombo;
using Janus.Windows.EditControls;

using Bentley.topoGRAPH.Core;

namespace Bentley.topoGRAPH.Reporting
{
    /// <summary>
    /// The two public constructors are the working entry points; the parameterless private one only
    /// lets the form open in the designer and never builds report data.
    /// </summary>
    public class DlgReportingPreview : DlgParent
    {
        /// <summary>
        /// Set while the form is loading and cleared at the end of every ReportCreator run;
        /// comboZoom_SelectedIndexChanged ignores selections while it is true.
        /// </summary>
        private bool initializing = false;
        /// <summary>
        /// Controls handed in by the caller; passed unchanged to the data factory and to the
        /// filters that need the calling context.
        /// </summary>
        private List<Control> context = null;

        /// <summary>
        /// Polls the viewer every 100 ms, because the page counter and navigation commands are
        /// refreshed only from its Tick handler.
        /// </summary>
        private Timer auxTimer;
        /// <summary>
        /// Last known page total and page, compared against the viewer on each tick to decide
        /// whether the toolbar needs updating.
        /// </summary>
        private int currentTotalPage = 0;
        private int currentPage = 0;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Reporting settings of the current project, or null when no graph document is attached,
        /// as happens with the designer constructor.
        /// </summary>
        CPReportingSettings ReportingSettings
        {
            get 
            {
                if (GraphDoc != null)
                {
                    return GraphDoc.CurrentProjectDoc.Settings.ReportingSettings;
                }

                return null;
            }
        }

        /// <summary>
        /// Current project document, or null without a graph document; ReportCreator reads its name
        /// and job site for the report header.
        /// </summary>
        CPProjectDoc ProjectDoc
        {
            get
            {
                if (GraphDoc != null)
                {
                    return GraphDoc.CurrentProjectDoc;
                }

                return null;
            }
        }

        /// <summary>
        /// The report currently shown; ReportCreator replaces it on every rebuild and ExportFile
        /// renders whichever instance is current.
        /// </summary>
        public CPReportBase Report
        {
            get;
            set;
        }

        private CPGraphDoc GraphDoc
        {
            get;
            set;
        }

        /// <summary>
        /// Object the report is about; several report types cast it to a specific type, so it must
        /// match the report type passed in.
        /// </summary>
        private CPObject Reference
        {
            get;
            set;
        }

        private CPReportType ReportType
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves GraphDoc, Reference and the filter unset, so ReportCreator must not run on an
        /// instance built this way.
        /// </summary>
        private DlgReportingPreview()
        {
            this.InitializeComponent();

            // To avoid errors on the designer
            Report = new CPReportBase(new CPReportingSettings(null), "", "", "", null);

            ReportType = CPReportType.Undefined;
            this.GraphDoc = null;
            Reference = null;
            currentPage = 0;
        }

        /// <summary>
        /// Wraps a single control in a one-item list and delegates to the list overload.
        /// </summary>
        public DlgReportingPreview(CPGraphDoc graphDoc, CPObject reference, CPReportType reportType, Control control)
            : this(graphDoc, reference, reportType, new List<Control>() { control })
        {
        }
        /// <summary>
        /// Stores the inputs before the switch, because the filters read Reference, GraphDoc and
        /// context while they are being built.
        /// </summary>
        public DlgReportingPreview(CPGraphDoc graphDoc, CPObject reference, CPReportType reportType, List<Control> controlsContext)
        {
            this.InitializeComponent();

            this.GraphDoc = graphDoc;
            ReportType = reportType;
            context = controlsContext;
            Reference = reference;


            // Chooses the filter dialog for the report type; the chosen filter is later filled
            // with the unfiltered rows and asked for a filter delegate.
            switch (reportType)
            {
                case CPReportType.FieldBook:
                    filter = new ReportFilterFieldBook(this.GraphDoc);
                    break;
                case CPReportType.ContextFieldBook:
                    filter = new ReportFilterFieldBookStation(Reference);
                    break;
                case CPReportType.Traverses:
                    filter = new ReportFilterTraverses();
                    break;
                case CPReportType.RadialShots:
                    filter = new ReportFilterRadialShots(this.GraphDoc);
                    break;
                case CPReportType.ContextRadialShots:
                    filter = new ReportFilterRadialShotsStation(context);
                    break;
                case CPReportType.Coordinates:
                    // A coordinates report uses the geodetic filter only when the reference is a
                    // geodetic graph document; every other reference gets the plain coordinates
                    // filter.
                    if (this.Reference is CPGraphDocGeodetic)
                    {
                        filter = new ReportFilterGeodetics();
                    }
                    else
                    {
                        filter = new ReportFilterCoordinates();
                    }
                    break;

                case CPReportType.AzimuthDistance:
                    filter = new ReportFilterAzimuthDistance(this.GraphDoc);
                    break;
                case CPReportType.HorizontalAlignment:
                    filter = new ReportFilterHorizontalAlignment();
                    break;
                case CPReportType.PIH:
                    filter = new ReportFilterPih(this.GraphDoc);
                    break;
                case CPReportType.PIHCurves:
                    filter = new ReportFilterPihCurves(this.GraphDoc);
                    break;
                case CPReportType.Staking:
                    filter = new ReportFilterStaking();
                    break;

                case CPReportType.PIV:
                    // From here on, the vertical-alignment, grade and section cases cast Reference
                    // directly, so a reference of another type throws InvalidCastException during
                    // construction.
                    filter = new ReportFilterPiv(((CPVAlignment)Reference).Stakeout.StakeoutInterval);
                    break;

                case CPReportType.PIVCurves:
                    filter = new ReportFilterPivCurves(Reference, context);
                    break;

                case CPReportType.VerticalAlignment:
                    filter = new ReportFilterVerticalAlignment(((CPVAlignment)Reference).Stakeout.StakeoutInterval);
                    break;

                case CPReportType.VerticalCurves:
                    filter = new ReportFilterVerticalCurves(Reference, context);
                    break;

                case CPReportType.StakeGrade:
                    filter = new ReportFilterStakingGrade(((CPVAlignment)Reference).Stakeout.StakeoutInterval);
                    break;

                case CPReportType.StakeGradeSE:
                    filter = new ReportFilterStakingGrade(((CPVAlignment)Reference).Stakeout.StakeoutInterval);
                    break;

                case CPReportType.StakeGradeSEW:
                    filter = new ReportFilterStakingGrade(((CPVAlignment)Reference).Stakeout.StakeoutInterval);
                    break;

                case CPReportType.StakeGradeW:
                    filter = new ReportFilterStakingGrade(((CPVAlignment)Reference).Stakeout.StakeoutInterval);
                    break;

                case CPReportType.Curves:
                    filter = new ReportFilterHorizontalCurves((CPGraphDocRoad)Reference);
                    break;

                case CPReportType.Section:
                    filter = new ReportFilterSection(((CPSections)Reference).Stakeout.StakeoutInterval);
                    break;

                case CPReportType.FinishedPlatformSN:
                    filter = new ReportFilterFinishedPlatformSN(((CPSections)Reference).Stakeout.StakeoutInterval);
                    break;

                case CPReportType.SingleCWOffsetsSN:
                    filter = new ReportFilterOffsetsSN(((CPSections)Reference).Stakeout.StakeoutInterval);
                    break;
                case CPReportType.LeftCWOffSetsSN:
                    filter = new ReportFilterOffsetsSN(((CPSections)Reference).Stakeout.StakeoutInterval);
                    break;
                case CPReportType.RightCWOffSetsSN:
                    filter = new ReportFilterOffsetsSN(((CPSections)Reference).Stakeout.StakeoutInterval);
                    break;

                case CPReportType.SingleCWEarthworkSN:
                    filter = new ReportFilterEarthworkSN(((CPSections)Reference).Stakeout.StakeoutInterval);
                    break;
                case CPReportType.LeftCWEarthworkSN:
                    filter = new ReportFilterEarthworkSN(((CPSections)Reference).Stakeout.StakeoutInterval);
                    break;
                case CPReportType.RightCWEarthworkSN:
                    filter = new ReportFilterEarthworkSN(((CPSections)Reference).Stakeout.StakeoutInterval);
                    break;

                // These report types have no filter, so both filter buttons are hidden rather than
                // left showing an error on click.
                case CPReportType.UserDefinedSN:
                    this.filter = null;
                    this.btnFilter.Visible = false;
                    this.btnCleanFilter.Visible = false;
                    break;

                case CPReportType.Volume:
                case CPReportType.Area:
                    this.filter = null;
                    this.btnFilter.Visible = false;
                    this.btnCleanFilter.Visible = false;
                    break;
                // Unlisted report types get no filter but keep their buttons visible, so clicking
                // Filter shows the error message in btnFilter_Click.
                default:
                    this.filter = null;
                    break;
            }

            // Adding the timer to the components container means Dispose disposes it along with
            // the other components.
            auxTimer = new Timer(this.components);
            auxTimer.Interval = 100;
            auxTimer.Tick += new EventHandler(auxTimer_Tick);
            auxTimer.Start();

            // Builds and shows the unfiltered report right away, so the viewer has content before
            // the form is shown.
            ReportCreator(null);
            
        }
        /// <summary>
        /// Hides the base ShowDialog with new, so the report check runs only when the call is made
        /// through this type and not through a base-class reference.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            if (Report != null)
	        {
                return base.ShowDialog();
            }

            // With no report, the form is not opened and the error box's result is returned as the
            // dialog result.
            return CPUserMessage.ShowError(CPReportBaseStrings.ReportIsEmpty);
        }

        private void CPGridReporting_Load(object sender, EventArgs e)
        {
            // The designer loads the form without a live viewer setup, so translation is skipped
            // there.
            if (this.DesignMode)
            {
                return;
            }

            // This flag keeps zoom changes made while the form loads from reaching the viewer.
            // It is cleared again once loading ends.
            initializing = true;
            TranslateControls();
            initializing = false;
        }

        /// <summary>
        /// Runs only when the viewer's page total or current page differs from the stored values.
        /// </summary>
        private void auxTimer_Tick(object sender, EventArgs e)
        {
            if (currentTotalPage != reportViewer.TotalPages
                || currentPage != reportViewer.CurrentPage)
            {
                this.labelOf.Text = CPReportBaseStrings.of + reportViewer.TotalPages.ToString();

                // Skips overwriting the page box while it has focus, so a number the user is still
                // typing is not replaced.
                if (this.numericPageNumber.Focused == false)
                {
                    this.numericPageNumber.Value = reportViewer.CurrentPage;
                }
                EnableCommands();
            }
        }

        /// <summary>
        /// Replaces the viewer's built-in texts with this application's localized strings; called
        /// once from the Load handler.
        /// </summary>
        void TranslateControls()
        {
            reportViewer.Resources.AllFiles = CPReportBaseStrings.AllFiles;
            reportViewer.Resources.ExportError = CPReportBaseStrings.ExportError;
            reportViewer.Resources.LabelOf = CPReportBaseStrings.LabelOf;
            reportViewer.Resources.MissingReportSource = CPReportBaseStrings.MissingReportSource;
            reportViewer.Resources.NoPageToDisplay = CPReportBaseStrings.NoPageToDisplay;
            reportViewer.Resources.ProcessingReportMessage = CPReportBaseStrings.ProcessingReportMessage;
            reportViewer.Resources.StopProcessing = CPReportBaseStrings.StopProcessing;
        }

        /// <summary>
        /// Rebuilds the unfiltered report only when the user confirms the page-setup dialog,
        /// because layout settings are read when CPReportBase is created.
        /// </summary>
        private void commandPageSetup_Click(object sender, CommandEventArgs e)
        {
            DlgReportingDefinition dialog = new DlgReportingDefinition(this.ReportingSettings);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ReportCreator(null);
            }
        }

        /// <summary>
        /// Toggles between the interactive and print-preview view modes; the page box is editable
        /// only in print preview.
        /// </summary>
        private void commandPrintPreview_Click(object sender, CommandEventArgs e)
        {
            if (reportViewer.ViewMode == Telerik.ReportViewer.WinForms.ViewMode.Interactive)
	        {
                reportViewer.ViewMode = Telerik.ReportViewer.WinForms.ViewMode.PrintPreview;
                editPageNumber.Enabled = InheritableBoolean.True;
	        }
            else
            {
                reportViewer.ViewMode = Telerik.ReportViewer.WinForms.ViewMode.Interactive;
                editPageNumber.Enabled = InheritableBoolean.False;
            }

            // Both modes restart at page 1 after the refresh, so the page box and viewer agree.
            numericPageNumber.Value = 1;
            reportViewer.RefreshReport();
            labelOf.Text = "of " + reportViewer.TotalPages.ToString();
            reportViewer.CurrentPage = 1;
        }

        /// <summary>
        /// Combo values are read as integers: a positive value is a zoom percent, for example 150
        /// gives 150%; exactly -10000 selects full page; zero or any other negative selects page
        /// width.
        /// </summary>
        private void comboZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initializing)
            {
                return;
            }

            int zoomValue = Convert.ToInt32(comboZoom.SelectedValue);

            if (zoomValue > 0)
            {
                reportViewer.ZoomMode = Telerik.ReportViewer.WinForms.ZoomMode.Percent;
                reportViewer.ZoomPercent = zoomValue;
            }
            else if (zoomValue == -10000)
            {
                reportViewer.ZoomMode = Telerik.ReportViewer.WinForms.ZoomMode.FullPage;
            }
            else
            {
                reportViewer.ZoomMode = Telerik.ReportViewer.WinForms.ZoomMode.PageWidth;
            }
        }

        /// <summary>
        /// Validates the typed page when the box loses focus: values of 0 or below, or above the
        /// total, show an error and return focus; a valid value moves the viewer.
        /// </summary>
        private void numericPageNumber_Leave(object sender, EventArgs e)
        {
            int page = Convert.ToInt32(numericPageNumber.Value);

            if (page <= 0)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.GreaterThanZero);
                numericPageNumber.Focus();
            }
            else if (page > reportViewer.TotalPages)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.GreaterThanTotalPages);
                numericPageNumber.Focus();
            }
            else
            {
                reportViewer.CurrentPage = page;
            }
        }

        private void commandPrint_Click(object sender, CommandEventArgs e)
        {
            reportViewer.PrintReport();
        }

        private void commandRefresh_Click(object sender, CommandEventArgs e)
        {
            reportViewer.RefreshReport();
        }

        private void commandFirstPage_Click(object sender, CommandEventArgs e)
        {
            reportViewer.CurrentPage = 1;
        }

        private void commandPreviousPage_Click(object sender, CommandEventArgs e)
        {
            // Guard keeps the page from going below 1 when the button is pressed on the first
            // page.
            if (reportViewer.CurrentPage > 1)
            {
                reportViewer.CurrentPage--;
            }
        }

        private void commandNextPage_Click(object sender, CommandEventArgs e)
        {
            // Guard keeps the page from going past the last page.
            if (reportViewer.CurrentPage < reportViewer.TotalPages)
            {
                reportViewer.CurrentPage++;
            }
        }

        private void commandLastPage_Click(object sender, CommandEventArgs e)
        {
            reportViewer.CurrentPage = reportViewer.TotalPages;
        }

        /// <summary>
        /// Navigation only applies in print preview: interactive mode disables all of it. For
        /// example, in print preview with 5 pages and page 5 shown, First and Previous are enabled
        /// while Next and Last are disabled; with a single page the page box is also disabled.
        /// </summary>
        private void EnableCommands()
        {
            if (reportViewer.ViewMode == Telerik.ReportViewer.WinForms.ViewMode.Interactive
                || reportViewer.CurrentPage == 1)
            {
                commandFirstPage.Enabled = InheritableBoolean.False;
                commandPreviousPage.Enabled = InheritableBoolean.False;
            }
            else
            {
                commandFirstPage.Enabled = InheritableBoolean.True;
                commandPreviousPage.Enabled = InheritableBoolean.True;
            }

            if (reportViewer.ViewMode == Telerik.ReportViewer.WinForms.ViewMode.Interactive
                || reportViewer.CurrentPage >= reportViewer.TotalPages)
            {
                commandLastPage.Enabled = InheritableBoolean.False;
                commandNextPage.Enabled = InheritableBoolean.False;
            }
            else
            {
                commandLastPage.Enabled = InheritableBoolean.True;
                commandNextPage.Enabled = InheritableBoolean.True;
            }

            if (reportViewer.ViewMode == Telerik.ReportViewer.WinForms.ViewMode.Interactive
                || reportViewer.TotalPages == 1)
            {
                editPageNumber.Enabled = InheritableBoolean.False;
            }
            else
            {
                editPageNumber.Enabled = InheritableBoolean.True;
            }
        }

        /// <summary>
        /// Under an academic licence, menu items whose text contains csv, excel or rich text
        /// (compared in lower case) are disabled before the menu opens below the button.
        /// </summary>
        private void btExport_Click(object sender, EventArgs e)
        {
            if (TGLicensingProxy.IsAcademicLicense)
            {
                ToolStripItemCollection items = this.contextMenuExportOptions.Items;
                foreach (ToolStripItem item in items)
                {
                    if (item.Text.ToLower().Contains("csv") || item.Text.ToLower().Contains("excel")
                        || item.Text.ToLower().Contains("rich text"))
                    {
                        item.Enabled = false;
                    }
                }
            }
            // The menu is placed at the button's lower-left corner by offsetting it by the button
            // height.
            this.contextMenuExportOptions.Show(this.btExport, new Point(0, this.btExport.Height));
        }

        /// <summary>
        /// Each export item passes a rendering format name that ExportFile hands to the report
        /// processor.
        /// </summary>
        private void itemExportPdf_Click(object sender, EventArgs e)
        {
            ExportFile("PDF");
        }

        private void itemExportCsv_Click(object sender, EventArgs e)
        {
            ExportFile("CSV");
        }

        private void itemExportExcel_Click(object sender, EventArgs e)
        {
            ExportFile("XLS");
        }

        private void itemExportRtf_Click(object sender, EventArgs e)
        {
            ExportFile("RTF");
        }

        private void itemExportTiff_Click(object sender, EventArgs e)
        {
            ExportFile("TIFF");
        }

        private void itemExportWeb_Click(object sender, EventArgs e)
        {
            ExportFile("MHTML");
        }

        private void itemExportXps_Click(object sender, EventArgs e)
        {
            ExportFile("XPS");
        }

        /// <summary>
        /// Renders the whole report in memory before asking for a file name, so the rendering runs
        /// even when the user then cancels the save dialog.
        /// </summary>
        void ExportFile(string format)
        {
            ReportProcessor processor = new ReportProcessor();
            // No device settings are passed, so the renderer uses its defaults for the chosen
            // format.
            Hashtable deviceInfo = new Hashtable();
            
            
            // Wraps the current Report instance, so the export shows the latest rebuild, including
            // any active filter.
            InstanceReportSource source = new InstanceReportSource();
            source.ReportDocument = Report;
            RenderingResult result = processor.RenderReport(format, source, deviceInfo);

            MSDocumentOpenDialogParams dialogParameters = new MSDocumentOpenDialogParams();
            // Starts in the user's personal documents folder and suggests the rendered document
            // name with the extension returned for the chosen format.
            dialogParameters.SetDefaultDir(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
            dialogParameters.SetSuggestedFileName(result.DocumentName + "." + result.Extension);
            dialogParameters.SetOpenCreate((FileListAttr)266288);

            MSDocument document = MSDocumentManager.GetInstance().CreateNewDocumentDialog(dialogParameters, (MSDocumentCreateOptions)2);

            // A null document means no file was chosen, so nothing is written.
            if (document != null)
            {
                // FileMode.Create replaces any existing file with the same name, and the whole
                // rendered byte array is written.
                using (FileStream fs = new FileStream(document.GetFileName(), FileMode.Create))
                {
                    fs.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);
                }

                // Tells the document manager the file now exists, after the stream has been closed
                // by the using block.
                document.OnNewFileCreated();
            }
        }

        /// <summary>
        /// Filter dialog chosen in the constructor for the report type; null means the report type
        /// has no filter. Any assigned filter must also implement IReportFilter, because
        /// btnFilter_Click casts it.
        /// </summary>
        ReportFilterBase filter = null;

        private void btnFilter_Click(object sender, EventArgs e)
        {
            if (filter != null)
            {
                // Places the filter dialog at a fixed offset from this form's top-left corner: 476
                // pixels right and 65 down.
                Point pFilter = this.Location;
                pFilter.Y = pFilter.Y + 65;
                pFilter.X = pFilter.X + 476;
                filter.Location = pFilter;

                if (filter.ShowDialog() == DialogResult.OK)
                {
                    // Rebuilds the report with the filter's delegate; ReportCreator then skips
                    // reloading the filter, so the choices the user just made stay in place.
                    ReportCreator(((IReportFilter)filter).GetDelegateFilter());
                }
            }
            else
            {
                CPUserMessage.ShowError("Filtro não implementado.");
            }
        }

        /// <summary>
        /// Builds a fresh report, either unfiltered when del is null or restricted by the delegate,
        /// and resets paging, commands and zoom.
        /// </summary>
        void ReportCreator(DelegateFilter del)
        {
            CPReportingDataFactory creator = new CPReportingDataFactory();
            List<CPReportSource> details = new List<CPReportSource>();

            // Cria os dados no formato para os relatórios
            details = creator.CreateDetail(ReportType, GraphDoc, Reference, context, del);

            // A null result from the factory leaves the previous report and viewer state
            // untouched.
            if (details == null)
            {
                return;
            }

            // Check center alignment
            if (ReportType.Equals(CPReportType.Traverses))
            {
                // Traverse reports switch center alignment off on every detail before the report
                // is built.
                foreach (CPReportDetails detail in details)
                {
                    detail.CenterAlignment = false;
                }
            }

            // Chama o filter para carregar os campos
            if (del == null && filter != null)
            {
                filter.LoadObjects(details);
            }

            // Descobre o nome de acordo com o tipo do relatório
            string reportNamed = CPReportNames.ResourceManager.GetString(ReportType.ToString());

            // Reads ProjectDoc.Name and JobSite, so this line needs a graph document with a
            // current project.
            this.Report = new CPReportBase(this.ReportingSettings, this.ProjectDoc.Name, this.ProjectDoc.JobSite, reportNamed, details);
            reportViewer.ReportSource = this.Report;
            // The details are rendered into the report before the viewer refreshes, and the viewer
            // is resized first so it uses the current form height.
            this.Report.RenderDetails();
            ResizeReport();
            reportViewer.RefreshReport();
            numericPageNumber.Value = 1;
            EnableCommands();
            // Setting the zoom index here can raise SelectedIndexChanged, which applies that zoom
            // to the viewer.
            comboZoom.SelectedIndex = 0;
            // Resets the stored total to 1, so the next timer tick refreshes the page label and
            // commands whenever the new report's total differs.
            currentTotalPage = 1;
            initializing = false;
        }

        /// <summary>
        /// Clearing the filter rebuilds the report from the full data and reloads the filter's
        /// choices.
        /// </summary>
        private void btnCleanFilter_Click(object sender, EventArgs e)
        {
            ReportCreator(null);
        }

        /// <summary>
        /// Keeps the viewer's width and sets its height to the form height minus 65 pixels; for
        /// example, a 700-pixel-high form gives a 635-pixel viewer.
        /// </summary>
        void ResizeReport()
        {
            int height = 65;
            reportViewer.Size = new Size(reportViewer.Size.Width, this.Height - (height));
        }

        private void DlgReportingPreview_Resize(object sender, EventArgs e)
        {
            ResizeReport();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the timer and the other components registered
            // with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgReportingPreview));
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem1 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem2 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem3 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem4 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem5 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem6 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem7 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem8 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem9 = new Janus.Windows.EditControls.UIComboBoxItem();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.commandBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandPreviousPage1 = new Janus.Windows.UI.CommandBars.UICommand("commandPreviousHistory");
            this.commandNextHistory1 = new Janus.Windows.UI.CommandBars.UICommand("commandNextHistory");
            this.commandStop1 = new Janus.Windows.UI.CommandBars.UICommand("commandStop");
            this.commandRefresh1 = new Janus.Windows.UI.CommandBars.UICommand("commandRefresh");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandFirstPage1 = new Janus.Windows.UI.CommandBars.UICommand("commandFirstPage");
            this.commandPreviousPage2 = new Janus.Windows.UI.CommandBars.UICommand("commandPreviousPage");
            this.editPageNumber1 = new Janus.Windows.UI.CommandBars.UICommand("editPageNumber");
            this.numericPageNumber = new CPControls.CPNumericEditBox();
            this.labelOf1 = new Janus.Windows.UI.CommandBars.UICommand("labelOf");
            this.commandNextPage1 = new Janus.Windows.UI.CommandBars.UICommand("commandNextPage");
            this.commandLastPage1 = new Janus.Windows.UI.CommandBars.UICommand("commandLastPage");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandPageSetup1 = new Janus.Windows.UI.CommandBars.UICommand("commandPageSetup");
            this.commandPrintPreview1 = new Janus.Windows.UI.CommandBars.UICommand("commandPrintPreview");
            this.commandPrint1 = new Janus.Windows.UI.CommandBars.UICommand("commandPrint");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandExport1 = new Janus.Windows.UI.CommandBars.UICommand("commandExport");
            this.btExport = new Janus.Windows.EditControls.UIButton();
            this.contextMenuExportOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemExportPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.itemExportCsv = new System.Windows.Forms.ToolStripMenuItem();
            this.itemExportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.itemExportRtf = new System.Windows.Forms.ToolStripMenuItem();
            this.itemExportWeb = new System.Windows.Forms.ToolStripMenuItem();
            this.itemExportXps = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandZoom1 = new Janus.Windows.UI.CommandBars.UICommand("commandZoom");
            this.comboZoom = new Janus.Windows.EditControls.UIComboBox();
            this.commandPreviousHistory = new Janus.Windows.UI.CommandBars.UICommand("commandPreviousHistory");
            this.commandNextHistory = new Janus.Windows.UI.CommandBars.UICommand("commandNextHistory");
            this.commandStop = new Janus.Windows.UI.CommandBars.UICommand("commandStop");
            this.commandRefresh = new Janus.Windows.UI.CommandBars.UICommand("commandRefresh");
            this.commandFirstPage = new Janus.Windows.UI.CommandBars.UICommand("commandFirstPage");
            this.commandPreviousPage = new Janus.Windows.UI.CommandBars.UICommand("commandPreviousPage");
            this.editPageNumber = new Janus.Windows.UI.CommandBars.UICommand("editPageNumber");
            this.labelOf = new Janus.Windows.UI.CommandBars.UICommand("labelOf");
            this.commandNextPage = new Janus.Windows.UI.CommandBars.UICommand("commandNextPage");
            this.commandLastPage = new Janus.Windows.UI.CommandBars.UICommand("commandLastPage");
            this.commandPageSetup = new Janus.Windows.UI.CommandBars.UICommand("commandPageSetup");
            this.commandPrintPreview = new Janus.Windows.UI.CommandBars.UICommand("commandPrintPreview");
            this.commandPrint = new Janus.Windows.UI.CommandBars.UICommand("commandPrint");
            this.commandExport = new Janus.Windows.UI.CommandBars.UICommand("commandExport");
            this.commandZoom = new Janus.Windows.UI.CommandBars.UICommand("commandZoom");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar = new Janus.Windows.UI.CommandBars.UIRebar();
            this.btnCleanFilter = new Janus.Windows.EditControls.UIButton();
            this.btnFilter = new Janus.Windows.EditControls.UIButton();
            this.reportViewer = new Telerik.ReportViewer.WinForms.ReportViewer();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).BeginInit();
            this.commandBar.SuspendLayout();
            this.contextMenuExportOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar)).BeginInit();
            this.TopRebar.SuspendLayout();
            this.SuspendLayout();
            // 
            // commandManager
            // 
            this.commandManager.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandManager, "commandManager");
            this.commandManager.BottomRebar = this.BottomRebar1;
            this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.commandBar});
            this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandPreviousHistory,
            this.commandNextHistory,
            this.commandStop,
            this.commandRefresh,
            this.commandFirstPage,
            this.commandPreviousPage,
            this.editPageNumber,
            this.labelOf,
            this.commandNextPage,
            this.commandLastPage,
            this.commandPageSetup,
            this.commandPrintPreview,
            this.commandPrint,
            this.commandExport,
            this.commandZoom});
            this.commandManager.ContainerControl = this;
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.Id = new System.Guid("0c944e72-f6b4-47d6-af92-1f573dc8a345");
            this.commandManager.ImageList = this.imageList;
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // commandBar
            // 
            this.commandBar.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.CommandManager = this.commandManager;
            this.commandBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandPreviousPage1,
            this.commandNextHistory1,
            this.commandStop1,
            this.commandRefresh1,
            this.Separator1,
            this.commandFirstPage1,
            this.commandPreviousPage2,
            this.editPageNumber1,
            this.labelOf1,
            this.commandNextPage1,
            this.commandLastPage1,
            this.Separator2,
            this.commandPageSetup1,
            this.commandPrintPreview1,
            this.commandPrint1,
            this.Separator3,
            this.commandExport1,
            this.Separator4,
            this.commandZoom1});
            resources.ApplyResources(this.commandBar, "commandBar");
            this.commandBar.Name = "commandBar";
            this.commandBar.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.commandBar.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // commandPreviousPage1
            // 
            resources.ApplyResources(this.commandPreviousPage1, "commandPreviousPage1");
            this.commandPreviousPage1.Name = "commandPreviousPage1";
            this.commandPreviousPage1.Visible = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // commandNextHistory1
            // 
            resources.ApplyResources(this.commandNextHistory1, "commandNextHistory1");
            this.commandNextHistory1.Name = "commandNextHistory1";
            this.commandNextHistory1.Visible = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // commandStop1
            // 
            resources.ApplyResources(this.commandStop1, "commandStop1");
            this.commandStop1.Name = "commandStop1";
            this.commandStop1.Visible = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // commandRefresh1
            // 
            resources.ApplyResources(this.commandRefresh1, "commandRefresh1");
            this.commandRefresh1.Name = "commandRefresh1";
            this.commandRefresh1.Visible = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandFirstPage1
            // 
            resources.ApplyResources(this.commandFirstPage1, "commandFirstPage1");
            this.commandFirstPage1.Name = "commandFirstPage1";
            // 
            // commandPreviousPage2
            // 
            resources.ApplyResources(this.commandPreviousPage2, "commandPreviousPage2");
            this.commandPreviousPage2.Name = "commandPreviousPage2";
            // 
            // editPageNumber1
            // 
            this.editPageNumber1.Control = this.numericPageNumber;
            this.editPageNumber1.ControlWidth = 42;
            resources.ApplyResources(this.editPageNumber1, "editPageNumber1");
            this.editPageNumber1.Name = "editPageNumber1";
            // 
            // numericPageNumber
            // 
            this.numericPageNumber.DecimalDigits = 0;
            this.numericPageNumber.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.numericPageNumber.FormatString = "0";
            this.numericPageNumber.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.numericPageNumber, "numericPageNumber");
            this.numericPageNumber.Name = "numericPageNumber";
            this.numericPageNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.numericPageNumber.RealValue = double.PositiveInfinity;
            this.numericPageNumber.ShowUnit = true;
            this.numericPageNumber.Value = null;
            this.numericPageNumber.ValueType = Janus.Windows.GridEX.NumericEditValueType.Short;
            this.numericPageNumber.Leave += new System.EventHandler(this.numericPageNumber_Leave);
            // 
            // labelOf1
            // 
            resources.ApplyResources(this.labelOf1, "labelOf1");
            this.labelOf1.Name = "labelOf1";
            // 
            // commandNextPage1
            // 
            this.commandNextPage1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageOnly;
            resources.ApplyResources(this.commandNextPage1, "commandNextPage1");
            this.commandNextPage1.Name = "commandNextPage1";
            // 
            // commandLastPage1
            // 
            resources.ApplyResources(this.commandLastPage1, "commandLastPage1");
            this.commandLastPage1.Name = "commandLastPage1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // commandPageSetup1
            // 
            resources.ApplyResources(this.commandPageSetup1, "commandPageSetup1");
            this.commandPageSetup1.Name = "commandPageSetup1";
            // 
            // commandPrintPreview1
            // 
            resources.ApplyResources(this.commandPrintPreview1, "commandPrintPreview1");
            this.commandPrintPreview1.Name = "commandPrintPreview1";
            // 
            // commandPrint1
            // 
            resources.ApplyResources(this.commandPrint1, "commandPrint1");
            this.commandPrint1.Name = "commandPrint1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator3, "Separator3");
            this.Separator3.Name = "Separator3";
            // 
            // commandExport1
            // 
            this.commandExport1.Control = this.btExport;
            resources.ApplyResources(this.commandExport1, "commandExport1");
            this.commandExport1.Name = "commandExport1";
            // 
            // btExport
            // 
            this.btExport.ButtonStyle = Janus.Windows.EditControls.ButtonStyle.DropDown;
            this.btExport.ContextMenuStrip = this.contextMenuExportOptions;
            resources.ApplyResources(this.btExport, "btExport");
            this.btExport.ImageList = this.imageList;
            this.btExport.Name = "btExport";
            this.btExport.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btExport.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btExport.Click += new System.EventHandler(this.btExport_Click);
            // 
            // contextMenuExportOptions
            // 
            this.contextMenuExportOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemExportPdf,
            this.itemExportCsv,
            this.itemExportExcel,
            this.itemExportRtf,
            this.itemExportWeb,
            this.itemExportXps});
            this.contextMenuExportOptions.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuExportOptions, "contextMenuExportOptions");
            // 
            // itemExportPdf
            // 
            this.itemExportPdf.Name = "itemExportPdf";
            resources.ApplyResources(this.itemExportPdf, "itemExportPdf");
            this.itemExportPdf.Click += new System.EventHandler(this.itemExportPdf_Click);
            // 
            // itemExportCsv
            // 
            this.itemExportCsv.Name = "itemExportCsv";
            resources.ApplyResources(this.itemExportCsv, "itemExportCsv");
            this.itemExportCsv.Click += new System.EventHandler(this.itemExportCsv_Click);
            // 
            // itemExportExcel
            // 
            this.itemExportExcel.Name = "itemExportExcel";
            resources.ApplyResources(this.itemExportExcel, "itemExportExcel");
            this.itemExportExcel.Click += new System.EventHandler(this.itemExportExcel_Click);
            // 
            // itemExportRtf
            // 
            this.itemExportRtf.Name = "itemExportRtf";
            resources.ApplyResources(this.itemExportRtf, "itemExportRtf");
            this.itemExportRtf.Click += new System.EventHandler(this.itemExportRtf_Click);
            // 
            // itemExportWeb
            // 
            this.itemExportWeb.Name = "itemExportWeb";
            resources.ApplyResources(this.itemExportWeb, "itemExportWeb");
            this.itemExportWeb.Click += new System.EventHandler(this.itemExportWeb_Click);
            // 
            // itemExportXps
            // 
            this.itemExportXps.Name = "itemExportXps";
            resources.ApplyResources(this.itemExportXps, "itemExportXps");
            this.itemExportXps.Click += new System.EventHandler(this.itemExportXps_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "arrow_left.png");
            this.imageList.Images.SetKeyName(1, "arrow_right.png");
            this.imageList.Images.SetKeyName(2, "cancel.png");
            this.imageList.Images.SetKeyName(3, "document_text2-save.png");
            this.imageList.Images.SetKeyName(4, "document_text2-update.png");
            this.imageList.Images.SetKeyName(5, "print_preview.png");
            this.imageList.Images.SetKeyName(6, "print_setup.png");
            this.imageList.Images.SetKeyName(7, "print-ok.png");
            this.imageList.Images.SetKeyName(8, "document_text2-arrow_left.png");
            this.imageList.Images.SetKeyName(9, "document_text2-arrow_right.png");
            this.imageList.Images.SetKeyName(10, "document_text2-arrow_first.png");
            this.imageList.Images.SetKeyName(11, "document_text2-arrow_last.png");
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator4, "Separator4");
            this.Separator4.Name = "Separator4";
            // 
            // commandZoom1
            // 
            this.commandZoom1.Control = this.comboZoom;
            resources.ApplyResources(this.commandZoom1, "commandZoom1");
            this.commandZoom1.Name = "commandZoom1";
            // 
            // comboZoom
            // 
            this.comboZoom.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboZoom.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            uiComboBoxItem1.FormatStyle.Alpha = 0;
            uiComboBoxItem1.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem1, "uiComboBoxItem1");
            uiComboBoxItem2.FormatStyle.Alpha = 0;
            uiComboBoxItem2.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem2, "uiComboBoxItem2");
            uiComboBoxItem3.FormatStyle.Alpha = 0;
            uiComboBoxItem3.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem3, "uiComboBoxItem3");
            uiComboBoxItem4.FormatStyle.Alpha = 0;
            uiComboBoxItem4.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem4, "uiComboBoxItem4");
            uiComboBoxItem5.FormatStyle.Alpha = 0;
            uiComboBoxItem5.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem5, "uiComboBoxItem5");
            uiComboBoxItem6.FormatStyle.Alpha = 0;
            uiComboBoxItem6.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem6, "uiComboBoxItem6");
            uiComboBoxItem7.FormatStyle.Alpha = 0;
            uiComboBoxItem7.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem7, "uiComboBoxItem7");
            uiComboBoxItem8.FormatStyle.Alpha = 0;
            uiComboBoxItem8.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem8, "uiComboBoxItem8");
            uiComboBoxItem9.FormatStyle.Alpha = 0;
            uiComboBoxItem9.IsSeparator = false;
            resources.ApplyResources(uiComboBoxItem9, "uiComboBoxItem9");
            this.comboZoom.Items.AddRange(new Janus.Windows.EditControls.UIComboBoxItem[] {
            uiComboBoxItem1,
            uiComboBoxItem2,
            uiComboBoxItem3,
            uiComboBoxItem4,
            uiComboBoxItem5,
            uiComboBoxItem6,
            uiComboBoxItem7,
            uiComboBoxItem8,
            uiComboBoxItem9});
            resources.ApplyResources(this.comboZoom, "comboZoom");
            this.comboZoom.Name = "comboZoom";
            this.comboZoom.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.comboZoom.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.comboZoom.SelectedIndexChanged += new System.EventHandler(this.comboZoom_SelectedIndexChanged);
            // 
            // commandPreviousHistory
            // 
            this.commandPreviousHistory.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandPreviousHistory, "commandPreviousHistory");
            this.commandPreviousHistory.Name = "commandPreviousHistory";
            // 
            // commandNextHistory
            // 
            this.commandNextHistory.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandNextHistory, "commandNextHistory");
            this.commandNextHistory.Name = "commandNextHistory";
            // 
            // commandStop
            // 
            this.commandStop.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandStop, "commandStop");
            this.commandStop.Name = "commandStop";
            // 
            // commandRefresh
            // 
            resources.ApplyResources(this.commandRefresh, "commandRefresh");
            this.commandRefresh.Name = "commandRefresh";
            this.commandRefresh.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRefresh_Click);
            // 
            // commandFirstPage
            // 
            resources.ApplyResources(this.commandFirstPage, "commandFirstPage");
            this.commandFirstPage.Name = "commandFirstPage";
            this.commandFirstPage.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandFirstPage_Click);
            // 
            // commandPreviousPage
            // 
            resources.ApplyResources(this.commandPreviousPage, "commandPreviousPage");
            this.commandPreviousPage.Name = "commandPreviousPage";
            this.commandPreviousPage.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPreviousPage_Click);
            // 
            // editPageNumber
            // 
            this.editPageNumber.CommandType = Janus.Windows.UI.CommandBars.CommandType.ControlContainer;
            this.editPageNumber.Control = this.numericPageNumber;
            this.editPageNumber.ControlWidth = 42;
            this.editPageNumber.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.editPageNumber.IsEditableControl = Janus.Windows.UI.InheritableBoolean.True;
            resources.ApplyResources(this.editPageNumber, "editPageNumber");
            this.editPageNumber.Name = "editPageNumber";
            // 
            // labelOf
            // 
            this.labelOf.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextOnly;
            this.labelOf.CommandType = Janus.Windows.UI.CommandBars.CommandType.Custom;
            resources.ApplyResources(this.labelOf, "labelOf");
            this.labelOf.Name = "labelOf";
            // 
            // commandNextPage
            // 
            resources.ApplyResources(this.commandNextPage, "commandNextPage");
            this.commandNextPage.Name = "commandNextPage";
            this.commandNextPage.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNextPage_Click);
            // 
            // commandLastPage
            // 
            resources.ApplyResources(this.commandLastPage, "commandLastPage");
            this.commandLastPage.Name = "commandLastPage";
            this.commandLastPage.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandLastPage_Click);
            // 
            // commandPageSetup
            // 
            resources.ApplyResources(this.commandPageSetup, "commandPageSetup");
            this.commandPageSetup.Name = "commandPageSetup";
            this.commandPageSetup.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPageSetup_Click);
            // 
            // commandPrintPreview
            // 
            resources.ApplyResources(this.commandPrintPreview, "commandPrintPreview");
            this.commandPrintPreview.Name = "commandPrintPreview";
            this.commandPrintPreview.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPrintPreview_Click);
            // 
            // commandPrint
            // 
            resources.ApplyResources(this.commandPrint, "commandPrint");
            this.commandPrint.Name = "commandPrint";
            this.commandPrint.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPrint_Click);
            // 
            // commandExport
            // 
            this.commandExport.CommandType = Janus.Windows.UI.CommandBars.CommandType.ControlContainer;
            this.commandExport.Control = this.btExport;
            this.commandExport.ControlWidth = 42;
            this.commandExport.DropDownButtonStyle = Janus.Windows.UI.CommandBars.DropDownButtonStyle.Button;
            this.commandExport.IsEditableControl = Janus.Windows.UI.InheritableBoolean.True;
            resources.ApplyResources(this.commandExport, "commandExport");
            this.commandExport.Name = "commandExport";
            this.commandExport.PopupSettings.SidebarVisible = Janus.Windows.UI.InheritableBoolean.True;
            // 
            // commandZoom
            // 
            this.commandZoom.CommandType = Janus.Windows.UI.CommandBars.CommandType.ControlContainer;
            this.commandZoom.Control = this.comboZoom;
            this.commandZoom.ControlWidth = 140;
            this.commandZoom.IsEditableControl = Janus.Windows.UI.InheritableBoolean.True;
            resources.ApplyResources(this.commandZoom, "commandZoom");
            this.commandZoom.Name = "commandZoom";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar
            // 
            this.TopRebar.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.commandBar});
            this.TopRebar.CommandManager = this.commandManager;
            this.TopRebar.Controls.Add(this.btnCleanFilter);
            this.TopRebar.Controls.Add(this.btnFilter);
            this.TopRebar.Controls.Add(this.commandBar);
            resources.ApplyResources(this.TopRebar, "TopRebar");
            this.TopRebar.Name = "TopRebar";
            // 
            // btnCleanFilter
            // 
            this.btnCleanFilter.Icon = ((System.Drawing.Icon)(resources.GetObject("btnCleanFilter.Icon")));
            resources.ApplyResources(this.btnCleanFilter, "btnCleanFilter");
            this.btnCleanFilter.Name = "btnCleanFilter";
            this.btnCleanFilter.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btnCleanFilter.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnCleanFilter.Click += new System.EventHandler(this.btnCleanFilter_Click);
            // 
            // btnFilter
            // 
            this.btnFilter.Icon = ((System.Drawing.Icon)(resources.GetObject("btnFilter.Icon")));
            resources.ApplyResources(this.btnFilter, "btnFilter");
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btnFilter.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // reportViewer
            // 
            resources.ApplyResources(this.reportViewer, "reportViewer");
            this.reportViewer.Name = "reportViewer";
            this.reportViewer.ToolbarVisible = false;
            // 
            // DlgReportingPreview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LeftRebar1);
            this.Controls.Add(this.RightRebar1);
            this.Controls.Add(this.TopRebar);
            this.Controls.Add(this.reportViewer);
            this.Controls.Add(this.BottomRebar1);
            this.Name = "DlgReportingPreview";
            this.Load += new System.EventHandler(this.CPGridReporting_Load);
            this.Resize += new System.EventHandler(this.DlgReportingPreview_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).EndInit();
            this.commandBar.ResumeLayout(false);
            this.commandBar.PerformLayout();
            this.contextMenuExportOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar)).EndInit();
            this.TopRebar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Owns every toolbar command and the four rebars; the command bar in the top rebar holds
        /// the visible buttons.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar;
        /// <summary>
        /// Embedded report viewer with its own toolbar hidden, so paging, zoom, printing and export
        /// all go through this form's commands.
        /// </summary>
        private Telerik.ReportViewer.WinForms.ReportViewer reportViewer;
        private Janus.Windows.UI.CommandBars.UICommandBar commandBar;
        private Janus.Windows.UI.CommandBars.UICommand commandPreviousPage1;
        private Janus.Windows.UI.CommandBars.UICommand commandPreviousHistory;
        private System.Windows.Forms.ImageList imageList;
        private Janus.Windows.UI.CommandBars.UICommand commandNextHistory1;
        private Janus.Windows.UI.CommandBars.UICommand commandStop1;
        private Janus.Windows.UI.CommandBars.UICommand commandRefresh1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandFirstPage1;
        private Janus.Windows.UI.CommandBars.UICommand commandPreviousPage2;
        private Janus.Windows.UI.CommandBars.UICommand editPageNumber1;
        private Janus.Windows.UI.CommandBars.UICommand commandNextPage1;
        private Janus.Windows.UI.CommandBars.UICommand commandLastPage1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand commandPageSetup1;
        private Janus.Windows.UI.CommandBars.UICommand commandPrintPreview1;
        private Janus.Windows.UI.CommandBars.UICommand commandPrint1;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand commandExport1;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand commandZoom1;
        private Janus.Windows.UI.CommandBars.UICommand commandNextHistory;
        private Janus.Windows.UI.CommandBars.UICommand commandStop;
        private Janus.Windows.UI.CommandBars.UICommand commandRefresh;
        private Janus.Windows.UI.CommandBars.UICommand commandFirstPage;
        private Janus.Windows.UI.CommandBars.UICommand commandPreviousPage;
        private Janus.Windows.UI.CommandBars.UICommand editPageNumber;
        /// <summary>
        /// Text-only toolbar item that shows the page total next to the page box; it is updated
        /// from the timer tick and print-preview toggle.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommand labelOf;
        private Janus.Windows.UI.CommandBars.UICommand commandNextPage;
        private Janus.Windows.UI.CommandBars.UICommand commandLastPage;
        private Janus.Windows.UI.CommandBars.UICommand commandPageSetup;
        private Janus.Windows.UI.CommandBars.UICommand commandPrintPreview;
        private Janus.Windows.UI.CommandBars.UICommand commandPrint;
        private Janus.Windows.UI.CommandBars.UICommand commandExport;
        private Janus.Windows.UI.CommandBars.UICommand commandZoom;
        private Janus.Windows.UI.CommandBars.UICommand labelOf1;
        /// <summary>
        /// Whole-number page entry hosted in the editPageNumber command; its value is set by the
        /// timer and checked on Leave.
        /// </summary>
        private CPControls.CPNumericEditBox numericPageNumber;
        private Janus.Windows.EditControls.UIButton btExport;
        /// <summary>
        /// Zoom list with nine items loaded from resources; the selected value is converted to an
        /// integer in comboZoom_SelectedIndexChanged.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboZoom;
        /// <summary>
        /// Drop-down shown by the export button, holding the PDF, CSV, Excel, RTF, web and XPS
        /// items.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuExportOptions;
        private System.Windows.Forms.ToolStripMenuItem itemExportPdf;
        private System.Windows.Forms.ToolStripMenuItem itemExportCsv;
        private System.Windows.Forms.ToolStripMenuItem itemExportExcel;
        private System.Windows.Forms.ToolStripMenuItem itemExportRtf;
        private System.Windows.Forms.ToolStripMenuItem itemExportWeb;
        private System.Windows.Forms.ToolStripMenuItem itemExportXps;
        /// <summary>
        /// Opens the filter dialog chosen in the constructor; it is hidden for report types that
        /// have no filter.
        /// </summary>
        private Janus.Windows.EditControls.UIButton btnFilter;
        /// <summary>
        /// Rebuilds the report without any filter.
        /// </summary>
        private Janus.Windows.EditControls.UIButton btnCleanFilter;
    }
}
