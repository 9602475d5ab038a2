// Stand-in for the Telerik report viewer: interactive view (the page alone) or print preview (the page on its paper).
namespace Telerik.ReportViewer.WinForms
{
    public enum ViewMode
    {
        Interactive,
        PrintPreview,
    }
}
