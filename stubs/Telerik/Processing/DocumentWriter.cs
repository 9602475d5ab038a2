// Stand-in for the Telerik reporting library: writes rendered pages as a document: PDF (text, boxes, borders,
// pictures, text watermarks), TIFF (IMAGE; the pages drawn), XPS (the pages drawn, in a fixed-page package), MHTML
// (the boxes placed in HTML, pictures as parts), RTF, CSV and XLS (SpreadsheetML) (the texts, a line per row of boxes).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    internal static class DocumentWriter
    {
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        static float Mm(Unit u) { return (float)u.Mms; }

        /// <summary>The document bytes, its extension and MIME type for a rendering format name.</summary>
        public static byte[] Write(string format, List<LayoutPage> pages, out string extension, out string mime)
        {
            switch ((format ?? string.Empty).ToUpperInvariant())
            {
                case "PDF": extension = "pdf"; mime = "application/pdf"; return Pdf(pages);
                case "IMAGE":
                case "TIFF": extension = "tiff"; mime = "image/tiff"; return Tiff(pages);
                case "XPS": extension = "xps"; mime = "application/vnd.ms-xpsdocument"; return Xps(pages);
                case "MHTML": extension = "mht"; mime = "message/rfc822"; return Mhtml(pages);
                case "RTF": extension = "rtf"; mime = "application/rtf"; return Rtf(pages);
                case "CSV": extension = "csv"; mime = "text/csv"; return Csv(pages);
                case "XLS": extension = "xls"; mime = "application/vnd.ms-excel"; return Xls(pages);
                default: throw new ArgumentException("Rendering extension '" + format + "' is not available.");
            }
        }

        /// <summary>The text boxes of the pages as rows: boxes whose tops are level form a row, left to right.</summary>
        static IEnumerable<List<string>> Rows(List<LayoutPage> pages)
        {
            foreach (LayoutPage page in pages)
            {
                var texts = page.Boxes.Where(b => b.Text != null).OrderBy(b => b.Bounds.Top).ThenBy(b => b.Bounds.Left).ToList();
                for (int i = 0; i < texts.Count;)
                {
                    float top = texts[i].Bounds.Top;
                    var row = texts.Skip(i).TakeWhile(b => b.Bounds.Top - top < 0.5f).OrderBy(b => b.Bounds.Left).Select(b => b.Text).ToList();
                    i += row.Count;
                    yield return row;
                }
            }
        }

        static byte[] Csv(List<LayoutPage> pages)
        {
            var sb = new StringBuilder();
            foreach (var row in Rows(pages))
                sb.Append(string.Join(",", row.Select(t => "\"" + t.Replace("\"", "\"\"") + "\""))).Append("\r\n");
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        static byte[] Xls(List<LayoutPage> pages)
        {
            var sb = new StringBuilder("<?xml version=\"1.0\"?>\r\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" "
                + "xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Report\"><Table>");
            foreach (var row in Rows(pages))
            {
                sb.Append("<Row>");
                foreach (string t in row)
                {
                    double d;
                    bool number = double.TryParse(t, NumberStyles.Float, inv, out d);
                    sb.Append("<Cell><Data ss:Type=\"").Append(number ? "Number" : "String").Append("\">")
                      .Append(SecurityElement.Escape(t)).Append("</Data></Cell>");
                }
                sb.Append("</Row>");
            }
            sb.Append("</Table></Worksheet></Workbook>");
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        static string RtfText(string t)
        {
            var sb = new StringBuilder();
            foreach (char c in t)
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append("\\line ");
                else if (c > 127) sb.Append("\\u").Append((int)(short)c).Append('?');
                else sb.Append(c);
            return sb.ToString();
        }

        static byte[] Rtf(List<LayoutPage> pages)
        {
            var sb = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\fs18\r\n");
            for (int p = 0; p < pages.Count; p++)
            {
                if (p > 0) sb.Append("\\page\r\n");
                foreach (var row in Rows(new List<LayoutPage> { pages[p] }))
                    sb.Append(string.Join("\\tab ", row.Select(RtfText))).Append("\\par\r\n");
            }
            return Encoding.ASCII.GetBytes(sb.Append("}").ToString());
        }

        static Bitmap Draw(LayoutPage page, float dpi)
        {
            var bitmap = new Bitmap((int)(page.Width / 25.4f * dpi), (int)(page.Height / 25.4f * dpi));
            bitmap.SetResolution(dpi, dpi);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                PagePainter.Paint(g, page, dpi / 25.4f, PointF.Empty);
            }
            return bitmap;
        }

        /// <summary>A TIFF of the drawn pages, one image a page (RGB, PackBits rows).</summary>
        static byte[] Tiff(List<LayoutPage> pages)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 });
            long link = ms.Position;
            w.Write(0);
            foreach (LayoutPage page in pages)
                using (Bitmap b = Draw(page, 96))
                {
                    var data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    var raw = new byte[data.Stride * b.Height];
                    System.Runtime.InteropServices.Marshal.Copy(data.Scan0, raw, 0, raw.Length);
                    b.UnlockBits(data);
                    long strip = ms.Position;
                    var row = new byte[b.Width * 3];
                    for (int y = 0; y < b.Height; y++)
                    {
                        for (int x = 0; x < b.Width; x++)
                        {
                            int i = y * data.Stride + x * 3;
                            row[x * 3] = raw[i + 2]; row[x * 3 + 1] = raw[i + 1]; row[x * 3 + 2] = raw[i];
                        }
                        PackBits(w, row);
                    }
                    long count = ms.Position - strip;
                    if (ms.Position % 2 == 1) w.Write((byte)0);
                    long resolution = ms.Position;
                    w.Write(96); w.Write(1);
                    long bits = ms.Position;
                    w.Write((short)8); w.Write((short)8); w.Write((short)8);
                    long ifd = ms.Position;
                    ms.Position = link; w.Write((int)ifd); ms.Position = ifd;
                    var tags = new[,] { { 256, 4, b.Width }, { 257, 4, b.Height }, { 258, 3, (int)bits }, { 259, 3, 32773 }, { 262, 3, 2 },
                        { 273, 4, (int)strip }, { 277, 3, 3 }, { 278, 4, b.Height }, { 279, 4, (int)count }, { 282, 5, (int)resolution },
                        { 283, 5, (int)resolution }, { 296, 3, 2 } };
                    w.Write((short)(tags.Length / 3));
                    for (int t = 0; t < tags.Length / 3; t++)
                    {
                        w.Write((short)tags[t, 0]); w.Write((short)tags[t, 1]);
                        w.Write(tags[t, 0] == 258 ? 3 : 1);
                        if (tags[t, 1] == 3 && tags[t, 0] != 258) { w.Write((short)tags[t, 2]); w.Write((short)0); } else w.Write(tags[t, 2]);
                    }
                    link = ms.Position;
                    w.Write(0);
                }
            return ms.ToArray();
        }

        /// <summary>A row in PackBits runs: repeats as (1 - n, byte), the rest as (n - 1, bytes).</summary>
        static void PackBits(BinaryWriter w, byte[] row)
        {
            for (int i = 0; i < row.Length;)
            {
                int run = 1;
                while (i + run < row.Length && run < 128 && row[i + run] == row[i]) run++;
                if (run > 1) { w.Write((sbyte)(1 - run)); w.Write(row[i]); i += run; continue; }
                int lit = 1;
                while (i + lit < row.Length && lit < 128 && (i + lit + 1 >= row.Length || row[i + lit] != row[i + lit + 1])) lit++;
                w.Write((sbyte)(lit - 1)); w.Write(row, i, lit); i += lit;
            }
        }

        static void Entry(ZipArchive zip, string name, byte[] data)
        {
            using (Stream s = zip.CreateEntry(name).Open()) s.Write(data, 0, data.Length);
        }

        static void Entry(ZipArchive zip, string name, string text) { Entry(zip, name, Encoding.UTF8.GetBytes(text)); }

        static byte[] Xps(List<LayoutPage> pages)
        {
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                const string rel = "http://schemas.microsoft.com/xps/2005/06/";
                Entry(zip, "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Default Extension=\"fdseq\" ContentType=\"application/vnd.ms-package.xps-fixeddocumentsequence+xml\"/>"
                    + "<Default Extension=\"fdoc\" ContentType=\"application/vnd.ms-package.xps-fixeddocument+xml\"/>"
                    + "<Default Extension=\"fpage\" ContentType=\"application/vnd.ms-package.xps-fixedpage+xml\"/>"
                    + "<Default Extension=\"png\" ContentType=\"image/png\"/></Types>");
                Entry(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"utf-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"R0\" Type=\"" + rel + "fixedrepresentation\" Target=\"/FixedDocSeq.fdseq\"/></Relationships>");
                Entry(zip, "FixedDocSeq.fdseq", "<FixedDocumentSequence xmlns=\"http://schemas.microsoft.com/xps/2005/06\"><DocumentReference Source=\"/Documents/1/FixedDoc.fdoc\"/></FixedDocumentSequence>");
                var doc = new StringBuilder("<FixedDocument xmlns=\"http://schemas.microsoft.com/xps/2005/06\">");
                for (int i = 0; i < pages.Count; i++)
                {
                    string n = (i + 1).ToString(inv);
                    double w = pages[i].Width / 25.4 * 96, h = pages[i].Height / 25.4 * 96;
                    string size = w.ToString(inv) + "," + h.ToString(inv);
                    doc.Append("<PageContent Source=\"Pages/" + n + ".fpage\"/>");
                    using (Bitmap b = Draw(pages[i], 150))
                    {
                        var png = new MemoryStream();
                        b.Save(png, ImageFormat.Png);
                        Entry(zip, "Documents/1/Resources/" + n + ".png", png.ToArray());
                    }
                    Entry(zip, "Documents/1/Pages/" + n + ".fpage", "<FixedPage xmlns=\"http://schemas.microsoft.com/xps/2005/06\" Width=\"" + w.ToString(inv)
                        + "\" Height=\"" + h.ToString(inv) + "\" xml:lang=\"und\"><Path Data=\"M 0,0 L " + w.ToString(inv) + ",0 " + size + " 0," + h.ToString(inv) + " Z\">"
                        + "<Path.Fill><ImageBrush ImageSource=\"../Resources/" + n + ".png\" Viewbox=\"0,0," + size + "\" ViewboxUnits=\"Absolute\" Viewport=\"0,0,"
                        + size + "\" ViewportUnits=\"Absolute\"/></Path.Fill></Path></FixedPage>");
                    Entry(zip, "Documents/1/Pages/_rels/" + n + ".fpage.rels", "<?xml version=\"1.0\" encoding=\"utf-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                        + "<Relationship Id=\"R1\" Type=\"" + rel + "required-resource\" Target=\"../Resources/" + n + ".png\"/></Relationships>");
                }
                Entry(zip, "Documents/1/FixedDoc.fdoc", doc.Append("</FixedDocument>").ToString());
            }
            return ms.ToArray();
        }

        static string Css(Color c) { return c.A == 0 ? "transparent" : "#" + c.R.ToString("x2") + c.G.ToString("x2") + c.B.ToString("x2"); }

        static string CssSide(string side, BorderType t, Unit w, Color c)
        {
            return "border-" + side + ":" + (t == BorderType.None ? "none" : Mm(w).ToString(inv) + "mm " + t.ToString().ToLowerInvariant() + " " + Css(c)) + ";";
        }

        static byte[] Mhtml(List<LayoutPage> pages)
        {
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body style=\"background:#ccc\">");
            var images = new List<Image>();
            foreach (LayoutPage page in pages)
            {
                html.AppendFormat(inv, "<div style=\"position:relative;background:white;margin:5mm;width:{0}mm;height:{1}mm;overflow:hidden\">", page.Width, page.Height);
                foreach (LayoutBox b in page.Boxes)
                {
                    Style s = b.Style;
                    html.AppendFormat(inv, "<div style=\"position:absolute;box-sizing:border-box;left:{0}mm;top:{1}mm;width:{2}mm;height:{3}mm;background:{4};color:{5};"
                        + "font:{6}{7}{8}pt {9};text-align:{10};padding:{11}mm {12}mm {13}mm {14}mm;{15}{16}{17}{18}\">",
                        b.Bounds.X, b.Bounds.Y, b.Bounds.Width, b.Bounds.Height, Css(s.BackgroundColor), Css(s.Color),
                        s.Font.Italic ? "italic " : "", s.Font.Bold ? "bold " : "", s.Font.Size.ToUnit(UnitType.Point).Value, s.Font.Name,
                        s.TextAlign.ToString().ToLowerInvariant(), Mm(s.Padding.Top), Mm(s.Padding.Right), Mm(s.Padding.Bottom), Mm(s.Padding.Left),
                        CssSide("top", s.BorderStyle.Top, s.BorderWidth.Top, s.BorderColor.Top), CssSide("bottom", s.BorderStyle.Bottom, s.BorderWidth.Bottom, s.BorderColor.Bottom),
                        CssSide("left", s.BorderStyle.Left, s.BorderWidth.Left, s.BorderColor.Left), CssSide("right", s.BorderStyle.Right, s.BorderWidth.Right, s.BorderColor.Right));
                    if (b.Image != null)
                    {
                        images.Add(b.Image);
                        html.Append("<img src=\"cid:image").Append(images.Count).Append("\" style=\"width:100%;height:100%\">");
                    }
                    if (b.Text != null) html.Append(WebUtility.HtmlEncode(b.Text).Replace("\n", "<br>"));
                    html.Append("</div>");
                }
                html.Append("</div>");
            }
            html.Append("</body></html>");
            const string boundary = "----=_NextPart_report";
            var sb = new StringBuilder("MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"" + boundary + "\"; type=\"text/html\"\r\n\r\n");
            sb.Append("--" + boundary + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n")
              .Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(html.ToString()), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
            for (int i = 0; i < images.Count; i++)
            {
                var png = new MemoryStream();
                new Bitmap(images[i]).Save(png, ImageFormat.Png);
                sb.Append("--" + boundary + "\r\nContent-Type: image/png\r\nContent-Transfer-Encoding: base64\r\nContent-ID: <image" + (i + 1) + ">\r\n\r\n")
                  .Append(Convert.ToBase64String(png.ToArray(), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
            }
            sb.Append("--" + boundary + "--\r\n");
            return Encoding.ASCII.GetBytes(sb.ToString());
        }

        static string Pt(float mm) { return (mm * 72 / 25.4f).ToString("0.###", inv); }

        static string Rgb(Color c) { return (c.R / 255f).ToString("0.###", inv) + " " + (c.G / 255f).ToString("0.###", inv) + " " + (c.B / 255f).ToString("0.###", inv); }

        static string PdfText(string t)
        {
            var sb = new StringBuilder("(");
            foreach (char c in t)
                if (c == '\\' || c == '(' || c == ')') sb.Append('\\').Append(c);
                else sb.Append(c < 256 ? c : '?');
            return sb.Append(')').ToString();
        }

        static byte[] Pdf(List<LayoutPage> pages)
        {
            var objects = new List<byte[]>();
            Func<string, int> add = s => { objects.Add(Latin1(s)); return objects.Count; };
            add("<< /Type /Catalog /Pages 2 0 R >>");
            add(null);
            add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            var kids = new List<int>();
            foreach (LayoutPage page in pages)
            {
                var c = new StringBuilder();
                var xobjects = new StringBuilder();
                var states = new StringBuilder();
                Func<float, string> X = mm => Pt(mm);
                Func<float, string> Y = mm => Pt(page.Height - mm);
                foreach (LayoutBox b in page.Boxes)
                {
                    Style s = b.Style;
                    RectangleF r = b.Bounds;
                    if (s.BackgroundColor.A > 0)
                        c.Append(Rgb(s.BackgroundColor) + " rg " + X(r.X) + " " + Y(r.Bottom) + " " + Pt(r.Width) + " " + Pt(r.Height) + " re f\n");
                    if (b.Image != null)
                    {
                        int id = Jpeg(b.Image, objects);
                        RectangleF ir = PagePainter.ImageBounds(b.Image, r, b.Sizing);
                        xobjects.Append("/Im" + id + " " + id + " 0 R ");
                        c.Append("q " + X(r.X) + " " + Y(r.Bottom) + " " + Pt(r.Width) + " " + Pt(r.Height) + " re W n " + Pt(ir.Width) + " 0 0 " + Pt(ir.Height)
                            + " " + X(ir.X) + " " + Y(ir.Bottom) + " cm /Im" + id + " Do Q\n");
                    }
                    if (!string.IsNullOrEmpty(b.Text))
                    {
                        float lh = TextMeasure.LineHeight(s);
                        float size = (float)s.Font.Size.ToUnit(UnitType.Point).Value;
                        c.Append("q " + X(r.X) + " " + Y(r.Bottom) + " " + Pt(r.Width) + " " + Pt(r.Height) + " re W n " + Rgb(s.Color) + " rg BT /F" + (s.Font.Bold ? 2 : 1)
                            + " " + size.ToString("0.##", inv) + " Tf\n");
                        foreach (var line in PagePainter.PlaceLines(b.Text, s, r))
                            c.Append("1 0 0 1 " + X(line.Value.X) + " " + Y(line.Value.Y + lh * 0.78f) + " Tm " + PdfText(line.Key) + " Tj\n");
                        c.Append("ET Q\n");
                    }
                    Line(c, s.BorderStyle.Top, s.BorderWidth.Top, s.BorderColor.Top, X(r.Left), Y(r.Top), X(r.Right), Y(r.Top));
                    Line(c, s.BorderStyle.Bottom, s.BorderWidth.Bottom, s.BorderColor.Bottom, X(r.Left), Y(r.Bottom), X(r.Right), Y(r.Bottom));
                    Line(c, s.BorderStyle.Left, s.BorderWidth.Left, s.BorderColor.Left, X(r.Left), Y(r.Top), X(r.Left), Y(r.Bottom));
                    Line(c, s.BorderStyle.Right, s.BorderWidth.Right, s.BorderColor.Right, X(r.Right), Y(r.Top), X(r.Right), Y(r.Bottom));
                }
                int gs = 0;
                foreach (TextWatermark w in page.Watermarks.OfType<TextWatermark>().Where(w => !string.IsNullOrEmpty(w.Text)))
                {
                    states.Append("/GS" + gs + " << /ca " + w.Opacity.ToString("0.###", inv) + " >> ");
                    double a = w.Orientation == WatermarkOrientation.Vertical ? Math.PI / 2 : w.Orientation == WatermarkOrientation.Diagonal ? Math.Atan2(page.Height, page.Width) : 0;
                    string m = Math.Cos(a).ToString("0.###", inv) + " " + Math.Sin(a).ToString("0.###", inv) + " " + (-Math.Sin(a)).ToString("0.###", inv) + " " + Math.Cos(a).ToString("0.###", inv);
                    c.Append("q /GS" + gs++ + " gs " + Rgb(w.Color) + " rg BT /F" + (w.Font.Bold ? 2 : 1) + " " + w.Font.Size.ToUnit(UnitType.Point).Value.ToString("0.##", inv)
                        + " Tf " + m + " " + X(page.Width / 5) + " " + Y(page.Height * 4 / 5) + " Tm " + PdfText(w.Text) + " Tj ET Q\n");
                }
                byte[] content = Latin1(c.ToString());
                objects.Add(Concat(Latin1("<< /Length " + content.Length + " >>\nstream\n"), content, Latin1("\nendstream")));
                int contentId = objects.Count;
                kids.Add(add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Pt(page.Width) + " " + Pt(page.Height) + "] /Contents " + contentId
                    + " 0 R /Resources << /Font << /F1 3 0 R /F2 4 0 R >> /XObject << " + xobjects + ">> /ExtGState << " + states + ">> >> >>"));
            }
            objects[1] = Latin1("<< /Type /Pages /Kids [" + string.Join(" ", kids.Select(k => k + " 0 R")) + "] /Count " + kids.Count + " >>");
            var ms = new MemoryStream();
            Action<string> write = s => { byte[] d = Latin1(s); ms.Write(d, 0, d.Length); };
            write("%PDF-1.4\n");
            var offsets = new List<long>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(ms.Position);
                write((i + 1) + " 0 obj\n");
                ms.Write(objects[i], 0, objects[i].Length);
                write("\nendobj\n");
            }
            long xref = ms.Position;
            write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets) write(o.ToString("0000000000") + " 00000 n \n");
            write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return ms.ToArray();
        }

        static void Line(StringBuilder c, BorderType t, Unit w, Color color, string x1, string y1, string x2, string y2)
        {
            if (t == BorderType.None) return;
            string dash = t == BorderType.Dashed ? "[3 2] 0 d " : t == BorderType.Dotted ? "[1 1] 0 d " : "[] 0 d ";
            c.Append(Pt(Math.Max(0.05f, Mm(w))) + " w " + dash + Rgb(color) + " RG " + x1 + " " + y1 + " m " + x2 + " " + y2 + " l S\n");
        }

        static int Jpeg(Image image, List<byte[]> objects)
        {
            var ms = new MemoryStream();
            using (var flat = new Bitmap(image.Width, image.Height))
            {
                using (Graphics g = Graphics.FromImage(flat)) { g.Clear(Color.White); g.DrawImage(image, 0, 0, image.Width, image.Height); }
                flat.Save(ms, ImageFormat.Jpeg);
            }
            byte[] data = ms.ToArray();
            objects.Add(Concat(Latin1("<< /Type /XObject /Subtype /Image /Width " + image.Width + " /Height " + image.Height
                + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + data.Length + " >>\nstream\n"), data, Latin1("\nendstream")));
            return objects.Count;
        }

        static byte[] Latin1(string s) { return s == null ? null : s.Select(ch => (byte)(ch < 256 ? ch : '?')).ToArray(); }

        static byte[] Concat(params byte[][] parts) { return parts.SelectMany(p => p).ToArray(); }
    }
}
