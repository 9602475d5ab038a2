// Stand-in for the Telerik reporting library: fonts of styles, and text measured in millimetres and broken into the
// lines that fit a width, shared by layout, painting and export so they agree (measured with GDI+ in pixels at a
// fixed scale, as GDI+ on Mono measures text in pixels whatever the page unit).
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    internal static class TextMeasure
    {
        const float Scale = 10;
        static readonly Graphics graphics = Graphics.FromImage(new Bitmap(1, 1));
        static readonly Dictionary<string, System.Drawing.Font> fonts = new Dictionary<string, System.Drawing.Font>();

        /// <summary>The style's font at the given pixels per millimetre.</summary>
        public static System.Drawing.Font CreateFont(Style style, float pixelsPerMm)
        {
            float size = (float)style.Font.Size.Mms * pixelsPerMm;
            return new System.Drawing.Font(style.Font.Name, size > 0 ? size : 1, style.Font.Style, GraphicsUnit.Pixel);
        }

        static System.Drawing.Font Measuring(Style style)
        {
            string key = style.Font.Name + "|" + style.Font.Size.Mms + "|" + style.Font.Style;
            System.Drawing.Font font;
            if (!fonts.TryGetValue(key, out font)) fonts[key] = font = CreateFont(style, Scale);
            return font;
        }

        /// <summary>The plain text of an HTML value: line breaks for br and closing p/div, no other tags.</summary>
        public static string FromHtml(string html)
        {
            string s = Regex.Replace(html ?? string.Empty, @"<\s*br\s*/?>|</\s*(p|div)\s*>", "\n", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", string.Empty)).TrimEnd('\n');
        }

        public static float LineHeight(Style style)
        {
            lock (graphics) return graphics.MeasureString("Ag", Measuring(style)).Height / Scale;
        }

        public static float Width(string text, Style style)
        {
            lock (graphics) return graphics.MeasureString(text, Measuring(style), PointF.Empty, StringFormat.GenericTypographic).Width / Scale;
        }

        /// <summary>The lines of the text within the width in millimetres (word by word; a longer word stays whole).</summary>
        public static List<string> Lines(string text, Style style, float width, bool wrap)
        {
            var lines = new List<string>();
            foreach (string para in (text ?? string.Empty).Replace("\r", string.Empty).Split('\n'))
            {
                if (!wrap || Width(para, style) <= width) { lines.Add(para); continue; }
                string line = string.Empty;
                foreach (string word in para.Split(' '))
                {
                    string next = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && Width(next, style) > width) { lines.Add(line); line = word; }
                    else line = next;
                }
                lines.Add(line);
            }
            return lines;
        }
    }
}
