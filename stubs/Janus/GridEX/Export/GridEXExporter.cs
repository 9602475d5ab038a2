// Stand-in for the Janus controls: writes a grid's rows as an XML spreadsheet (SpreadsheetML, read by spreadsheet
// programs): one worksheet, the visible columns in Position order, the captions first when IncludeHeaders is set,
// numbers as numbers and everything else as the cell's text.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Janus.Windows.GridEX.Export
{
    public class GridEXExporter
    {
        private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        public GridEXExporter ()
        {
            SheetName = "Sheet1";
        }

        /// <summary>The designer's form: the exporter joins the form's components.</summary>
        public GridEXExporter (System.ComponentModel.IContainer container) : this ()
        {
        }

        public GridEXExporter (GridEX grid) : this ()
        {
            GridEX = grid;
        }

        public GridEX GridEX { get; set; }

        public bool IncludeHeaders { get; set; }

        public bool IncludeFormatStyle { get; set; }

        public ExportMode ExportMode { get; set; }

        public string SheetName { get; set; }

        public void Export (Stream stream)
        {
            GridEXColumn[] columns = GridEX.RootTable.Columns.InPositionOrder ().Where (c => c.Visible).ToArray ();
            GridEXRow[] rows = ExportMode == ExportMode.AllRows ? GridEX.GetRows () : GridEX.SelectedItems.Select (i => i.GetRow ()).ToArray ();
            using (XmlWriter xml = XmlWriter.Create (stream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding (false) }))
            {
                xml.WriteProcessingInstruction ("mso-application", "progid=\"Excel.Sheet\"");
                xml.WriteStartElement ("Workbook", Ss);
                xml.WriteAttributeString ("xmlns", "ss", null, Ss);
                xml.WriteStartElement ("Worksheet", Ss);
                xml.WriteAttributeString ("Name", Ss, SheetName);
                xml.WriteStartElement ("Table", Ss);
                if (IncludeHeaders)
                    WriteRow (xml, columns.Select (c => (object) c.Caption));
                foreach (GridEXRow row in rows)
                    WriteRow (xml, columns.Select (c => { GridEXCell cell = row.Cells[c]; return IsNumber (cell.Value) && !c.HasValueList ? cell.Value : cell.Text; }));
                xml.WriteEndElement ();
                xml.WriteEndElement ();
                xml.WriteEndElement ();
            }
        }

        private static bool IsNumber (object value)
        {
            return value != null && !(value is Enum) && Type.GetTypeCode (value.GetType ()) >= TypeCode.SByte && Type.GetTypeCode (value.GetType ()) <= TypeCode.Decimal;
        }

        private static void WriteRow (XmlWriter xml, System.Collections.Generic.IEnumerable<object> values)
        {
            xml.WriteStartElement ("Row", Ss);
            foreach (object value in values)
            {
                xml.WriteStartElement ("Cell", Ss);
                xml.WriteStartElement ("Data", Ss);
                xml.WriteAttributeString ("Type", Ss, IsNumber (value) ? "Number" : "String");
                xml.WriteString (IsNumber (value) ? Convert.ToString (value, CultureInfo.InvariantCulture) : Convert.ToString (value));
                xml.WriteEndElement ();
                xml.WriteEndElement ();
            }
            xml.WriteEndElement ();
        }
    }
}
