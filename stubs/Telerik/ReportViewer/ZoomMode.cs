// Stand-in for the Telerik report viewer: how the page is scaled to the view.
namespace Telerik.ReportViewer.WinForms
{
    public enum ZoomMode
    {
        FullPage,
        PageWidth,
        Percent,
    }
}
