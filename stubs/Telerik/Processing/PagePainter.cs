// Stand-in for the Telerik reporting library: draws a rendered page with GDI+ (on screen, printer or picture):
// backgrounds, pictures, texts, borders, then the watermarks. It draws in pixels, converting the page's
// millimetres itself (GDI+ on Mono places text in pixels whatever the page unit).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    internal static class PagePainter
    {
        static float Mm(Unit u) { return (float)u.Mms; }

        /// <summary>Draws the page with its top left at origin (pixels), k pixels a millimetre.</summary>
        public static void Paint(Graphics g, LayoutPage page, float k, PointF origin)
        {
            g.PageUnit = GraphicsUnit.Pixel;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Func<RectangleF, RectangleF> px = r => new RectangleF(origin.X + r.X * k, origin.Y + r.Y * k, r.Width * k, r.Height * k);
            foreach (Watermark w in page.Watermarks)
                if (w.Position == WatermarkPosition.Behind) PaintWatermark(g, page, w, px(new RectangleF(0, 0, page.Width, page.Height)), k);
            foreach (LayoutBox box in page.Boxes) PaintBox(g, box, k, px);
            foreach (Watermark w in page.Watermarks)
                if (w.Position != WatermarkPosition.Behind) PaintWatermark(g, page, w, px(new RectangleF(0, 0, page.Width, page.Height)), k);
        }

        /// <summary>A picture's place in its box (millimetres) by its sizing mode.</summary>
        public static RectangleF ImageBounds(Image image, RectangleF box, ImageSizeMode sizing)
        {
            float w = image.Width * 25.4f / 96, h = image.Height * 25.4f / 96;
            switch (sizing)
            {
                case ImageSizeMode.Stretch:
                    return box;
                case ImageSizeMode.ScaleProportional:
                    float k = Math.Min(box.Width / w, box.Height / h);
                    return new RectangleF(box.X + (box.Width - w * k) / 2, box.Y + (box.Height - h * k) / 2, w * k, h * k);
                case ImageSizeMode.Center:
                    return new RectangleF(box.X + (box.Width - w) / 2, box.Y + (box.Height - h) / 2, w, h);
                default:
                    return new RectangleF(box.X, box.Y, w, h);
            }
        }

        static void PaintBox(Graphics g, LayoutBox box, float k, Func<RectangleF, RectangleF> px)
        {
            Style s = box.Style;
            RectangleF r = box.Bounds, p = px(r);
            if (s.BackgroundColor.A > 0)
                using (var brush = new SolidBrush(s.BackgroundColor)) g.FillRectangle(brush, p);
            GraphicsState state = g.Save();
            g.SetClip(p);
            if (box.Image != null) g.DrawImage(box.Image, px(ImageBounds(box.Image, r, box.Sizing)));
            if (!string.IsNullOrEmpty(box.Text))
                using (var font = TextMeasure.CreateFont(s, k))
                using (var brush = new SolidBrush(s.Color))
                    foreach (var line in PlaceLines(box.Text, s, r))
                        g.DrawString(line.Key, font, brush, px(new RectangleF(line.Value, SizeF.Empty)).Location, StringFormat.GenericTypographic);
            g.Restore(state);
            Side(g, s.BorderStyle.Top, s.BorderWidth.Top, s.BorderColor.Top, k, p.Left, p.Top, p.Right, p.Top);
            Side(g, s.BorderStyle.Bottom, s.BorderWidth.Bottom, s.BorderColor.Bottom, k, p.Left, p.Bottom, p.Right, p.Bottom);
            Side(g, s.BorderStyle.Left, s.BorderWidth.Left, s.BorderColor.Left, k, p.Left, p.Top, p.Left, p.Bottom);
            Side(g, s.BorderStyle.Right, s.BorderWidth.Right, s.BorderColor.Right, k, p.Right, p.Top, p.Right, p.Bottom);
        }

        /// <summary>The text's lines in the box (inside the padding, by the alignments), each with its top left
        /// in millimetres: where the page and the PDF export both draw them.</summary>
        public static IEnumerable<KeyValuePair<string, PointF>> PlaceLines(string text, Style s, RectangleF r)
        {
            float left = r.X + Mm(s.Padding.Left), width = r.Width - Mm(s.Padding.Left) - Mm(s.Padding.Right);
            var lines = TextMeasure.Lines(text, s, width, true);
            float lineHeight = TextMeasure.LineHeight(s);
            float y = TextTop(s, r, lines.Count * lineHeight);
            foreach (string line in lines)
            {
                yield return new KeyValuePair<string, PointF>(line, new PointF(TextLeft(s, left, width, TextMeasure.Width(line, s)), y));
                y += lineHeight;
            }
        }

        /// <summary>Top of a text block of the given height by the vertical alignment (inside the padding).</summary>
        static float TextTop(Style s, RectangleF r, float height)
        {
            float top = r.Y + Mm(s.Padding.Top), room = r.Height - Mm(s.Padding.Top) - Mm(s.Padding.Bottom);
            return s.VerticalAlign == VerticalAlign.Middle ? top + (room - height) / 2
                : s.VerticalAlign == VerticalAlign.Bottom ? top + room - height : top;
        }

        /// <summary>Left of a line of the given width by the horizontal alignment.</summary>
        static float TextLeft(Style s, float left, float room, float width)
        {
            return s.TextAlign == HorizontalAlign.Center ? left + (room - width) / 2
                : s.TextAlign == HorizontalAlign.Right ? left + room - width : left;
        }

        static void Side(Graphics g, BorderType type, Unit width, Color color, float k, float x1, float y1, float x2, float y2)
        {
            if (type == BorderType.None) return;
            using (var pen = new Pen(color, Math.Max(1f, Mm(width) * k)))
            {
                if (type == BorderType.Dashed) pen.DashStyle = DashStyle.Dash;
                if (type == BorderType.Dotted) pen.DashStyle = DashStyle.Dot;
                g.DrawLine(pen, x1, y1, x2, y2);
            }
        }

        static void PaintWatermark(Graphics g, LayoutPage page, Watermark w, RectangleF paper, float k)
        {
            int alpha = (int)Math.Max(0, Math.Min(255, w.Opacity * 255));
            bool repeat = w.Position == WatermarkPosition.RepeatRowsAndColumns;
            GraphicsState state = g.Save();
            g.SetClip(paper);
            var text = w as TextWatermark;
            if (text != null && !string.IsNullOrEmpty(text.Text))
            {
                var style = new Style();
                style.Font.Name = text.Font.Name; style.Font.Size = text.Font.Size; style.Font.Style = text.Font.Style;
                using (var font = TextMeasure.CreateFont(style, k))
                using (var brush = new SolidBrush(Color.FromArgb(alpha, text.Color)))
                {
                    SizeF size = new SizeF(TextMeasure.Width(text.Text, style) * k, TextMeasure.LineHeight(style) * k);
                    float angle = text.Orientation == WatermarkOrientation.Vertical ? -90
                        : text.Orientation == WatermarkOrientation.Diagonal ? (float)(-Math.Atan2(page.Height, page.Width) * 180 / Math.PI) : 0;
                    float stepX = repeat ? size.Width * 1.5f : paper.Width * 2, stepY = repeat ? size.Height * 4 : paper.Height * 2;
                    for (float y = repeat ? stepY / 2 : paper.Height / 2; y < paper.Height + stepY / 2; y += stepY)
                        for (float x = repeat ? stepX / 2 : paper.Width / 2; x < paper.Width + stepX / 2; x += stepX)
                        {
                            GraphicsState one = g.Save();
                            g.TranslateTransform(paper.X + x, paper.Y + y);
                            g.RotateTransform(angle);
                            g.DrawString(text.Text, font, brush, -size.Width / 2, -size.Height / 2, StringFormat.GenericTypographic);
                            g.Restore(one);
                        }
                }
            }
            var picture = w as PictureWatermark;
            if (picture != null && picture.Image != null)
            {
                var attributes = new ImageAttributes();
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = alpha / 255f });
                var whole = new RectangleF(0, 0, page.Width, page.Height);
                RectangleF r = picture.Sizing == WatermarkSizeMode.Stretch ? whole
                    : ImageBounds(picture.Image, whole, picture.Sizing == WatermarkSizeMode.ScaleProportional ? ImageSizeMode.ScaleProportional : ImageSizeMode.Center);
                r = new RectangleF(paper.X + r.X * k, paper.Y + r.Y * k, r.Width * k, r.Height * k);
                for (float y = repeat ? paper.Y : r.Y; y < paper.Bottom && r.Height > 0; y += repeat ? r.Height : paper.Height * 2)
                    for (float x = repeat ? paper.X : r.X; x < paper.Right && r.Width > 0; x += repeat ? r.Width : paper.Width * 2)
                        g.DrawImage(picture.Image, new[] { new PointF(x, y), new PointF(x + r.Width, y), new PointF(x, y + r.Height) },
                            new RectangleF(0, 0, picture.Image.Width, picture.Image.Height), GraphicsUnit.Pixel, attributes);
            }
            g.Restore(state);
        }
    }
}
