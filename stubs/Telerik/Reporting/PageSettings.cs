// Stand-in for the Telerik reporting library: paper, orientation, margins and watermarks of a report.
using System.Collections.Generic;
using System.Drawing.Printing;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class PageSettings
    {
        PaperKind paperKind = PaperKind.A4;

        public PageSettings()
        {
            Margins = new MarginsU();
            Watermarks = new List<Watermark>();
            PaperSize = new SizeU(Unit.Mm(210), Unit.Mm(297));
        }

        public bool Landscape { get; set; }

        public MarginsU Margins { get; set; }

        /// <summary>Setting a known kind sets the paper size too (A3, A4, A5, Letter, Legal).</summary>
        public PaperKind PaperKind
        {
            get { return paperKind; }
            set
            {
                paperKind = value;
                switch (value)
                {
                    case PaperKind.A3: PaperSize = new SizeU(Unit.Mm(297), Unit.Mm(420)); break;
                    case PaperKind.A4: PaperSize = new SizeU(Unit.Mm(210), Unit.Mm(297)); break;
                    case PaperKind.A5: PaperSize = new SizeU(Unit.Mm(148), Unit.Mm(210)); break;
                    case PaperKind.Letter: PaperSize = new SizeU(Unit.Inch(8.5), Unit.Inch(11)); break;
                    case PaperKind.Legal: PaperSize = new SizeU(Unit.Inch(8.5), Unit.Inch(14)); break;
                }
            }
        }

        /// <summary>The portrait paper size (width, height); Landscape turns it.</summary>
        public SizeU PaperSize { get; set; }

        public List<Watermark> Watermarks { get; private set; }
    }
}
