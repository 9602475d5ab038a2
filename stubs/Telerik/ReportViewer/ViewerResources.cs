// Stand-in for the Telerik report viewer: the texts the viewer shows (messages, tool tips).
namespace Telerik.ReportViewer.WinForms
{
    public class ViewerResources
    {
        public string AllFiles { get; set; }
        public string BackToolTip { get; set; }
        public string CurrentPageToolTip { get; set; }
        public string DocumentMapToolTip { get; set; }
        public string ExportError { get; set; }
        public string ExportToolTip { get; set; }
        public string FirstPageToolTip { get; set; }
        public string ForwardToolTip { get; set; }
        public string GenericMessageBoxCaption { get; set; }
        public string LabelOf { get; set; }
        public string LastPageToolTip { get; set; }
        public string MissingReportSource { get; set; } = "No report source";
        public string NextPageToolTip { get; set; }
        public string NoPageToDisplay { get; set; } = "No page to display";
        public string PageSetupToolTip { get; set; }
        public string ParametersToolTip { get; set; }
        public string PreviousPageToolTip { get; set; }
        public string PrintPreviewToolTip { get; set; }
        public string PrintToolTip { get; set; }
        public string ProcessingReportMessage { get; set; }
        public string RefreshToolTip { get; set; }
        public string ReportParametersEmptyStringError { get; set; }
        public string ReportParametersFalseValueLabel { get; set; }
        public string ReportParametersInputDataError { get; set; }
        public string ReportParametersInvalidValueText { get; set; }
        public string ReportParametersNoValueText { get; set; }
        public string ReportParametersNullText { get; set; }
        public string ReportParametersPreviewButtonText { get; set; }
        public string ReportParametersSelectAllText { get; set; }
        public string ReportParametersSelectAValueText { get; set; }
        public string ReportParametersTrueValueLabel { get; set; }
        public string StopProcessing { get; set; }
        public string StopToolTip { get; set; }
        public string TotalPagesToolTip { get; set; }
        public string ZoomPercentFormat { get; set; }
        public string ZoomToolTip { get; set; }
        public string ZoomToPageWidth { get; set; }
        public string ZoomToWholePage { get; set; }
    }
}
