using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Bentley.SolriDor.Print;

namespace Bentley.PrintPreparation
    {
    /*---------------------------------------------------------------------------------**//**
    * Output of the sheet's frame areas: printed through the print stack, one print per area,
    * and a PDF page with the areas' outlines and names.
    +---------------+---------------+---------------+---------------+---------------+------*/
    internal static unsafe class SheetPrinter
        {
        // The print set the sheet's print definitions belong to; made on the first plot.
        private static IPrintSet s_printSet;

        /// <summary>
        /// Prints each frame area of the sheet through the print stack: a CAD print definition of the active design
        /// file's sheet model holds the area's view, origin, size, rotation and scale, and a print engine prints it.
        /// One area goes to the file named; several go to one file each, numbered in the areas' order ("sheet-2.plt").
        /// </summary>
        internal static bool Print (string output)
            {
            if (null == s_printSet)
                s_printSet = PrintManager.Singleton.CreatePrintSet ();
            FileSpec source = new FileSpec (Session.Instance.GetActiveFileName ());
            for (int i = 0; i < Module1.AreaCount; i++)
                {
                FrameArea* area = Module1.GetFrameAreaAt (i);
                CadPrintDefinition definition = new CadPrintDefinition (s_printSet);
                PrintEngine engine = new PrintEngine ();
                try
                    {
                    if (!definition.InitializePrintDefinition (source, null))
                        return false;
                    _dPoint3d low, high;
                    Module1.GetShapePoints (&area->Shape, null, &low, &high);
                    definition.Name = Module1.GetAreaName (area);
                    definition.MasterModelName = ModelReference.Active.Name;
                    definition.SetPropertyValue ("ViewIndex", area->View);
                    definition.SetPropertyValue ("OriginX", area->Origin.x);
                    definition.SetPropertyValue ("OriginY", area->Origin.y);
                    definition.SetPropertyValue ("SizeX", high.x - low.x);
                    definition.SetPropertyValue ("SizeY", high.y - low.y);
                    definition.SetPropertyValue ("Rotation", Math.Round (Module1.GetFrameAreaAngle (area) * 180 / Math.PI, 9));
                    definition.SetScale (area->Scale, 1.0);
                    string areaOutput = 1 == Module1.AreaCount ? output : Path.Combine (Path.GetDirectoryName (Path.GetFullPath (output)),
                        string.Format (CultureInfo.InvariantCulture, "{0}-{1}{2}", Path.GetFileNameWithoutExtension (output), i + 1, Path.GetExtension (output)));
                    if (!engine.Print (null, definition, null, null, areaOutput, Module1.AreaCount > 1, 0, 1))
                        return false;
                    Module1.Report (string.Format ("Plot: area {0} printed to {1}", definition.Name, areaOutput));
                    }
                finally
                    {
                    engine.Close ();
                    definition.Close ();
                    }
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
