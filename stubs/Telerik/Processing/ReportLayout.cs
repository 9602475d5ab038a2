// Stand-in for the Telerik reporting library: lays a report out on pages. Items are placed at their locations;
// a text that needs more room grows and pushes down the items below it; tables repeat their body row once per
// data row; the detail's items flow over pages (a band of items that overlap in height stays on one page, a kept-
// together panel or section too if it fits); page header and footer are drawn on every page, with PageNumber and
// PageCount worked out per page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    internal class ReportLayout
    {
        readonly Report report;
        float bodyHeight;

        ReportLayout(Report report) { this.report = report; }

        static float Mm(Unit u) { return (float)u.Mms; }

        public static List<LayoutPage> Render(Report report)
        {
            return new ReportLayout(report).Paginate();
        }

        Style Resolve(ReportItemBase item, Style parent)
        {
            var sheet = new Style();
            foreach (StyleRule rule in report.StyleSheet)
                if (rule.Selectors.Any(s => s.Matches(item)))
                    sheet = rule.Style.Over(sheet, false);
            return item.Style.Over(sheet, false).Over(parent, true);
        }

        string Text(TextItemBase item, Func<string, object> field, int page, int count)
        {
            string s = ExpressionEvaluator.Evaluate(item.Value, item.Format, field, report.GetType(), page, count);
            return item is HtmlTextBox ? TextMeasure.FromHtml(s) : s;
        }

        static float TextHeight(string text, Style style, float width, bool wrap)
        {
            float inner = width - Mm(style.Padding.Left) - Mm(style.Padding.Right);
            int lines = TextMeasure.Lines(text, style, inner, wrap).Count;
            return lines * TextMeasure.LineHeight(style) + Mm(style.Padding.Top) + Mm(style.Padding.Bottom);
        }

        static Image LoadImage(object value)
        {
            if (value is Image) return (Image)value;
            if (value is string && File.Exists((string)value)) return Image.FromFile((string)value);
            if (value is byte[]) return Image.FromStream(new MemoryStream((byte[])value));
            return null;
        }

        static object Field(object row, string name)
        {
            if (row is DataRowView) row = ((DataRowView)row).Row;
            var dr = row as DataRow;
            if (dr != null)
            {
                if (!dr.Table.Columns.Contains(name)) throw new MissingMemberException("The field '" + name + "' does not exist");
                return dr[name];
            }
            object v = row;
            foreach (string part in name.Split('.'))
            {
                if (v == null) return null;
                PropertyDescriptor p = TypeDescriptor.GetProperties(v).Find(part, true);
                FieldInfo f = p == null ? v.GetType().GetField(part, BindingFlags.Public | BindingFlags.Instance) : null;
                if (p == null && f == null) throw new MissingMemberException("The field '" + name + "' does not exist");
                v = p != null ? p.GetValue(v) : f.GetValue(v);
            }
            return v;
        }

        static IEnumerable Rows(object source)
        {
            if (source is DataSet && ((DataSet)source).Tables.Count > 0) source = ((DataSet)source).Tables[0];
            if (source is DataTable) return ((DataTable)source).Rows;
            if (source is IListSource) return ((IListSource)source).GetList();
            if (source is IEnumerable && !(source is string)) return (IEnumerable)source;
            return source == null ? new object[0] : new[] { source };
        }

        /// <summary>Lays the item out at (x, y) in millimetres; gives the height it takes (more than its size when it grows).</summary>
        float Expand(ReportItem item, float x, float y, Style parent, Func<string, object> field, List<LayoutBox> output,
            float? width = null, float? height = null)
        {
            if (!item.Visible) return 0;
            Style style = Resolve(item, parent);
            float w = width ?? Mm(item.Size.Width), h = height ?? Mm(item.Size.Height);
            if (item is Table) return ExpandTable((Table)item, x, y, style, field, output);
            var box = new LayoutBox { Bounds = new RectangleF(x, y, w, h), Style = style };
            if (item is Panel)
            {
                int first = output.Count;
                output.Add(box);
                float used = Math.Max(h, ExpandChildren(item.Items, x, y, style, field, output));
                box.Bounds.Height = used;
                if (item.KeepTogether && used <= bodyHeight)
                    for (int i = first; i < output.Count; i++) output[i].KeepWith = output[i].KeepWith ?? item;
                return used;
            }
            var text = item as TextItemBase;
            if (text != null)
            {
                box.Text = Text(text, field, 1, 1);
                if (ExpressionEvaluator.ReadsPage(text.Value)) box.PageText = (page, count) => Text(text, field, page, count);
                if (text.CanGrow) box.Bounds.Height = h = Math.Max(h, TextHeight(box.Text, style, w, text.TextWrap));
            }
            var picture = item as PictureBox;
            if (picture != null)
            {
                box.Image = LoadImage(picture.Value);
                box.Sizing = picture.Sizing;
            }
            if (style.Visible) output.Add(box);
            return h;
        }

        /// <summary>Lays out items placed in a container at (x, y); an item that grows pushes down those below it.</summary>
        float ExpandChildren(IEnumerable<ReportItemBase> items, float x, float y, Style parent, Func<string, object> field, List<LayoutBox> output)
        {
            var placed = new List<KeyValuePair<float, float>>();
            float extent = 0;
            foreach (ReportItem item in items.OfType<ReportItem>().OrderBy(i => Mm(i.Location.Y)))
            {
                float top = Mm(item.Location.Y), size = Mm(item.Size.Height);
                float shift = placed.Where(p => p.Key <= top + 0.01f).Sum(p => p.Value);
                float used = Expand(item, x + Mm(item.Location.X), y + top + shift, parent, field, output);
                placed.Add(new KeyValuePair<float, float>(top + size, Math.Max(0, used - size)));
                extent = Math.Max(extent, top + shift + used);
            }
            return extent;
        }

        float ExpandRow(List<KeyValuePair<ReportItem, float>> cells, float x, float y, float height, Style parent,
            Func<string, object> field, List<LayoutBox> output, Action<LayoutBox> tag)
        {
            var row = new List<LayoutBox>();
            float used = height;
            foreach (var cell in cells)
            {
                if (cell.Key != null) used = Math.Max(used, Expand(cell.Key, x, y, parent, field, row, cell.Value, height));
                x += cell.Value;
            }
            foreach (LayoutBox b in row)
            {
                if (b.Bounds.Top == y) b.Bounds.Height = Math.Max(b.Bounds.Height, used);
                tag(b);
            }
            output.AddRange(row);
            return used;
        }

        float ExpandTable(Table table, float x, float y, Style style, Func<string, object> field, List<LayoutBox> output)
        {
            var cells = table.Body.Cells.Values.ToList();
            int n = Math.Max(table.ColumnGroups.Count, cells.Count);
            var headers = new List<KeyValuePair<ReportItem, float>>();
            var body = new List<KeyValuePair<ReportItem, float>>();
            for (int k = 0; k < n; k++)
            {
                ReportItem header = k < table.ColumnGroups.Count ? table.ColumnGroups[k].ReportItem : null;
                ReportItem cell = k < cells.Count ? cells[k] : null;
                float w = k < table.Body.Columns.Count ? Mm(table.Body.Columns[k].Width)
                    : Math.Max(header == null ? 0 : Mm(header.Size.Width), cell == null ? 0 : Mm(cell.Size.Width));
                headers.Add(new KeyValuePair<ReportItem, float>(header, w));
                body.Add(new KeyValuePair<ReportItem, float>(cell, w));
            }
            float top = y;
            float headerHeight = headers.Where(h => h.Key != null).Select(h => Mm(h.Key.Size.Height)).DefaultIfEmpty(0).Max();
            y += ExpandRow(headers, x, y, headerHeight, style, field, output, b => b.HeaderOf = table);
            float rowHeight = table.Body.Rows.Count > 0 ? Mm(table.Body.Rows[0].Height)
                : cells.Select(c => Mm(c.Size.Height)).DefaultIfEmpty(0).Max();
            foreach (object row in Rows(table.DataSource))
            {
                object current = row;
                y += ExpandRow(body, x, y, rowHeight, style, name => Field(current, name), output, b => b.BodyOf = table);
            }
            return y - top;
        }

        List<LayoutPage> Paginate()
        {
            var settings = report.PageSettings;
            float width = Mm(settings.PaperSize.Width), height = Mm(settings.PaperSize.Height);
            if (settings.Landscape) { float t = width; width = height; height = t; }
            MarginsU m = settings.Margins;
            var header = report.Items.OfType<PageHeaderSection>().FirstOrDefault(s => s.Visible);
            var footer = report.Items.OfType<PageFooterSection>().FirstOrDefault(s => s.Visible);
            float headerHeight = header == null ? 0 : Mm(header.Height), footerHeight = footer == null ? 0 : Mm(footer.Height);
            float bodyTop = Mm(m.Top) + headerHeight;
            bodyHeight = Math.Max(1, height - Mm(m.Bottom) - footerHeight - bodyTop);
            Style reportStyle = Resolve(report, new Style());
            Func<string, object> noData = name => { throw new InvalidOperationException("No data source for Fields." + name); };

            var flow = new List<LayoutBox>();
            float y = 0;
            foreach (DetailSection detail in report.Items.OfType<DetailSection>().Where(d => d.Visible))
            {
                int first = flow.Count;
                float used = Math.Max(Mm(detail.Height), ExpandChildren(detail.Items, 0, y, Resolve(detail, reportStyle), noData, flow));
                if (detail.KeepTogether && used <= bodyHeight)
                    for (int i = first; i < flow.Count; i++) flow[i].KeepWith = detail;
                y += used;
            }

            var pages = new List<LayoutPage>();
            LayoutPage page = null;
            float offset = 0, bandBottom = float.MinValue;
            var bandKeep = new HashSet<object>();
            var band = new List<LayoutBox>();
            Action flush = () =>
            {
                if (band.Count == 0) return;
                float bandTop = band.Min(b => b.Bounds.Top);
                if (page == null || (bandBottom - offset > bodyHeight && bandTop > offset))
                {
                    page = new LayoutPage { Width = width, Height = height };
                    pages.Add(page);
                    offset = bandTop;
                    Table table = band.Select(b => b.BodyOf).FirstOrDefault(t => t != null);
                    if (pages.Count > 1 && table != null && table.ColumnHeadersPrintOnEveryPage)
                    {
                        var heads = flow.Where(b => b.HeaderOf == table).ToList();
                        if (heads.Count > 0)
                        {
                            float headTop = heads.Min(b => b.Bounds.Top);
                            foreach (LayoutBox b in heads) page.Boxes.Add(b.Moved(Mm(m.Left), bodyTop - headTop));
                            offset -= heads.Max(b => b.Bounds.Bottom) - headTop;
                        }
                    }
                }
                foreach (LayoutBox b in band) page.Boxes.Add(b.Moved(Mm(m.Left), bodyTop - offset));
                band.Clear();
                bandKeep.Clear();
            };
            foreach (LayoutBox box in flow.OrderBy(b => b.Bounds.Top))
            {
                bool joins = box.Bounds.Top < bandBottom - 0.01f || (box.KeepWith != null && bandKeep.Contains(box.KeepWith));
                if (!joins) { flush(); bandBottom = float.MinValue; }
                band.Add(box);
                if (box.KeepWith != null) bandKeep.Add(box.KeepWith);
                bandBottom = Math.Max(bandBottom, box.Bounds.Bottom);
            }
            flush();
            if (pages.Count == 0) pages.Add(new LayoutPage { Width = width, Height = height });

            for (int i = 0; i < pages.Count; i++)
            {
                page = pages[i];
                if (header != null) ExpandChildren(header.Items, Mm(m.Left), Mm(m.Top), Resolve(header, reportStyle), noData, page.Boxes);
                if (footer != null) ExpandChildren(footer.Items, Mm(m.Left), height - Mm(m.Bottom) - footerHeight, Resolve(footer, reportStyle), noData, page.Boxes);
                foreach (LayoutBox b in page.Boxes)
                    if (b.PageText != null) b.Text = b.PageText(i + 1, pages.Count);
                foreach (Watermark w in settings.Watermarks)
                    if ((i > 0 || w.PrintOnFirstPage) && (i < pages.Count - 1 || w.PrintOnLastPage || pages.Count == 1))
                        page.Watermarks.Add(w);
            }
            return pages;
        }
    }
}
