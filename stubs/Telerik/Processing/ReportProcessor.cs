// Stand-in for the Telerik reporting library: renders a report to a document of a format (PDF, IMAGE/TIFF, XPS,
// MHTML, RTF, CSV, XLS) or prints it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Telerik.Reporting.Processing
{
    public class ReportProcessor
    {
        /// <summary>Renders the source's report; deviceInfo is accepted for the real signature and read by no renderer here.</summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            Report report = reportSource == null ? null : reportSource.GetReport();
            if (report == null) throw new ArgumentNullException("reportSource", "The report source holds no report");
            string extension, mime;
            byte[] bytes = DocumentWriter.Write(format, ReportLayout.Render(report), out extension, out mime);
            return new RenderingResult
            {
                DocumentBytes = bytes, Extension = extension, MimeType = mime, Errors = new Exception[0],
                DocumentName = string.IsNullOrEmpty(report.DocumentName) ? (report.Name ?? "Report") : report.DocumentName
            };
        }

        /// <summary>Prints the source's report, a page per printed page, on the printer the settings name.</summary>
        public void PrintReport(ReportSource reportSource, PrinterSettings printerSettings)
        {
            Report report = reportSource == null ? null : reportSource.GetReport();
            if (report == null) throw new ArgumentNullException("reportSource", "The report source holds no report");
            Print(ReportLayout.Render(report), printerSettings);
        }

        internal static void Print(List<LayoutPage> pages, PrinterSettings printerSettings)
        {
            int next = 0;
            using (var document = new PrintDocument())
            {
                if (printerSettings != null) document.PrinterSettings = printerSettings;
                document.PrintPage += (sender, e) =>
                {
                    e.Graphics.PageUnit = GraphicsUnit.Pixel;
                    PagePainter.Paint(e.Graphics, pages[next++], e.Graphics.DpiX / 25.4f,
                        new PointF(-e.PageSettings.HardMarginX * e.Graphics.DpiX / 100, -e.PageSettings.HardMarginY * e.Graphics.DpiY / 100));
                    e.HasMorePages = next < pages.Count;
                };
                document.Print();
            }
        }
    }
}
