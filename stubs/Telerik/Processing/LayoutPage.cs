// Stand-in for the Telerik reporting library: a rendered page: its size in millimetres, boxes and watermarks.
using System.Collections.Generic;

namespace Telerik.Reporting.Processing
{
    internal class LayoutPage
    {
        public float Width;
        public float Height;
        public readonly List<LayoutBox> Boxes = new List<LayoutBox>();
        public readonly List<Watermark> Watermarks = new List<Watermark>();
    }
}
