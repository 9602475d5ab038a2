using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Bentley.PrintPreparation
    {
    /*---------------------------------------------------------------------------------**//**
    * Output of the sheet's frame areas: a plot file, one page per area, and a PDF page with
    * the areas' outlines and names.
    +---------------+---------------+---------------+---------------+---------------+------*/
    internal static unsafe class SheetPrinter
        {
        internal static bool Print (string output)
            {
            StringBuilder plot = new StringBuilder ();
            plot.AppendFormat (CultureInfo.InvariantCulture, "PLOT {0}\n", Module1.AreaCount);
            for (int i = 0; i < Module1.AreaCount; i++)
                {
                plot.AppendFormat (CultureInfo.InvariantCulture, "PAGE {0}\n", i + 1);
                plot.Append (Module1.FormatArea (Module1.GetFrameAreaAt (i))).Append ('\n');
                }
            try
                {
                File.WriteAllText (output, plot.ToString ());
                }
            catch (IOException)
                {
                return false;
                }
            return true;
            }

        /// <summary>
        /// Writes one PDF page holding each area's outline and name; 0 on success, 32768 on failure.
        /// </summary>
        internal static int SavePdf (string fileName, bool display)
            {
            if (string.IsNullOrEmpty (fileName) || 0 == Module1.AreaCount)
                return 32768;
            StringBuilder content = new StringBuilder ("0.5 w\n");
            double maxX = 0, maxY = 0;
            for (int i = 0; i < Module1.AreaCount; i++)
                {
                FrameArea* area = Module1.GetFrameAreaAt (i);
                _dPoint3d low, high;
                Module1.GetShapePoints (&area->Shape, null, &low, &high);
                maxX = Math.Max (maxX, high.x);
                maxY = Math.Max (maxY, high.y);
                content.AppendFormat (CultureInfo.InvariantCulture, "{0} {1} {2} {3} re S\n", low.x, low.y, high.x - low.x, high.y - low.y);
                content.AppendFormat (CultureInfo.InvariantCulture, "BT /F1 10 Tf {0} {1} Td ({2}) Tj ET\n", low.x + 2, high.y - 12, Module1.GetAreaName (area).Replace ("(", "\\(").Replace (")", "\\)"));
                }
            string[] objects =
                {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                string.Format (CultureInfo.InvariantCulture, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>", Math.Ceiling (maxX + 10), Math.Ceiling (maxY + 10)),
                string.Format (CultureInfo.InvariantCulture, "<< /Length {0} >>\nstream\n{1}endstream", content.Length, content),
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                };
            StringBuilder pdf = new StringBuilder ("%PDF-1.4\n");
            List<int> offsets = new List<int> ();
            for (int i = 0; i < objects.Length; i++)
                {
                offsets.Add (pdf.Length);
                pdf.AppendFormat (CultureInfo.InvariantCulture, "{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
                }
            int xref = pdf.Length;
            pdf.AppendFormat (CultureInfo.InvariantCulture, "xref\n0 {0}\n0000000000 65535 f \n", objects.Length + 1);
            foreach (int offset in offsets)
                pdf.AppendFormat (CultureInfo.InvariantCulture, "{0:D10} 00000 n \n", offset);
            pdf.AppendFormat (CultureInfo.InvariantCulture, "trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Length + 1, xref);
            try
                {
                File.WriteAllText (fileName, pdf.ToString (), Encoding.ASCII);
                }
            catch (IOException)
                {
                return 32768;
                }
            if (display)
                Module1.Report ("PDF written: " + fileName);
            return 0;
            }
        }
    }
