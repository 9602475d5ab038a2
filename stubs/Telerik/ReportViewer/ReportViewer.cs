// Stand-in for the Telerik report viewer: a WinForms control that renders its report source into pages and shows
// the current one (scrollable, zoomed), pages through them and prints them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace Telerik.ReportViewer.WinForms
{
    public class ReportViewer : UserControl
    {
        readonly System.Windows.Forms.Panel scroller;
        readonly Control canvas;
        List<LayoutPage> pages = new List<LayoutPage>();
        int currentPage;
        ViewMode viewMode = ViewMode.Interactive;
        ZoomMode zoomMode = ZoomMode.Percent;
        int zoomPercent = 100;

        class Canvas : Control
        {
            public Canvas() { DoubleBuffered = true; ResizeRedraw = true; }
        }

        public ReportViewer()
        {
            Resources = new ViewerResources();
            scroller = new System.Windows.Forms.Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
            canvas = new Canvas { Location = new Point(0, 0), BackColor = SystemColors.AppWorkspace };
            canvas.Paint += PaintPage;
            scroller.Controls.Add(canvas);
            scroller.Resize += (s, e) => Arrange();
            Controls.Add(scroller);
        }

        public ViewerResources Resources { get; private set; }

        /// <summary>The viewer's own toolbar; this stand-in has none to show (its callers page, zoom and print
        /// through the members below).</summary>
        public bool ToolbarVisible { get; set; }

        public ReportSource ReportSource { get; set; }

        public int TotalPages { get { return pages.Count; } }

        /// <summary>The page shown, from 1 (0 when there is none); values out of range are ignored.</summary>
        public int CurrentPage
        {
            get { return currentPage; }
            set
            {
                if (value < 1 || value > pages.Count) return;
                currentPage = value;
                Arrange();
            }
        }

        public ViewMode ViewMode { get { return viewMode; } set { viewMode = value; Arrange(); } }

        public ZoomMode ZoomMode { get { return zoomMode; } set { zoomMode = value; Arrange(); } }

        public int ZoomPercent { get { return zoomPercent; } set { zoomPercent = Math.Max(1, value); Arrange(); } }

        /// <summary>Renders the report source again and shows its first page.</summary>
        public void RefreshReport()
        {
            Report report = ReportSource == null ? null : ReportSource.GetReport();
            pages = report == null ? new List<LayoutPage>() : ReportLayout.Render(report);
            currentPage = pages.Count > 0 ? 1 : 0;
            Arrange();
        }

        /// <summary>Asks for a printer and prints every page on it.</summary>
        public void PrintReport()
        {
            if (pages.Count == 0) return;
            using (var dialog = new PrintDialog { UseEXDialog = true })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ReportProcessor.Print(pages, dialog.PrinterSettings);
        }

        /// <summary>Pixels per millimetre of the current zoom.</summary>
        float Scale()
        {
            if (currentPage == 0) return 1;
            LayoutPage page = pages[currentPage - 1];
            float natural = 96 / 25.4f, room = ViewMode == ViewMode.PrintPreview ? 20 : 0;
            if (ZoomMode == ZoomMode.PageWidth) return Math.Max(0.1f, (scroller.ClientSize.Width - room - SystemInformation.VerticalScrollBarWidth) / page.Width);
            if (ZoomMode == ZoomMode.FullPage)
                return Math.Max(0.1f, Math.Min((scroller.ClientSize.Width - room) / page.Width, (scroller.ClientSize.Height - room) / page.Height));
            return natural * ZoomPercent / 100;
        }

        void Arrange()
        {
            if (currentPage == 0) { canvas.Size = scroller.ClientSize; canvas.Invalidate(); return; }
            LayoutPage page = pages[currentPage - 1];
            int room = ViewMode == ViewMode.PrintPreview ? 20 : 0;
            float k = Scale();
            canvas.Size = new Size(Math.Max(scroller.ClientSize.Width, (int)(page.Width * k) + room), (int)(page.Height * k) + room);
            canvas.Invalidate();
        }

        void PaintPage(object sender, PaintEventArgs e)
        {
            if (currentPage == 0)
            {
                string message = ReportSource == null ? Resources.MissingReportSource : Resources.NoPageToDisplay;
                TextRenderer.DrawText(e.Graphics, message ?? string.Empty, Font, new Point(10, 10), ForeColor);
                return;
            }
            LayoutPage page = pages[currentPage - 1];
            float k = Scale();
            int room = ViewMode == ViewMode.PrintPreview ? 10 : 0;
            var paper = new Rectangle((int)Math.Max(room, (canvas.Width - page.Width * k) / 2), room, (int)(page.Width * k), (int)(page.Height * k));
            if (ViewMode == ViewMode.PrintPreview) e.Graphics.FillRectangle(Brushes.Gray, new Rectangle(paper.X + 4, paper.Y + 4, paper.Width, paper.Height));
            e.Graphics.FillRectangle(Brushes.White, paper);
            PagePainter.Paint(e.Graphics, page, k, paper.Location);
        }
    }
}
